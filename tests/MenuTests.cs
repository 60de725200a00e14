/*
 * Tests the main menu. First-run language comes from LC_ALL, and Continue is enabled only with a
 * saved phase. Language and difficulty choices go to PlayerPrefs. Further tests cover the settings
 * panels, guide paging, the new-game path into the night scene and the flickering background.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Passing null for saved makes Game.Open leave Language unset, so the menu must choose one
    /// from LC_ALL.
    /// </summary>
    static Play OpenWithSystemLanguage(string locale, string saved, int phase = 0)
    {
        Environment.SetEnvironmentVariable("LC_ALL", locale);
        try
        {
            return Game.Open("MainMenu", phase: phase, language: saved);
        }
        finally
        {
            // Cleared in finally, even if Open throws, so the locale does not leak into later
            // tests.
            Environment.SetEnvironmentVariable("LC_ALL", null);
        }
    }

    [Fact]
    public void M1_first_run_takes_the_system_language_and_a_save_enables_continue()
    {
        // Phase 3 makes phase_text read "03:00 AM" and makes Continue interactable, and pt_BR
        // gives "port" with Portuguese labels.
        OpenWithSystemLanguage("pt_BR.UTF-8", null, phase: 3);
        Assert.Equal("port", PlayerPrefs.GetString("Language"));
        Assert.Equal("Novo Jogo", Game.Text("newgame_text"));
        Assert.Equal("03:00 AM", Game.Text("phase_text"));
        Assert.True(Game.Get<Button>("Continue").interactable);
    }

    [Fact]
    public void Another_system_language_gives_eng()
    {
        // A locale with no language of its own falls back to "eng".
        OpenWithSystemLanguage("de_DE.UTF-8", null);
        Assert.Equal("eng", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void Continue_is_not_pressable_without_a_save()
    {
        Play play = Game.Open("MainMenu");
        // With no save phase_text is empty, Continue is refused, and the scene stays MainMenu.
        Assert.Equal("", Game.Text("phase_text"));
        Assert.Contains("not a pressable button", play.Refused("click Continue"));
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.active);
    }

    [Fact]
    public void M2_language_is_saved_and_the_menu_reloads_in_it()
    {
        Play play = Game.Open("MainMenu");
        // Language_exit returns to the settings panel.
        play.Type("click Settings", "click Language", "click Language_exit");
        Assert.True(Game.Shown("settings_GUI"));
        // Choosing Lang_span saves "span" and reloads MainMenu, so the labels are Spanish at once.
        string output = play.Type("click Language", "click Lang_span");
        Assert.Contains("scene: MainMenu", output);
        Assert.Equal("span", PlayerPrefs.GetString("Language"));
        Assert.Equal("Nuevo juego", Game.Text("newgame_text"));
        play.Type("click Settings", "click Settings_exit");
        Assert.True(Game.Shown("New_game"));
    }

    [Fact]
    public void M3_difficulty_from_settings_is_saved_and_returns_to_settings()
    {
        Play play = Game.Open("MainMenu");
        play.Type("click Settings", "click Compexity", "click Compexity_easy");
        // The default of 1 here and of 0 in the hard check below makes each assert fail unless the
        // click wrote the value.
        Assert.Equal(0, PlayerPrefs.GetInt("Comp", 1));
        Assert.True(Game.Shown("settings_GUI"));
        // Opened from settings, the difficulty panel returns to settings and not to the guide, as
        // it does after New_game.
        Assert.False(Game.Shown("guide_GUI"));
        play.Type("click Compexity", "click Compexity_hard");
        Assert.Equal(1, PlayerPrefs.GetInt("Comp", 0));
        play.Type("click Compexity", "click Compexity_exit");
        Assert.True(Game.Shown("settings_GUI"));
    }

    [Fact]
    public void M4_guide_turns_one_page_a_click_and_closes_at_page_one()
    {
        Play play = Game.Open("MainMenu");
        play.Type("click Guide", "click Go_right");
        // The guide opens on page 1, so one Go_right shows 2/3.
        Assert.Equal("[2/3]", Game.Text("page_number"));
        play.Type("click Go_right");
        Assert.Equal("[3/3]", Game.Text("page_number"));
        Assert.Equal("sprite_3_1", Game.Get<Image>("image1").sprite.name);
        play.Type("click Go_left");
        Assert.Equal("[2/3]", Game.Text("page_number"));
        // Go_end on the last page closes the guide without the chat outside the new-game path. It
        // resets paging to page 1, with only Go_right shown.
        play.Type("click Go_right", "click Go_end");
        Assert.False(Game.Shown("guide_GUI"));
        Assert.False(Game.Shown("Chat_GUI"));
        Assert.Equal("[1/3]", Game.Text("page_number"));
        Assert.True(Scenes.Find("Go_right").activeSelf);
        Assert.False(Scenes.Find("Go_left").activeSelf);
    }

    [Fact]
    public void M5_new_game_goes_through_difficulty_guide_and_chat_into_the_night()
    {
        Play play = Game.Open("MainMenu");
        play.Type("click New_game");
        Assert.True(Game.Shown("complexity_GUI"));
        // Compexity_exit is hidden on this path, so a difficulty must be picked.
        Assert.False(Game.Shown("Compexity_exit"));
        play.Type("click Compexity_easy", "click Go_right", "click Go_right", "click Go_end");
        Assert.Equal(0, PlayerPrefs.GetInt("Comp", 1));
        Assert.True(Game.Shown("Chat_GUI"));
        // After the guide the chat runs; 38.5 seconds in, both lines shown are set.
        play.Type("wait 38.5");
        Assert.Equal("Let's play, wait...", Game.Text("text_2_1"));
        Assert.Equal("What?? Stop, how do you know?", Game.Text("text_1_2"));
        string output = play.Type("wait 10");
        // Ten more seconds load SampleScene with "zamyk x10" in the output, and Phase and Hour
        // stay unset, so the GetInt defaults of -1 come back.
        Assert.Contains("zamyk x10", output);
        Assert.Contains("scene: SampleScene", output);
        Assert.Equal(-1, PlayerPrefs.GetInt("Phase", -1));
        Assert.Equal(-1, PlayerPrefs.GetInt("Hour", -1));
    }

    [Fact]
    public void New_game_over_a_save_asks_first()
    {
        // A saved phase of 2 makes New_game ask first; Button_no returns to the menu and
        // Button_yes continues to difficulty.
        Play play = Game.Open("MainMenu", phase: 2);
        play.Type("click New_game");
        Assert.True(Game.Shown("newGame_bg"));
        Assert.False(Game.Shown("complexity_GUI"));
        play.Type("click Button_no");
        Assert.True(Game.Shown("New_game"));
        Assert.True(Game.Shown("about_button"));
        play.Type("click New_game", "click Button_yes");
        Assert.True(Game.Shown("complexity_GUI"));
    }

    [Fact]
    public void M6_continue_loads_the_night_at_the_saved_phase()
    {
        Play play = Game.Open("MainMenu", phase: 4);
        PlayerPrefs.SetInt("Hour", 4);
        // Continue opens the night at phase 4 with the field of view already at 60, skipping the
        // zoom.
        Assert.Contains("scene: SampleScene", play.Type("click Continue"));
        Assert.Equal(4, Game.Get<Events>("Main").phase);
        Assert.Equal(60f, Camera.main.fieldOfView);
    }

    [Fact]
    public void M7_sensitivity_preview_hides_the_menu_and_exit_brings_it_back()
    {
        Play play = Game.Open("MainMenu");
        // The sensitivity preview shows fpc and hides Menu until Sensitivity_exit returns to
        // settings.
        play.Type("click Settings", "click Sensitivity");
        Assert.True(Game.Shown("fpc"));
        Assert.False(Game.Shown("Menu"));
        play.Type("click Sensitivity_exit");
        Assert.True(Game.Shown("settings_GUI"));
        Assert.False(Game.Shown("options_GUI"));
    }

    [Fact]
    public void M8_the_menu_pc_screen_flickers()
    {
        Game.Open("MainMenu");
        // Fifty frames of 0.02 seconds cover one second, in which bg must change visibility from 3
        // to 10 times.
        int flips = 0;
        bool last = Game.Shown("bg");
        for (int i = 0; i < 50; i++)
        {
            EngineLoop.Frame(0.02f);
            if (Game.Shown("bg") != last) { flips++; last = !last; }
        }
        Assert.InRange(flips, 3, 10);
    }
}

/*
 * These tests drive death, ads, the monster's stare and sway, the phase-seven ending and End_scene
 * by typed commands and waits, then check what is shown, the sounds played, PlayerPrefs and the
 * scene loaded. The stubbed ad service always has an ad ready once initialized. The no-ad cases
 * therefore clear isInitialized, mark "rewardedVideo" not ready, or set no_ads. Sounds are counted
 * by exact name in the static AudioSource.played list, so tests compare a count before and after
 * an action or expect an exact total.
 */
using UnityEngine;
using Xunit;

public class EndingTests
{
    static Death Monster { get { return Game.Get<Death>("monster"); } }

    static int Count(string sound)
    {
        // Counts entries equal to the given name, e.g. "din" for the kill sound.
        return AudioSource.played.FindAll(s => s == sound).Count;
    }

    [Fact]
    public void G14_death_hides_the_controls_saves_and_returns_to_the_menu()
    {
        Play play = Game.Open("SampleScene", phase: 2);
        // At phase 2 the test expects ad_counter to start at 5. The death raises it to 6 and
        // stores Phase 2, but plays no ad, because the counter was not yet 6 when the death
        // happened.
        Assert.Equal(5, PlayerPrefs.GetInt("ad_counter"));
        Monster.Kill();
        play.Type("wait 1.1");
        Assert.True(Monster.isDead);
        Assert.True(Game.Shown("momo_end"));
        Assert.True(Game.Shown("Dead_bg"));
        Assert.False(Game.Shown("fixed_joystick"));
        Assert.False(Game.Get<UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController>("player").enabled);
        Assert.True(Vector3.Distance(Scenes.Find("monster").transform.position, Scenes.Find("camera").transform.position) < 0.7f);
        Assert.Equal(2, PlayerPrefs.GetInt("Phase"));
        Assert.Equal(6, PlayerPrefs.GetInt("ad_counter"));
        string output = play.Type("wait 4.5");
        Assert.Contains("scene: MainMenu", output);
        Assert.DoesNotContain("ad played", output);
        // Phase 2 is expected to show as "02:00 AM" on the menu.
        Assert.Equal("02:00 AM", Game.Text("phase_text"));
    }

    [Fact]
    public void A_death_at_ad_counter_6_plays_an_ad_and_restarts_the_counter_at_1()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        PlayerPrefs.SetInt("ad_counter", 6);
        play.Type("wait 2.1");
        Monster.Kill();
        string output = play.Type("wait 5.6");
        Assert.Contains("ad played: rewardedVideo", output);
        // A death with the counter at 6 plays the rewarded ad and restarts the count at 1, giving
        // 6 -> ad -> 1.
        Assert.Equal(1, PlayerPrefs.GetInt("ad_counter"));
        Assert.Contains("scene: MainMenu", play.Type("wait 2.5"));
    }

    [Theory]
    [InlineData(true, true, true)]
    [InlineData(false, false, false)]
    [InlineData(false, true, false)]
    public void No_ad_when_no_ads_is_bought_or_none_is_ready_and_the_menu_still_comes(bool noAds, bool ready, bool rewardedReady)
    {
        Play play = Game.Open("SampleScene", phase: 1);
        PlayerPrefs.SetInt("ad_counter", 6);
        play.Type("wait 2.1");
        UnityEngine.Advertisements.Advertisement.isInitialized = ready;
        // The stub's IsReady(placement) returns false for any id in notReady, even when
        // initialized.
        if (!rewardedReady) UnityEngine.Advertisements.Advertisement.notReady.Add("rewardedVideo");
        Game.Get<Events>("Main").no_ads = noAds;
        Monster.Kill();
        string output = play.Type("wait 8.1");
        Assert.DoesNotContain("ad played", output);
        Assert.Contains("scene: MainMenu", output);
    }

    [Fact]
    public void A_second_kill_does_nothing()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Monster.Kill();
        play.Type("wait 1.1");
        int din = Count("din");
        Monster.Kill();
        // The second Kill must not play another "din", so the count taken after the first death
        // stays the same.
        Assert.Equal(din, Count("din"));
    }

    [Fact]
    public void G15_staring_narrows_and_reddens_the_view_and_kills_once()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // After 1 s with the monster in view, the field of view must have narrowed below 60 and
        // the red overlay must be partly visible, with no kill yet. By about 1.5 s the kill has
        // begun and the view is back at 60.
        play.Type("wait 1", "enter View monster", "wait 1");
        Assert.True(Camera.main.fieldOfView < 60f);
        Assert.True(Game.Get<UnityEngine.UI.Image>("red_bg").color.a > 0f);
        Assert.False(Monster.killing || Monster.isDead);
        play.Type("wait 0.52");
        Assert.True(Monster.killing || Monster.prepare_killing);
        Assert.Equal(60f, Camera.main.fieldOfView);
        play.Type("wait 1");
        Assert.Equal(60f, Camera.main.fieldOfView);
        // Exactly one "din" across the whole stare shows that the kill fires only once.
        Assert.Equal(1, Count("din"));
    }

    [Fact]
    public void Leaving_the_view_or_a_wall_in_it_stops_the_stare()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Looking_monster view = Game.Get<Looking_monster>("View");
        play.Type("wait 1", "enter View monster", "wait 1", "exit View monster");
        // Leaving the view resets the stare load, the field of view and the red alpha at once.
        Assert.Equal(0f, view.load);
        Assert.Equal(60f, Camera.main.fieldOfView);
        Assert.Equal(0f, Game.Get<UnityEngine.UI.Image>("red_bg").color.a);
        // With a Wall entered before the monster, the load stays 0 even after 2 s in view.
        play.Type("enter View Wall", "enter View monster", "wait 2");
        Assert.Equal(0f, view.load);
    }

    [Fact]
    public void G16_the_monster_sways_and_flickers()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Transform monster = Scenes.Find("monster").transform;
        Vector3 start = monster.position;
        int flips = 0;
        bool face = Game.Shown("monster_face");
        for (int i = 0; i < 20; i++)
        {
            play.Type("wait 0.1");
            if (Game.Shown("monster_face") != face) { flips++; face = !face; }
        }
        // The face visibility is sampled every 0.1 s for 2 s. Between 3 and 19 changes of the 20
        // samples means it flickers, but not on every sample, and the sway moves the monster less
        // than 0.3 away from where it started.
        Assert.InRange(flips, 3, 19);
        Assert.NotEqual(start, monster.position);
        Assert.True(Vector3.Distance(start, monster.position) < 0.3f);
    }

    [Fact]
    public void G18_at_seven_the_ending_runs_to_the_door_and_the_end_scene()
    {
        Play play = Game.Open("SampleScene", phase: 6);
        Events events = Game.Get<Events>("Main");
        // The loops poll one second at a time, capped at 120 s for the ending flag and 60 s for
        // the door, so a broken ending fails the test instead of hanging it.
        for (int i = 0; i < 120 && !events.ending; i++) play.Survive(1f);
        Assert.True(events.ending);
        Assert.False(Game.Shown("PC_monitor"));
        Assert.Null(Game.Get<BoxCollider>("PC"));
        for (int i = 0; i < 60 && !Game.Shown("End_door"); i++) play.Survive(1f);
        Assert.True(Game.Shown("End_door"));
        Assert.True(Count("knock") > 0);
        // Touching End_door and pressing use is expected to hide the controls, show end_bg after
        // 1.1 s and load End_scene within 7 s more.
        play.Type("enter player End_door", "down use_button 0 0");
        Assert.False(Game.Shown("fixed_joystick"));
        play.Type("wait 1.1");
        Assert.True(Game.Shown("end_bg"));
        Assert.Contains("scene: End_scene", play.Type("wait 7"));
    }

    [Fact]
    public void E1_waking_zooms_in_and_the_stalker_says_hello()
    {
        Play play = Game.Open("End_scene");
        Assert.Equal("- Was i dreaming?", Game.Text("sleep_text"));
        // The scene opens zoomed in, below 2 degrees, and is expected to be back at 60 by 9.5 s.
        Assert.True(Camera.main.fieldOfView < 2f);
        play.Type("wait 9.5");
        Assert.Equal(60f, Camera.main.fieldOfView);
        Assert.True(Game.Shown("fixed_joystick"));
        Assert.False(Game.Shown("Sleep_text"));
        Assert.Equal("Untagged", Scenes.Find("PC").tag);
        // At 34.5 s (9.5 + 25) the stalker's "Hello." is shown and the PC is tagged PC_main, which
        // is why the next test waits 35 s before using the PC.
        play.Type("wait 25");
        Assert.Equal("Hello.", Game.Text("wats_text"));
        Assert.Equal("PC_main", Scenes.Find("PC").tag);
    }

    [Fact]
    public void E2_the_last_chat_moves_the_monster_and_opens_the_end_area()
    {
        Play play = Game.Open("End_scene");
        play.Type("wait 35", "enter player PC", "down use_button 0 0", "up use_button");
        Assert.True(Game.Shown("Chat_GUI"));
        play.Type("wait 10.1");
        Assert.Equal("No.", Game.Text("text_2_1"));
        string output = play.Type("wait 5");
        Assert.False(Game.Shown("Chat_GUI"));
        Assert.True(Game.Shown("end_area"));
        // When the last chat closes, the monster is expected to be placed at (0, 0, 10).
        Assert.Contains("monster at (0, 0, 10)", output);
        Assert.Equal("No.", Game.Text("wats_text"));
    }

    [Fact]
    public void E3_entering_the_end_area_brings_the_monster_by_the_player_once_and_ends_the_game()
    {
        Play play = Game.Open("End_scene");
        Game.Get<End_scene_main>("Main").Continue_end();
        // end_area is entered twice, 2 s apart. The monster is hidden, then appears at (-7, 0, 6)
        // 2.05 s later and starts a single kill, so only one "din" plays and end_bg is shown
        // rather than Dead_bg.
        play.Type("enter player Area2", "enter end_area Player", "wait 2", "enter end_area Player");
        Assert.False(Game.Shown("monster"));
        Assert.Contains("monster at (-7, 0, 6)", play.Type("wait 2.05"));
        Assert.True(Monster.prepare_killing);
        play.Type("wait 1");
        Assert.True(Game.Shown("end_bg"));
        Assert.False(Game.Shown("Dead_bg"));
        Assert.Equal(1, Count("din"));
        Assert.Contains("scene: MainMenu", play.Type("wait 7"));
    }

    [Fact]
    public void The_end_area_kills_180_seconds_after_it_opens()
    {
        Play play = Game.Open("End_scene");
        Game.Get<End_scene_main>("Main").Continue_end();
        play.Type("wait 0.02");
        Assert.True(Game.Shown("end_area"));
        // The waits give 0.02 + 179.8 = 179.82 s, just under 180, so no kill yet. After another
        // 1.3 s (181.12 s) the end screen must be shown.
        play.Type("wait 179.8");
        Assert.False(Monster.killing || Monster.isDead);
        play.Type("wait 1.3");
        Assert.True(Game.Shown("end_bg"));
    }
}

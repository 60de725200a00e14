/*
 * Tests the night loop. The scene starts with an intro zoom and HUD, and a saved phase resumes
 * without them. Servers charge while use is held and drain otherwise, and a drained server forces
 * the breakdown's bad end. Further tests cover hourly saving, stalker messages, help hints, the
 * support prompt and purchases, and Start2.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class NightTests
{
    [Fact]
    public void G1_night_starts_with_the_zoom_then_the_hud_and_phase_zero()
    {
        Play play = Game.Open("SampleScene");
        // With no saved phase the camera starts zoomed in, below 2 degrees, with the HUD hidden.
        Assert.True(Camera.main.fieldOfView < 2f);
        Assert.False(Game.Shown("fixed_joystick"));
        Assert.False(Game.Shown("server_1"));
        // The zoom is done by 7.1 seconds and the HUD is shown by 9.1.
        play.Type("wait 7.1");
        Assert.Equal(60f, Camera.main.fieldOfView);
        play.Type("wait 2");
        Assert.True(Game.Shown("fixed_joystick"));
        Assert.True(Game.Shown("server_1"));
        Assert.True(Game.Shown("time_text"));
        Events events = Game.Get<Events>("Main");
        // Phase 0 runs server_2 at speed 2.5; the phase-2 test shows 1.8.
        Assert.Equal(2.5f, Game.Get<Server>("server_2").speed);
        // Both blackout times are rolled within fixed ranges: the first from 10 to 25 and the
        // second from 35 to 45.
        Assert.InRange(events.first_zamyk, 10f, 25f);
        Assert.InRange(events.second_zamyk, 35f, 45f);
        // InvariantCulture keeps a "." decimal point whatever the locale. Counting the 9.1 seconds
        // already spent, the blackout is still off at first_zamyk + 4.9 and on by first_zamyk +
        // 9.3.
        play.Type("wait " + (events.first_zamyk - 4.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.False(Game.Get<Light_problem>("Main").light_pr);
        play.Type("wait 4.4");
        Assert.True(Game.Get<Light_problem>("Main").light_pr);
    }

    [Fact]
    public void A_saved_phase_resumes_at_its_hour_without_the_intro_and_an_unset_difficulty_is_standard()
    {
        Game.Open("SampleScene", phase: 2);
        Assert.Equal(60f, Camera.main.fieldOfView);
        Assert.True(Game.Shown("fixed_joystick"));
        Events events = Game.Get<Events>("Main");
        Assert.Equal(2, events.phase);
        Assert.Equal(1.8f, Game.Get<Server>("server_1").speed);
        Assert.Equal(2, PlayerPrefs.GetInt("Phase"));
        // These are the durations and ranges when Comp was never set.
        Assert.Equal(new[] { 10, 10, 35, 7, 35 }, events.durations);
        Assert.Equal(15f, events.range_a);
        Assert.Equal(25f, events.range_b);
    }

    [Fact]
    public void G3_a_server_drains_and_charges_while_use_is_held_at_it()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Server server = Game.Get<Server>("server_1");
        // Four seconds of idling drain the load below 1.
        play.Type("wait 4");
        Assert.True(server.load < 1f);
        server.load = 0.5f;
        Assert.Contains("loadbar_1: bar at", play.Type("enter player server_1", "down use_button 0 0", "wait 2", "up use_button"));
        // From 0.5, two seconds of holding use at the server charge it to somewhere from 0.75 to
        // 0.82, and the output reports the load bar.
        Assert.InRange(server.load, 0.75f, 0.82f);
        float held = server.load;
        play.Type("wait 2");
        // Once use is released the load only holds or falls.
        Assert.True(server.load <= held);
    }

    [Fact]
    public void A_server_does_not_charge_while_broken_or_banned_or_once_left()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Server server = Game.Get<Server>("server_2");
        server.load = 0.5f;
        // isBroken, then banned, each block charging while use is held. Leaving the server clears
        // loading.
        server.isBroken = true;
        play.Type("enter player server_2", "down use_button 0 0", "wait 1");
        Assert.True(server.load <= 0.5f);
        server.isBroken = false;
        server.banned = true;
        play.Type("wait 1");
        Assert.True(server.load <= 0.5f);
        server.banned = false;
        play.Type("exit player server_2", "wait 1");
        Assert.False(server.loading);
        Assert.True(server.load <= 0.5f);
    }

    [Fact]
    public void A_drained_server_ends_the_breakdown_unfixed()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // From 0.21 the server drains out within three seconds, which ends like an unrepaired
        // breakdown: safepoint 0 and the monster active.
        Game.Get<Server>("server_3").load = 0.21f;
        play.Type("wait 3");
        Assert.True(Game.Get<Server>("server_3").discharged);
        Assert.Equal(0, Game.Get<PC_main_script>("PC").safepoint);
        Assert.True(Game.Get<Monster_light_problem>("Main").monster_pr);
    }

    [Fact]
    public void G4_each_hour_saves_and_speeds_up_and_the_support_prompt_follows()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // Set after Open, which wipes PlayerPrefs.
        PlayerPrefs.SetInt("Comp", 0);
        // At 59.5 seconds the hour has not turned yet.
        play.Survive(59.5f);
        Assert.Equal(1, Game.Get<Events>("Main").phase);
        // One second later phase 2 is saved in both keys, speed drops to 1.8 and durations[2]
        // grows to 45.
        play.Type("wait 1");
        Assert.True(Game.Shown("saving_text"));
        Assert.Equal(2, PlayerPrefs.GetInt("Phase"));
        Assert.Equal(2, PlayerPrefs.GetInt("Hour"));
        Assert.Equal(1.8f, Game.Get<Server>("server_1").speed);
        Assert.Equal(45, Game.Get<Events>("Main").durations[2]);
        play.Type("wait 2");
        // Two seconds after that the support prompt opens and stops time.
        Assert.True(Game.Shown("support_GUI"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void G11_stalker_messages_come_and_close_and_the_messenger_shows_the_last()
    {
        Play play = Game.Open("SampleScene");
        Events events = Game.Get<Events>("Main");
        // The first message has arrived by 9.5 seconds and closes within 5 more.
        play.Type("wait 9.5", "click wats");
        Assert.True(Game.Shown("wats_text_UI"));
        Assert.Equal("Let's play, wait...", Game.Text("wats_text"));
        play.Type("wait 5");
        Assert.False(Game.Shown("wats_text_UI"));
        // Survives until first_zamyk + 5.5 seconds after opening, by which point the blackout
        // message "I AM HERE!" is open. It closes within 10 more.
        play.Survive(events.first_zamyk - 9f);
        Assert.Equal("I AM HERE!", Game.Text("wats_text"));
        Assert.True(Game.Shown("wats_text_UI"));
        play.Survive(10f);
        Assert.False(Game.Shown("wats_text_UI"));
    }

    [Fact]
    public void A_stalker_message_is_dropped_while_one_is_open_or_in_a_blackout()
    {
        Game.Open("SampleScene", phase: 1);
        Wats wats = Game.Get<Wats>("Main");
        wats.wats_text_cash = "first";
        wats.Message();
        wats.wats_text_cash = "second";
        // A second message while one is open is dropped, and so is one during a blackout, leaving
        // "first" in place.
        wats.Message();
        Assert.Equal("first", Game.Text("wats_text"));
        wats.Message_end();
        Game.Get<Light_problem>("Main").light_pr = true;
        wats.Message();
        Assert.Equal("first", Game.Text("wats_text"));
    }

    [Fact]
    public void G12_help_shows_the_event_hints_for_four_seconds()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // Events_show hides itself and shows the hints, which go away after four seconds.
        play.Type("click Events_show");
        Assert.True(Game.Shown("event3"));
        Assert.True(Game.Shown("safe_text"));
        Assert.False(Game.Shown("Events_show"));
        play.Type("wait 4");
        Assert.False(Game.Shown("event3"));
        Assert.True(Game.Shown("Events_show"));
    }

    [Fact]
    public void G13_support_prompt_stops_time_until_closed_and_never_returns()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Events events = Game.Get<Events>("Main");
        events.Support_start();
        // Buy_no_ads without a reported purchase leaves no_ads off, Sup at 0 and the prompt open.
        play.Type("click Buy_no_ads", "wait 3");
        Assert.True(Game.Shown("support_GUI"));
        Assert.False(events.no_ads);
        Assert.Equal(0, PlayerPrefs.GetInt("Sup"));
        // The clock is read while time is stopped; it must move only after Support_end.
        string clock = Game.Text("time_text");
        play.Type("click Support_end", "wait 1");
        Assert.NotEqual(clock, Game.Text("time_text"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sup"));
        // With Sup at 1 the prompt does not open again, and time keeps running.
        events.Support_start();
        Assert.False(Game.Shown("support_GUI"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void A_purchase_that_the_store_reports_sets_no_ads()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // A purchase reported by the store alone sets no_ads and Sup.
        Store.RecordPurchase("no_ads");
        Assert.True(Game.Get<Events>("Main").no_ads);
        Assert.Equal(1, PlayerPrefs.GetInt("Sup"));
    }

    [Fact]
    public void G19_start2_brings_a_blackout_two_seconds_later()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // The blackout starts between 1.9 and 2.1 seconds after Start2 is clicked.
        play.Type("click Start2", "wait 1.9");
        Assert.False(Game.Get<Light_problem>("Main").light_pr);
        play.Type("wait 0.2");
        Assert.True(Game.Get<Light_problem>("Main").light_pr);
    }
}

/*
 * Drives the night scene through the Game helpers. Each test opens SampleScene from a clean state
 * at a chosen phase, starts one event on its component or through the invoked methods of Events,
 * and then types enter, click, wait and down/up commands. It asserts on public fields of the
 * scene's components. The static properties look each component up by object name on every read,
 * so they return the one in the scene opened last. Outcomes that hang on random rolls rely on the
 * seed of 1 that Game.Open passes to Random.InitState.
 */
using UnityEngine;
using Xunit;

public class EventTests
{
    /// <summary>
    /// A cached static field would keep a component found before a later Game.Open, so each read
    /// re-fetches it.
    /// </summary>
    static Light_problem Light { get { return Game.Get<Light_problem>("Main"); } }
    static Brake_point Brake { get { return Game.Get<Brake_point>("Main"); } }
    static PC_main_script Pc { get { return Game.Get<PC_main_script>("PC"); } }
    static Player_script Player { get { return Game.Get<Player_script>("player"); } }
    static Death Monster { get { return Game.Get<Death>("monster"); } }

    [Fact]
    public void G5_blackout_spares_the_player_at_the_safepoint()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // Read before the blackout so the last asserts can show that the safepoint moved once the
        // event ended.
        int safepoint = Pc.safepoint;
        string output = play.Type("enter player server_1");
        // Starting the event on its component, instead of waiting for the Events timer, lets the
        // test fix the moment it begins.
        Light.Event_start();
        output = play.Type("wait 1");
        // One second in, the output holds "zamykanie", use_button is hidden and server_2 reads
        // broken. The asserts after the 15-second wait show that the break is lifted.
        Assert.Contains("zamykanie", output);
        Assert.False(Game.Shown("use_button"));
        Assert.True(Game.Get<Server>("server_2").isBroken);
        // Type runs both commands in order and asserts that neither is refused, so a missing Safe
        // object stops the test here.
        play.Type("enter player Safe" + safepoint, "wait 15");
        Assert.False(Light.light_pr);
        Assert.False(Monster.isDead || Monster.killing);
        Assert.NotEqual(safepoint, Pc.safepoint);
        // The player is still inside the old Safe object, but the safepoint has moved, so the
        // player no longer counts as safe.
        Assert.False(Player.isSafe);
        Assert.False(Game.Get<Server>("server_2").isBroken);
        Assert.InRange(Game.Get<Server>("server_2").load, 0.5f, 0.9f);
    }

    [Fact]
    public void Only_the_current_safepoint_is_safe_and_anyone_else_is_killed()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // Maps a safepoint in 1..3 to another one: 1 gives 2, 2 gives 3 and 3 gives 1, so the
        // player is never at the current one.
        int other = Pc.safepoint % 3 + 1;
        play.Type("enter player Safe" + other);
        Assert.False(Player.isSafe);
        Light.Event_start();
        // Either flag is accepted because the test does not pin whether the kill is still running
        // or already done 15.2 seconds in.
        play.Type("wait 15.2");
        Assert.True(Monster.killing || Monster.isDead);
    }

    [Fact]
    public void Servers_are_refilled_by_difficulty_and_phase_zero_gives_the_hint_once()
    {
        Play play = Game.Open("SampleScene", phase: 0);
        // Set after Game.Open because Open calls PlayerPrefs.DeleteAll; set earlier, the
        // difficulty would be wiped.
        PlayerPrefs.SetInt("Comp", 0);
        // In the night-start test the zoom and HUD are done about nine seconds in, so ten seconds
        // passes the intro before the first forced blackout.
        play.Type("wait 10");
        // Two rounds are needed: the hint must appear after the first and not after the second.
        for (int round = 0; round < 2; round++)
        {
            Light.Event_start();
            play.Type("enter player Safe" + Pc.safepoint, "wait 15.5");
            // At Comp 0 every server ends each blackout refilled to somewhere from 0.65 to 0.9.
            foreach (string s in new[] { "server_1", "server_2", "server_3" }) Assert.InRange(Game.Get<Server>(s).load, 0.65f, 0.9f);
            play.Type("wait 2");
            // Expects the hint only when round is 0. Each round takes 15.5 + 2 + 6 = 23.5 seconds.
            Assert.Equal(round == 0, Game.Shown("help_text"));
            play.Type("wait 6");
        }
    }

    [Fact]
    public void G6_monster_blackout_places_the_monster_by_the_player_and_may_count_as_safe()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        int safepoint = Pc.safepoint;
        // The monster is placed from the area the player stands in, so the player is put in Area3
        // first.
        play.Type("enter player Area3");
        Game.Get<Monster_light_problem>("Main").Event_start();
        string output = play.Type("wait 0.02");
        Assert.Contains("zamykanie", output);
        Assert.Contains("monster at (-5, 0, 6)", output);
        // Right after the event the monster's collider is off, so moving it onto the player is
        // refused; five seconds later the collider is on again.
        Assert.Contains("collider is off", play.Refused("enter monster Player"));
        play.Type("wait 5");
        Assert.True(Scenes.Find("monster").GetComponent<CapsuleCollider>().enabled);
        // Seed 1 rolls a 9, one of the two in nine that count as safe without hiding.
        play.Type("wait 10");
        // Fifteen seconds in, the blackout is over, nobody was killed and the safepoint has moved,
        // as in the plain blackout test.
        Assert.False(Light.light_pr);
        Assert.False(Monster.isDead || Monster.killing);
        Assert.NotEqual(safepoint, Pc.safepoint);
    }

    [Fact]
    public void G7_a_breakdown_is_repaired_with_the_code_and_a_wrong_key_starts_over()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // The breakdown starts with its 30-second timer, and the repair panel cannot be clicked
        // until the PC has been used.
        Brake.Event_start();
        Assert.Contains("is not shown", play.Refused("click Repair_bg_" + Brake.brokenPoint));
        Assert.Equal("30", Game.Text("timer_text"));
        // Walks to the PC, presses and releases use, and leaves it. This makes the repair panel of
        // the broken server clickable.
        play.Type("enter player PC", "down use_button 0 0", "up use_button", "exit player PC", "click Repair_bg_" + Brake.brokenPoint);
        Assert.True(Game.Shown("plan"));
        Assert.True(Game.Shown("repair_bg"));
        play.Type("wait 4.1");
        // Game.Key finds the key by its label instead of assuming that key_N shows N.
        play.Type("click " + Game.Key(Brake.textToEnter[0].text));
        // globalNumber counts the correct digits entered so far.
        Assert.Equal(1, Brake.globalNumber);
        // Picks the label "1" when the expected second digit is "0" and "0" otherwise, so the
        // click is always wrong. For example, an expected "0" clicks the key labelled "1".
        play.Type("click " + Game.Key(Brake.textToEnter[1].text == "0" ? "1" : "0"));
        Assert.Equal(0, Brake.globalNumber);
        // A wrong key sets the count back to 0 and the first digit's green channel back to 1.
        Assert.Equal(1f, Brake.textToEnter[0].color.g);
        // Entering the whole code sets fix, closes the panel and clears isBroken on the broken
        // server.
        foreach (UnityEngine.UI.Text digit in Brake.textToEnter) play.Type("click " + Game.Key(digit.text));
        Assert.True(Brake.fix);
        Assert.False(Game.Shown("repair_bg"));
        Assert.False(Game.Get<Server>("server_" + Brake.brokenPoint).isBroken);
        // After the rest of the timer the breakdown is over, and a repaired one leaves a
        // safepoint, unlike the unrepaired case that sets it to 0.
        play.Type("wait 26");
        Assert.False(Brake.broken);
        Assert.NotEqual(0, Pc.safepoint);
    }

    [Fact]
    public void An_unrepaired_breakdown_loses_the_safepoint_and_brings_the_monster()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // Shortening durations[2] to 10 before the start makes this breakdown end unrepaired
        // within the 10.1-second wait.
        Game.Get<Events>("Main").durations[2] = 10;
        Brake.Event_start();
        play.Type("wait 10.1");
        // An unrepaired breakdown ends with safepoint 0 and both the monster and the light event
        // active.
        Assert.Equal(0, Pc.safepoint);
        Assert.True(Game.Get<Monster_light_problem>("Main").monster_pr);
        Assert.True(Light.light_pr);
    }

    [Fact]
    public void The_broken_server_is_never_the_safepoint_and_only_the_code_clears_its_flag()
    {
        Game.Open("SampleScene", phase: 1);
        for (int i = 0; i < 30; i++)
        {
            // broken is cleared before each of the 30 starts, and every start must pick a
            // brokenPoint other than the safepoint.
            Brake.broken = false;
            Brake.Event_start();
            Assert.NotEqual(Pc.safepoint, Brake.brokenPoint);
        }
        // Light_problem_repair sets fix but leaves the server's isBroken set; only the keypad code
        // clears it.
        Brake.Light_problem_repair();
        Assert.True(Brake.fix);
        Assert.True(Game.Get<Server>("server_" + Brake.brokenPoint).isBroken);
    }

    [Fact]
    public void G8_fast_drain_ends_after_seven_seconds_or_at_load_043()
    {
        Play play = Game.Open("SampleScene", phase: 2);
        Events events = Game.Get<Events>("Main");
        events.event_number = 4;
        // Runs Do_event at once with event_number 4, which the asserts below show to be the fast
        // drain.
        events.InvokeRepeating("Do_event", 0f, 0f);
        play.Type("wait 0.1");
        // fast_discharging_number counts from 0, so 1 is added to build the server's object name.
        Server server = Game.Get<Server>("server_" + (events.fast_discharging_number + 1));
        Assert.Equal(0.1f, server.speed);
        // Charging keeps the load from reaching 0.43, so the seven-second limit can be tested
        // alone.
        server.loading = true;
        // At 6.9 seconds the speed is still 0.1; after 0.2 more, at 7.1 seconds, it is back to the
        // phase-2 speed of 1.8.
        play.Type("wait 6.8");
        Assert.Equal(0.1f, server.speed);
        play.Type("wait 0.2");
        Assert.Equal(1.8f, server.speed);
        server.loading = false;
        events.event_number = 4;
        events.InvokeRepeating("Do_event", 0f, 0f);
        play.Type("wait 0.02");
        server = Game.Get<Server>("server_" + (events.fast_discharging_number + 1));
        Assert.Equal(0.1f, server.speed);
        // With the load set to 0.43, the drain ends within 0.1 seconds, before the time limit.
        server.load = 0.43f;
        play.Type("wait 0.1");
        Assert.Equal(1.8f, server.speed);
    }

    [Fact]
    public void G9_holding_use_on_a_banned_server_kills_and_the_ban_lifts()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Banned_point ban = Game.Get<Banned_point>("Main");
        ban.Event_start();
        string name = "server_" + ban.bannedPoint;
        Assert.True(Game.Get<Server>(name).banned);
        // Holding use for half a second on the banned server does not kill.
        play.Type("enter player " + name, "down use_button 0 0", "wait 0.5", "up use_button");
        Assert.False(Monster.isDead || Monster.killing);
        // Holding for 1.1 seconds and waiting 0.5 more brings the monster.
        play.Type("down use_button 0 0", "wait 1.1", "up use_button", "wait 0.5");
        Assert.True(Monster.isDead || Monster.killing);
    }

    [Fact]
    public void A_ban_lasts_45_seconds_or_lifts_under_load_04()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Banned_point ban = Game.Get<Banned_point>("Main");
        ban.Event_start();
        Server banned = Game.Get<Server>("server_" + ban.bannedPoint);
        // The ban is still on at 44.9 seconds and off at 45.1.
        play.Type("wait 44.9");
        Assert.True(banned.banned);
        play.Type("wait 0.2");
        Assert.False(banned.banned);
        ban.Event_start();
        banned = Game.Get<Server>("server_" + ban.bannedPoint);
        // A load of 0.39, under 0.4, lifts a fresh ban within 0.2 seconds.
        banned.load = 0.39f;
        play.Type("wait 0.2");
        Assert.False(banned.banned);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void G10_a_combination_runs_two_events_then_checks_again(int combination)
    {
        // Phase 6 is used here. Combination 1 opens with a breakdown, which is repaired at once,
        // and combination 2 opens with a fast drain.
        Play play = Game.Open("SampleScene", phase: 6);
        Events events = Game.Get<Events>("Main");
        events.combination_number = combination;
        events.InvokeRepeating("Do_combination", 0f, 0f);
        play.Type("wait 0.1");
        Assert.True(events.isCombDoing);
        Assert.True(combination == 1 ? Brake.broken : Game.Get<Server>("server_" + (events.fast_discharging_number + 1)).speed == 0.1f);
        if (combination == 1) play.Repair();
        bool second = false;
        // Survives in half-second steps for at most 30 seconds and stops once isCombDoing clears.
        for (int i = 0; i < 60 && events.isCombDoing; i++)
        {
            play.Survive(0.5f);
            // && binds tighter than ||, so this notes any blackout, or a breakdown only in
            // combination 2, as the second event.
            second |= Light.light_pr || Brake.broken && combination == 2;
        }
        Assert.True(second);
        Assert.False(events.isCombDoing);
    }

    [Fact]
    public void G17_areas_decide_where_the_monster_appears()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        EnterArea areas = Game.Get<EnterArea>("player");
        Transform monster = Scenes.Find("monster").transform;
        // With Area4 and Area7 both entered the monster goes to ap7. After Area7 is left it goes
        // to ap4, and with no area it stays put.
        play.Type("enter player Area4", "enter player Area7");
        areas.TakePosition();
        Assert.Equal(Scenes.Find("ap7").transform.position, monster.position);
        play.Type("exit player Area7");
        areas.TakePosition();
        Assert.Equal(Scenes.Find("ap4").transform.position, monster.position);
        play.Type("exit player Area4");
        Vector3 before = monster.position;
        areas.TakePosition();
        Assert.Equal(before, monster.position);
        // TakeBackPosition sends the monster to monster_home whatever the areas are.
        areas.TakeBackPosition();
        Assert.Equal(Scenes.Find("monster_home").transform.position, monster.position);
    }
}

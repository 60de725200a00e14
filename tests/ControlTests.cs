/*
 * These tests open SampleScene through the Game helpers and feed it typed pointer commands
 * ("down", "drag", "up", "wait", "click"), then read the joystick, touch-field and button
 * components or the printed output. The test flag on Controller is expected to keep the controller
 * from writing RunAxis. Survive is used to advance time through the trailer, and each check in
 * that test follows the previous one in time.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class ControlTests
{
    static RigidbodyFirstPersonController Body { get { return Game.Get<RigidbodyFirstPersonController>("player"); } }

    [Fact]
    public void G20_joysticks_touch_field_and_button_drive_the_controller()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        // This test expects a press at (200, 150) on the fixed stick to give move input (0.5, 0),
        // and the release to set it back to zero.
        Assert.Contains("move input (0.5, 0)", play.Type("down fixed_joystick 200 150"));
        Assert.Contains("move input (0, 0)", play.Type("up fixed_joystick"));
        play.Type("down floating_joystick 400 300");
        Assert.True(Game.Shown("floating_background"));
        Assert.Equal(new Vector3(400, 300, 0), Scenes.Find("floating_background").transform.position);
        play.Type("drag floating_joystick 400 350");
        // The drag point is 50 units above the press point at (400, 300), and the test expects 0.5
        // on y.
        Assert.Equal(0.5f, Game.Get<FloatingJoystick>("floating_joystick").inputVector.y, 3);
        play.Type("up floating_joystick");
        Assert.False(Game.Shown("floating_background"));
        // The look input is the drag from (10, 10) to (30, 15), so (30 - 10, 15 - 10) = (20, 5).
        Assert.Contains("look input (20, 5)", play.Type("down touch_field 10 10", "drag touch_field 30 15"));
        play.Type("down fixed_button 0 0");
        Assert.True(Game.Get<FixedButton>("fixed_button").Pressed);
        play.Type("up fixed_button");
        Assert.False(Game.Get<FixedButton>("fixed_button").Pressed);
    }

    [Fact]
    public void The_stick_stays_in_the_unit_circle()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        FixedJoystick stick = Game.Get<FixedJoystick>("fixed_joystick");
        play.Type("down fixed_joystick 450 550");
        // A press far outside the stick is expected to be scaled down to length 1 while keeping
        // its direction. An x of 0.6 at length 1 means the vector is (0.6, 0.8), a 3:4 ratio of x
        // to y.
        Assert.Equal(1f, stick.inputVector.magnitude, 3);
        Assert.Equal(0.6f, stick.inputVector.x, 3);
    }

    [Fact]
    public void Controller_leaves_the_run_axis_alone_in_test_mode()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        Game.Get<Controller>("player").test = true;
        Body.RunAxis = new Vector2(0.3f, 0.3f);
        // Without the test flag, this press and the 0.1 s wait would be expected to change
        // RunAxis. The assertion checks that the 0.3 set by hand survives.
        play.Type("down fixed_joystick 250 150", "wait 0.1");
        Assert.Equal(0.3f, Body.RunAxis.x);
    }

    [Fact]
    public void The_look_drag_is_zero_once_the_finger_stops_or_lifts()
    {
        Play play = Game.Open("SampleScene", phase: 1);
        FixedTouchField field = Game.Get<FixedTouchField>("touch_field");
        play.Type("down touch_field 10 10", "drag touch_field 20 10");
        // TouchDist is the movement since the last pointer position: 20 - 10 = 10 on x. It falls
        // back to zero after a 0.02 s wait with no new drag.
        Assert.Equal(10f, field.TouchDist.x);
        play.Type("wait 0.02");
        Assert.Equal(0f, field.TouchDist.magnitude);
        play.Type("drag touch_field 25 10", "up touch_field", "wait 0.02");
        Assert.Equal(0f, field.TouchDist.magnitude);
    }

    [Fact]
    public void G21_the_trailer_moves_the_camera_dashes_the_monster_by_and_kills()
    {
        Play play = Game.Open("SampleScene", phase: 1, seed: 3);
        Transform player = Scenes.Find("player").transform;
        Vector3 start = player.position;
        play.Type("click Trailer_start");
        // The waits add up: the player has moved after 20 s, the monster is at ap8 at 24.5 s and
        // back home at 27.5 s, and server_3 is loading at 42.5 s. The monster must still be
        // neither killing nor dead at that point, and it is dead 3.5 s later.
        play.Survive(20f);
        Assert.True(Vector3.Distance(start, player.position) > 1f);
        play.Survive(4.5f);
        Assert.True(Vector3.Distance(Scenes.Find("ap8").transform.position, Scenes.Find("monster").transform.position) < 0.3f);
        play.Survive(3f);
        Assert.True(Vector3.Distance(Scenes.Find("monster_home").transform.position, Scenes.Find("monster").transform.position) < 0.3f);
        play.Survive(15f);
        Assert.True(Game.Get<Server>("server_3").loading);
        Assert.False(Game.Get<Death>("monster").killing || Game.Get<Death>("monster").isDead);
        play.Type("wait 3.5");
        Assert.True(Game.Get<Death>("monster").isDead);
    }
}

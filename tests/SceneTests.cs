/*
 * Checks that the Time_main clock starts at 12:00 AM and shows 01:00 AM after minute is set to 59.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void G2_clock_shows_twelve_then_one_after_the_hour()
    {
        Game.Open("SampleScene");
        EngineLoop.Run(0.5f);
        Text clock = Game.Get<Text>("time_text");
        Assert.Equal("12:00 AM", clock.text);
        Game.Get<Time_main>("Main").minute = 59;
        EngineLoop.Run(1f);
        Assert.Equal("01:00 AM", clock.text);
    }
}

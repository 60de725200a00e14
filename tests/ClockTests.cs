using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClockTests
{
    [Fact]
    public void Clock_shows_twelve_then_one_after_the_hour()
    {
        PlayerPrefs.DeleteAll();
        GameObject main = new GameObject("Main");
        Time_main clock = main.AddComponent<Time_main>();
        clock.secondEqual = 1f;
        clock.time_text = new GameObject("time_text").AddComponent<Text>();
        clock.dach = new GameObject("dach");
        clock.light = new GameObject("light");
        EngineLoop.Run(1.5f);
        Assert.Equal("12:00 AM", clock.time_text.text);
        EngineLoop.Run(60f);
        Assert.Equal("01:00 AM", clock.time_text.text);
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Theory]
    [InlineData("MainMenu")]
    [InlineData("SampleScene")]
    [InlineData("End_scene")]
    public void Each_scene_loads_and_its_scripts_start(string scene)
    {
        Play play = Game.Open(scene);
        Assert.Contains("scene: " + scene, play.Changes());
        EngineLoop.Run(1f);
    }

    [Fact]
    public void G2_clock_shows_twelve_then_one_after_the_hour()
    {
        Game.Open("SampleScene");
        EngineLoop.Run(1.5f);
        Text clock = Game.Get<Text>("time_text");
        Assert.Equal("12:00 AM", clock.text);
        Game.Get<Time_main>("Main").minute = 59;
        EngineLoop.Run(1f);
        Assert.Equal("01:00 AM", clock.text);
    }
}

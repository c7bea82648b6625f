/*
 * Checks the Menu, Loading and GameOver scenes built by Game.Build. Return on Menu resets vida to
 * 3 and loads Loading. Loading shows vida and loads World-1 after about 3 s. GameOver plays its
 * sound, resets totalPontS to "000000" and loads Menu after about 3 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Stage
{
    [Fact]
    public void MenuResetsLivesAndReturnLoadsLoading()
    {
        ControladorIU.vida = 0;
        Game.Build("Menu");
        Hold(1 / 60f, KeyCode.Return);
        Assert.Equal(3, ControladorIU.vida);
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void LoadingShowsLivesThenLoadsWorldAfterThreeSeconds()
    {
        ControladorIU.vida = 2;
        Game.Build("Loading");
        var text = Object.FindObjectOfType<Text>();
        Run(2.95f);
        Assert.Equal("2", text.text);
        Assert.Null(Scene);
        Run(0.1f);
        // Nothing is loaded at 2.95 s, and World-1 is loaded by 3.05 s.
        Assert.Equal("World-1", Scene);
    }

    [Fact]
    public void GameOverPlaysItsSoundClearsTheScoreThenLoadsTheMenu()
    {
        ControladorIU.totalPontS = "001200";
        Game.Build("GameOver");
        Engine.Frames(1);
        Assert.True(Object.FindObjectOfType<GameOver>().gameover.isPlaying);
        Assert.Equal("000000", ControladorIU.totalPontS);
        Run(2.9f);
        Assert.Null(Scene);
        Run(0.1f);
        Assert.Equal("Menu", Scene);
    }
}

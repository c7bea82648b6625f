using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreenTests : Stage
{
    [Fact]
    public void MenuResetsLivesAndReturnLoadsLoading()
    {
        ControladorIU.vida = 0;
        new GameObject("Menu").AddComponent<Menu>();
        Engine.Held.Add(KeyCode.Return);
        Engine.Frames(1);
        Assert.Equal(3, ControladorIU.vida);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }
}

/*
 * Checks coins, score popups, the ControladorIU HUD, pits, pipes and the Controlador hero-kind
 * value. Results are read from HUD text fields, from statics such as ControladorIU.vida and
 * Controlador.escolher, and from the Scene name the base class reports as loaded. Some tests load
 * scenes through SceneManager, then rebuild the HUD with Game.Hud to check which values survive
 * the load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Stage
{
    [Fact]
    public void BlockCoinRisesSoundsThenIsCountedAndGoes()
    {
        var hud = Game.Hud("400");
        var coin = Spawn(Game.moeda, 0, 1);
        Engine.Frames(1);
        Assert.True(coin.GetComponent<PegarMoeda>().coin.isPlaying);
        // On its first frame the coin plays its sound and moves up faster than 3.5.
        Assert.True(coin.GetComponent<Rigidbody2D>().velocity.y > 3.5f);
        Run(0.65f);
        Assert.Equal("00", hud.moeda.text);
        Run(0.03f);
        Assert.Equal("01", hud.moeda.text);
        Assert.True(coin);
        Run(0.03f);
        Assert.False(coin);
        // The count is still "00" at 0.65 s and "01" at 0.68 s while the coin still exists. By
        // 0.71 s the coin is gone and the score is 200.
        Assert.Equal("000200", hud.pont.text);
    }

    [Fact]
    public void SecretCoinGivesPointsAndACoinToTheHeroWalkingIntoIt()
    {
        Game.Ground(-5, 5);
        Game.Camera();
        var hud = Game.Hud("0");
        var secreto = Game.ControladorSecreto();
        // The coin at 0.5 lies in the path of the hero walking right.
        var coin = Game.MoedaPis(0.5f);
        Hold(0.5f, KeyCode.RightArrow);
        Assert.True(secreto.coin.isPlaying);
        Assert.Equal(("000200", "01"), (hud.pont.text, hud.moeda.text));
        Assert.False(coin);
    }

    [Theory]
    [InlineData(200, "000200")]
    [InlineData(50, "000000")]
    public void ScorePopupFloatsAddsOnlyHundredsOrMoreAndGoes(int value, string score)
    {
        var hud = Game.Hud("400");
        var popup = Spawn(Game.pontos, 0, 1);
        // ponto is set before any frame runs. 200 is added to the score, but 50 adds nothing.
        popup.GetComponent<PontosOb>().ponto = value;
        Run(0.4f);
        Assert.Equal(score, hud.pont.text);
        Assert.True(popup.transform.position.y > 1.1f);
        Run(0.45f);
        // The popup has risen above 1.1 by 0.4 s and is gone by 0.85 s.
        Assert.False(popup);
    }

    [Fact]
    public void HudPadsScoreAndCoinsAndCarriesThemAndTheTimeToTheNextScene()
    {
        var hud = Game.Hud("400");
        Engine.Frames(1);
        hud.Pontuacao(150);
        // The score is zero-padded to six digits, so 150 shows as 000150.
        Assert.Equal("000150", hud.pont.text);
        hud.Pontuacao(1000);
        for (int n = 0; n < 10; n++) hud.Moedas();
        Run(1);
        // 150 + 1000 shows as 001150, ten Moedas calls show 10, and after 1 s the timer is down
        // from 400 to 399.
        Assert.Equal(("001150", "10", "399"), (hud.pont.text, hud.moeda.text, hud.tempo.text));
        SceneManager.LoadScene("World-1-Secreto");
        Engine.Frames(1);
        var next = Game.Hud("0");
        Run(1);
        // After World-1-Secreto loads, a HUD built with "0" still shows the carried score and
        // coins. Its time continues from 399 to 398.
        Assert.Equal(("001150", "10", "398"), (next.pont.text, next.moeda.text, next.tempo.text));
        SceneManager.LoadScene("World-1");
        Engine.Frames(1);
        var fresh = Game.Hud("400");
        Engine.Frames(1);
        // After World-1 loads, a HUD built with "400" shows 400, so the time is not carried there.
        Assert.Equal("400", fresh.tempo.text);
    }

    [Fact]
    public void HudLoadsGameOverOneSecondAfterTheLastLife()
    {
        ControladorIU.vida = 0;
        Game.Hud("400");
        Run(0.95f);
        Assert.Null(Scene);
        Run(0.1f);
        // With no lives left, nothing is loaded at 0.95 s, and GameOver is loaded by 1.05 s.
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void PitTakesALifeFromAHeroAndDestroysAnythingElse()
    {
        Game.Camera();
        // The pit lies below at y -1.5, so anything spawned above it falls in.
        Game.Block("Pit", 0, -1.5f, 1, 0.2f).AddComponent<Respawn>();
        var goomba = Game.Goomba(0.3f);
        Run(0.7f);
        Assert.False(goomba);
        // The goomba falling in is destroyed, and vida stays at 3.
        Assert.Equal(3, ControladorIU.vida);
        Spawn(Game.mario, 0, 0);
        Run(0.7f);
        Assert.Equal(2, ControladorIU.vida);
        // A hero falling in costs one life and loads Loading.
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void DownPipeSinksTheHeroStandingOnItIntoTheSecretLevel()
    {
        Game.Ground(-5, 5);
        Game.Camera();
        var cano = Game.Cano(0);
        var hero = Spawn(Game.mario, 0, 0.6f);
        // 0.3 s lets the hero land on the pipe before Down is pressed.
        Run(0.3f);
        Hold(2 / 60f, KeyCode.DownArrow);
        Assert.True(hero.GetComponent<CapsuleCollider2D>().isTrigger && cano.pipe.isPlaying);
        Assert.Equal(RigidbodyType2D.Kinematic, hero.GetComponent<Rigidbody2D>().bodyType);
        Run(0.5f);
        // The hero sinks through the pipe as a Kinematic trigger.
        Assert.InRange(hero.transform.position.y, 0.2f, 0.26f);
        Assert.Null(Scene);
        Run(0.55f);
        // No scene has loaded 0.5 s after the press, and World-1-Secreto is loaded 0.55 s later.
        Assert.Equal("World-1-Secreto", Scene);
    }

    [Fact]
    public void SidePipeSlidesTheHeroWalkingIntoItToThePipeExit()
    {
        Game.Ground(-5, 5);
        Game.Camera();
        var cano = Game.CanoSubir(1);
        var hero = Spawn(Game.mario, 0.4f, 0.08f);
        Hold(0.5f, KeyCode.RightArrow);
        Assert.True(hero.GetComponent<CapsuleCollider2D>().isTrigger && cano.pipe.isPlaying);
        Assert.Equal(RigidbodyType2D.Kinematic, hero.GetComponent<Rigidbody2D>().bodyType);
        Run(0.4f);
        // 0.4 s later the hero is between 0.1 and 0.3 to the right of cano.pos.
        Assert.InRange(hero.transform.position.x, cano.pos.position.x + 0.1f, cano.pos.position.x + 0.3f);
        Run(0.5f);
        Assert.Equal("World-1 Saida do cano", Scene);
    }

    [Theory]
    [InlineData("Mario", 0)]
    [InlineData("BigMario(Clone)", 1)]
    [InlineData("MarioImune(Clone)", 2)]
    [InlineData("BigMarioImune(Clone)", 3)]
    [InlineData("BigMarioF(Clone)", 4)]
    public void ControladorKeepsTheHeroKindOnScreen(string hero, int kind)
    {
        // Resetting to -1 keeps a value left from another test from passing.
        Controlador.escolher = -1;
        new GameObject("Controlador").AddComponent<Controlador>();
        // An empty GameObject with only the name is enough. The expected index for each name comes
        // from the InlineData rows.
        new GameObject(hero);
        Engine.Frames(1);
        Assert.Equal(kind, Controlador.escolher);
    }

    [Fact]
    public void SecretLevelAndPipeExitSpawnTheKeptHeroKind()
    {
        // escolher 4 is the BigMarioF kind, as the previous test's table shows.
        Controlador.escolher = 4;
        Game.Camera();
        Game.ControladorSecreto();
        Engine.Frames(1);
        Assert.NotNull(GameObject.Find("BigMarioF(Clone)"));
        SceneManager.LoadScene("World-1 Saida do cano");
        Engine.Frames(1);
        Game.Camera();
        Game.CanoSaida();
        Engine.Frames(1);
        var body = GameObject.Find("BigMarioF(Clone)").GetComponent<Rigidbody2D>();
        Run(0.5f);
        Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
        Assert.InRange(body.transform.position.y, 0.3f, 0.36f);
        Run(0.55f);
        // At the pipe exit the hero stays Kinematic while rising to 0.3 to 0.36. By 1.05 s it is
        // Dynamic again.
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
    }
}

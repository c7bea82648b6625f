/*
 * Checks Goomba and Tartaruga behaviour against each hero form, fireballs and walls. Level places
 * the hero and the Game factories place the enemies at a given x. Outcomes are read from component
 * state, such as Animator bools, collider sizes and trigger flags, Rigidbody2D velocity signs,
 * modoCasco, andar and angulo, and from which objects still exist after the frames run. Form
 * changes of the hero show up as the old object gone and a "Mario(Clone)" present.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Stage
{
    [Fact]
    public void GoombaWakesNearTheHeroWalksToHimAndKillsTheSmallHero()
    {
        var hero = Level(Game.mario, 0, 0.08f);
        var goomba = Game.Goomba(3.2f).transform;
        Run(0.2f);
        // With the hero 3.2 away, the goomba has not moved after 0.2 s.
        Assert.Equal(3.2f, goomba.position.x, 3);
        // Moving the hero to 0.4 brings it close enough to set the goomba walking toward it.
        hero.transform.position = new Vector2(0.4f, 0.08f);
        Run(5.5f);
        Assert.True(hero.GetComponent<Mario>().morto);
        float stopped = goomba.position.x;
        Assert.InRange(stopped, 0.55f, 0.59f);
        Run(0.5f);
        // Once the small hero is morto, the goomba stops between 0.55 and 0.59 and stays at
        // exactly that x for another 0.5 s.
        Assert.Equal(stopped, goomba.position.x);
    }

    [Fact]
    public void GoombaTurnsAtWhatIsAheadAndItsRayMakesTheBigHeroSmall()
    {
        var hero = Level(Game.bigMario, 0, 0.16f);
        var goomba = Game.Goomba(1);
        // The wall at 0.8 stands between the hero at 0 and the goomba at 1.
        Game.Block("Wall", 0.8f, 0.08f);
        Run(0.5f);
        Assert.Equal(0, goomba.angulo);
        // angulo 0 and an x past its start at 1 mean the goomba turned back at the wall.
        Assert.True(goomba.transform.position.x > 1);
        // At 0.17 the goomba is right beside the big hero at 0. One frame must then replace the
        // big hero with a Mario clone.
        goomba.transform.position = new Vector2(0.17f, 0.08f);
        Engine.Frames(1);
        Assert.False(hero);
        Assert.NotNull(GameObject.Find("Mario(Clone)"));
    }

    [Fact]
    public void HeroLandingOnTheGoombaSquashesIt()
    {
        // The hero drops from y 0.5 onto the goomba at x 0.
        Level(Game.mario, 0, 0.5f);
        var goomba = Game.Goomba(0);
        Run(0.3f);
        Assert.True(goomba.GetComponent<Animator>().GetBool("Esmagado"));
        // The squashed collider height is exactly 0.06762766, and a Pontos clone shows the points.
        Assert.Equal(0.06762766f, goomba.GetComponent<BoxCollider2D>().size.y);
        Assert.NotNull(GameObject.Find("Pontos(Clone)"));
        Run(0.5f);
        // The squashed goomba is gone within 0.8 s of the start.
        Assert.False(goomba);
    }

    [Fact]
    public void BigHeroLandingOnEnemiesSquashesTheGoombaAndShellsTheTartaruga()
    {
        Level(Game.bigMario, 0, 0.6f);
        // A second bigMario at x 1 lands on the tartaruga while the first lands on the goomba.
        Spawn(Game.bigMario, 1, 0.6f);
        var (goomba, tartaruga) = (Game.Goomba(0), Game.Tartaruga(1));
        Run(0.3f);
        Assert.True(goomba.GetComponent<Animator>().GetBool("Esmagado") && tartaruga.modoCasco);
        // No Mario clone means neither big hero was shrunk by landing.
        Assert.Null(GameObject.Find("Mario(Clone)"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void StarHeroFlipsTheGoombaAndKnocksItAwayFromHim(int side)
    {
        Level(Game.marioImune, 0, 0.08f);
        // The goomba is placed 0.16 to the right (side 1) or left (side -1) of the hero at 0.
        var goomba = Game.Goomba(0.16f * side);
        Engine.Frames(1);
        Assert.Equal(-1, goomba.transform.localScale.y);
        Assert.True(goomba.GetComponent<BoxCollider2D>().isTrigger);
        // Within one frame it is flipped (scale y -1), its collider is a trigger, and its x
        // velocity has the sign of side, away from the hero.
        Assert.Equal(side, System.Math.Sign(goomba.GetComponent<Rigidbody2D>().velocity.x));
        Run(1);
        Assert.False(goomba);
    }

    [Theory]
    [InlineData("small")]
    [InlineData("grown")]
    [InlineData("shrunk")]
    public void TartarugaWalksToTheSmallHeroAndKillsHimButNotTheBigHero(string hero)
    {
        // In the "shrunk" row the hero starts as bigMario and is made small by Morto before the
        // tartaruga reaches it.
        var start = Level(hero == "shrunk" ? Game.bigMario : Game.mario);
        var camera = Object.FindObjectOfType<CameraSegue>();
        var tartaruga = Game.Tartaruga(1);
        // In the "grown" row, a CogumeloVermelho-tagged block right beside the hero is taken on
        // the first frame, as in HeroTests.SmallHeroTakesAPowerUp.
        if (hero == "grown") Game.Block("Mushroom", 0.16f, 0.08f).tag = "CogumeloVermelho";
        Engine.Frames(1);
        if (hero == "shrunk") start.GetComponent<BigMario>().Morto();
        Run(1.5f);
        Assert.False(camera.die.isPlaying);
        Run(0.3f);
        // No die music plays at 1.5 s. By 1.8 s, die plays with fundo stopped for the small and
        // shrunk heroes, but not for the grown one.
        Assert.Equal(hero != "grown", camera.die.isPlaying && !camera.fundo.isPlaying);
        Assert.Equal(0, tartaruga.angulo);
    }

    [Fact]
    public void HeroTouchMakesTheTartarugaAShellThatMovesAndOnlyAMovingShellKills()
    {
        var hero = Level(Game.mario, 0, 0.6f);
        var tartaruga = Game.Tartaruga(0);
        Run(0.3f);
        // The touch turns it into a shell that is already moving (andar) and plays chute.
        Assert.True(tartaruga.modoCasco && tartaruga.andar && tartaruga.chute.isPlaying);
        Assert.Equal(0.09253514f, tartaruga.GetComponent<BoxCollider2D>().size.y);
        float x = tartaruga.transform.position.x;
        Run(0.1f);
        // In 0.1 s the shell covers 0.2 in either direction, about 2 units per second, checked to
        // 2 decimals.
        Assert.Equal(0.2f, System.Math.Abs(tartaruga.transform.position.x - x), 2);

        Object.Destroy(tartaruga.gameObject);
        var resting = Game.Tartaruga(-1);
        (resting.modoCasco, resting.transform.position, hero.transform.position) = (true, new Vector2(-1, 0.05f), new Vector2(-0.83f, 0.08f));
        Run(0.2f);
        // A shell that is not moving does not kill the hero.
        Assert.False(hero.GetComponent<Mario>().morto);
        (resting.andar, resting.angulo) = (true, 0);
        Run(0.2f);
        Assert.True(hero.GetComponent<Mario>().morto);
    }

    [Theory]
    [InlineData("Fireball", 1)]
    [InlineData("Fireball", -1)]
    [InlineData("MarioImune", -1)]
    public void FireballOrStarHeroFlipsTheTartarugaAwayFromTheHit(string by, int side)
    {
        Level(by == "Fireball" ? Game.fireball : Game.marioImune, 0, 0.08f);
        var tartaruga = Game.Tartaruga(0.12f * side);
        // In the fireball case the tartaruga is at 0.12 * side. In the star case it is 0.04
        // further out, at 0.16 * side.
        tartaruga.transform.position = new Vector2(0.12f * side + (by == "Fireball" ? 0 : 0.04f * side), 0.12f);
        Engine.Frames(1);
        // Flipped means localScale.y is exactly -0.8284302.
        Assert.Equal(-0.8284302f, tartaruga.transform.localScale.y);
        Assert.True(tartaruga.modoCasco && tartaruga.GetComponent<BoxCollider2D>().isTrigger);
        // The expected sign is side for a fireball. For the star hero it is 1, and that case runs
        // only with side -1.
        Assert.Equal(by == "Fireball" ? side : 1, System.Math.Sign(tartaruga.GetComponent<Rigidbody2D>().velocity.x));
        Run(1);
        Assert.False(tartaruga);
    }

    [Fact]
    public void FireballDestroysAGoomba()
    {
        Level(Game.fireball, 0, 0.08f);
        var goomba = Game.Goomba(0.12f);
        // A single frame with the goomba 0.12 from the fireball is enough to destroy it.
        Engine.Frames(1);
        Assert.False(goomba);
    }
}

/*
 * Covers the player forms spawned by Level: small, big, fire and star variants. Hold drives the
 * arrow keys, Space and D to test walking, turning, crouching, jumping and shooting. The tests
 * also cover taking tagged pickups, dying, the star timeouts and CameraSegue's follow rules. A
 * form change is checked by the old hero object being destroyed and a clone with the new form's
 * name existing. Positions are compared with exact values derived from fixed walk speeds; for
 * example, 0.5 s to the right moves the small hero 0.75.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HeroTests : Stage
{
    [Fact]
    public void SmallHeroWalksTurnsCrouchesAndJumps()
    {
        var hero = Level(Game.mario);
        var (mario, animator) = (hero.GetComponent<Mario>(), hero.GetComponent<Animator>());
        Hold(0.5f, KeyCode.RightArrow);
        // 0.5 s of walking right reaches x 0.75, which is 1.5 units per second from 0.
        Assert.Equal(0.75f, hero.transform.position.x, 3);
        Assert.True(animator.GetBool("Andar") && animator.GetBool("Nochao"));
        Hold(0.2f, KeyCode.LeftArrow);
        Assert.Equal(180, hero.transform.eulerAngles.y);
        // 0.2 s of walking left at the same speed brings the hero back 0.3 to 0.45, and it is
        // turned to y 180.
        Assert.Equal(0.45f, hero.transform.position.x, 3);
        Hold(1 / 60f, KeyCode.DownArrow);
        Assert.True(mario.descer);
        Hold(0.2f, KeyCode.Space);
        Assert.True(mario.pulo.isPlaying);
        Assert.True(hero.transform.position.y > 0.5f);
        // In the air, both Nochao and Andar are false.
        Assert.False(animator.GetBool("Nochao") || animator.GetBool("Andar"));
    }

    [Fact]
    public void SmallHeroStopsAtTheViewsLeftEdgeAndBeforeWhatIsAhead()
    {
        var hero = Level(Game.mario, -1.9f);
        Game.Block("Wall", -1.6f, 0.08f);
        Hold(1, KeyCode.LeftArrow);
        // edge is the world x of the camera view's left side plus 0.1. The hero must stop at most
        // 0.03 short of it.
        float edge = Camera.main.ViewportToWorldPoint(default).x + 0.1f;
        Assert.InRange(hero.transform.position.x, edge - 0.03f, edge);
        Hold(1, KeyCode.RightArrow);
        // Walking right stops 0.05 to 0.085 left of -1.6 - 0.08 = -1.68, that is between -1.765
        // and -1.73.
        Assert.InRange(hero.transform.position.x, -1.6f - 0.08f - 0.085f, -1.6f - 0.08f - 0.05f);
    }

    [Theory]
    [InlineData("CogumeloVermelho", "BigMario(Clone)")]
    [InlineData("Flor", "BigMarioF(Clone)")]
    [InlineData("Estrela", "MarioImune(Clone)")]
    public void SmallHeroTakesAPowerUp(string tag, string form)
    {
        var hero = Level(Game.mario);
        // The pickup is placed 0.16 to the right, within reach on the first frames.
        var pickup = Game.Block("Pickup", 0.16f, 0.08f);
        pickup.tag = tag;
        Engine.Frames(2);
        Assert.False(hero);
        Assert.False(pickup);
        // The new form appears at the old hero's x of 0.
        Assert.Equal(0, GameObject.Find(form).transform.position.x, 3);
    }

    [Fact]
    public void SmallHeroDiesThenLosesALifeAndReloads()
    {
        var hero = Level(Game.mario);
        var camera = Object.FindObjectOfType<CameraSegue>();
        Engine.Frames(1);
        hero.GetComponent<Mario>().Morto();
        Assert.True(camera.die.isPlaying && !camera.fundo.isPlaying);
        Assert.True(hero.GetComponent<Animator>().GetBool("Morte") && hero.GetComponent<CapsuleCollider2D>().isTrigger);
        Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y > 0);
        Run(1.85f);
        Assert.Equal(3, ControladorIU.vida);
        // At 1.85 s vida is still 3 and the hero has fallen below 0. By 1.95 s vida is 2, Loading
        // is loaded and the hero is gone.
        Assert.True(hero && hero.transform.position.y < 0);
        Run(0.1f);
        Assert.Equal(2, ControladorIU.vida);
        Assert.Equal("Loading", Scene);
        Assert.False(hero);
    }

    [Fact]
    public void BigHeroWalksWithoutShootingCrouchesJumpsAndShrinksWhenHurt()
    {
        var hero = Level(Game.bigMario);
        var capsule = hero.GetComponent<CapsuleCollider2D>();
        Hold(0.2f, KeyCode.LeftArrow, KeyCode.D);
        // The big form does not shoot, even with D held.
        Assert.Null(GameObject.Find("Fireball(Clone)"));
        // Facing left is localScale.x -1 here, unlike the small form's y rotation of 180. 0.2 s of
        // walking moves the hero 0.3.
        Assert.Equal(-1, hero.transform.localScale.x);
        Assert.Equal(-0.3f, hero.transform.position.x, 3);
        Hold(0.2f, KeyCode.DownArrow, KeyCode.LeftArrow);
        Assert.Equal(0.2009754f, capsule.size.y);
        // Crouching sets the capsule height to 0.2009754, and the held left arrow no longer moves
        // the hero.
        Assert.Equal(-0.3f, hero.transform.position.x, 3);
        Run(0.1f);
        // 0.1 s after Down is released, the height is back to 0.3104668.
        Assert.Equal(0.3104668f, capsule.size.y);
        Hold(0.2f, KeyCode.Space);
        Assert.True(hero.transform.position.y > 0.6f);
        hero.GetComponent<BigMario>().Morto();
        Engine.Frames(1);
        Assert.False(hero);
        Assert.NotNull(GameObject.Find("Mario(Clone)"));
    }

    [Theory]
    [InlineData("Flor", "BigMarioF(Clone)")]
    [InlineData("Estrela", "BigMarioImune(Clone)")]
    public void BigHeroTakesAPowerUp(string tag, string form)
    {
        var hero = Level(Game.bigMario);
        Game.Block("Pickup", 0.16f, 0.16f).tag = tag;
        Engine.Frames(2);
        Assert.False(hero);
        // ?. and ?? turn a missing BigMario into false. Only the Flor result must carry marioF
        // true.
        Assert.Equal(tag == "Flor", GameObject.Find(form).GetComponent<BigMario>()?.marioF ?? false);
    }

    [Fact]
    public void FireFormShootsTowardsItsFacingSideOnlyAfterTheCooldown()
    {
        var hero = Level(Game.bigMarioF);
        // Turning left first makes the shot go left.
        Hold(1 / 60f, KeyCode.LeftArrow);
        Hold(1 / 60f, KeyCode.D);
        var ball = GameObject.Find("Fireball(Clone)");
        Assert.Equal(hero.transform.position.x - 0.4f, ball.transform.position.x, 3);
        // The ball appears 0.4 to the left of the hero, moving at (-3, -2).
        Assert.Equal(new Vector2(-3, -2), ball.GetComponent<Rigidbody2D>().velocity);
        Object.Destroy(ball);
        Run(0.1f);
        Hold(1 / 60f, KeyCode.D);
        Assert.Null(GameObject.Find("Fireball(Clone)"));
        Run(0.3f);
        Hold(1 / 60f, KeyCode.D);
        // A press about 0.12 s after the shot does nothing, while one about 0.43 s after it fires.
        // The cooldown ends somewhere between those two presses.
        Assert.NotNull(GameObject.Find("Fireball(Clone)"));
    }

    [Fact]
    public void FireballKeepsItsSpeedBouncesExplodesOnAWallAndLastsThreeSeconds()
    {
        Game.Ground(-5, 5);
        Game.Block("Wall", 1.2f, 0.3f, 0.16f, 0.6f);
        // The stray ball at x 20 meets no wall and keeps its prefab velocity, so it shows the
        // lifetime on its own.
        var (ball, stray) = (Spawn(Game.fireball, 0, 0.5f), Spawn(Game.fireball, 20, 0.5f));
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(3, -2);
        Run(0.1f);
        Assert.True(ball.GetComponent<Fireball>().soltar.isPlaying);
        // Vertical speed is still exactly -2 after 0.1 s.
        Assert.Equal(-2, ball.GetComponent<Rigidbody2D>().velocity.y);
        Run(0.2f);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y > 0);
        Run(0.1f);
        // Meeting the wall at 1.2 sets Explodir and plays explodir.
        Assert.True(ball.GetComponent<Animator>().GetBool("Explodir") && ball.GetComponent<Fireball>().explodir.isPlaying);
        Run(0.2f);
        Assert.False(ball);
        Run(2.35f);
        Assert.True(stray);
        Run(0.1f);
        // The stray ball still exists at 0.6 + 2.35 = 2.95 s and is gone by 3.05 s.
        Assert.False(stray);
    }

    [Fact]
    public void SmallStarFormPlaysStarMusicThenTurnsSmallAfterTenSeconds()
    {
        var star = Level(Game.marioImune);
        var camera = Object.FindObjectOfType<CameraSegue>();
        Engine.Frames(1);
        Assert.True(camera.star.isPlaying && !camera.fundo.isPlaying);
        Run(10);
        Assert.False(star);
        Assert.NotNull(GameObject.Find("Mario(Clone)"));
        // After 10 s the star form is replaced by a Mario clone, and the music switches back from
        // star to fundo.
        Assert.True(camera.fundo.isPlaying && !camera.star.isPlaying);
    }

    [Theory]
    [InlineData(false, "BigMario(Clone)")]
    [InlineData(true, "BigMarioF(Clone)")]
    public void BigStarFormShootsAndEndsAfterTheFireFlagItCopied(bool fire, string after)
    {
        Level(fire ? Game.bigMarioF : Game.bigMario);
        // The Estrela-tagged block changes the big hero into BigMarioImune within the two frames.
        Game.Block("Star", 0.16f, 0.16f).tag = "Estrela";
        Engine.Frames(2);
        var star = GameObject.Find("BigMarioImune(Clone)");
        Hold(1 / 60f, KeyCode.D);
        // The star form shoots only when the form it replaced had the fire flag.
        Assert.Equal(fire, (bool)GameObject.Find("Fireball(Clone)"));
        Run(10);
        Assert.False(star);
        Assert.NotNull(GameObject.Find(after));
    }

    [Fact]
    public void BigStarFormIsStoppedOnlyOnTheSideItsRayMeetsSomething()
    {
        // The Level hero is parked far left at -4. The star hero under test is spawned separately
        // at 0, beside a wall at 0.17.
        Level(Game.bigMario, -4);
        var star = Spawn(Game.bigMarioImune, 0, 0.16f);
        Game.Block("Wall", 0.17f, 0.08f);
        Hold(0.2f, KeyCode.RightArrow);
        Assert.InRange(star.transform.position.x, 0, 0.02f);
        Hold(0.2f, KeyCode.LeftArrow);
        // Walking right is blocked, leaving x between 0 and 0.02. Walking left moves 0.28 to 0.3.
        Assert.InRange(star.transform.position.x, -0.3f, -0.28f);
    }

    [Fact]
    public void CameraFollowsThePlayerBeforeTheStarHeroAndOnlyForward()
    {
        var camera = Game.Camera().transform;
        var star = new GameObject("Star") { tag = "MarioImune" };
        var player = new GameObject("Hero") { tag = "Player" };
        (star.transform.position, player.transform.position) = (new Vector2(2, 0), new Vector2(1, 0));
        Engine.Frames(1);
        // With the player at 1 and the MarioImune-tagged object at 2, the camera goes to the
        // player, with y 0.5 and z -10.
        Assert.Equal(new Vector3(1, 0.5f, -10), camera.position);
        player.transform.position = new Vector2(0.5f, 0);
        Engine.Frames(1);
        // Moving the player back to 0.5 leaves the camera at 1, so it does not follow backward.
        Assert.Equal(1, camera.position.x);
        Object.Destroy(player);
        // Two frames let the Destroy take effect before the camera falls back to the
        // MarioImune-tagged object at 2.
        Engine.Frames(2);
        Assert.Equal(2, camera.position.x);
    }
}

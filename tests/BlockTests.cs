/*
 * Exercises the blocks made by Game.Tijolo and Game.LockBlock, the BlocoSolido they leave behind,
 * and the items it spawns, each test building its scene through Game factories and advancing the
 * game with Engine.Frames or the inherited Run and Hold helpers. Highest samples an object's y
 * once per frame, so a test can check how high a block bumps and then that it is back at its
 * start. Results are mostly read by finding clones by name with GameObject.Find, so the tests
 * depend on the spawned prefab names.
 */
using System;
using UnityEngine;
using Xunit;

public class BlockTests : Stage
{
    /// <summary>Runs that much game time and gives the highest y the object reached.</summary>
    static float Highest(Transform t, float seconds)
    {
        // Starting from the current height means a block that never moves returns its resting y.
        float top = t.position.y;
        // At 60 frames per second, 0.5 s gives 30 single-frame steps. Rounding instead of
        // truncating avoids losing a frame when seconds * 60 comes out just under a whole number.
        for (int n = 0; n < Math.Round(seconds * 60); n++)
        {
            Engine.Frames(1);
            // Unity's bool conversion of t is false once the object is destroyed, so a destroyed
            // block stops being sampled and the top reached so far is kept.
            if (t) top = Math.Max(top, t.position.y);
        }
        return top;
    }

    [Fact]
    public void BrickHitFromBelowBouncesGivesACoinEachHitThenTurnsSolid()
    {
        Level(Game.mario);
        var brick = Game.Tijolo(0, 0.64f, Game.moeda, 2);
        // The value set here is expected to come back as the escolha of the BlocoSolido checked at
        // the end.
        brick.escolher = 3;
        Hold(1 / 60f, KeyCode.Space);
        // Within 0.5 s the brick must rise to between 0.7 and 0.73, which is 0.06 to 0.09 above
        // 0.64. It must then be back at exactly 0.64.
        Assert.InRange(Highest(brick.transform, 0.5f), 0.7f, 0.73f);
        Assert.Equal(0.64f, brick.transform.position.y);
        Hold(1 / 60f, KeyCode.Space);
        Run(1);
        // The second hit uses up the count of 2 given to Tijolo and destroys the brick. The
        // counter reads "02", one coin for each hit.
        Assert.False(brick);
        Assert.Equal("02", UnityEngine.Object.FindObjectOfType<ControladorIU>().moeda.text);
        // With escolha 3 a Flor clone is expected, matching the table in
        // SolidBlockSpawnsTheItemItsEscolhaPicks.
        Assert.Equal(3, GameObject.Find("BlocoSolido(Clone)").GetComponent<BlocoSolido>().escolha);
        Assert.NotNull(GameObject.Find("Flor(Clone)"));
    }

    [Fact]
    public void BigHeroShattersTheBrickAndASideHitDoesNothing()
    {
        var hero = Level(Game.bigMario);
        var brick = Game.Tijolo(0, 0.64f, null, 1);
        // This brick sits low at x -0.5, so walking left runs into its side.
        var side = Game.Tijolo(-0.5f, 0.08f, Game.moeda, 1);
        Hold(0.2f, KeyCode.LeftArrow);
        // A side hit must leave the brick in place and spawn no Moeda clone.
        Assert.True(side && GameObject.Find("Moeda(Clone)") == null);
        // Placing the hero at x 0 puts it straight under the brick at 0.64.
        hero.transform.position = new Vector2(0, 0.16f);
        Hold(1 / 60f, KeyCode.Space);
        Run(0.3f);
        Assert.False(brick);
        // With a null item, the big hero's hit replaces the brick with a TijoloQuebrado clone.
        Assert.NotNull(GameObject.Find("TijoloQuebrado(Clone)"));
    }

    [Fact]
    public void BrokenPieceFliesAlongItsOwnRotationAndGoesAfterTwoSeconds()
    {
        var piece = Spawn(Game.tijoloQuebrado, 0, 0);
        piece.transform.eulerAngles = new Vector3(0, 0, 90);
        Engine.Frames(1);
        // The expected x velocity is -150 * 0.02 = -3, checked to 3 decimals after the 90 degree
        // turn about z.
        Assert.Equal(-150 * 0.02f, piece.GetComponent<Rigidbody2D>().velocity.x, 3);
        Run(1.9f);
        Assert.True(piece);
        Run(0.1f);
        // The piece still exists at 1.9 s and is gone by 2.0 s.
        Assert.False(piece);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void QuestionBlockBumpedFromBelowBouncesSpawnsAndBecomesASolidBlock(bool next)
    {
        Level(Game.mario);
        var block = Game.LockBlock(0, 0.64f, Game.moeda, 2, 1);
        // A null nextPrefab covers the case where nothing replaces the block, so the block must
        // still exist after both hits.
        if (!next) block.nextPrefab = null;
        Hold(1 / 60f, KeyCode.Space);
        // 0.45 s of sampling is 27 frames.
        Assert.InRange(Highest(block.transform, 0.45f), 0.7f, 0.73f);
        Assert.Equal(0.64f, block.transform.position.y);
        Hold(1 / 60f, KeyCode.Space);
        Run(1.1f);
        Assert.Equal("02", UnityEngine.Object.FindObjectOfType<ControladorIU>().moeda.text);
        // When next is true the block must be destroyed (!block is true), and when it is false the
        // block must remain.
        Assert.Equal(next, !block);
        if (!next) return;
        var solid = GameObject.Find("BlocoSolido(Clone)");
        // The last LockBlock argument, 1, reappears as the BlocoSolido escolha, and the solid
        // block takes the old y of 0.64.
        Assert.Equal((1, 0.64f), (solid.GetComponent<BlocoSolido>().escolha, solid.transform.position.y));
        Assert.NotNull(GameObject.Find("Cogumelo(Clone)"));
    }

    [Theory]
    [InlineData(1, "Cogumelo(Clone)")]
    [InlineData(2, "CogumeloVerde(Clone)")]
    [InlineData(3, "Flor(Clone)")]
    [InlineData(4, "Estrela(Clone)")]
    [InlineData(0, null)]
    public void SolidBlockSpawnsTheItemItsEscolhaPicks(int escolha, string item)
    {
        // escolha is changed right after Spawn and before any frame runs.
        Spawn(Game.blocoSolido, 0, 0.08f).GetComponent<BlocoSolido>().escolha = escolha;
        Engine.Frames(2);
        // All four names are checked on every row. Only the one matching escolha may exist, and
        // with 0 none does.
        foreach (var name in new[] { "Cogumelo(Clone)", "CogumeloVerde(Clone)", "Flor(Clone)", "Estrela(Clone)" })
            Assert.Equal(name == item, (bool)GameObject.Find(name));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MushroomRisesSlowedByVThenWalksTurnsAndRewardsTheHero(bool green)
    {
        Game.Ground(-5, 5);
        Game.Camera();
        var hud = Game.Hud("400");
        Game.Block("Wall", 1, 0.3f, 0.16f, 0.6f);
        var item = Spawn(green ? Game.cogumeloVerde : Game.cogumelo, 0, 0.08f);
        var body = item.GetComponent<Rigidbody2D>();
        // v is set on whichever of the two components the chosen prefab carries.
        if (green) item.GetComponent<CogumeloVerde>().v = 2; else item.GetComponent<Cogumelo>().v = 2;
        Run(0.9f);
        Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
        // After 0.9 s the item is still Kinematic and has risen from 0.08 to between 0.2 and 0.24.
        // By 1.1 s it has switched to Dynamic.
        Assert.InRange(item.transform.position.y, 0.2f, 0.24f);
        Run(0.2f);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Run(1.1f);
        // After reaching the wall at x 1, it has turned to y rotation 180 and has come back to
        // between 0.7 and 0.84.
        Assert.Equal(180, item.transform.eulerAngles.y);
        Assert.InRange(item.transform.position.x, 0.7f, 0.84f);
        // The hero is spawned 0.3 to the left of the item so that the two meet.
        Spawn(Game.mario, item.transform.position.x - 0.3f, 0.08f);
        Run(0.3f);
        Assert.Equal("000200", hud.pont.text);
        // Both kinds add 200 points. The green kind leaves vida one higher, at 4 instead of 3.
        Assert.Equal(green ? 4 : 3, ControladorIU.vida);
    }

    [Fact]
    public void StarRisesThenFallsBouncesAndTurnsAtAWall()
    {
        Game.Ground(-5, 5);
        Game.Block("Wall", 0.6f, 0.3f, 0.16f, 0.6f);
        var (star, back) = (Spawn(Game.estrela, 0, 0.08f), Spawn(Game.estrela, 30, 0.08f));
        // The copy at x 30 is far from the wall. Its x scale of -1 shows whether the launch
        // direction follows localScale.
        back.transform.localScale = new Vector3(-1, 1, 1);
        var body = star.GetComponent<Rigidbody2D>();
        while (body.bodyType == RigidbodyType2D.Kinematic) Engine.Frames(1);
        Assert.Equal(new Vector2(1, -2), body.velocity);
        // The launch is (1, -2). The flipped copy gets x -1, so the sign of localScale.x chooses
        // the direction.
        Assert.Equal(-1, back.GetComponent<Rigidbody2D>().velocity.x);
        Run(0.1f);
        // 0.1 s later it has bounced off the ground and is moving upward.
        Assert.True(body.velocity.y > 0);
        Run(2);
        Assert.True(body.velocity.y >= -2);
        Assert.Equal(-1, star.GetComponent<Estrela>().v.x);
        // After meeting the wall at 0.6, Estrela.v.x is -1 and the star is back to the left of
        // 0.4.
        Assert.True(star.transform.position.x < 0.4f);
    }

    [Fact]
    public void FlowerRisesOnceAndStays()
    {
        var flower = Spawn(Game.flor, 0, 0.08f).transform;
        Run(0.6f);
        float top = flower.position.y;
        Assert.InRange(top, 0.23f, 0.24f);
        Run(1);
        // The rise stops between 0.23 and 0.24 within 0.6 s, and a further second leaves y exactly
        // unchanged.
        Assert.Equal(top, flower.position.y);
    }
}

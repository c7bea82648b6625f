// The start's scenes: each is built, one object of a kind, when the scripts load it by name.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>Loads "Menu", then for each input line holds its keys for its count of 1/60 s frames and prints a line.</summary>
    public static void Main()
    {
        // Subscribed before the first load because objects are built only through this event.
        // LoadScene just marks the scene pending; the frame that follows clears the old objects
        // and raises sceneLoaded at its end.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        SceneManager.LoadScene("Menu");
        Engine.Frames(1);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // A line is keys and then a frame count: "RightArrow Space 30" holds both keys for 30
            // frames, half a second, and "none 10" holds nothing.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Keys do not carry over from line to line. A key named on two lines in a row stays
            // held across the boundary, though, so GetKeyDown is true only in the first frame of
            // the first line.
            Engine.Held.Clear();
            // words[..^1] is every word but the count. A name not in KeyCode makes Enum.Parse
            // throw, which ends the program.
            foreach (var key in words[..^1].Where(w => w != "none")) Engine.Held.Add(Enum.Parse<KeyCode>(key));
            // A line whose last word is not a number, such as "Space" alone, makes int.Parse
            // throw.
            Engine.Frames(int.Parse(words[^1]));
            // Normal forms are tagged Player and immune ones MarioImune, so both tags are tried.
            var hero = GameObject.FindGameObjectWithTag("Player") ?? GameObject.FindGameObjectWithTag("MarioImune");
            var hud = UnityEngine.Object.FindObjectOfType<ControladorIU>();
            // With no hero, the position prints as (0.00, 0.00). lives is a static field, so it
            // prints even in scenes without a HUD.
            Console.WriteLine($"scene={SceneManager.GetActiveScene().name} hero={hero?.name ?? "-"} at={(hero ? (Vector2)hero.transform.position : default)}" +
                $" score={hud?.pont.text ?? "-"} coins={hud?.moeda.text ?? "-"} time={hud?.tempo.text ?? "-"} lives={ControladorIU.vida}");
        }
    }

    /// <summary>
    /// Called with each loaded scene's name; a name not listed builds nothing and leaves the scene
    /// empty.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Menu":
                new GameObject("Menu").AddComponent<Menu>();
                break;
            case "Loading":
                var loading = new GameObject("Loading");
                loading.AddComponent<TeladeLoading>().vida = loading.AddComponent<Text>();
                break;
            case "World-1":
                // The two grounds leave a gap from x = 8 to 9, and the Pit block, 1 wide at y =
                // -1.5, sits under it.
                Ground(-2, 8);
                Ground(9, 30);
                Block("Pit", 8.5f, -1.5f, 1, 0.2f).AddComponent<Respawn>();
                // Centred at y = 0.08 so the 0.16 tall capsule rests on the ground top at y = 0.
                // The name is reset because a copy gets "(Clone)" appended.
                UnityEngine.Object.Instantiate(mario, new Vector2(0, 0.08f), Quaternion.identity).name = "Mario";
                Camera();
                Hud("400");
                new GameObject("Controlador").AddComponent<Controlador>();
                // Tijolo at x = 1 holds coins for 2 hits; the LockBlock beside it spawns nothing
                // per bump and turns solid after its one hit.
                Tijolo(1, 0.64f, moeda, 2);
                LockBlock(2, 0.64f, null, 1, 1);
                Goomba(5);
                Tartaruga(7);
                Cano(12);
                break;
            case "World-1-Secreto":
                // No hero is instantiated here: ControladorSecreto is handed every form in marios
                // instead.
                ControladorSecreto();
                Hud("0");
                Camera();
                Ground(-2, 10);
                MoedaPis(1);
                CanoSubir(3);
                break;
            case "World-1 Saida do cano":
                CanoSaida();
                Hud("0");
                Camera();
                new GameObject("Controlador").AddComponent<Controlador>();
                Ground(-2, 10);
                break;
            case "GameOver":
                var gameOver = new GameObject("GameOver").AddComponent<GameOver>();
                gameOver.gameover = gameOver.gameObject.AddComponent<AudioSource>();
                break;
        }
    }

    public static Tijolo Tijolo(float x, float y, GameObject coin, int hits)
    {
        var tijolo = Block("Tijolo", x, y).AddComponent<Tijolo>();
        (tijolo.curve, tijolo.v, tijolo.moeda, tijolo.blocosolido, tijolo.tijoloQ, tijolo.qtd) = (bounce, 1, coin, blocoSolido, tijoloQuebrado, hits);
        return tijolo;
    }

    /// <summary>A question block that gives spawn after each bump and, after hits bumps, a solid block holding item escolher.</summary>
    public static LockBlock LockBlock(float x, float y, GameObject spawn, int hits, int escolher)
    {
        var block = Block("LockBlock", x, y).AddComponent<LockBlock>();
        (block.curve, block.v, block.distMax, block.spawnPrefab, block.nextPrefab, block.qtd, block.escolher) = (bounce, 1, 0.1f, spawn, blocoSolido, hits, escolher);
        return block;
    }

    /// <summary>Faces left (180 degrees), so that its ray looks the way it walks.</summary>
    public static Goomba Goomba(float x)
    {
        var goomba = Enemy("Goomba", x, 0.16f).AddComponent<Goomba>();
        (goomba.v, goomba.angulo, goomba.distMax, goomba.tempo, goomba.ponto) = (0.5f, 180, 0.1f, 0.5f, pontos);
        return goomba;
    }

    public static Tartaruga Tartaruga(float x)
    {
        var tartaruga = Enemy("Tartaruga", x, 0.24f).AddComponent<Tartaruga>();
        (tartaruga.v, tartaruga.angulo, tartaruga.vCasco, tartaruga.distMax, tartaruga.forcaR) = (0.5f, 180, 2, 0.1f, new Vector2(20, 80));
        tartaruga.chute = tartaruga.gameObject.AddComponent<AudioSource>();
        return tartaruga;
    }

    /// <summary>A down pipe, its top at y = 0.4.</summary>
    public static Cano Cano(float x)
    {
        // Centred at y = 0.2 with height 0.4, so it spans 0 to 0.4 on the ground. CanoPos is a
        // zero-size box at y = 0.48, 0.08 above the pipe top.
        var cano = Block("Cano", x, 0.2f, 0.32f, 0.4f).AddComponent<Cano>();
        (cano.curve, cano.distMax, cano.pos) = (new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, -0.5f)), 0.25f, Block("CanoPos", x, 0.48f, 0, 0).transform);
        cano.pipe = cano.gameObject.AddComponent<AudioSource>();
        return cano;
    }

    public static MoedaPis MoedaPis(float x)
    {
        var coin = Block("MoedaPis", x, 0.1f);
        // A trigger, so a hero overlapping it gets OnTriggerEnter2D instead of being pushed out.
        coin.GetComponent<BoxCollider2D>().isTrigger = true;
        return coin.AddComponent<MoedaPis>();
    }

    /// <summary>A side pipe whose left side a hero walks into.</summary>
    public static CanoSubir CanoSubir(float x)
    {
        // Spans y 0 to 0.6 and x - 0.16 to x + 0.16. CanoSubirPos sits at x - 0.3, which is 0.14
        // left of the pipe's left side.
        var cano = Block("CanoSubir", x, 0.3f, 0.32f, 0.6f).AddComponent<CanoSubir>();
        (cano.curve, cano.pos) = (new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.3f)), Block("CanoSubirPos", x - 0.3f, 0.1f, 0, 0).transform);
        cano.pipe = cano.gameObject.AddComponent<AudioSource>();
        return cano;
    }

    public static ControladorSecreto ControladorSecreto()
    {
        var secreto = new GameObject("ControladorSecreto").AddComponent<ControladorSecreto>();
        (secreto.transform.position, secreto.marios, secreto.coin) = (new Vector2(0, 0.3f), marios, secreto.gameObject.AddComponent<AudioSource>());
        return secreto;
    }

    public static CanoSaida CanoSaida()
    {
        var saida = new GameObject("CanoSaida").AddComponent<CanoSaida>();
        (saida.transform.position, saida.marios, saida.curve) = (new Vector2(0, 0.1f), marios, new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.5f)));
        saida.pipe = saida.gameObject.AddComponent<AudioSource>();
        return saida;
    }

    /// <summary>Ground from x0 to x1, its top at y = 0.</summary>
    public static void Ground(float x0, float x1) => Block("Ground", (x0 + x1) / 2, -0.5f, x1 - x0, 1);

    /// <summary>
    /// With width and height 0, as for the Pos markers, the overlap test never finds any depth, so
    /// nothing is pushed out of the box.
    /// </summary>
    public static GameObject Block(string name, float x, float y, float width = 0.16f, float height = 0.16f)
    {
        var o = Solid(new GameObject(name), width, height, false);
        o.transform.position = new Vector2(x, y);
        return o;
    }

    /// <summary>A walking enemy: a box on a Dynamic body, an animator, and a trigger just over its top.</summary>
    static GameObject Enemy(string name, float x, float height)
    {
        // Centred at half its height, so its bottom rests on the ground top at y = 0.
        var o = Block(name, x, height / 2, 0.16f, height);
        o.tag = name;
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<Animator>();
        // For a Goomba, of height 0.16, the offset is 0.11, so this 0.04 high trigger spans 0.09
        // to 0.13 above the centre, 0.01 clear of the box top at 0.08.
        var top = o.AddComponent<BoxCollider2D>();
        (top.size, top.offset, top.isTrigger) = (new Vector2(0.12f, 0.04f), new Vector2(0, height / 2 + 0.03f), true);
        return o;
    }

    public static CameraSegue Camera()
    {
        var o = new GameObject("Main Camera") { tag = "MainCamera" };
        o.transform.position = new Vector3(0, 0.5f, -10);
        // A size of 1.2 gives a view 2.4 high and, at the stub's 16:9 aspect, about 4.27 wide.
        o.AddComponent<Camera>().orthographicSize = 1.2f;
        var follow = o.AddComponent<CameraSegue>();
        (follow.die, follow.fundo, follow.star) = (o.AddComponent<AudioSource>(), o.AddComponent<AudioSource>(), o.AddComponent<AudioSource>());
        follow.fundo.Play();
        return follow;
    }

    public static ControladorIU Hud(string time)
    {
        var o = new GameObject("HUD");
        // The three Text parts share one object, so GetComponent<Text> on it finds only pont; the
        // HUD script holds each one by its field.
        var hud = o.AddComponent<ControladorIU>();
        (hud.pont, hud.moeda, hud.tempo) = (o.AddComponent<Text>(), o.AddComponent<Text>(), o.AddComponent<Text>());
        (hud.pont.text, hud.moeda.text, hud.tempo.text) = ("000000", "00", time);
        return hud;
    }
}

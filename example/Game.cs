// The start: a console example that plays the engine's part on the stand-in in stubs/. It makes the
// prefabs, builds each scene when the scripts load it, and runs frames with the keys each input line
// holds. Nothing is drawn.
using System.Linq;
using UnityEngine;

public static partial class Game
{
    /// <summary>
    /// Built once, when Game is first used: field initializers run in the order written, before the
    /// static constructor below links the prefabs to one another. bigMario and bigMarioF share the
    /// BigMario script and height but are separate objects. The two immune forms carry their own
    /// tag, so a find by "Player" misses them.
    /// </summary>
    public static readonly GameObject mario = Hero<Mario>("Mario", "Player", 0.16f), bigMario = Hero<BigMario>("BigMario", "Player", 0.3104668f),
        bigMarioF = Hero<BigMario>("BigMarioF", "Player", 0.3104668f), marioImune = Hero<MarioImune>("MarioImune", "MarioImune", 0.16f),
        bigMarioImune = Hero<BigMarioImune>("BigMarioImune", "MarioImune", 0.3104668f),
        fireball = Solid(Engine.Prefab("Fireball"), 0.08f, 0.08f, true), cogumelo = Solid(Engine.Prefab("Cogumelo"), 0.16f, 0.16f, true),
        cogumeloVerde = Solid(Engine.Prefab("CogumeloVerde"), 0.16f, 0.16f, true), flor = Solid(Engine.Prefab("Flor"), 0.16f, 0.16f, false),
        estrela = Solid(Engine.Prefab("Estrela"), 0.16f, 0.16f, true), moeda = Engine.Prefab("Moeda"), pontos = Engine.Prefab("Pontos"),
        blocoSolido = Solid(Engine.Prefab("BlocoSolido"), 0.16f, 0.16f, false), tijoloQuebrado = Engine.Prefab("TijoloQuebrado");
    /// <summary>
    /// Handed unchanged to ControladorSecreto and CanoSaida in Scenes, so reordering it changes
    /// what those scripts receive.
    /// </summary>
    public static readonly GameObject[] marios = { mario, bigMario, marioImune, bigMarioImune, bigMarioF };
    /// <summary>
    /// Rises to 0.08 at 0.1 s and falls back to 0 at 0.2 s; with the linear stub curve,
    /// Evaluate(0.05) gives 0.04.
    /// </summary>
    static readonly AnimationCurve bounce = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 0.08f), new Keyframe(0.2f, 0));
    /// <summary>
    /// Climbs one block height, 0.16, over 0.5 s, then holds it, because Evaluate clamps past the
    /// last key.
    /// </summary>
    static readonly AnimationCurve rise = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.16f));

    static Game()
    {
        var m = mario.GetComponent<Mario>();
        (m.velocida, m.forcapulo, m.distMax, m.distMax2, m.obj) = (1.5f, 200, 0.1f, 0.08f, new[] { bigMario, bigMarioF, marioImune });
        var mi = marioImune.GetComponent<MarioImune>();
        (mi.velocida, mi.forcapulo, mi.distMax, mi.distMax2, mi.mario) = (1.5f, 200, 0.1f, 0.08f, mario);
        foreach (var big in new[] { bigMario, bigMarioF })
        {
            var b = big.GetComponent<BigMario>();
            (b.velocida, b.forcapulo, b.distMax, b.distMax2, b.colisor) = (1.5f, 220, 0.18f, 0.08f, big.GetComponent<CapsuleCollider2D>());
            (b.mario, b.bigMarioF, b.bigMarioImuneObj) = (mario, bigMarioF, bigMarioImune);
        }
        // Atirar is added after Hero has filled the script fields, so only these two forms get one
        // and Hero's field matching never sees it.
        foreach (var shooter in new[] { bigMarioF, bigMarioImune })
        {
            var a = shooter.AddComponent<Atirar>();
            (a.fireBall, a.velocity, a.cooldown) = (fireball, new Vector2(3, -2), 0.3f);
        }
        var bi = bigMarioImune.GetComponent<BigMarioImune>();
        (bi.velocida, bi.forcapulo, bi.distMax, bi.distMax2, bi.colisor) = (1.5f, 220, 0.18f, 0.08f, bigMarioImune.GetComponent<CapsuleCollider2D>());
        (bi.bigMarioOb, bi.bigMarioF) = (bigMario, bigMarioF);

        fireball.tag = "Fireball";
        fireball.AddComponent<Animator>();
        var f = fireball.AddComponent<Fireball>();
        (f.tempo, f.soltar, f.explodir) = (0.2f, fireball.AddComponent<AudioSource>(), fireball.AddComponent<AudioSource>());
        cogumelo.tag = "CogumeloVermelho";
        var c = cogumelo.AddComponent<Cogumelo>();
        (c.curve, c.v, c.distMax, c.velocidade, c.ponto) = (rise, 1, 0.1f, 0.8f, pontos);
        var cv = cogumeloVerde.AddComponent<CogumeloVerde>();
        (cv.curve, cv.v, cv.distMax, cv.velocidade, cv.ponto) = (rise, 1, 0.1f, 0.8f, pontos);
        flor.tag = "Flor";
        flor.AddComponent<Flor>().curve = rise;
        estrela.tag = "Estrela";
        var e = estrela.AddComponent<Estrela>();
        (e.v, e.distMax, e.curve) = (new Vector2(1, -2), 0.1f, rise);
        // Solid gave these three a Dynamic body. With Kinematic, the physics step neither applies
        // gravity to them nor moves them, and they count as solids that Dynamic bodies are pushed
        // out of. flor never had a body.
        foreach (var item in new[] { cogumelo, cogumeloVerde, estrela }) item.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        // The coin gets a Dynamic body but no collider, since it is not passed through Solid, so
        // no contact or ray can reach it.
        moeda.AddComponent<Rigidbody2D>();
        var pm = moeda.AddComponent<PegarMoeda>();
        (pm.forca, pm.coin, pm.pontos) = (200, moeda.AddComponent<AudioSource>(), pontos);
        var p = pontos.AddComponent<PontosOb>();
        (p.curve, p.ponto) = (new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.8f, 0.3f)), 200);
        blocoSolido.AddComponent<BlocoSolido>().item = new[] { cogumelo, cogumeloVerde, flor, estrela };
        tijoloQuebrado.AddComponent<Rigidbody2D>();
        tijoloQuebrado.AddComponent<TijoloQuebrado>().vec = new Vector2(30, 150);
    }

    /// <summary>A hero form: animator, body, jump sound, capsule, and its script holding them.</summary>
    static GameObject Hero<T>(string name, string tag, float height) where T : MonoBehaviour, new()
    {
        var o = Engine.Prefab(name);
        o.tag = tag;
        // Parts are read by index: the capsule must stay fourth for the size cast below.
        var parts = new Component[] { o.AddComponent<Animator>(), o.AddComponent<Rigidbody2D>(), o.AddComponent<AudioSource>(), o.AddComponent<CapsuleCollider2D>() };
        ((Collider2D)parts[3]).size = new Vector2(0.16f, height);
        var script = o.AddComponent<T>();
        // A field is filled only when its declared type is exactly a part's type. A field typed
        // Collider2D stays unset, while one typed CapsuleCollider2D gets the capsule.
        foreach (var field in typeof(T).GetFields())
            if (parts.FirstOrDefault(p => p.GetType() == field.FieldType) is Component part) field.SetValue(script, part);
        return o;
    }

    /// <summary>Gives an object a box of that size, and a Dynamic body if asked.</summary>
    public static GameObject Solid(GameObject o, float width, float height, bool body)
    {
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        // A new Rigidbody2D starts Dynamic, so gravity acts on it unless the caller changes
        // bodyType.
        if (body) o.AddComponent<Rigidbody2D>();
        return o;
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene at time 0, with the carried statics at a new game's
/// values; the pieces and prefabs are the example's.</summary>
public abstract class Stage
{
    protected Stage()
    {
        Engine.Reset();
        ControladorIU.vida = 3;
        ControladorIU.totalPontS = null;
        ControladorIU.totalMoedas = null;
        ControladorIU.totaltime = 0;
        Controlador.escolher = 0;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Runs frames of 1/60 s for that much game time.</summary>
    protected static void Run(float seconds) => Engine.Frames((int)System.Math.Round(seconds * 60));

    /// <summary>Ground with its top at y = 0, the camera, the HUD, and the hero at x, standing unless y is given.</summary>
    protected static GameObject Level(GameObject hero, float x = 0, float? y = null)
    {
        Game.Ground(-5, 5);
        Game.Camera();
        Game.Hud("400");
        return Spawn(hero, x, y ?? hero.GetComponent<Collider2D>().size.y / 2);
    }

    protected static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector2(x, y), Quaternion.identity);

    /// <summary>Holds the keys for that much game time, then lets them go.</summary>
    protected static void Hold(float seconds, params KeyCode[] keys)
    {
        Engine.Held.UnionWith(keys);
        Run(seconds);
        Engine.Held.Clear();
    }
}

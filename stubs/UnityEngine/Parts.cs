// Plain stand-in for the game engine: camera, animator, sound, UI text and scene loading. Nothing is
// drawn and nothing is heard: AudioSource only records that it plays, Animator only keeps its flags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;

        /// <summary>The Camera on the object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>For an orthographic camera: (0, 0) is the bottom-left corner of the view.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position) => new Vector3(
            transform.position.x + (position.x - 0.5f) * 2 * orthographicSize * aspect,
            transform.position.y + (position.y - 0.5f) * 2 * orthographicSize, position.z);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string pending;
        internal static Scene active;

        /// <summary>Tells the host that a scene was loaded, so that it builds that scene's objects.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The load is done at the end of the frame: every scene object goes, statics and prefabs stay.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending = sceneName;

        public static Scene GetActiveScene() => active;

        internal static void Loaded()
        {
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

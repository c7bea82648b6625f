// Plain stand-in for the game engine: the host's part. It makes prefabs, runs frames, holds keys and
// carries out destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public int afterFrame;
        }

        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The keys held now; the host adds and removes them between frames.</summary>
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double now;
        static int frame;

        /// <summary>An object kept out of the scene: never started or updated, and not seen by finds, rays or contacts.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Empties the scene and forgets time, keys, contacts, the active scene and a pending load; static fields stay.</summary>
        public static void Reset()
        {
            Clear();
            Held.Clear();
            heldBefore.Clear();
            SceneManager.pending = null;
            SceneManager.active = default;
            now = 0;
        }

        /// <summary>Runs count frames, each of length dt seconds.</summary>
        public static void Frames(int count, float dt = 1f / 60)
        {
            for (int n = 0; n < count; n++)
            {
                frame++;
                now += dt;
                Time.deltaTime = dt;
                pressed = new HashSet<KeyCode>(Held.Except(heldBefore));
                heldBefore = new HashSet<KeyCode>(Held);
                StartAll();
                Physics2D.Step(dt);
                StartAll();
                foreach (var b in Behaviours().Where(b => b.started))
                    if (b) Send(b, "Update");
                foreach (var r in routines.ToList())
                    if (!r.owner) routines.Remove(r);
                    else if (frame > r.afterFrame && now >= r.resumeAt) { routines.Remove(r); Resume(r); }
                foreach (var d in destroys.Where(d => now >= d.due).ToList())
                {
                    destroys.Remove(d);
                    d.obj.destroyed = true;
                    objects.Remove(d.obj);
                }
                if (SceneManager.pending != null)
                {
                    Clear();
                    SceneManager.Loaded();
                }
            }
        }

        static void Clear()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void StartAll()
        {
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        /// <summary>Calls a message if the behaviour declares it; what it throws is written out and the frame goes on.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, Any);
            if (method == null) return;
            try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void Resume(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            r.afterFrame = frame;
            r.resumeAt = r.steps.Current is WaitForSeconds w ? now + w.seconds : 0;
            routines.Add(r);
        }

        /// <summary>A fresh copy in the scene: same tag and scale, the public fields of each component copied, and
        /// references to the original's own object or components pointed at the copy's.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            var map = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
            foreach (var c in original.components.Skip(1))
                map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var from in original.components)
                for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(from);
                        f.SetValue(map[from], value is Object o && map.TryGetValue(o, out var mine) ? mine : value);
                    }
            copy.transform.position = position;
            copy.transform.eulerAngles = default;
            return copy;
        }
    }
}

// Plain stand-in for the game engine: objects, components, behaviours, time, keys and logging.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool Alive => true;

        /// <summary>A destroyed object, like a missing one, tests false.</summary>
        public static implicit operator bool(Object o) => o != null && o.Alive;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position);

        /// <summary>Takes effect at the end of the frame, or once t seconds of game time have passed.</summary>
        public static void Destroy(GameObject obj, float t = 0f) => Engine.destroys.Add((obj, Engine.now + t));

        /// <summary>The newest scene object's, so that a form swapped in finds its own parts before those of the one it replaces.</summary>
        public static T FindObjectOfType<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).LastOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>Puts a new object in the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal override bool Alive => !destroyed;
        public Transform transform => (Transform)components[0];
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Alive => gameObject.Alive;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 right => Turn(new Vector3(1, 0, 0));
        public Vector3 up => Turn(new Vector3(0, 1, 0));

        /// <summary>Moves along the object's own axes, unscaled.</summary>
        public void Translate(Vector3 translation) => position = position + Turn(translation);

        /// <summary>Turns a vector by eulerAngles: about z, then x, then y.</summary>
        Vector3 Turn(Vector3 v)
        {
            double z = eulerAngles.z * Math.PI / 180, x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
            double ax = v.x * Math.Cos(z) - v.y * Math.Sin(z), ay = v.x * Math.Sin(z) + v.y * Math.Cos(z), az = v.z;
            double by = ay * Math.Cos(x) - az * Math.Sin(x), bz = ay * Math.Sin(x) + az * Math.Cos(x);
            return new Vector3((float)(ax * Math.Cos(y) + bz * Math.Sin(y)), (float)by, (float)(-ax * Math.Sin(y) + bz * Math.Cos(y)));
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the named IEnumerator method at once, up to its first yield.</summary>
        public void StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, Engine.Any);
            Engine.Resume(new Engine.Routine { owner = this, steps = (IEnumerator)method.Invoke(this, null) });
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Return, LeftArrow, RightArrow, DownArrow, Space, D }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Held.Contains(key);

        /// <summary>True only in the first frame the key is held.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
    }

    public static class Debug
    {
        /// <summary>Draws only in the editor, so here nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}

// Stand-in for UnityEngine, so the game's scripts run without Unity: objects, components and the
// frame loop that sends the scripts their messages. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly string scene = SceneManager.loading;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            UnityPlayer.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>"/A/B": the active child B of the active root object A.</summary>
        public static GameObject Find(string path)
        {
            // A plain name without slashes finds only a root object here, where Unity's Find
            // searches every active object for it.
            IEnumerable<Transform> level = UnityPlayer.objects.Select(o => o.transform).Where(t => t.parent == null);
            Transform found = null;
            foreach (var part in path.TrimStart('/').Split('/'))
            {
                found = level.FirstOrDefault(t => t.gameObject.name == part && t.gameObject.activeSelf);
                if (found == null) return null;
                level = found.children;
            }
            return found.gameObject;
        }

        /// <summary>The message to every script of this object, as Unity's SendMessage.</summary>
        internal void SendMessage(string message, object argument) =>
            components.OfType<MonoBehaviour>().ToList().ForEach(script => UnityPlayer.Send(script, message, argument));

        internal void Destroy()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            UnityPlayer.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => UnityPlayer.Resume(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The stand-in's frame loop, for the start program; Unity has no such class.</summary>
    public static class UnityPlayer
    {
        const float FrameTime = 0.02f;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> coroutines = new();
        static float time, fixedTime;
        static int frame;

        /// <summary>Clears every scene, input, setting and clock, as a new start of the program.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(o => o.Destroy());
            SceneManager.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Physics2D.touching.Clear();
            coroutines.Clear();
            (Time.timeScale, Time.fixedDeltaTime, time, fixedTime, quit) = (1f, 0.02f, 0f, 0f, false);
            (Screen.width, Screen.height, Screen.fullScreenMode) = (1920, 1080, FullScreenMode.FullScreenWindow);
        }

        public static void Frame()
        {
            frame++;
            Input.NextFrame();
            SceneManager.LoadPending();
            var waiting = Live().Where(b => !b.started).ToList();
            // Awake waits for the next frame and comes together with Start, where Unity calls
            // Awake as soon as an active object is created or its scene loads, before any Start.
            foreach (var b in waiting.Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in waiting) { b.started = true; Send(b, "Start"); }

            float scaled = FrameTime * Time.timeScale;
            fixedTime += scaled;
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime * 0.999f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                Physics2D.Step();
            }
            Time.deltaTime = scaled;
            time += scaled;
            SendAll("Update");
            foreach (var animator in objects.ToList().SelectMany(o => o.components.OfType<Animator>()).ToList())
                animator.Step();
            foreach (var c in coroutines.ToList().Where(c => c.frame < frame && c.until <= time))
            {
                coroutines.Remove(c);
                Resume(c.owner, c.routine);
            }
        }

        static List<MonoBehaviour> Live() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>())
            .Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();

        static void SendAll(string message) => Live().Where(b => b.started).ToList().ForEach(b => Send(b, message));

        /// <summary>Calls the script's own method of that name, as Unity sends a message.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
            try
            {
                // A script without the method is skipped silently, where Unity's SendMessage logs
                // an error when no script of the object has it.
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed || !routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            coroutines.Add((owner, routine, time + wait, frame));
        }
    }
}

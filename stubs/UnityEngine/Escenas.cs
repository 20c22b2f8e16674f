// Stand-in for UnityEngine, so the game's scripts run without Unity: scenes and 2D triggers. Not
// the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public int buildIndex;

        public GameObject[] GetRootGameObjects()
        {
            string scene = name;
            return UnityPlayer.objects.Where(o => o.scene == scene && o.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action create)> build = new List<(string, Action)>();
        static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<(int buildIndex, LoadSceneMode mode)> pending = new List<(int, LoadSceneMode)>();
        static Scene active;
        internal static string loading;

        /// <summary>For the start program: the scenes in build order, each with the code that creates its objects.</summary>
        public static void SetBuild(params (string name, Action create)[] scenes)
        {
            build.Clear();
            build.AddRange(scenes);
        }

        internal static void Reset()
        {
            loaded.Clear();
            pending.Clear();
            active = default;
        }

        public static int sceneCount => loaded.Count;
        public static Scene GetSceneAt(int index) => loaded[index];
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// An unregistered name gives index -1, and LoadPending throws on the next frame, where
        /// Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadScene(build.FindIndex(s => s.name == name), mode);

        public static void LoadScene(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single) => pending.Add((buildIndex, mode));

        public static void UnloadScene(string name)
        {
            loaded.RemoveAll(s => s.name == name);
            UnityPlayer.objects.Where(o => o.scene == name).ToList().ForEach(o => o.Destroy());
        }

        internal static void LoadPending()
        {
            var now = pending.ToList();
            pending.Clear();
            foreach (var (buildIndex, mode) in now)
            {
                var scene = new Scene { name = build[buildIndex].name, buildIndex = buildIndex };
                if (mode == LoadSceneMode.Single)
                {
                    UnityPlayer.objects.ToList().ForEach(o => o.Destroy());
                    loaded.Clear();
                    active = scene;
                }
                loaded.Add(scene);
                loading = scene.name;
                build[buildIndex].create();
                loading = null;
            }
        }
    }
}

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        internal float fallSpeed;
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of that size centred on its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>One fixed step: gravity, then the trigger messages of the boxes that overlap.</summary>
        internal static void Step()
        {
            var live = UnityPlayer.objects.Where(o => o.activeInHierarchy).ToList();
            foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.fallSpeed += 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position.y -= body.fallSpeed * Time.deltaTime;
            }
            var boxes = live.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            // Every overlapping pair of enabled boxes on different objects gets trigger messages,
            // with no isTrigger flag or Rigidbody2D needed as in Unity, and no box ever pushes
            // another.
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var pair in now)
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                Tell(pair, "OnTriggerExit2D");
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
        }

        static void Tell((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            pair.a.gameObject.SendMessage(message, pair.b);
            pair.b.gameObject.SendMessage(message, pair.a);
        }
    }
}

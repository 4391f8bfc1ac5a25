// Stands in for the Unity player and the phone: scenes, the frame loop, time, touch and keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static float frameDeltaTime = 1f / 30f;
        public static bool quit;
        public static string sceneName;
        public static Action<string> onSceneLoaded;

        /// <summary>
        /// The fixed step is a constant 0.02 s here. That is Unity's default Time.fixedDeltaTime,
        /// which scripts in Unity can change.
        /// </summary>
        internal const float FixedStep = 0.02f;
        internal static int suppress;
        internal static int frameCount;
        internal static double time;
        internal static double unscaledTime;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, List<GameObject>> tagged = new Dictionary<string, List<GameObject>>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> movers = new List<Rigidbody2D>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pendingScene;
        private static double fixedClock;
        private static bool anyDestroyed;

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        // Unloads the scene (DontDestroyOnLoad objects stay), builds the new one, then wakes it.
        public static void LoadScene(string name)
        {
            Action builder;
            if (!builders.TryGetValue(name, out builder))
            {
                throw new ArgumentException("No scene is registered as '" + name + "'.");
            }
            pendingScene = null;
            FlushDestroys();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transformComponent.parentTransform == null && !go.keepOnLoad && !go.prefab && !go.destroyed)
                {
                    DestroyNow(go);
                }
            }
            Compact();
            TriggerWorld.Clear();
            Time.timeSinceLevelLoad = 0f;
            sceneName = name;
            suppress++;
            try
            {
                // The scene is built at once within this call, while SceneManager.LoadScene in
                // Unity finishes in the next frame. RequestScene, loaded at the end of Frame,
                // gives that deferred timing.
                builder();
            }
            finally
            {
                suppress--;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transformComponent.parentTransform == null)
                {
                    Sync(go);
                }
            }
            if (onSceneLoaded != null)
            {
                onSceneLoaded(name);
            }
        }

        internal static void RequestScene(string name)
        {
            if (builders.ContainsKey(name))
            {
                pendingScene = name;
            }
            else
            {
                Console.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            }
        }

        // One frame: fixed steps with their triggers, Update, coroutines, animation events, LateUpdate,
        // then the destroys and a requested scene load.
        public static void Frame()
        {
            frameCount++;
            float delta = frameDeltaTime * Time.timeScale;
            Time.unscaledDeltaTime = frameDeltaTime;
            unscaledTime += frameDeltaTime;
            time += delta;
            Time.timeSinceLevelLoad += delta;
            Time.deltaTime = delta;
            Input.BeginFrame();
            RunStarts();
            fixedClock += delta;
            Time.deltaTime = FixedStep;
            // The fixed steps catch up with all the accumulated time. Unity caps the time one
            // frame advances at Time.maximumDeltaTime, so a long frame or a large timeScale runs
            // more FixedUpdate steps here than it would in Unity.
            while (fixedClock >= FixedStep - 1e-6)
            {
                fixedClock -= FixedStep;
                Send(2);
                foreach (Rigidbody2D body in movers.ToArray())
                {
                    body.Apply();
                }
                movers.Clear();
                TriggerWorld.Step();
            }
            Time.deltaTime = delta;
            RunStarts();
            Send(0);
            int count = coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                if (coroutines[i].Ready)
                {
                    coroutines[i].Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Animator animator in animators.ToArray())
            {
                animator.Advance(delta);
            }
            animators.RemoveAll(a => !a.Pending);
            Send(1);
            FlushDestroys();
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
            }
        }

        // Runs frames until that much unscaled time has passed, or the game quits.
        public static void Run(float seconds)
        {
            double end = unscaledTime + seconds;
            while (!quit && unscaledTime < end - 1e-6)
            {
                Frame();
            }
        }

        public static void SetMouse(Vector3 screenPosition, bool button0)
        {
            Input.mouse = screenPosition;
            Input.nextHeld = button0;
        }

        public static void PressKey(KeyCode key)
        {
            Input.nextKeys.Add(key);
        }

        // Every live object of the scene, DontDestroyOnLoad ones too, depth-first, inactive included.
        public static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (go.transformComponent.parentTransform == null && !go.prefab && !go.destroyed)
                {
                    AddTree(go, list);
                }
            }
            return list;
        }

        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, false, true);
        }

        public static GameObject CreatePrefab(string name, bool ui)
        {
            return new GameObject(name, ui, true);
        }

        // Destroys everything (OnDisable still runs) and forgets scenes, time, input and PlayerPrefs.
        public static void Reset()
        {
            suppress = 0;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transformComponent.parentTransform == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            tagged.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            animators.Clear();
            colliders.Clear();
            movers.Clear();
            builders.Clear();
            TriggerWorld.Clear();
            pendingScene = null;
            sceneName = null;
            onSceneLoaded = null;
            quit = false;
            anyDestroyed = false;
            frameCount = 0;
            time = 0;
            unscaledTime = 0;
            fixedClock = 0;
            frameDeltaTime = 1f / 30f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.timeSinceLevelLoad = 0f;
            Time.timeScale = 1f;
            Input.Reset();
            PlayerPrefs.Reset();
        }

        internal static void Report(Exception e)
        {
            // Exceptions go to the console as plain text, while Unity logs them through its own
            // log as exceptions.
            Console.WriteLine(e);
        }

        // Brings every component under the object up to date with its activity.
        internal static void Sync(GameObject root)
        {
            if (suppress > 0)
            {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            AddTree(root, tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    c.SyncState();
                }
            }
        }

        internal static void Retag(GameObject go, string oldTag, string newTag)
        {
            List<GameObject> list;
            if (tagged.TryGetValue(oldTag, out list))
            {
                list.Remove(go);
            }
            if (!tagged.TryGetValue(newTag, out list))
            {
                list = new List<GameObject>();
                tagged[newTag] = list;
            }
            list.Add(go);
        }

        internal static void SendQuit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed)
                {
                    b.Call(b.messages.OnApplicationQuit, null);
                }
            }
            PlayerPrefs.Save();
            quit = true;
        }

        private static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transformComponent.children)
            {
                AddTree(child.owner, list);
            }
        }

        private static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour b in batch)
                {
                    if (b.on && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        b.Call(b.messages.Start, null);
                    }
                }
            }
        }

        // 0 Update, 1 LateUpdate, 2 FixedUpdate, to the started behaviours that are active and enabled.
        private static void Send(int message)
        {
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.on && b.started && !b.destroyed)
                {
                    MonoBehaviour.Messages m = b.messages;
                    b.Call(message == 0 ? m.Update : message == 1 ? m.LateUpdate : m.FixedUpdate, null);
                }
            }
        }

        private static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            if (anyDestroyed)
            {
                Compact();
            }
        }

        // OnDisable for what was enabled, then the object and everything under it equal null.
        private static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            anyDestroyed = true;
            GameObject go = o as GameObject;
            if ((object)go == null)
            {
                // Destroying a Transform is silently ignored here, while Unity refuses it and logs
                // an error.
                Component c = o as Component;
                if ((object)c == null)
                {
                    o.destroyed = true;
                }
                else if (!(c is Transform))
                {
                    c.destroyed = true;
                    c.SyncState();
                    c.owner.components.Remove(c);
                }
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            AddTree(go, tree);
            foreach (GameObject g in tree)
            {
                g.dying = true;
            }
            // Only OnDisable runs here, through SyncState, while Unity also sends OnDestroy to
            // each destroyed behaviour.
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    c.SyncState();
                }
            }
            Transform parent = go.transformComponent.parentTransform;
            if ((object)parent != null)
            {
                parent.children.Remove(go.transformComponent);
                go.transformComponent.parentTransform = null;
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
        }

        private static void Compact()
        {
            anyDestroyed = false;
            objects.RemoveAll(g => g.destroyed);
            foreach (List<GameObject> list in tagged.Values)
            {
                list.RemoveAll(g => g.destroyed);
            }
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
        }
    }
}

// Stands in for Unity's GameObject: components, activation, tags and the component lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool activeSelfFlag = true;
        internal readonly bool prefab;
        internal bool keepOnLoad;
        internal bool dying;
        private string tagName = "Untagged";

        public GameObject() : this("New Game Object", false, false)
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, false)
        {
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool ui, bool prefab)
        {
            objectName = name;
            this.prefab = prefab;
            transformComponent = ui ? new RectTransform() : new Transform();
            transformComponent.owner = this;
            components.Add(transformComponent);
            Host.objects.Add(this);
        }

        public Transform transform
        {
            get { return transformComponent; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformComponent; t != null; t = t.parentTransform)
                {
                    if (!t.owner.activeSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // Active in a scene (not a prefab), not being destroyed: what receives messages.
        internal bool Live
        {
            get
            {
                for (Transform t = transformComponent; ; t = t.parentTransform)
                {
                    GameObject g = t.owner;
                    if (!g.activeSelfFlag || g.dying || g.destroyed)
                    {
                        return false;
                    }
                    if (t.parentTransform == null)
                    {
                        return !g.prefab;
                    }
                }
            }
        }

        public string tag
        {
            get { return tagName; }
            set
            {
                // Any string is accepted as a tag here, while Unity throws when the tag is not
                // defined in its tag manager.
                Host.Retag(this, tagName, value);
                tagName = value;
            }
        }

        /// <summary>
        /// Any int is stored here, while Unity only takes layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }

        public bool CompareTag(string tag)
        {
            // A tag that is not defined just gives false here, while Unity also logs an error.
            return tagName == tag;
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag != value)
            {
                activeSelfFlag = value;
                Host.Sync(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                return transformComponent as RectTransform ?? SwapToRectTransform();
            }
            // Any type is instantiated here, a second Transform included, while Unity refuses to
            // add another Transform and gives null.
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Host.suppress == 0)
            {
                c.SyncState();
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        private RectTransform SwapToRectTransform()
        {
            Transform old = transformComponent;
            RectTransform r = new RectTransform();
            r.owner = this;
            r.localPositionValue = old.localPositionValue;
            r.localRotationValue = old.localRotationValue;
            r.localScaleValue = old.localScaleValue;
            r.parentTransform = old.parentTransform;
            if (old.parentTransform != null)
            {
                List<Transform> siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = r;
            }
            foreach (Transform child in old.children)
            {
                child.parentTransform = r;
                r.children.Add(child);
            }
            old.children.Clear();
            old.destroyed = true;
            components[0] = r;
            transformComponent = r;
            return r;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Used by the host's scene builders.
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        // This object, then its children depth-first in sibling order; inactive objects are skipped.
        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                Collect(this, found, true);
            }
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                Collect(this, found, false);
            }
            return found.ToArray();
        }

        private static bool Collect<T>(GameObject go, List<T> found, bool first)
        {
            if (!go.activeSelfFlag)
            {
                return false;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                    if (first)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in go.transformComponent.children)
            {
                if (Collect(child.owner, found, first) && first)
                {
                    return true;
                }
            }
            return false;
        }

        // Active scene objects only; one destroyed this frame still counts.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            List<GameObject> tagged;
            // A tag that is not defined gives an empty array here (and null from
            // FindGameObjectWithTag), while Unity throws a UnityException for it.
            if (Host.tagged.TryGetValue(tag, out tagged))
            {
                foreach (GameObject go in tagged)
                {
                    if (go.Live)
                    {
                        found.Add(go);
                    }
                }
            }
            return found.ToArray();
        }
    }
}

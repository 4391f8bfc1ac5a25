// Stands in for Unity's MonoBehaviour: messages found by name, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly Messages messages;
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public MonoBehaviour()
        {
            messages = Messages.For(GetType());
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!owner.Live)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            while (coroutines.Count > 0)
            {
                coroutines[coroutines.Count - 1].Stop();
            }
        }

        internal override void SyncState()
        {
            bool active = !destroyed && owner.Live;
            if (active && !awoken)
            {
                awoken = true;
                Host.behaviours.Add(this);
                Call(messages.Awake, null);
                active = !destroyed && owner.Live;
            }
            if (!active)
            {
                StopAllCoroutines();
            }
            bool now = active && enabledSelf;
            if (now == on)
            {
                return;
            }
            on = now;
            if (now)
            {
                Call(messages.OnEnable, null);
                if (!started)
                {
                    Host.pendingStart.Add(this);
                }
            }
            else
            {
                Call(messages.OnDisable, null);
            }
        }

        // Calls a message; an exception is printed and the frame goes on, as in Unity.
        internal void Call(MethodInfo method, object[] args)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                // Unity runs a Start declared as IEnumerator as a coroutine. Here Invoke only
                // creates the enumerator, which is then dropped, so its body never runs.
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Host.Report(e);
            }
        }

        // The messages a type receives: the most derived declaration of each name, private ones too.
        internal sealed class Messages
        {
            private static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
            private static readonly Dictionary<(Type, string), MethodInfo> named = new Dictionary<(Type, string), MethodInfo>();

            /// <summary>
            /// Unity sends many more messages, such as OnDestroy and the collision messages. A type
            /// here receives only these eight and the three trigger messages.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnApplicationQuit;
            public MethodInfo[] triggers;

            public static Messages For(Type type)
            {
                Messages m;
                if (!cache.TryGetValue(type, out m))
                {
                    m = new Messages();
                    m.Awake = Find(type, "Awake", 0);
                    m.OnEnable = Find(type, "OnEnable", 0);
                    m.Start = Find(type, "Start", 0);
                    m.Update = Find(type, "Update", 0);
                    m.FixedUpdate = Find(type, "FixedUpdate", 0);
                    m.LateUpdate = Find(type, "LateUpdate", 0);
                    m.OnDisable = Find(type, "OnDisable", 0);
                    m.OnApplicationQuit = Find(type, "OnApplicationQuit", 0);
                    m.triggers = new MethodInfo[]
                    {
                        Find(type, "OnTriggerEnter2D", 1), Find(type, "OnTriggerStay2D", 1), Find(type, "OnTriggerExit2D", 1)
                    };
                    cache[type] = m;
                }
                return m;
            }

            // A method without parameters of that name, as an animation event calls it.
            public static MethodInfo Named(Type type, string name)
            {
                MethodInfo m;
                if (!named.TryGetValue((type, name), out m))
                {
                    // Unity's animation events can also call methods with one float, int, string
                    // or object parameter, while only parameterless methods are found here.
                    m = Find(type, name, 0);
                    named[(type, name)] = m;
                }
                return m;
            }

            private static MethodInfo Find(Type type, string name, int parameters)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(flags))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && Fits(m.GetParameters(), parameters))
                        {
                            return m;
                        }
                    }
                }
                return null;
            }

            private static bool Fits(ParameterInfo[] p, int parameters)
            {
                return p.Length == parameters && (parameters == 0 || p[0].ParameterType.IsAssignableFrom(typeof(Collider2D)));
            }
        }
    }
}

// Stands in for Unity's Object: names, the fake null of destroyed objects, Instantiate and Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        internal readonly int id = ++lastId;
        internal string objectName = "";
        internal bool destroyed;
        internal bool destroyPending;

        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : objectName; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.objectName = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        // Copies the hierarchy; the copy keeps the original's world placement and has no parent.
        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, true, false, Vector3.zero, Quaternion.identity);
        }

        // The copy keeps the original's local position, rotation and scale under the parent.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Clone(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, false, true, position, rotation);
        }

        // Destroyed at the end of the frame; from then on the object equals null.
        public static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed || obj.destroyPending)
            {
                return;
            }
            obj.destroyPending = true;
            Host.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Transform root = go.transform;
            while (root.parentTransform != null)
            {
                root = root.parentTransform;
            }
            root.gameObject.keepOnLoad = true;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Plain reference equality: a destroyed object gives false for Equals(null) in this stub,
        /// while Unity's Equals applies the same destroyed-means-null test as ==.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        private static T Clone<T>(T original, Transform parent, bool worldPositionStays, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // Any Object other than a GameObject or Component, such as a ScriptableObject, fails
            // this cast with InvalidCastException in this stub, while Unity's Instantiate copies
            // such an object.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Host.suppress++;
            try
            {
                copy = SerializedFields.CloneHierarchy(source, map);
                copy.objectName = source.objectName + "(Clone)";
                Transform from = source.transform;
                Transform to = copy.transform;
                if (placed)
                {
                    to.SetParent(parent, false);
                    to.position = position;
                    to.rotation = rotation;
                }
                else if (parent == null || worldPositionStays)
                {
                    to.SetParent(parent, false);
                    to.position = from.position;
                    to.rotation = from.rotation;
                }
                else
                {
                    to.SetParent(parent, false);
                }
            }
            finally
            {
                Host.suppress--;
            }
            Host.Sync(copy);
            return (T)map[original];
        }
    }
}

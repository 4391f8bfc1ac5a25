// Stands in for Unity's serializer: the serialized fields, Instantiate's copy of them, and empty values for nulls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        private const int MaxDepth = 10;
        private static readonly Dictionary<Type, FieldInfo[]> fieldsOf = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, bool> serializable = new Dictionary<Type, bool>();
        private static readonly Dictionary<Type, bool> plain = new Dictionary<Type, bool>();

        // Public or [SerializeField], not static, readonly or const, of a type Unity serializes.
        internal static FieldInfo[] Of(Type type)
        {
            FieldInfo[] result;
            if (fieldsOf.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && (CanSerialize(f.FieldType) || IsEngineDelegate(f)))
                    {
                        list.Add(f);
                    }
                }
            }
            result = list.ToArray();
            fieldsOf[type] = result;
            return result;
        }

        // The copy of a hierarchy, every object and component entered in the map; no messages are sent.
        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            List<Component> copied = new List<Component>();
            GameObject copy = CloneObject(source, map, copied);
            foreach (Component from in copied)
            {
                Component to = (Component)map[from];
                if (from is Behaviour b)
                {
                    ((Behaviour)to).enabledSelf = b.enabledSelf;
                }
                foreach (FieldInfo f in Of(from.GetType()))
                {
                    f.SetValue(to, Copy(f.GetValue(from), map, 0));
                }
            }
            return copy;
        }

        private static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<Component> copied)
        {
            Transform from = source.transform;
            GameObject copy = new GameObject(source.objectName, from is RectTransform, false);
            copy.activeSelfFlag = source.activeSelfFlag;
            if (source.tag != "Untagged")
            {
                copy.tag = source.tag;
            }
            copy.layer = source.layer;
            Transform to = copy.transform;
            to.localPositionValue = from.localPositionValue;
            to.localRotationValue = from.localRotationValue;
            to.localScaleValue = from.localScaleValue;
            if (from is RectTransform rect)
            {
                ((RectTransform)to).size = rect.size;
            }
            map[source] = copy;
            map[from] = to;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = source.components[i];
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
                copied.Add(c);
            }
            foreach (Transform child in from.children)
            {
                Transform childCopy = CloneObject(child.gameObject, map, copied).transform;
                childCopy.parentTransform = to;
                to.children.Add(childCopy);
            }
            return copy;
        }

        // Objects inside the copied hierarchy point to their copies; serializable values are copied deep.
        private static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null in this copy, while Unity's Instantiate, which serializes and then
            // deserializes, gives an empty string, array, list or serializable class instead.
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            // The value's runtime type is used, so a subclass instance stays a subclass in the
            // copy; Unity serializes by the field's declared type and gives an instance of that
            // type.
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || (t.IsValueType && IsPlain(t)))
            {
                return value;
            }
            if (depth >= MaxDepth)
            {
                return t.IsValueType ? value : null;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                }
                return result;
            }
            if (IsList(t))
            {
                IList result = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    result.Add(Copy(item, map, depth + 1));
                }
                return result;
            }
            object copy = t.IsValueType ? Activator.CreateInstance(t) : New(t);
            foreach (FieldInfo f in Of(t))
            {
                f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
            }
            return copy;
        }

        // Null strings, arrays, lists and serializable classes get an empty value, as deserialising gives.
        internal static void FillNulls(object target, int depth)
        {
            foreach (FieldInfo f in Of(target.GetType()))
            {
                Type t = f.FieldType;
                if (t.IsValueType || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || f.GetValue(target) != null)
                {
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(target, "");
                }
                else if (t.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (IsList(t))
                {
                    f.SetValue(target, Activator.CreateInstance(t));
                }
                else if (depth < MaxDepth)
                {
                    object value = New(t);
                    FillNulls(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        private static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || typeof(Transform).IsAssignableFrom(t);
        }

        // What a clip's host-set event keeps: delegates are copied as they are, in the engine's own types only.
        private static bool IsEngineDelegate(FieldInfo f)
        {
            return typeof(Delegate).IsAssignableFrom(f.FieldType) && f.DeclaringType.Assembly == typeof(Object).Assembly;
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool CanSerialize(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && CanSerializeElement(t.GetElementType());
            }
            if (IsList(t))
            {
                return CanSerializeElement(t.GetGenericArguments()[0]);
            }
            return CanSerializeElement(t);
        }

        private static bool CanSerializeElement(Type t)
        {
            bool result;
            if (!serializable.TryGetValue(t, out result))
            {
                result = t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                    || (!t.IsAbstract && !t.IsInterface && !t.IsArray && !IsList(t) && !typeof(Delegate).IsAssignableFrom(t)
                        && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false));
                serializable[t] = result;
            }
            return result;
        }

        // A struct holding only primitives and enums is copied as it is.
        private static bool IsPlain(Type t)
        {
            bool result;
            if (!plain.TryGetValue(t, out result))
            {
                result = true;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type ft = f.FieldType;
                    if (!(ft.IsPrimitive || ft.IsEnum || (ft.IsValueType && ft != t && IsPlain(ft))))
                    {
                        result = false;
                    }
                }
                plain[t] = result;
            }
            return result;
        }
    }
}

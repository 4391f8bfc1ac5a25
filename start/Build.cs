// The builders' tools: what the Unity editor's scene and prefab files hold, set in code. Objects are
// created with the real components and their serialized fields are set by name, as a scene file does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// A scene object under parent; a UI object (RectTransform) when ui is set or the parent is one.
    /// </summary>
    public static GameObject Object(string name, Transform parent = null, bool ui = false)
    {
        GameObject go = ui || parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static GameObject Object(string name, Component parent)
    {
        return Object(name, parent.transform);
    }

    /// <summary>
    /// A new object named name under parent holding a T.
    /// </summary>
    public static T Child<T>(Component parent, string name) where T : Component
    {
        return Add<T>(Object(name, parent.transform));
    }

    /// <summary>
    /// A UI panel under parent with a Canvas of its own, shown or hidden by Canvas.enabled.
    /// </summary>
    public static Canvas Canvas(Transform parent, string name, bool shown)
    {
        Canvas canvas = Add<Canvas>(Object(name, parent, true));
        canvas.enabled = shown;
        return canvas;
    }

    /// <summary>
    /// A hidden popup or screen under parent: a Canvas of its own and the CanvasEvents that show and
    /// hide it.
    /// </summary>
    public static CanvasEvents Popup(Transform parent, string name)
    {
        Canvas canvas = Canvas(parent, name, false);
        return Set(Add<CanvasEvents>(canvas.gameObject), "canvas", canvas);
    }

    /// <summary>
    /// A button whose click runs onClick (the inspector's listener); null leaves it without one.
    /// </summary>
    public static Button Button(Transform parent, string name, UnityAction onClick = null)
    {
        GameObject go = Object(name, parent, true);
        Add<Image>(go);
        Button button = Add<Button>(go);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>
    /// A button on a prefab: the listener is a persistent call by name, so copies call their own
    /// component.
    /// </summary>
    public static Button Button(Transform parent, string name, UnityEngine.Object target, string method, object argument = null)
    {
        Button button = Button(parent, name);
        button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }

    public static TextMeshProUGUI Text(Transform parent, string name, string text = "")
    {
        TextMeshProUGUI tmp = Add<TextMeshProUGUI>(Object(name, parent, true));
        tmp.text = text;
        return tmp;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        if (c != null && (typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform)))
        {
            return c;
        }
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Small parts that any serialized reference may get an object of its own for (with the engine's
    /// own types); abstract ones map to the plainest concrete one.
    /// </summary>
    private static readonly Dictionary<Type, Type> Parts = new Dictionary<Type, Type>
    {
        { typeof(TMPro.TMP_Text), typeof(TMPro.TextMeshProUGUI) },
        { typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.UI.Image) },
        { typeof(LerpComponent), typeof(FadeScript) },
        { typeof(AudioSourceComponent), typeof(AudioSourceComponent) },
        { typeof(AudioSourceClip), typeof(AudioSourceClip) },
        { typeof(AudioSourceRandomClip), typeof(AudioSourceRandomClip) },
        { typeof(AudioSourceClipArray), typeof(AudioSourceClipArray) },
        { typeof(AudioSourceController), typeof(AudioSourceController) },
        { typeof(FadeScript), typeof(FadeScript) },
        { typeof(EaseOutBackPosition), typeof(EaseOutBackPosition) },
        { typeof(EaseOutBackScale), typeof(EaseOutBackScale) },
        { typeof(CanvasEvents), typeof(CanvasEvents) },
    };

    /// <summary>
    /// Gives every serialized reference of c that is still empty an object of its own: a child named
    /// after the field holding that component (the engine's UI, audio and animation parts, the small
    /// game parts above and the types named in more), and a blank sprite, clip or gradient where art
    /// is missing. Children are filled in turn. Shared objects are set before, so they stay.
    /// </summary>
    public static T Fill<T>(T c, params Type[] more) where T : Component
    {
        Fill(c, c.transform, new HashSet<object>(), more);
        return c;
    }

    private static void Fill(object target, Transform owner, HashSet<object> seen, Type[] more)
    {
        if (target == null || !seen.Add(target))
        {
            return;
        }
        for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (f.IsStatic || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                {
                    continue;
                }
                object value = f.GetValue(target);
                Type type = f.FieldType;
                if (type.IsArray && value is Array array)
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        object item = array.GetValue(i);
                        if (item == null || item.Equals(null))
                        {
                            item = Make(type.GetElementType(), owner, f.Name + i, seen, more);
                            array.SetValue(item, i);
                        }
                        FillValue(item, owner, seen, more);
                    }
                    if (array.Length == 0 && (type.GetElementType() == typeof(AudioClip) || type.GetElementType() == typeof(Sprite)))
                    {
                        Array one = Array.CreateInstance(type.GetElementType(), 1);
                        one.SetValue(Activator.CreateInstance(type.GetElementType()), 0);
                        f.SetValue(target, one);
                    }
                }
                else if (value == null || value.Equals(null))
                {
                    object made = Make(type, owner, f.Name, seen, more);
                    if (made != null)
                    {
                        f.SetValue(target, made);
                    }
                }
                else
                {
                    FillValue(value, owner, seen, more);
                }
            }
        }
    }

    private static void FillValue(object value, Transform owner, HashSet<object> seen, Type[] more)
    {
        if (value is Component part && Parts.ContainsKey(part.GetType()) || value is Component own && Array.IndexOf(more, own.GetType()) >= 0)
        {
            Fill(value, ((Component)value).transform, seen, more);
        }
        else if (value != null && !(value is UnityEngine.Object) && value.GetType().IsClass && value.GetType().GetCustomAttribute<SerializableAttribute>() != null)
        {
            Fill(value, owner, seen, more);
        }
    }

    private static object Make(Type type, Transform owner, string name, HashSet<object> seen, Type[] more)
    {
        if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(TMPro.TMP_ColorGradient))
        {
            return Activator.CreateInstance(type);
        }
        if (type == typeof(GameObject))
        {
            return Object(name, owner).gameObject;
        }
        if (type == typeof(Transform) || type == typeof(RectTransform))
        {
            return Object(name, owner, type == typeof(RectTransform)).transform;
        }
        if (!typeof(Component).IsAssignableFrom(type))
        {
            return null;
        }
        Type make = Parts.TryGetValue(type, out Type part) ? part : null;
        foreach (Type m in more)
        {
            if (make == null && type.IsAssignableFrom(m))
            {
                make = m;
            }
        }
        if (make == null && type.Namespace != null && (type.Namespace.StartsWith("UnityEngine") || type.Namespace == "TMPro") && !type.IsAbstract
            && type != typeof(Camera) && !typeof(Collider2D).IsAssignableFrom(type) && type != typeof(Rigidbody2D))
        {
            make = type;
        }
        if (make == null)
        {
            return null;
        }
        GameObject go = Object(name, owner);
        Component c = typeof(Transform).IsAssignableFrom(make) ? go.transform : go.AddComponent(make);
        if (make.Namespace == null)
        {
            Fill(c, c.transform, seen, more);
        }
        else if (make == typeof(UnityEngine.UI.Button))
        {
            go.AddComponent<UnityEngine.UI.Image>();
        }
        return c;
    }

    private static FieldInfo Field(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Fields);
            if (f != null)
            {
                return f;
            }
        }
        throw new ArgumentException(type.Name + " has no field " + name);
    }

    /// <summary>
    /// Sets serialized fields by name: Set(c, "field", value, "field2", value2, ...).
    /// </summary>
    public static T Set<T>(T target, params object[] pairs)
    {
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            FieldInfo f = Field(target.GetType(), (string)pairs[i]);
            f.SetValue(target, Convert(pairs[i + 1], f.FieldType));
        }
        return target;
    }

    public static object Get(object target, string name)
    {
        return Field(target.GetType(), name).GetValue(target);
    }

    public static T Get<T>(object target, string name)
    {
        return (T)Get(target, name);
    }

    /// <summary>
    /// Lets builders hand a GameObject where a component is wanted and the other way round, and
    /// float/int literals where the other is wanted.
    /// </summary>
    private static object Convert(object value, Type type)
    {
        if (value == null || type.IsInstanceOfType(value))
        {
            return value;
        }
        if (value is Component c && type == typeof(GameObject))
        {
            return c.gameObject;
        }
        if (value is GameObject go && typeof(Component).IsAssignableFrom(type))
        {
            return go.GetComponent(type);
        }
        if (value is IConvertible && type.IsPrimitive)
        {
            return System.Convert.ChangeType(value, type);
        }
        if (value is Array array && type.IsArray)
        {
            Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                copy.SetValue(Convert(array.GetValue(i), type.GetElementType()), i);
            }
            return copy;
        }
        if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList copy = (IList)Activator.CreateInstance(type);
            foreach (object o in list)
            {
                copy.Add(Convert(o, type.GetGenericArguments()[0]));
            }
            return copy;
        }
        return value;
    }
}

// The phone: the screen and the touch. Reads one command a line and runs the frame loop between them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the UI from text commands with one pointer: pressed is the object a hold landed on,
/// hovered is the last object entered, and dragging records whether Move has begun a drag since
/// that hold.
/// </summary>
public class Device
{
    private readonly TextWriter output;
    /// <summary>
    /// Set by Hold and cleared by Release. It is also null after a hold at screen pixels, so that
    /// hold later sends no up, drag-end or click event.
    /// </summary>
    private GameObject pressed;
    private GameObject hovered;
    private bool dragging;

    public Device(TextWriter output)
    {
        this.output = output;
    }

    public void Run(TextReader input)
    {
        string line;
        while (!Host.quit && (line = input.ReadLine()) != null)
        {
            Command(line);
        }
        // Application.Quit is called only when the loop ended because input ran out, not when
        // Host.quit stopped it.
        if (!Host.quit)
        {
            Application.Quit();
        }
    }

    public void Command(string line)
    {
        // The line splits into at most two parts, so "tap 120 340" gives the command "tap" and the
        // argument "120 340". Blank lines and lines starting with # do nothing.
        string[] word = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0 || word[0].StartsWith("#"))
        {
            return;
        }
        string arg = word.Length > 1 ? word[1].Trim() : "";
        switch (word[0])
        {
            case "wait":
                // float.Parse throws on a missing or non-numeric argument. The invariant culture
                // means the decimal separator is always a dot, as in "0.5".
                Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(arg);
                break;
            case "hold":
                Hold(arg);
                break;
            case "move":
                Move(arg);
                break;
            case "release":
                Release();
                break;
            case "key":
                // Case is ignored, so "key escape" matches KeyCode.Escape. An unknown key name
                // throws.
                Host.PressKey(Enum.Parse<KeyCode>(arg, true));
                Host.Frame();
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                output.WriteLine("unknown command: " + word[0]);
                break;
        }
    }

    public void Tap(string name)
    {
        Hold(name);
        // When the name is not found, Hold changes nothing and pressed keeps any earlier value.
        // After a pixel hold it is null, so the button stays down with no Release.
        if (pressed != null)
        {
            // A tap calls Host.Frame three times: after the down, here, and after the up.
            Host.Frame();
            Release();
        }
    }

    public void Hold(string target)
    {
        if (!Target(target, out GameObject go, out Vector3 position))
        {
            return;
        }
        // The mouse goes down even for a pixel target, where no object receives events.
        Host.SetMouse(position, true);
        pressed = go;
        dragging = false;
        if (go != null)
        {
            Hover(go);
            PointerEventData data = Event(position);
            EventSystem system = EventSystem.current;
            if (system != null)
            {
                system.SetSelectedGameObject(null);
            }
            Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
        }
        Host.Frame();
    }

    public void Move(string target)
    {
        // The drag begins before the target is looked up: what it shows (a cancel area) can be one.
        if (pressed != null && !dragging)
        {
            // Begin-drag is sent once per hold, at the mouse position from before this move,
            // because SetMouse runs only after it.
            dragging = true;
            PointerEventData data = Event(Input.mousePosition);
            Execute<IBeginDragHandler>(pressed, h => h.OnBeginDrag(data));
        }
        if (!Target(target, out GameObject go, out Vector3 position))
        {
            return;
        }
        // The button state is read back from Input, so a move after Release moves the mouse
        // without pressing it.
        Host.SetMouse(position, Input.GetMouseButton(0));
        Hover(go);
        Host.Frame();
    }

    public void Release()
    {
        Host.SetMouse(Input.mousePosition, false);
        PointerEventData data = Event(Input.mousePosition);
        if (pressed != null)
        {
            Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            // A hold that was dragged ends with OnEndDrag instead of a click. A click is also
            // skipped when the pressed object went inactive before the release.
            if (dragging)
            {
                Execute<IEndDragHandler>(pressed, h => h.OnEndDrag(data));
            }
            else if (pressed.activeInHierarchy)
            {
                Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
            }
        }
        pressed = null;
        dragging = false;
        Host.Frame();
    }

    private void Hover(GameObject go)
    {
        // Entering the same object twice sends nothing. Passing null sends only the exit and
        // clears the hover.
        if (go == hovered)
        {
            return;
        }
        PointerEventData data = Event(Input.mousePosition);
        if (hovered != null)
        {
            Execute<IPointerExitHandler>(hovered, h => h.OnPointerExit(data));
        }
        hovered = go;
        if (go != null)
        {
            Execute<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
        }
    }

    private static PointerEventData Event(Vector3 position)
    {
        // Each event is a new object with only its position set, so no state carries from one
        // event to the next.
        return new PointerEventData(EventSystem.current) { position = position };
    }

    /// <summary>
    /// Sends the event to the first object up the hierarchy that handles it, as Unity's
    /// ExecuteEvents.ExecuteHierarchy does.
    /// </summary>
    private static void Execute<T>(GameObject go, Action<T> send) where T : class
    {
        // The walk climbs from go towards the root and stops at the first level where something
        // handled the event. At that level, every active, enabled matching component receives it,
        // not just the first one.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            bool handled = false;
            foreach (MonoBehaviour c in t.gameObject.GetComponents<MonoBehaviour>())
            {
                if (c is T handler && c.isActiveAndEnabled)
                {
                    send(handler);
                    handled = true;
                }
            }
            if (handled)
            {
                return;
            }
        }
    }

    /// <summary>
    /// A name is the active, visible object of that name; "X Y" are screen pixels, where no object is
    /// pressed. False when no such object is found.
    /// </summary>
    private bool Target(string target, out GameObject go, out Vector3 position)
    {
        // Exactly two numbers are taken as pixels, so "Play Button" is looked up by name, while an
        // object named "1 2" could never be targeted.
        string[] xy = target.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        go = null;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            position = new Vector3(x, y, 0);
            return true;
        }
        go = Find(target);
        // When no object is found, the position is only a placeholder, since false is returned.
        position = go == null ? Input.mousePosition : ScreenPosition(go);
        if (go == null)
        {
            output.WriteLine("no active object named " + target);
        }
        return go != null;
    }

    public static GameObject Find(string name)
    {
        // When several visible objects share a name, the first one in Host.SceneObjects order
        // wins.
        foreach (GameObject go in Host.SceneObjects())
        {
            if (go.name == name && Visible(go))
            {
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// Active and not under a hidden canvas.
    /// </summary>
    public static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy)
        {
            return false;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            // A disabled Canvas on the object or on any ancestor hides it.
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled)
            {
                return false;
            }
        }
        return true;
    }

    private static Vector3 ScreenPosition(GameObject go)
    {
        // For UI objects the transform position is used directly as screen pixels.
        if (go.transform is RectTransform)
        {
            return go.transform.position;
        }
        // The first active camera in scene-object order projects the point. With no active camera,
        // the raw world position is returned.
        foreach (GameObject o in Host.SceneObjects())
        {
            Camera camera = o.GetComponent<Camera>();
            if (camera != null && o.activeInHierarchy)
            {
                return camera.WorldToScreenPoint(go.transform.position);
            }
        }
        return go.transform.position;
    }

    /// <summary>
    /// Drawn at alpha 0: its colour, or a CanvasGroup above it.
    /// </summary>
    private static bool Faded(Graphic graphic)
    {
        if (graphic.color.a <= 0f)
        {
            return true;
        }
        for (Transform t = graphic.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            // Groups are not multiplied together: two nested groups at alpha 0.5 still count as
            // visible.
            if (group != null && group.enabled && group.alpha <= 0f)
            {
                return true;
            }
        }
        return false;
    }

    public void Show()
    {
        foreach (GameObject go in Host.SceneObjects())
        {
            if (!Visible(go))
            {
                continue;
            }
            TMP_Text tmp = go.GetComponent<TMP_Text>();
            Text text = go.GetComponent<Text>();
            // An enabled TMP_Text is preferred over an enabled Text. With neither, the object is
            // skipped.
            Graphic graphic = tmp != null && tmp.enabled ? tmp : text != null && text.enabled ? text : null;
            string s = graphic is TMP_Text shownTmp ? shownTmp.text : graphic is Text shownText ? shownText.text : null;
            if (!string.IsNullOrEmpty(s) && !Faded(graphic))
            {
                // Newlines become " | " so each object prints on one line, as in "Score: 10 |
                // Best: 20".
                output.WriteLine(go.name + ": " + s.Replace("\n", " | "));
            }
        }
    }
}

// Stands in for Unity's 2D physics step: trigger enter, stay and exit for each pair of colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class TriggerWorld
    {
        private const int Enter = 0, Stay = 1, Exit = 2;

        private sealed class Contact
        {
            public Collider2D a, b;
            public int epochA, epochB;
        }

        private static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
        private static readonly List<Collider2D> shapes = new List<Collider2D>();

        internal static void Clear()
        {
            contacts.Clear();
        }

        // A pair touches when both take part, one has a Rigidbody2D on its object or a parent, and the shapes overlap.
        internal static void Step()
        {
            shapes.Clear();
            foreach (Collider2D c in Host.colliders)
            {
                if (c.on && !c.destroyed)
                {
                    c.ComputeShape();
                    c.hasBody = HasBody(c.transform);
                    shapes.Add(c);
                }
            }
            shapes.Sort((x, y) => x.minX.CompareTo(y.minX));
            Dictionary<long, Contact> found = new Dictionary<long, Contact>();
            for (int i = 0; i < shapes.Count; i++)
            {
                Collider2D a = shapes[i];
                for (int j = i + 1; j < shapes.Count && shapes[j].minX <= a.maxX; j++)
                {
                    Collider2D b = shapes[j];
                    // Pairs here are filtered by a body and overlap alone; in Unity, layers set to
                    // ignore each other in the collision matrix, or a pair given to
                    // Physics2D.IgnoreCollision, raise no trigger messages.
                    if ((a.hasBody || b.hasBody) && b.minY <= a.maxY && b.maxY >= a.minY && Overlap(a, b))
                    {
                        Contact contact = a.id < b.id ? New(a, b) : New(b, a);
                        found[Key(contact.a, contact.b)] = contact;
                    }
                }
            }
            List<Contact> ended = new List<Contact>();
            List<Contact> stays = new List<Contact>();
            List<Contact> begun = new List<Contact>();
            foreach (KeyValuePair<long, Contact> pair in contacts)
            {
                Contact now;
                if (!found.TryGetValue(pair.Key, out now) || now.epochA != pair.Value.epochA || now.epochB != pair.Value.epochB)
                {
                    ended.Add(pair.Value);
                }
            }
            foreach (KeyValuePair<long, Contact> pair in found)
            {
                Contact before;
                if (contacts.TryGetValue(pair.Key, out before) && before.epochA == pair.Value.epochA && before.epochB == pair.Value.epochB)
                {
                    stays.Add(pair.Value);
                }
                else
                {
                    begun.Add(pair.Value);
                }
            }
            contacts = new Dictionary<long, Contact>();
            foreach (Contact c in ended)
            {
                Send(c.a, Exit, c.b);
                Send(c.b, Exit, c.a);
            }
            foreach (Contact c in begun)
            {
                if (Unchanged(c))
                {
                    contacts[Key(c.a, c.b)] = c;
                    Send(c.a, Enter, c.b);
                    Send(c.b, Enter, c.a);
                }
            }
            foreach (Contact c in stays)
            {
                contacts[Key(c.a, c.b)] = c;
                if (Unchanged(c))
                {
                    Send(c.a, Stay, c.b);
                    Send(c.b, Stay, c.a);
                }
            }
        }

        private static Contact New(Collider2D a, Collider2D b)
        {
            Contact c = new Contact();
            c.a = a;
            c.b = b;
            c.epochA = a.epoch;
            c.epochB = b.epoch;
            return c;
        }

        private static long Key(Collider2D a, Collider2D b)
        {
            return ((long)a.id << 32) | (uint)b.id;
        }

        // Neither side stopped taking part during this step's earlier messages.
        private static bool Unchanged(Contact c)
        {
            return c.a.epoch == c.epochA && c.b.epoch == c.epochB && c.a.on && c.b.on;
        }

        // To every MonoBehaviour on the collider's object, disabled ones too, unless the object is inactive.
        private static void Send(Collider2D self, int kind, Collider2D other)
        {
            GameObject go = self.owner;
            if (go.destroyed || !go.Live)
            {
                return;
            }
            object[] args = { other };
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    b.Call(b.messages.triggers[kind], args);
                }
            }
        }

        private static bool HasBody(Transform t)
        {
            for (; (object)t != null; t = t.parentTransform)
            {
                // Any Rigidbody2D counts here; in Unity one with simulated turned off gives its
                // colliders no contacts.
                if (t.owner.GetComponent<Rigidbody2D>() != null)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            // Only circles and four-cornered shapes are tested here; Unity also tests polygon,
            // capsule and edge colliders by their own outlines.
            if (a.round && b.round)
            {
                float r = a.worldRadius + b.worldRadius;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.round || b.round)
            {
                return a.round ? CircleTouches(a, b.corners) : CircleTouches(b, a.corners);
            }
            return !Separated(a.corners, b.corners) && !Separated(b.corners, a.corners);
        }

        // Whether an edge normal of p separates the two quadrilaterals.
        private static bool Separated(Vector2[] p, Vector2[] q)
        {
            for (int i = 0; i < 2; i++)
            {
                Vector2 edge = p[i + 1] - p[i];
                Vector2 axis = new Vector2(-edge.y, edge.x);
                float pMin, pMax, qMin, qMax;
                Project(p, axis, out pMin, out pMax);
                Project(q, axis, out qMin, out qMax);
                if (pMax < qMin || qMax < pMin)
                {
                    return true;
                }
            }
            return false;
        }

        private static void Project(Vector2[] points, Vector2 axis, out float min, out float max)
        {
            min = max = points[0].x * axis.x + points[0].y * axis.y;
            for (int i = 1; i < points.Length; i++)
            {
                float d = points[i].x * axis.x + points[i].y * axis.y;
                min = Mathf.Min(min, d);
                max = Mathf.Max(max, d);
            }
        }

        private static bool CircleTouches(Collider2D circle, Vector2[] quad)
        {
            Vector2 p = circle.center;
            float r2 = circle.worldRadius * circle.worldRadius;
            int sign = 0;
            bool inside = true;
            for (int i = 0; i < 4; i++)
            {
                Vector2 a = quad[i];
                Vector2 b = quad[(i + 1) % 4];
                Vector2 ab = b - a;
                Vector2 ap = p - a;
                float cross = ab.x * ap.y - ab.y * ap.x;
                int s = cross > 0f ? 1 : cross < 0f ? -1 : 0;
                if (s != 0)
                {
                    if (sign != 0 && s != sign)
                    {
                        inside = false;
                    }
                    sign = s;
                }
                float len2 = ab.sqrMagnitude;
                float t = len2 > 0f ? Mathf.Clamp01((ap.x * ab.x + ap.y * ab.y) / len2) : 0f;
                if ((a + ab * t - p).sqrMagnitude <= r2)
                {
                    return true;
                }
            }
            return inside && sign != 0;
        }
    }
}

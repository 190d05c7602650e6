// A stand-in for the Unity engine, so that the scripts of src/ run outside it: only the members
// that src/, the example and the tests call. The host (the example) sends the messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only game objects can be destroyed here, since a component fails the cast, unlike Unity,
        /// which destroys components too.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            ((GameObject)obj).Destroy();
        }
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.activeSelf && g.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.Message("Awake");
            if (component is Behaviour behaviour && behaviour.enabled)
            {
                component.Message("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here: no OnDisable or OnEnable is sent and messages still
            // reach the object, unlike Unity, where deactivating an object disables its scripts.
            activeSelf = value;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component has is ignored here without a word, unlike Unity, which
            // by default logs an error.
            foreach (var component in components.ToArray())
            {
                component.Message(methodName, value);
            }
        }

        internal void Destroy()
        {
            foreach (var behaviour in components.OfType<Behaviour>())
            {
                behaviour.enabled = false;
            }
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal void Message(string name, object value = null)
        {
            var method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var args = method?.GetParameters().Length == 1 ? new[] { value } : null;
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    Message(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour { }
    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { }
    public class Collider : Component { }

    // No parents here, so local and world values are the same.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * point;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal Numerics.Vector3 numeric => new Numerics.Vector3(x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.numeric + b.numeric);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.numeric - b.numeric);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Numerics.Vector3.Lerp(a.numeric, b.numeric, Mathf.Clamp(t, 0f, 1f)));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // Left-handed, Y up, Z forward: the same arithmetic as System.Numerics, read the engine's way.
    public struct Quaternion
    {
        public float x, y, z, w;

        Quaternion(Numerics.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }

        Numerics.Quaternion numeric => new Numerics.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.numeric * b.numeric);
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(Numerics.Vector3.Transform(v.numeric, q.numeric));

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis.numeric), angle * MathF.PI / 180f));
        }

        // Takes the short way and normalizes.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(Numerics.Quaternion.Lerp(a.numeric, b.numeric, Mathf.Clamp(t, 0f, 1f)));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            var z = Numerics.Vector3.Normalize(forward.numeric);
            var x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(Numerics.Vector3.UnitY, z));
            var y = Numerics.Vector3.Cross(z, x);
            return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(
                x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Clamp(value, min, max);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds for every frame, where Unity measures each frame's time.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    // The axes' values are set by the host.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxisRaw(string axisName)
        {
            // An axis name never set gives 0 here, unlike Unity, which throws for an axis not
            // defined in its settings.
            return axes.GetValueOrDefault(axisName);
        }
    }

    public struct Color
    {
        string name;
        public static Color cyan => new Color { name = "cyan" };
        public static Color yellow => new Color { name = "yellow" };
        public override string ToString() => name;
    }

    // The renderer's stand-in: it prints what it draws.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
            // Prints a line instead of drawing; the radius is ignored.
            Console.WriteLine($"gizmo {color} sphere at {center}");
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

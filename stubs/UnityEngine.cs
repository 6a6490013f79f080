// Stand-in for the Unity engine (UnityEngine): only what vz_38 calls, plus what the
// host's part (example/ and tests/) needs to run its components as the engine does.
// Its math leans on System.Numerics; nothing is rendered and no physics runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        private bool active = true;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Only stores the flag; in Unity an inactive object's components also stop getting Update,
        /// but SendMessage here calls them regardless.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        // Attaches the component, creates its null [Serializable] fields as Unity's serializer does, and calls its Awake.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            foreach (FieldInfo field in typeof(T).GetFields())
            {
                if (field.GetValue(component) == null && field.FieldType.IsDefined(typeof(SerializableAttribute), false))
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            SendMessage(component, "Awake");
            return component;
        }

        // Calls the named method, public or not, on each component: Update, Awake, OnDrawGizmos...
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                SendMessage(component, methodName);
            }
        }

        private static void SendMessage(Component component, string methodName)
        {
            // A component without the method is skipped in silence, unlike Unity, whose
            // SendMessage by default logs an error when no receiver is found.
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: setting it keeps localPosition, so the world position moves with the new
        /// parent, unlike Unity, where assigning parent keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * ((N.Vector3)parent.localScale * localPosition); }
            set { localPosition = parent == null ? value : (N.Vector3)(Quaternion.Inverse(parent.rotation) * (value - parent.position)) / parent.localScale; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 up = new Vector3(0, 1, 0);
        public static readonly Vector3 right = new Vector3(1, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return ((N.Vector3)this).Length(); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; }
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return N.Vector3.Lerp(a, b, Mathf.Clamp01(t));
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return N.Vector3.Cross(a, b);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return (N.Vector3)a + (N.Vector3)b;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return (N.Vector3)a - (N.Vector3)b;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return (N.Vector3)a * d;
        }

        public static implicit operator N.Vector3(Vector3 v)
        {
            return new N.Vector3(v.x, v.y, v.z);
        }

        public static implicit operator Vector3(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        private N.Quaternion q;

        public static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

        // Unity's order: about z, then x, then y, in degrees.
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Mathf.Deg2Rad) };
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion { q = N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp01(t)) };
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion { q = N.Quaternion.Inverse(rotation.q) };
        }

        // Each angle in [0, 360), undone in the order Euler applies them.
        public Vector3 eulerAngles
        {
            get
            {
                double sinZ = 2.0 * (q.X * q.Y + q.W * q.Z), cosZ = 1 - 2.0 * (q.X * q.X + q.Z * q.Z);
                double x = Math.Atan2(2.0 * (q.W * q.X - q.Y * q.Z), Math.Sqrt(sinZ * sinZ + cosZ * cosZ));
                double y = Math.Atan2(2.0 * (q.X * q.Z + q.W * q.Y), 1 - 2.0 * (q.X * q.X + q.Y * q.Y));
                return new Vector3(Degrees(x), Degrees(y), Degrees(Math.Atan2(sinZ, cosZ)));
            }
        }

        private static float Degrees(double radians)
        {
            // Rounds to four decimals, which Unity does not, then wraps into [0, 360), so -15
            // gives 345.
            float degrees = (float)Math.Round(radians * 180 / Math.PI, 4) % 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion { q = a.q * b.q };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return N.Vector3.Transform(point, rotation.q);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180;

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0, 1);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static float InverseLerp(float a, float b, float value)
        {
            return a == b ? 0 : Clamp01((value - a) / (b - a));
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Time
    {
        // Set by the host's loop before each frame.
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color cyan
        {
            get { return new Color(0, 1, 1); }
        }

        public static Color yellow
        {
            get { return new Color(1, 1, 0); }
        }

        public static Color red
        {
            get { return new Color(1, 0, 0); }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    /// <summary>
    /// Discards the header text, which Unity keeps to draw above the field in the inspector.
    /// </summary>
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// Holds only listeners added in code; Unity's UnityEvent also calls persistent listeners set
    /// in the inspector, and this one has no way to remove a listener.
    /// </summary>
    public class UnityEvent<T0>
    {
        private Action<T0> calls;

        public void AddListener(Action<T0> call)
        {
            calls += call;
        }

        public void Invoke(T0 arg0)
        {
            if (calls != null)
            {
                calls(arg0);
            }
        }
    }
}

// Stand-in for the engine's value types and enums that the scripts use. Not the engine.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in 2D.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Trailing zeros are trimmed here, so (1, 0.5) is printed. Unity instead prints a fixed
        /// number of decimals, as in (1.00, 0.50).
        /// </summary>
        public override string ToString() => $"({Format(x)}, {Format(y)})";

        internal static string Format(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A point or direction in 3D.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({Vector2.Format(x)}, {Vector2.Format(y)}, {Vector2.Format(z)})";
    }

    /// <summary>
    /// A cell position.
    /// </summary>
    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Rotation; the stand-in has no rotation, only the identity.
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>
    /// An axis-aligned box.
    /// </summary>
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size / 2;
        public Vector3 max => center + size / 2;

        public void Encapsulate(Bounds other)
        {
            var min = new Vector3(Math.Min(this.min.x, other.min.x), Math.Min(this.min.y, other.min.y), Math.Min(this.min.z, other.min.z));
            var max = new Vector3(Math.Max(this.max.x, other.max.x), Math.Max(this.max.y, other.max.y), Math.Max(this.max.z, other.max.z));
            center = (min + max) / 2;
            size = max - min;
        }
    }

    /// <summary>
    /// A colour with alpha, each channel 0 to 1.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({Vector2.Format(r)}, {Vector2.Format(g)}, {Vector2.Format(b)}, {Vector2.Format(a)})";
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public enum TextAnchor
    {
        /// <summary>
        /// MiddleCenter is 0 in this stub but 4 in Unity, so casts between TextAnchor and int
        /// differ.
        /// </summary>
        MiddleCenter,
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only the names match Unity; the numbering differs, since Unity's B is 98.
        /// </summary>
        B, C, F, H, J, K, L, O, P, R, T,
        Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7,
        Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7,
    }
}

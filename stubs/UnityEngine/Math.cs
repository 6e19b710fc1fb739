// A stand-in for the Unity engine's math types, not the engine: only the members that are called.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({Mathf.Text(x)}, {Mathf.Text(y)})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({Mathf.Text(x)}, {Mathf.Text(y)}, {Mathf.Text(z)})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };

        // The rotation whose forward axis points along forward, with its up axis toward world up.
        public static Quaternion LookRotation(Vector3 forward)
        {
            var m = forward.magnitude;
            if (m == 0) return identity;
            Vector3 f = new Vector3(forward.x / m, forward.y / m, forward.z / m);
            Vector3 r = new Vector3(f.z, 0, -f.x);
            var rm = r.magnitude;
            r = new Vector3(r.x / rm, 0, r.z / rm);
            Vector3 u = new Vector3(f.y * r.z, f.z * r.x - f.x * r.z, -f.y * r.x);
            float trace = r.x + u.y + f.z, s;
            if (trace > 0)
            {
                s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion { w = s / 4, x = (u.z - f.y) / s, y = (f.x - r.z) / s, z = (r.y - u.x) / s };
            }
            if (r.x > u.y && r.x > f.z)
            {
                s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion { w = (u.z - f.y) / s, x = s / 4, y = (u.x + r.y) / s, z = (f.x + r.z) / s };
            }
            if (u.y > f.z)
            {
                s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion { w = (f.x - r.z) / s, x = (u.x + r.y) / s, y = s / 4, z = (f.y + u.z) / s };
            }
            s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion { w = (r.y - u.x) / s, x = (f.x + r.z) / s, y = (f.y + u.z) / s, z = s / 4 };
        }

        public override string ToString() => $"({Mathf.Text(x)}, {Mathf.Text(y)}, {Mathf.Text(z)}, {Mathf.Text(w)})";
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        internal static string Text(float f) => f.ToString("0.###", CultureInfo.InvariantCulture);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * generator.Next(16777217) / 16777216f;
    }
}

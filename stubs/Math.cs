// Stand-in for Unity's math types (vectors, quaternions, Mathf, Random) and Time.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Angle(Vector3 from, Vector3 to)
        {
            float denominator = from.magnitude * to.magnitude;
            if (denominator < 1e-15f) return 0f;
            float dot = Math.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / denominator, -1f, 1f);
            return (float)(Math.Acos(dot) * 180.0 / Math.PI);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        private Num.Quaternion Q { get { return new Num.Quaternion(x, y, z, w); } }
        private static Quaternion From(Num.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var a = Num.Vector3.Normalize(new Num.Vector3(axis.x, axis.y, axis.z));
            return From(Num.Quaternion.CreateFromAxisAngle(a, angle * (float)Math.PI / 180f));
        }

        /// <summary>Unity's order: z first, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Inverse(Quaternion q) { return From(Num.Quaternion.Inverse(q.Q)); }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return From(Num.Quaternion.Lerp(a.Q, b.Q, Math.Clamp(t, 0f, 1f)));
        }

        public Vector3 eulerAngles
        {
            get
            {
                float ex = (float)Math.Asin(Math.Clamp(-2f * (y * z - w * x), -1f, 1f));
                float ey = (float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                float ez = (float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        private static float Degrees(float radians)
        {
            float d = radians * 180f / (float)Math.PI % 360f;
            return d < 0 ? d + 360f : d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return From(Num.Quaternion.Multiply(a.Q, b.Q)); }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Num.Vector3 r = Num.Vector3.Transform(new Num.Vector3(v.x, v.y, v.z), q.Q);
            return new Vector3(r.X, r.Y, r.Z);
        }

        /// <summary>Equal within Unity's tolerance on the dot product.</summary>
        public static bool operator ==(Quaternion a, Quaternion b) { return Num.Quaternion.Dot(a.Q, b.Q) > 1f - 0.000001f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
        public override bool Equals(object other) { return other is Quaternion q && this == q; }
        public override int GetHashCode() { return Q.GetHashCode(); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        /// <summary>The shortest turn from current to target, in degrees within [-180, 180].</summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = (target - current) % 360f;
            if (delta > 180f) delta -= 360f;
            // A difference of exactly -180 stays -180 here, for example from current 180 to target
            // 0, while Unity returns 180, because Unity's result lies in (-180, 180].
            if (delta < -180f) delta += 360f;
            return delta;
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) { return generator.Next(minInclusive, maxExclusive); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}

// Stand-in for the Unity engine (not Unity's code): vectors, rotations and the number helpers that
// the game's scripts call. Rotations use System.Numerics; angles are in degrees as in Unity.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Has no == operator. Unity's Vector3 == treats vectors within a tiny distance as equal, so
    /// Assert.Equal here compares fields exactly, as Unity's Equals does.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public float magnitude => MathF.Sqrt(x * x + y * y);
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;

        Quaternion(System.Numerics.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(
            System.Numerics.Vector3.Normalize(new System.Numerics.Vector3(axis.x, axis.y, axis.z)), angle * Mathf.Deg2Rad));

        // Applied as in Unity: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        /// <summary>
        /// Internal here, whereas Unity's Quaternion.Inverse is public.
        /// </summary>
        internal static Quaternion Inverse(Quaternion rotation) => new Quaternion(System.Numerics.Quaternion.Inverse(rotation.q));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * Vector3.forward, right = this * new Vector3(1, 0, 0), up = this * Vector3.up;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(MathF.Atan2(forward.x, forward.z)), Degrees(MathF.Atan2(right.y, up.y)));
            }
        }

        static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

        public static float Abs(float f) => Math.Abs(f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            return a + (delta > 180 ? delta - 360 : delta) * Clamp(t, 0, 1);
        }
    }

    public static class Random
    {
        // Seeded, so that a run of the example repeats itself.
        static readonly System.Random random = new System.Random(1);

        /// <summary>
        /// An int from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}

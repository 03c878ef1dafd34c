// Stand-in for the Unity engine (see the README): vectors, colours and the maths that src/ calls.
using System;
using System.Globalization;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        /// <summary>This vector at length 1, or zero when it is too short to have a direction.</summary>
        public Vector3 normalized {
            get {
                float length = MathF.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? this * (1 / length) : zero;
            }
        }

        /// <summary>Mirrors inDirection off the plane whose normal is inNormal.</summary>
        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) =>
            inDirection + inNormal * (-2 * (inNormal.x * inDirection.x + inNormal.y * inDirection.y + inNormal.z * inDirection.z));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    /// <summary>Only the identity turn: objects here are placed without rotation.</summary>
    public struct Quaternion {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);

        public static Color Lerp(Color from, Color to, float t) {
            t = Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Mathf {
        public static float Lerp(float from, float to, float t) => from + (to - from) * Math.Clamp(t, 0, 1);
    }

    /// <summary>
    /// ColorHSV here draws red, green and blue uniformly, whereas Unity's draws hue, saturation and
    /// value; both give alpha 1.
    /// </summary>
    public static class Random {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// Unlike Unity, whose float Range can return max itself, NextSingle stays below 1 here, so
        /// the result lies in [min, max).
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * generator.NextSingle();

        /// <summary>A random opaque colour.</summary>
        public static Color ColorHSV() => new Color(generator.NextSingle(), generator.NextSingle(), generator.NextSingle());
    }
}

// Stand-in for XNA Game Studio 3.1: Vector2, Vector3 and Vector4 of Microsoft.Xna.Framework.
// The stand-in's own math (collisions, transforms and fades depend on it); only the drawing calls
// hand a Vector2 on to MonoGame.
extern alias MG;
using System;

namespace Microsoft.Xna.Framework
{
    [Serializable]
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }
        public static Vector2 UnitX { get { return new Vector2(1, 0); } }
        public static Vector2 UnitY { get { return new Vector2(0, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.X, -a.Y); }
        public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.X * s, a.Y * s); }
        public static Vector2 operator *(float s, Vector2 a) { return new Vector2(a.X * s, a.Y * s); }
        public static Vector2 operator /(Vector2 a, float s) { return new Vector2(a.X / s, a.Y / s); }

        public static Vector2 Min(Vector2 a, Vector2 b) { return new Vector2(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y)); }
        public static Vector2 Max(Vector2 a, Vector2 b) { return new Vector2(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)); }

        /// <summary>
        /// Row vector times matrix, as in XNA: (x, y, 0, 1) * m.
        /// </summary>
        public static Vector2 Transform(Vector2 position, Matrix m)
        {
            return new Vector2(position.X * m.M11 + position.Y * m.M21 + m.M41,
                               position.X * m.M12 + position.Y * m.M22 + m.M42);
        }

        public static void Transform(ref Vector2 position, ref Matrix m, out Vector2 result)
        {
            result = Transform(position, m);
        }

        /// <summary>
        /// Like Transform without the translation row: (x, y, 0, 0) * m.
        /// </summary>
        public static Vector2 TransformNormal(Vector2 normal, Matrix m)
        {
            return new Vector2(normal.X * m.M11 + normal.Y * m.M21, normal.X * m.M12 + normal.Y * m.M22);
        }

        internal MG::Microsoft.Xna.Framework.Vector2 ToMg() { return new MG::Microsoft.Xna.Framework.Vector2(X, Y); }
        internal static Vector2 FromMg(MG::Microsoft.Xna.Framework.Vector2 v) { return new Vector2(v.X, v.Y); }
    }

    [Serializable]
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(Vector2 value, float z) : this(value.X, value.Y, z) { }
    }

    [Serializable]
    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W); }
    }
}

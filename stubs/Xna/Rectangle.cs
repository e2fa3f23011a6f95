// Stand-in for XNA Game Studio 3.1: Rectangle, Point and MathHelper of Microsoft.Xna.Framework,
// the stand-in's own math. Collisions and the field bounds depend on it.
extern alias MG;
using System;

namespace Microsoft.Xna.Framework
{
    [Serializable]
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    [Serializable]
    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left { get { return X; } }
        public int Right { get { return X + Width; } }
        public int Top { get { return Y; } }
        public int Bottom { get { return Y + Height; } }
        public Point Center { get { return new Point(X + Width / 2, Y + Height / 2); } }

        /// <summary>
        /// The right and bottom edges are outside.
        /// </summary>
        public bool Contains(Point value)
        {
            return X <= value.X && value.X < Right && Y <= value.Y && value.Y < Bottom;
        }

        /// <summary>
        /// True only when value lies wholly inside this rectangle.
        /// </summary>
        public bool Contains(Rectangle value)
        {
            return X <= value.X && value.Right <= Right && Y <= value.Y && value.Bottom <= Bottom;
        }

        public bool Intersects(Rectangle value)
        {
            return value.Left < Right && Left < value.Right && value.Top < Bottom && Top < value.Bottom;
        }

        internal MG::Microsoft.Xna.Framework.Rectangle ToMg() { return new MG::Microsoft.Xna.Framework.Rectangle(X, Y, Width, Height); }
    }

    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float TwoPi = (float)(Math.PI * 2);
        public const float PiOver2 = (float)(Math.PI / 2);
        public const float PiOver4 = (float)(Math.PI / 4);

        public static float Clamp(float value, float min, float max)
        {
            return value > max ? max : (value < min ? min : value);
        }
    }
}

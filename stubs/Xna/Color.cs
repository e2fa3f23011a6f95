// Stand-in for XNA Game Studio 3.1: Color of Microsoft.Xna.Framework (XNA keeps it in Graphics;
// it lives here because Particle.cs imports only this namespace). The stand-in's own math with
// XNA 3.1's meaning: four non-premultiplied bytes; float, Vector3 and Vector4 constructors clamp
// to 0..1 and round to bytes. Drawing hands the bytes on to MonoGame as they are.
extern alias MG;
using System;

namespace Microsoft.Xna.Framework
{
    [Serializable]
    public struct Color
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a) : this()
        {
            R = (byte)MathHelper.Clamp(r, 0, 255);
            G = (byte)MathHelper.Clamp(g, 0, 255);
            B = (byte)MathHelper.Clamp(b, 0, 255);
            A = (byte)MathHelper.Clamp(a, 0, 255);
        }

        public Color(float r, float g, float b, float a)
            : this(ToByte(r), ToByte(g), ToByte(b), ToByte(a)) { }

        public Color(Vector3 rgb) : this(rgb.X, rgb.Y, rgb.Z, 1f) { }

        public Color(Vector4 rgba) : this(rgba.X, rgba.Y, rgba.Z, rgba.W) { }

        static int ToByte(float value)
        {
            return (int)(MathHelper.Clamp(value, 0, 1) * 255f + 0.5f);
        }

        public Vector4 ToVector4()
        {
            return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f);
        }

        /// <summary>
        /// Channel by channel; the amount is clamped to 0..1.
        /// </summary>
        public static Color Lerp(Color value1, Color value2, float amount)
        {
            amount = MathHelper.Clamp(amount, 0, 1);
            return new Color(
                (int)(value1.R + (value2.R - value1.R) * amount + 0.5f),
                (int)(value1.G + (value2.G - value1.G) * amount + 0.5f),
                (int)(value1.B + (value2.B - value1.B) * amount + 0.5f),
                (int)(value1.A + (value2.A - value1.A) * amount + 0.5f));
        }

        public static Color Blue { get { return new Color(0, 0, 255); } }
        public static Color Chocolate { get { return new Color(210, 105, 30); } }
        public static Color DarkGreen { get { return new Color(0, 100, 0); } }
        public static Color DarkRed { get { return new Color(139, 0, 0); } }
        public static Color DeepPink { get { return new Color(255, 20, 147); } }
        public static Color Green { get { return new Color(0, 128, 0); } }
        public static Color Purple { get { return new Color(128, 0, 128); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color RoyalBlue { get { return new Color(65, 105, 225); } }
        public static Color SaddleBrown { get { return new Color(139, 69, 19); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }

        internal MG::Microsoft.Xna.Framework.Color ToMg() { return new MG::Microsoft.Xna.Framework.Color(R, G, B, A); }
    }
}

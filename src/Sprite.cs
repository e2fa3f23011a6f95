/*
 * Holds a texture with a position, scale and rotation, draws it centred on Position, and builds
 * the rectangles and matrix used to place it in the world. LoadContent must run first, because
 * Scale, Size, square, Transform and every Draw read the loaded texture's dimensions. Transform
 * turns texture-space points into world space, and CalculateBoundingRectangle turns a rectangle
 * under such a matrix into axis-aligned world bounds.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace wellato
{
    class Sprite
    {
        public Vector2 Position = new Vector2(0, 0);
        public Texture2D mSpriteTexture;
        public bool alive = true;

        /// <summary>
        /// A square with Position as its top-left corner and, as its side, the smaller texture side
        /// times Scale, rounded by adding 0.5 before truncating; a 64x32 texture at Scale 1.5 at
        /// (10.6, 3.2) gives (11, 3, 48, 48).
        /// </summary>
        public Rectangle square
        {
            get
            {
                if (mSpriteTexture.Width > mSpriteTexture.Height)
                {
                    return new Rectangle((int)(Position.X + 0.5f), (int)(Position.Y + 0.5f), (int)((mSpriteTexture.Height * Scale) + 0.5f), (int)((mSpriteTexture.Height * Scale) + 0.5f));
                }
                else
                {

                     return new Rectangle((int)(Position.X + 0.5f), (int)(Position.Y + 0.5f), (int)((mSpriteTexture.Width * Scale) + 0.5f), (int)((mSpriteTexture.Width * Scale) + 0.5f));
                }
            }
        }
        /// <summary>
        /// Scaled width and height of the texture, truncated; it is rebuilt by LoadContent and by
        /// each set of Scale.
        /// </summary>
        public Rectangle Size;

        public string AssetName;
        public float rotation;
        public float targetRotation;
        public Rectangle rect;

        public Matrix Transform
        {
            get
            {
                Vector2 origin = new Vector2(mSpriteTexture.Width / 2, mSpriteTexture.Height / 2);
                // XNA multiplies row vectors, so the steps apply left to right: move the texture
                // centre to the origin, scale, rotate, then move to Position, the same placement
                // Draw uses.
                return Matrix.CreateTranslation(new Vector3(-origin, 0.0f)) *
                Matrix.CreateScale(Scale) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateTranslation(new Vector3(Position, 0.0f));
            }
        }

        /// <summary>
        /// Gives the axis-aligned box around the four transformed corners; a 10x20 rectangle at the
        /// origin rotated by +90 degrees maps its corners to (0,0), (0,10), (-20,0) and (-20,10),
        /// giving (-20, 0, 20, 10). Casting to int truncates toward zero.
        /// </summary>
        public static Rectangle CalculateBoundingRectangle(Rectangle rectangle,
                                                  Matrix transform)
        {
            // Get all four corners in local space
            Vector2 leftTop = new Vector2(rectangle.Left, rectangle.Top);
            Vector2 rightTop = new Vector2(rectangle.Right, rectangle.Top);
            Vector2 leftBottom = new Vector2(rectangle.Left, rectangle.Bottom);
            Vector2 rightBottom = new Vector2(rectangle.Right, rectangle.Bottom);

            // Transform all four corners into world space
            Vector2.Transform(ref leftTop, ref transform, out leftTop);
            Vector2.Transform(ref rightTop, ref transform, out rightTop);
            Vector2.Transform(ref leftBottom, ref transform, out leftBottom);
            Vector2.Transform(ref rightBottom, ref transform, out rightBottom);

            // Find the minimum and maximum extents of the rectangle in world space
            Vector2 min = Vector2.Min(Vector2.Min(leftTop, rightTop),
                                      Vector2.Min(leftBottom, rightBottom));
            Vector2 max = Vector2.Max(Vector2.Max(leftTop, rightTop),
                                      Vector2.Max(leftBottom, rightBottom));

            // Return that as a rectangle
            return new Rectangle((int)min.X, (int)min.Y,
                                 (int)(max.X - min.X), (int)(max.Y - min.Y));
        }

        private float mScale = 1.0f;
        public float Scale
        {
            get
            {
                return mScale;
            }

            set
            {
                // The setter reads the texture, so Scale can only be set after LoadContent.
                mScale = value;
                this.Size = new Rectangle(0, 0, (int)(this.mSpriteTexture.Width * Scale), (int)(this.mSpriteTexture.Height * Scale));
            }
        }

        public void LoadContent(ContentManager theContentManager, string theAssetName)
        {
            mSpriteTexture = theContentManager.Load<Texture2D>(theAssetName);
            AssetName = theAssetName;
            this.Size = new Rectangle(0, 0, (int)(this.mSpriteTexture.Width * Scale), (int)(this.mSpriteTexture.Height * Scale));
        }

        public void Draw(SpriteBatch theSpriteBatch)
        {
            // The source rectangle covers the whole texture and the origin is its centre, so
            // Position is where the texture's centre is drawn and rotation and scaling happen
            // about it.
            theSpriteBatch.Draw(mSpriteTexture, Position, new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height), Color.White, rotation, new Vector2(mSpriteTexture.Width / 2, mSpriteTexture.Height / 2), Scale, SpriteEffects.None, 0.0f);
        }

        public void Draw(SpriteBatch theSpriteBatch, Color color, Vector2 scrollOffset)
        {
            // Position itself keeps the offset, so drawing every frame with a non-zero offset
            // moves the sprite further each frame.
            Position += scrollOffset;
            theSpriteBatch.Draw(mSpriteTexture, Position, new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height), color, rotation, new Vector2(mSpriteTexture.Width / 2, mSpriteTexture.Height / 2), Scale, SpriteEffects.None, 0.0f);
        }

        public void Draw(SpriteBatch theSpriteBatch, Vector2 scrollOffset)
        {
            // Same lasting shift of Position as the coloured overload, drawn in white.
            Position += scrollOffset;
            theSpriteBatch.Draw(mSpriteTexture, Position, new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height), Color.White, rotation, new Vector2(mSpriteTexture.Width / 2, mSpriteTexture.Height / 2), Scale, SpriteEffects.None, 0.0f);
        }


        public void setPosition(int x, int y)
        {
            // Subtracts half the scaled size from the given point; x = 100 with a 40-pixel-wide
            // texture at Scale 2 gives Position.X = 60.
            Position.X = x - (mSpriteTexture.Width * Scale) / 2;
            Position.Y = y - (mSpriteTexture.Height * Scale) / 2;
        }
    }
}

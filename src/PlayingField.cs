/*
 * Models a fixed-size rectangular playing area centered in the viewport, derives its edges from
 * the center and half its size, and draws its texture slightly larger than its bounds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace wellato
{
    class PlayingField
    {
        public Texture2D texture;

        public int height;
        public int width;

        //Center Initializer
        public Vector2 center;

        public Color tint;
        /// <summary>
        /// Each edge lies half the size from the center; a width of 400 centered at x 640 gives
        /// Left 440 and Right 840.
        /// </summary>
        public float Top
        {
            get { return center.Y - height * .5f; }
        }
        public float Bottom
        {
            get { return center.Y + height * .5f; }
        }
        public float Right
        {
            get { return center.X + width * .5f; }
        }
        public float Left
        {
            get { return center.X - width * .5f; }
        }

        /// <summary>
        /// The center stays at zero until Initialize is called with the viewport.
        /// </summary>
        public PlayingField(int width, int height, Texture2D texture)
        {
            this.height = height;
            this.width = width;
            this.texture = texture;
        }
        public void Initialize(Rectangle viewportRect)
        {
            tint = Color.White;

            center.X = viewportRect.Center.X;
            center.Y = viewportRect.Center.Y; 
        }
        public Rectangle toRectangle()
        {
            return new Rectangle((int)Left, (int)Top, width, height);
        }


        /// <summary>
        /// This Rectangle is used for drawing the texture with blurring and whatnot
        /// </summary>
        public Rectangle drawRectangle()
        {
            // Extends the bounds by 25 pixels on every side, hence the 50 added to width and
            // height.
            return new Rectangle((int)Left - 25, (int)Top - 25, width + 50, height + 50);
        }
        /// <summary>
        /// Draws with the tint passed in, not with the tint field.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Color tint)
        {
            spriteBatch.Draw(texture, drawRectangle(), tint);
        }
    }
}

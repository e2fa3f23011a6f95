/*
 * Moves a bullet sprite by a fixed per-frame speed and removes it once it leaves a margin around
 * the playing field. The static texture must be assigned before any bullet is constructed, because
 * the constructor reads its size. When a bullet leaves, a particle burst is spawned only if the
 * bullet is still fully on screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace wellato
{
    class Bullet : Sprite
    {
        public static Color color = new Color(0, 130, 255);
        public static Color titleColorAlt = new Color(90, 0, 125);
        public Vector2 speed;
        public Vector2 center;
        public static Texture2D bulletTexture;
        public static Color[] textureData;
        public bool visible = true;

        public Bullet()
        {
            mSpriteTexture = bulletTexture;
            Scale = 0.29f * Game1.zoomFactor;

            // Half the scaled texture size, used as the sprite's midpoint.
            center = new Vector2((mSpriteTexture.Width * Scale)/2 , (mSpriteTexture.Height * Scale) / 2);
        }        
        
        public void updateBullets(PlayingField playingField, Music soundtrack, Rectangle viewportRect)
        {
            if (alive)
            {
                rect = CalculateBoundingRectangle(new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height),
                                                          Transform);
                // The field is grown by 12 on every side, so Left 100 and width 800 give x 88 and
                // width 824.
                Rectangle actualField = new Rectangle((int)playingField.Left - 12, (int)playingField.Top - 12, playingField.width + 24, playingField.height + 24);
                Position += speed;

                if (!actualField.Contains(new Point((int)Position.X, (int)Position.Y)))                    
                {
                    // Rectangle.Contains with a rectangle needs full containment, so a bullet
                    // partly off screen disappears without a burst.
                    if (viewportRect.Contains(rect))
                        Game1.bulletExplosion.AddParticles(Position,
                                                    Color.Lerp(color, titleColorAlt, soundtrack.betweenBarsSmooth()));
                    visible = false;
                    alive = false;
                }
            }
        }
    }
}

/*
 * Base for enemy sprites. Each subclass supplies its own Reset and update. Shared static helpers
 * set each enemy type's movement speeds from the zoom factor and pick random spawn points that
 * stay away from the player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace wellato
{
    abstract class Enemy : Sprite
    {
        /// <summary>
        /// One generator is shared by every enemy, so all spawn draws come from a single random
        /// sequence.
        /// </summary>
        public static Random random = new Random();
        public bool isHit;
        public bool previousAlive;
        public Color tint;
        public float speedVariable;
        public float trueSpeed;
        public float turnSpeed;
        public int value;
        public bool isSpawning;
        public Color[] textureData;
        public string ID;

        public abstract void Reset(PlayingField viewportRect, CalculusWarrior player);
        public abstract void update(PlayingField viewportRect, Music soundtrack, GameTime theGameTime, CalculusWarrior player);
        
        /// <summary>
        /// Sets rect to the bounding box of the whole texture after Transform is applied, so
        /// collision bounds follow rotation and scale. Call it after Transform changes.
        /// </summary>
        public void UpdateRect()
        {
            rect = Sprite.CalculateBoundingRectangle(new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height), Transform);
        }

        /// <summary>
        /// Writes the static speeds of each enemy type, scaled by Game1.zoomFactor. It must run
        /// after zoomFactor is set, and before any enemy reads those speeds.
        /// </summary>
        public static void Initialize()
        {
            EnemyBass.thisTrueSpeed = 1.8f * Game1.zoomFactor;
            EnemyDrums.thisTrueSpeed = 1.5f * Game1.zoomFactor;
            EnemyDrums.thisTurnSpeed = 10f * Game1.zoomFactor;
            EnemyGuitar.thisTrueSpeed = 2.9f * Game1.zoomFactor;
            EnemyGuitar.thisTurnSpeed = 1.0f * Game1.zoomFactor;
            EnemyTrumpet.thisTrueSpeed = 2.0f * Game1.zoomFactor;
            EnemyVocal.thisTrueSpeed = 1.6f * Game1.zoomFactor;
            EnemyVocal.thisTurnSpeed = 5f * Game1.zoomFactor;
        }

        /// <summary>
        /// Picks each axis separately by rejection sampling. Y is redrawn, then X, until each is
        /// more than 80 from the player's coordinate on that axis, so the point lies outside both
        /// 160-wide bands centred on the player. If every value on an axis lies within 80 of the
        /// player, that loop never ends.
        /// </summary>
        public static Vector2 setSpawn(PlayingField playableRect, CalculusWarrior player)
        {
            Vector2 spawnPoint = new Vector2(0, 0);
            float d = (float)random.NextDouble() * playableRect.height + playableRect.Top;
            while (Math.Abs(player.Position.Y - d) <= 80)
            {
                d = (float)random.NextDouble() * playableRect.height + playableRect.Top;
            }
            spawnPoint.Y = d;
            d = (float)random.NextDouble() * playableRect.width + playableRect.Left;
            while (Math.Abs(player.Position.X - d) <= 80)
            {
                d = (float)random.NextDouble() * playableRect.width + playableRect.Left;
            }
            spawnPoint.X = d;
            return spawnPoint;
        }
    }
}

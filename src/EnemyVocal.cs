/*
 * Defines a green enemy with eight points of life that blinks while spawning and then steers
 * toward the player at a limited turn rate. Its tint is recomputed from life at the start of every
 * update, shifting from green toward purple as it takes damage. Hits go to the soundtrack:
 * hurtEnemyVocal while life is above 1, and killEnemyVocal otherwise. Shared statics hold the
 * texture, speeds, colours and the chain counters that setBigChainUp checks.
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
    class EnemyVocal : Enemy
    {
        /// <summary>
        /// Starts at 8 and is restored to 8 by Reset. A hit that arrives when life is 1 or less
        /// kills the vocal instead of hurting it.
        /// </summary>
        public int life = 8;

        public static int smallChain = 0;
        public static int bigChain = 0;
        public static bool bigChainUp = false;
        public static bool justKilled = false;
        public static Color[] classTextureData;
        public static Texture2D vocalTexture;
        public static float thisTrueSpeed;
        public static float thisTurnSpeed;
        /// <summary>
        /// Static, so changing defaultColor or secondColor recolours every vocal on its next
        /// update.
        /// </summary>
        public static Color defaultColor = Color.Green;
        public static Color secondColor = new Color(90,0,125);//purple

        public EnemyVocal(PlayingField viewportRect, CalculusWarrior player)
        {
            mSpriteTexture = vocalTexture;
            textureData = classTextureData;
            Position = setSpawn(viewportRect, player);
            tint = defaultColor;
            value = 100;
            life = 8;
            ID = "Vocal";
            turnSpeed = thisTurnSpeed;
            trueSpeed = thisTrueSpeed;
            
        }

        /// <summary>
        /// Clears the chain when smallChain misses its checkpoint value: 1, 2 and 3 at sixteenths
        /// 2, 10 and 14 on chords 1 and 3, and 4 and 5 at sixteenths 2 and 10 on other chords. Only
        /// the first checkpoint does not play the chain-lost sound.
        /// </summary>
        public static void setBigChainUp(Music soundtrack)
        {
            if (bigChainUp)
            {
                if (soundtrack.chordCounter == 1 || soundtrack.chordCounter == 3)
                {
                    if (soundtrack.getSixteenth() == 2 && smallChain != 1)
                    {
                        bigChainUp = false;
                        bigChain = 0;
                        return;
                    }
                    else if (soundtrack.getSixteenth() == 10 && smallChain != 2)
                    {
                        bigChainUp = false;
                        bigChain = 0;
                        soundtrack.playChainLost();
                        return;
                    }
                    else if (soundtrack.getSixteenth() == 14 && smallChain != 3)
                    {
                        bigChainUp = false;
                        bigChain = 0;
                        soundtrack.playChainLost();
                        return;
                    }
                }
                else
                {
                    if (soundtrack.getSixteenth() == 2 && smallChain != 4)
                    {
                        bigChainUp = false;
                        bigChain = 0;
                        soundtrack.playChainLost();
                        return;
                    }
                    else if (soundtrack.getSixteenth() == 10 && smallChain != 5)
                    {
                        bigChainUp = false;
                        bigChain = 0;
                        soundtrack.playChainLost();

                    }
                }
            }
        }

        /// <summary>
        /// Reset restores life along with position, colour and the static speeds.
        /// </summary>
        public override void Reset(PlayingField viewportRect, CalculusWarrior player)
        {
            Position = setSpawn(viewportRect, player);
            tint = defaultColor;
            alive = true;
            isHit = false;
            life = 8;
            turnSpeed = EnemyVocal.thisTurnSpeed;
            trueSpeed = EnemyVocal.thisTrueSpeed;
            
        }

        /// <summary>
        /// The tint is life/8 of the way from purple to green: life 8 gives green, life 4 halfway
        /// and life 1 one eighth. Because this runs first, the white kill tint and the spawning
        /// blink override it for that frame.
        /// </summary>
        public override void update(PlayingField viewportRect, Music soundtrack, GameTime theGameTime, CalculusWarrior player)
        {

            //vocal changes color when hit
            tint = Color.Lerp(secondColor, defaultColor, life / 8f);

            UpdateRect();

            // The isSpawning test keeps later sixteenth-1 frames from resetting the tint to green,
            // which would hide the damage colour.
            if (soundtrack.getSixteenth() == 1 && isSpawning)
            {
                this.isSpawning = false;
                tint = defaultColor;
            }

            //handle getting hurt and killed
            if (isHit && alive && life > 1)//for hurting without killing the enemy
            {
                soundtrack.hurtEnemyVocal(this);
            }
            else if (isHit && alive)//for killing the enemy
            {
                tint = Color.White;//if enemy is hit, it shines vibrantly
                soundtrack.killEnemyVocal(this);
            }

            if (!isSpawning)
            {

                //follow our hero
                this.rotation = TurnToFace(
                        this.Position, player.Position, rotation,
                        turnSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds);

                // Unlike the drum, rotation is both the sprite angle and the heading, so the vocal
                // faces the way it moves. Angle 0 is up, and each frame advances it by
                // speedVariable.
                this.Position += new Vector2((float)Math.Sin(rotation), (float)(-Math.Cos(rotation))) * speedVariable;
            }
            else //vocal is still spawning
            {

                // Odd sixteenths show green, and even ones lower alpha to 8 while keeping the RGB
                // of the current tint.
                if (soundtrack.sixteenthNote == 1 || soundtrack.sixteenthNote == 3 ||
                    soundtrack.sixteenthNote == 5 || soundtrack.sixteenthNote == 7 ||
                    soundtrack.sixteenthNote == 9 || soundtrack.sixteenthNote == 11 ||
                    soundtrack.sixteenthNote == 13 || soundtrack.sixteenthNote == 15)
                {
                    tint = defaultColor;
                }
                else
                {
                    tint.A = 8;
                }
            }

        }

        private static float TurnToFace(Vector2 position, Vector2 faceThis,
                                        float currentAngle, float turnSpeed)
        {
            // Consider the line between the "faceThis" point and "position" to determine
            // the angle toward which you want to turn. (Remember you need to add Pi/2 to
            // this angle, because the sprite's unrotated state is facing up.)
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;

            // Example: a player straight above gives Atan2(negative, 0) = -π/2, and adding π/2
            // yields 0, the unrotated up-facing angle.
            float desiredAngle = (float)Math.Atan2(y, x) + MathHelper.PiOver2;

            // Wrap the difference so the shorter way round is taken.
            float difference = WrapAngle(desiredAngle - currentAngle);

            // Limit the turn to the maximum turn speed.
            difference =
                MathHelper.Clamp(difference, -turnSpeed, turnSpeed);

            // Return the newly calculated angle, wrapped between -Pi and Pi.
            return WrapAngle(currentAngle + difference);
        }

        /// <summary>
        /// Returns the angle expressed in radians between -Pi and Pi.
        /// </summary>
        private static float WrapAngle(float radians)
        {
            // Each pass shifts the angle by 2π, so 7 rad becomes about 0.72 and -4 rad about 2.28.
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }


        
    }
}

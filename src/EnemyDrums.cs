/*
 * Defines a red enemy that blinks while spawning, then spins in time with the music and chases the
 * player at a limited turn rate. The constructor and Reset copy shared static texture, colour and
 * speed settings into each instance, so those statics need to be set before drums are created or
 * reused. Each update ends spawning on sixteenth 1 and passes a hit drum to the soundtrack's kill
 * routine. Otherwise it tints, spins and moves the drum. The static setBigChainUp compares the
 * class-wide chain counters with the beat and clears the big chain when a checkpoint is missed.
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
    class EnemyDrums : Enemy
    {
       
        public static int smallChain = 0;
        public static int bigChain = 0;
        public static bool bigChainUp = false;
        public static bool justKilled = false;
        /// <summary>
        /// Movement heading, kept apart from the sprite's rotation so that the beat-timed spin
        /// never steers the drum.
        /// </summary>
        float directionRotation = 0f;
        public static Color[] classTextureData;
        public static Texture2D drumsTexture;
        public static float thisTrueSpeed;
        public static float thisTurnSpeed;

        public EnemyDrums(PlayingField viewportRect, CalculusWarrior player)
        {
            mSpriteTexture = drumsTexture;
            textureData = classTextureData;
            Position = setSpawn(viewportRect, player);
            tint = Color.Red;
            value = 75;
            ID = "Drums";
            turnSpeed = thisTurnSpeed;
            trueSpeed = thisTrueSpeed;
           
        }

        /// <summary>
        /// While bigChainUp is set, smallChain must be 1, 2 and 3 at sixteenths 2, 10 and 14 of
        /// chords 1 and 3, and 4 and 5 at sixteenths 2 and 10 of other chords. Any other value,
        /// higher or lower, clears bigChainUp and bigChain. For example, chord 3, sixteenth 10 and
        /// smallChain 1 reset the chain and play the chain-lost sound.
        /// </summary>
        public static void setBigChainUp(Music soundtrack)
        {
            if (bigChainUp)
            {
                if (soundtrack.chordCounter == 1 || soundtrack.chordCounter == 3)
                {
                    if (soundtrack.getSixteenth() == 2 && smallChain != 1)
                    {
                        // This checkpoint is the only one that resets without calling
                        // playChainLost.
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
        /// Reset re-reads the static speeds but leaves directionRotation alone, so a reused drum
        /// starts turning from its last heading.
        /// </summary>
        public override void Reset(PlayingField viewportRect, CalculusWarrior player)
        {
            Position = Enemy.setSpawn(viewportRect, player);
            tint = Color.Red;
            alive = true;
            isHit = false;
            turnSpeed = EnemyDrums.thisTurnSpeed;
            trueSpeed = EnemyDrums.thisTrueSpeed;
            
        }

        public override void update(PlayingField viewportRect, Music soundtrack, GameTime theGameTime, CalculusWarrior player)
        {
            UpdateRect();

            if (soundtrack.getSixteenth() == 1) //no longer spawned at this point. contributes to starting chain
            {
                this.isSpawning = false;
                tint = Color.Red;
            }

            // The white set here lasts for the rest of update, because the colour fade below is
            // skipped while isHit is true.
            if (isHit && alive)//for killing the enemy
            {
                tint = Color.White;//if enemy is hit, it shines vibrantly
                soundtrack.killEnemyDrums(this);
            }

            // Spin is f⁴·2π for the fraction f from betweenHalves, so it starts slowly and then
            // speeds up: f = 0.5 gives about 0.39 rad and f = 1 gives a full turn.
            if (!isSpawning)
            {
                if (!isHit)//slowly turns from red to pink as the wave goes on
                {
                    // Waves 2 and 4 fade once per quarter and other waves once per half.
                    if (soundtrack.waveNumber == 2 || soundtrack.waveNumber == 4)
                        tint = Color.Lerp(Color.Red, Color.DeepPink, soundtrack.betweenQuarters());
                    else
                        tint = Color.Lerp(Color.Red, Color.DeepPink, soundtrack.betweenHalves());
                }

                //rotation calculation
                rotation = (float)Math.Pow(soundtrack.betweenHalves(), 4) * MathHelper.TwoPi;

                //follow our hero
                directionRotation = TurnToFace(
                        this.Position, player.Position, directionRotation,
                        turnSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds);

                // (sin, -cos) makes angle 0 point up, matching TurnToFace. The step is
                // speedVariable per frame with no time scaling, while turning is limited to
                // turnSpeed radians per second.
                this.Position += new Vector2((float)Math.Sin(directionRotation), (float)(-Math.Cos(directionRotation))) * speedVariable;
            }
            else //drums is still spawning 
            {
                
                // Odd sixteenths restore full red, and even ones drop alpha to 8 while keeping the
                // previous RGB, so a spawning drum blinks.
                if (soundtrack.sixteenthNote == 1 || soundtrack.sixteenthNote == 3 ||
                    soundtrack.sixteenthNote == 5 || soundtrack.sixteenthNote == 7 ||
                    soundtrack.sixteenthNote == 9 || soundtrack.sixteenthNote == 11 ||
                    soundtrack.sixteenthNote == 13 || soundtrack.sixteenthNote == 15)
                {
                    tint = Color.Red;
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

            // Example: a player straight to the right gives Atan2(0, dx) = 0 and a desired angle
            // of π/2, and (sin, -cos) of that is (1, 0). A drum sitting exactly on the player gets
            // Atan2(0, 0) = 0.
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
            // Each pass shifts the angle by 2π, so 4 rad becomes about -2.28. A NaN fails both
            // tests and is returned unchanged.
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

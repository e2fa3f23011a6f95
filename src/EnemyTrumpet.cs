/*
 * Defines an enemy tinted between yellow and brown that enters at one edge of the playing field
 * and bounces back and forth along a straight line. Placement comes from the shared
 * Game1.trumpetDecider and Game1.trumpetOrder, which spread a row of trumpets 80 pixels apart
 * along the chosen edge. In update, the single set direction flag moves the trumpet toward its far
 * limit. There it sets isWaiting, and the direction flips on the next frame where
 * soundtrack.isQuarter() is true. Hit handling, the spawning blink and the chain checks follow the
 * same pattern as the drum and vocal enemies.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace wellato
{
    /// <summary>
    /// Exactly one of the four moving flags is meant to be true. update's else-if chain acts on the
    /// first set flag it finds.
    /// </summary>
    class EnemyTrumpet : Enemy
    {
        /// <summary>
        /// These chain counters and flags are static, so all trumpets share one chain.
        /// </summary>
        public static int smallChain = 0;
        public static int bigChain = 0;
        public static bool bigChainUp = false;
        public static bool justKilled = false;
        public static Color[] classTextureData;
        public static Texture2D trumpetTexture;
        public bool movingUp;
        public bool movingDown;
        public bool movingRight;
        public bool movingLeft;
        /// <summary>
        /// Shared base point for spawns. X is used for top and bottom entries and Y for left and
        /// right ones, each offset by trumpetOrder × 80.
        /// </summary>
        public static Vector2 spawnLocation;
        /// <summary>
        /// Set when the trumpet reaches its travel limit. The trumpet then holds still until a
        /// quarter beat flips its direction.
        /// </summary>
        public bool isWaiting;
        public static float thisTrueSpeed;

        /// <summary>
        /// The decider argument picks the direction, but setTrumpetSpawn reads Game1.trumpetDecider
        /// for the edge, so callers pass the same value to make the trumpet travel away from its
        /// edge. For example, 0 spawns below the bottom and moves up.
        /// </summary>
        public EnemyTrumpet(PlayingField viewportRect, CalculusWarrior player, int decider)
        {
            mSpriteTexture = trumpetTexture;
            textureData = classTextureData;
            Position = setTrumpetSpawn(viewportRect);
            tint = Color.Chocolate;
            value = 50;
            ID = "Trumpet";
            trueSpeed = thisTrueSpeed;
            
            //the direction depends on the edge the trumpet spawns from
            if (decider == 0)
                movingUp = true;
            else if (decider == 1)
                movingDown = true;
            else if (decider == 2)
                movingRight = true;
            else
                movingLeft = true;
        }

        /// <summary>
        /// While bigChainUp is set, smallChain must be 1, 2 and 3 at sixteenths 2, 10 and 14 of
        /// chords 1 and 3, and 4 and 5 at sixteenths 2 and 10 of other chords. Any mismatch clears
        /// bigChainUp and bigChain.
        /// </summary>
        public static void setBigChainUp(Music soundtrack)
        {
            if (bigChainUp)
            {
                if (soundtrack.chordCounter == 1 || soundtrack.chordCounter == 3)
                {
                    if (soundtrack.getSixteenth() == 2 && smallChain != 1)
                    {
                        // Only this checkpoint resets without calling playChainLost.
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

        //doesn't use the player, for consistency with other enemies
        public override void Reset(PlayingField viewportRect, CalculusWarrior player)
        {
            // Edge and direction both come from Game1.trumpetDecider, so it should be set,
            // together with trumpetOrder and spawnLocation, before Reset runs. The player argument
            // is not read.
            Position = setTrumpetSpawn(viewportRect);
            tint = Color.Chocolate;
            alive = true;
            isHit = false;
            // All four flags are cleared first so that a reused trumpet ends up with exactly one
            // direction.
            movingDown = false;
            movingUp = false;
            movingLeft = false;
            movingRight = false; 
            trueSpeed = EnemyTrumpet.thisTrueSpeed;
            if (Game1.trumpetDecider == 0)
                movingUp = true;
            else if (Game1.trumpetDecider == 1)
                movingDown = true;
            else if (Game1.trumpetDecider == 2)
                movingRight = true;
            else
                movingLeft = true;
            
            // A stale isWaiting would flip a reused trumpet on the first quarter beat, before it
            // reaches its limit.
            isWaiting = false;
            
        }

        /// <summary>
        /// Example: decider 0, spawnLocation.X 100 and trumpetOrder 2 give (260, Bottom + 10). Top
        /// and bottom entries sit 10 pixels outside the field, while left and right ones sit 10
        /// pixels inside. Any decider other than 0, 1 or 2 takes the right-edge branch.
        /// </summary>
        public Vector2 setTrumpetSpawn(PlayingField playableRect)
        {
            Vector2 spawnPoint = new Vector2(0f,0f);
            if (Game1.trumpetDecider == 0)//enemies starting from bottom
            {
                spawnPoint.Y = playableRect.Bottom + 10f;
                spawnPoint.X = EnemyTrumpet.spawnLocation.X + (Game1.trumpetOrder * 80);
            }
            else if (Game1.trumpetDecider == 1)//enemies starting from top
            {
                spawnPoint.Y = playableRect.Top-10f;
                spawnPoint.X = EnemyTrumpet.spawnLocation.X + (Game1.trumpetOrder * 80);
            }
            else if (Game1.trumpetDecider == 2)//enemies starting from left
            {
                spawnPoint.Y = EnemyTrumpet.spawnLocation.Y + (Game1.trumpetOrder*80);
                spawnPoint.X = playableRect.Left + 10f;
            }
            else //enemies starting from right
            {
                spawnPoint.Y = EnemyTrumpet.spawnLocation.Y + (Game1.trumpetOrder*80);
                spawnPoint.X = playableRect.Right - 10f;
            }

            return spawnPoint;
        }

        public override void update(PlayingField viewportRect, Music soundtrack, GameTime theGameTime, CalculusWarrior player)
        {
            // Spawning ends at sixteenth 1 or 9, whichever comes first after the trumpet appears.
            UpdateRect();
            //handle spawning changing color
            if ((soundtrack.getSixteenth() == 9 || soundtrack.getSixteenth() == 1))//no longer spawned at this point. contributes to starting chain
            {
                this.isSpawning = false;
                tint = Color.Chocolate;
            }

            // The white tint holds while the trumpet is active because the fade below skips hit
            // trumpets. During spawning, the blink overwrites it.
            if (isHit && alive)//for killing the enemy
            {
                tint = Color.White;//if enemy is hit, it shines vibrantly
                soundtrack.killEnemyTrumpet(this);
            }

            if (!isSpawning)
            {

                if (!isHit)//slowly turns from yellow to brown as the wave goes on
                {
                    // The fade amount is the soundtrack's fraction through the current quarter on
                    // waves 2 and 4, and through the current half on other waves.
                    if (soundtrack.waveNumber == 2 || soundtrack.waveNumber == 4)
                        tint = Color.Lerp(Color.Yellow, Color.SaddleBrown, soundtrack.betweenQuarters());
                    else
                        tint = Color.Lerp(Color.Yellow, Color.SaddleBrown, soundtrack.betweenHalves()); 
                }

                //trumpet moving

                if (movingDown)
                {
                    // Limits are fractions of the edge coordinates, not fixed margins. With Bottom
                    // 600, a downward trumpet stops at Y 570, and with Top 0, an upward one stops
                    // only at Y 0. Each step is speedVariable per frame.
                    if (Position.Y < (viewportRect.Bottom * .95f))
                        Position.Y += speedVariable;
                    else
                        isWaiting = true;

                }
                else if (movingUp)
                {
                    // Top and Left are scaled by 1.05, so the margin grows with the edge's
                    // coordinate. Past the limit, isWaiting is set again on every frame until the
                    // flip.
                    if (Position.Y > (viewportRect.Top * 1.05f))
                        Position.Y -= speedVariable;
                    else
                        isWaiting = true;

                }
                else if (movingLeft)
                {
                    if (Position.X > (viewportRect.Left * 1.05f))
                        Position.X -= speedVariable;
                    else
                        isWaiting = true;
                }
                else if (movingRight)
                {
                    if (Position.X < (viewportRect.Right * .95f))
                        Position.X += speedVariable;
                    else
                        isWaiting = true;
                }

                // While waiting, the trumpet stays past its limit and does not move. On a quarter
                // beat the direction flips, and it walks to the opposite limit, so it keeps
                // bouncing between the two.
                if (isWaiting)
                {
                    if (soundtrack.isQuarter())
                    {
                        if (movingRight)
                        {
                            movingRight = false;
                            movingLeft = true;
                            isWaiting = false;
                        }
                        else if (movingLeft)
                        {
                            movingLeft = false;
                            movingRight = true;
                            isWaiting = false;
                        }
                        else if (movingUp)
                        {
                            movingUp = false;
                            movingDown = true;
                            isWaiting = false;
                        }
                        else if (movingDown)
                        {
                            movingDown = false;
                            movingUp = true;
                            isWaiting = false;
                        }

                    }
                }
            }
            else //enemy is still spawning
            {
                // Odd sixteenths restore the chocolate tint, and even ones set alpha to 8 with the
                // previous RGB, making a spawning trumpet blink.
                if (soundtrack.sixteenthNote == 1 || soundtrack.sixteenthNote == 3 ||
                    soundtrack.sixteenthNote == 5 || soundtrack.sixteenthNote == 7 ||
                    soundtrack.sixteenthNote == 9 || soundtrack.sixteenthNote == 11 ||
                    soundtrack.sixteenthNote == 13 || soundtrack.sixteenthNote == 15)
                {
                    tint = Color.Chocolate;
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

using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace wellato
{
    /// <summary>
    /// Bass enemy that steers toward the player on set sixteenths and tracks the shared small and
    /// big chain counters used for in-time chord kills.
    /// </summary>
    class EnemyBass : Enemy
    {
        /// <summary>
        /// Indicates if the chain would be increased by a big amount if the chord was in time.
        /// The big chain requires a series of three chords in time to be increased (if it isn't already active) from the small chain.
        /// Loses the chain of these chords are not in time.
        /// </summary>
        public static bool bigChainUp;
        public static bool justKilled;

        /// <summary>
        /// Keeps track of the small chain as it happens.
        /// Used by the big chain to check if it's going on.
        /// </summary>
        public static int smallChain = 0;
        public static int bigChain = 0;

        public static Texture2D bassTexture;
        public static Color[] classTextureData;
        public static float thisTrueSpeed; // used for 1chain mode

        public EnemyBass(PlayingField viewportRect, CalculusWarrior player)
        {
            mSpriteTexture = bassTexture;
            textureData = classTextureData;

            Position = setSpawn(viewportRect, player);
            tint = Color.Purple;

            value = 25;
            ID = "Bass";
            trueSpeed = thisTrueSpeed;
        }


        /// <summary>
        /// Called per update while a big chain is armed; if a checkpoint sixteenth arrives and
        /// smallChain hasn't reached the count expected by then, the big chain resets to 0.
        /// </summary>
        public static void setBigChainUp(Music soundtrack)
        {
            if (bigChainUp) // indicated if the chain is ready to be increased by a set amount provided that the chords are all in time
            {
                // Chords 1 and 3 expect small-chain counts 1, 2, 3 at sixteenths 2, 10, 14; other
                // chords expect 4 and 5 at sixteenths 2 and 10.
                if (soundtrack.chordCounter == 1 || soundtrack.chordCounter == 3)
                {
                    // This branch drops the chain without playing the chain-lost sound, unlike
                    // every other branch.
                    if (soundtrack.getSixteenth() == 2 && EnemyBass.smallChain != 1)
                    {
                        EnemyBass.bigChainUp = false; // since the chain is lost
                        EnemyBass.bigChain = 0;
                    }
                    else if (soundtrack.getSixteenth() == 10 && EnemyBass.smallChain != 2)
                    {
                        EnemyBass.bigChainUp = false; // since the chain is lost
                        EnemyBass.bigChain = 0;
                        soundtrack.playChainLost();
                    }
                    else if (soundtrack.getSixteenth() == 14 && EnemyBass.smallChain != 3)
                    {
                        EnemyBass.bigChainUp = false; // since the chain is lost
                        EnemyBass.bigChain = 0;
                        soundtrack.playChainLost();
                    }
                }
                else
                {
                    if (soundtrack.getSixteenth() == 2 && EnemyBass.smallChain != 4)
                    {
                        EnemyBass.bigChainUp = false; // since the chain is lost
                        EnemyBass.bigChain = 0;
                        soundtrack.playChainLost();
                    }
                    else if (soundtrack.getSixteenth() == 10 && EnemyBass.smallChain != 5)
                    {
                        EnemyBass.bigChainUp = false; // since the chain is lost
                        EnemyBass.bigChain = 0;
                        soundtrack.playChainLost();
                    }
                }
            }
        }

        /// <summary>
        /// Puts the pooled enemy back into play; trueSpeed is re-read from the static so a speed
        /// change applies on respawn.
        /// </summary>
        public override void Reset(PlayingField viewportRect, CalculusWarrior player)
        {
            // player is passed in to make sure it doesn't spawn directly on the player
            Position = setSpawn(viewportRect, player); // Start sets it to off-screen
            tint = Color.Purple;
            alive = true;
            isHit = false;
            trueSpeed = thisTrueSpeed;
        }

        public override void update(PlayingField viewportRect, Music soundtrack,
                           GameTime theGameTime, CalculusWarrior player)
        {
            UpdateRect();


            // Spawning ends on sixteenth 9, so a new enemy flickers for part of the bar before it
            // moves or pulses.
            if (soundtrack.getSixteenth() == 9) // extra +1 since zeroth wasn't counting
            {
                isSpawning = false;
                tint = Color.Purple;
            }

            // Removal is handed to the soundtrack so the kill can be placed on the beat.
            if (isHit && alive)
            {
                tint = Color.White;
                soundtrack.killEnemyBass(this);
            }
            // pulses to the beat between two colors
            if (!isSpawning)
            {
                if (!isHit)
                {
                    // Waves 2 and 4 pulse on quarters; other waves pulse on halves.
                    if (soundtrack.waveNumber == 2 || soundtrack.waveNumber == 4)
                    {
                        tint = Color.Lerp(Color.Purple, Color.RoyalBlue, soundtrack.betweenQuarters());
                    }
                    else
                    {
                        tint = Color.Lerp(Color.Purple, Color.RoyalBlue, soundtrack.betweenHalves());
                    }
                }
                // Raising the half-beat fraction to the fifth power keeps the spin near zero for
                // most of the beat and jumps near its end; at fraction 0.5 the step is about 0.025
                // rad, at 1 it is PiOver4.
                rotation += (float)Math.Pow(soundtrack.betweenHalves(), 5) * MathHelper.PiOver4;
                rotation = WrapAngle(rotation);
                // Movement only in sixteenths 0-4 and 9-12, so the enemy lurches in bursts locked
                // to the music.
                if (soundtrack.sixteenthNote < 5 || (soundtrack.sixteenthNote >= 9 && soundtrack.sixteenthNote < 13))
                {
                    float toPlayerX = player.Position.X - Position.X;
                    float toPlayerY = player.Position.Y - Position.Y;
                    // Horizontal moves win when the player is to the right even if further away
                    // vertically, so vertical chasing only happens when the player is to the left
                    // and vertically closer.
                    if (Math.Abs(toPlayerX) > Math.Abs(toPlayerY) && toPlayerX < 0) // closer to player horizontally and player is to the left
                        Position.X -= speedVariable;
                    else if (toPlayerX >= 0) // player is to the right
                        Position.X += speedVariable;
                    else if (toPlayerY < 0) // player is higher up
                        Position.Y -= speedVariable;
                    else
                        Position.Y += speedVariable;
                }
            }
            else // spawning code
            {
                // Odd sixteenths show full colour, even ones drop alpha to 8, giving a blink at
                // sixteenth-note rate.
                if (soundtrack.sixteenthNote == 1 || soundtrack.sixteenthNote == 3 ||
                    soundtrack.sixteenthNote == 5 || soundtrack.sixteenthNote == 7 ||
                    soundtrack.sixteenthNote == 9 || soundtrack.sixteenthNote == 11 ||
                    soundtrack.sixteenthNote == 13 || soundtrack.sixteenthNote == 15)
                {
                    tint = Color.Purple;
                }
                else
                    tint.A = 8;

            }
        }

        /// <summary>
        /// Turns currentAngle toward desiredAngle by at most turnSpeed along the shorter way; e.g.
        /// from 3.0 to -3.0 the wrapped difference is about +0.28, not -6.0.
        /// </summary>
        private static float TurnToFace(float desiredAngle, float currentAngle, float turnSpeed)
        {
            var difference = WrapAngle(desiredAngle - currentAngle);

            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);

            return WrapAngle(currentAngle + difference);
        }

        /// <summary>
        /// Brings an angle into [-Pi, Pi]; loops handle inputs several turns out of range.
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

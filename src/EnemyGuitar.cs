/*
 * Defines a guitar enemy that first blinks through a spawn phase, then steers toward the player at
 * a capped turn rate while its colour follows the soundtrack. Static fields are shared by every
 * guitar. The texture and speeds must be set before construction or Reset, and the chain counters
 * track kills across all guitars. setBigChainUp checks at fixed sixteenth positions whether
 * smallChain has reached the expected count, and clears the big chain if it has not.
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
    class EnemyGuitar : Enemy
    {
        public static int smallChain = 0;
        public static int bigChain = 0;
        public static bool bigChainUp;
        public static bool justKilled;
        private Color color1 = new Color(255, 0, 180);
        private Color color2 = new Color(0, 255, 0);
        public static Texture2D guitarTexture;
        public static Color[] classTextureData;
        public static float thisTrueSpeed;
        public static float thisTurnSpeed;

        /// <summary>
        /// Speeds are copied from the static values, so later changes to them affect only guitars
        /// built or reset afterwards.
        /// </summary>
        public EnemyGuitar(PlayingField viewportRect, CalculusWarrior player)
        {
            mSpriteTexture = guitarTexture;
            textureData = classTextureData;
            Position = setSpawn(viewportRect,player);
            tint = color1;
            value = 25;
            ID = "Guitar";
            turnSpeed = thisTurnSpeed;
            trueSpeed = thisTrueSpeed;
        }

        public static void setBigChainUp(Music soundtrack)
        {
            // On chords 1 and 3 the chain must be 1 by sixteenth 2, 2 by sixteenth 10 and 3 by
            // sixteenth 14. On other chords it must be 4 at sixteenth 2 and 5 at sixteenth 10. Any
            // miss clears the chain. A miss at sixteenth 2 of chords 1 and 3 is silent; the others
            // play the chain-lost cue.
            if (bigChainUp)             
            {
                if (soundtrack.chordCounter == 1 || soundtrack.chordCounter == 3)
                {
                    if (soundtrack.getSixteenth() == 2)
                        if (smallChain != 1)
                        {
                            bigChainUp = false;
                            bigChain = 0;
                            return;
                        }
                    if (soundtrack.getSixteenth() == 10)
                        if (smallChain != 2)
                        {
                            bigChainUp = false;
                            bigChain = 0;
                            soundtrack.playChainLost();
                            return;
                        }
                    if (soundtrack.getSixteenth() == 14)
                        if (smallChain != 3)
                        {
                            bigChainUp = false;
                            bigChain = 0;
                            soundtrack.playChainLost();
                            return;
                        }
                }
                else
                {
                    if (soundtrack.getSixteenth() == 2)
                        if (smallChain != 4)
                        {
                            bigChainUp = false;
                            bigChain = 0;
                            soundtrack.playChainLost();
                            return;
                        }
                    if (soundtrack.getSixteenth() == 10)
                        if (smallChain != 5)
                        {
                            bigChainUp = false;
                            bigChain = 0;
                            soundtrack.playChainLost();
                        }
                }
            }
        }

        public override void Reset(PlayingField viewportRect, CalculusWarrior player)
        {
            Position = setSpawn(viewportRect, player);
            tint = color1;
            alive = true;
            isHit = false;
            turnSpeed = thisTurnSpeed;
            trueSpeed = thisTrueSpeed;
        }

        public override void update(PlayingField viewportRect, Music soundtrack, GameTime theGameTime, CalculusWarrior player)
        {
           
            UpdateRect();

            // Spawning lasts until a sixteenth of 1 or 9 is reported.
            if (soundtrack.getSixteenth() == 9 || soundtrack.getSixteenth() == 1)
            {
                isSpawning = false;
                tint = color1;
            } if (isHit && alive)
            {
                // The guitar stays white and is passed to the soundtrack on every frame it remains
                // hit and alive.
                tint = Color.White;
                soundtrack.killEnemyGuitar(this);
            }
            if (isSpawning == false)
            {
                if (isHit == false)
                {
                    // Waves 2 and 4 blend by progress through the quarter; other waves blend by
                    // progress through the half.
                    if (soundtrack.waveNumber == 2 || soundtrack.waveNumber == 4)
                        tint = Color.Lerp(color2, color1, soundtrack.betweenQuarters());
                    else
                        tint = Color.Lerp(color2, color1, soundtrack.betweenHalves());
                }
                // Rotation 0 faces up the screen, because the step below is (sin, -cos). The turn
                // allowed in a frame scales with elapsed time.
                rotation = TurnToFace(Position, player.Position,
                                       rotation, turnSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds);
                Position += new Vector2((float)Math.Sin(rotation), (float)-Math.Cos(rotation)) * speedVariable; // sets the direction of the enemy - which is based on speedVariable
            }
            else
            {
                // While spawning, odd sixteenths show the full colour and even ones drop alpha to
                // 8, which makes the guitar blink.
                if (soundtrack.sixteenthNote == 1 || soundtrack.sixteenthNote == 3 || soundtrack.sixteenthNote == 5 || soundtrack.sixteenthNote == 7 || soundtrack.sixteenthNote == 9 || soundtrack.sixteenthNote == 11 || soundtrack.sixteenthNote == 13 || soundtrack.sixteenthNote == 15)
                {
                    tint = color1;
                }
                else
                    tint.A = 8;
            }
             
        }

        private static float TurnToFace(Vector2 position, Vector2 faceThis,
                                        float currentAngle, float turnSpeed)
        {            
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;

            // A target directly to the right gives an Atan2 of 0, and adding PiOver2 gives Pi/2,
            // which matches the heading (1, 0) used in update.
            float desiredAngle = (float)Math.Atan2(y, x) + MathHelper.PiOver2;
            // Wrapping picks the shorter way round, so a raw gap of 5 radians becomes about -1.28.
            float difference = WrapAngle(desiredAngle - currentAngle);

            // With turnSpeed 3 and a 0.016 s frame, the turn is capped at 0.048 radians either
            // way.
            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);

            return WrapAngle(currentAngle + difference);
        }

        private static float WrapAngle(float radians)
        {
            // Folds any angle into -Pi to Pi by whole turns, so 4 becomes about -2.28.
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

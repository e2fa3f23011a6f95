/*
 * Drives the player's ship once per frame, tying its life cycle to the beat counter of a Music
 * object. Update first refreshes the collision rectangle and reads the left thumbstick. It then
 * takes exactly one branch: dead and waiting to respawn, blinking while spawning, drifting red
 * after a hit until a beat kills it, or normal steering with stick and keyboard. The alive,
 * isSpawning and isHit flags hand the ship from one branch to the next across frames. Deaths, game
 * over and mode unlocks are written straight into static Game1 fields.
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
    /// <summary>
    /// The player's ship.
    /// </summary>
    class CalculusWarrior : Sprite
    {
        

        #region Fields
        /// <summary>
        /// Copied from the left thumbstick at the start of every Update, so it always holds this
        /// frame's stick reading after the circular dead zone.
        /// </summary>
        Vector2 joystickPosition;
        /// <summary>
        /// Speed cap in position units per Update call, scaled by Game1.zoomFactor; with a
        /// zoomFactor of 1 the cap is 6. In playing mode it caps the sum of the absolute velocity
        /// components, and in the hit branch it bounds each component.
        /// </summary>
        float MAX_SPEED = 6 * Game1.zoomFactor;
        /// <summary>
        /// Scratch values used only by the speed limit at the end of the playing branch; they keep
        /// whatever was last computed between frames.
        /// </summary>
        float percentHoriz;
        float percentVert;

        /// <summary>
        /// Update only ever clears this flag, either on death or on respawn; while it is true, the
        /// hit branch runs instead of player control.
        /// </summary>
        public bool isHit;
        public Color tint;
        /// <summary>
        /// Game over happens when this drops below zero, so 3 allows four deaths (3, 2, 1, 0, then
        /// -1), and 0 in mode 3 ends the game on the first death.
        /// </summary>
        public int lives;
        public bool isSpawning;
        public bool lastDeath;
        public Vector2 velocity;
        public Color[] textureData;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public CalculusWarrior()
        {
            // The constructor and any later restart share the same defaults by going through
            // Initialize.
            Initialize();
        }
        /// <summary>
        /// Reads Game1.mode when it is called, so the mode must be chosen before a new game resets
        /// the ship.
        /// </summary>
        public void Initialize()
        {
            if (Game1.mode == 3)
            {
                lives = 0; // for 1chain mode
            }
            else
            {
                lives = 3;
            }
            isSpawning = false;
            lastDeath = false;
            velocity = new Vector2(0, 0);
            alive = true;
            // The starting tint differs from the Color.Blue the ship gets after each respawn.
            tint = new Color(0,50,255);
            isHit = false;
        }
        #endregion

        #region Update and Draw
        /// <summary>
        /// Updates the ship.
        /// </summary>
        /// <param name="theGameTime">Game time.</param>
        public void Update(GameTime theGameTime, Music soundtrack, PlayerIndex controllingPlayer)
        {
            // Recomputed from the texture bounds and the current Transform before anything moves,
            // so during this Update the rectangle shows where the ship was before this frame's
            // movement.
            rect = CalculateBoundingRectangle(
                        new Rectangle(0, 0, mSpriteTexture.Width, mSpriteTexture.Height),
                        Transform);

            // Velocity is multiplied by this at the end of every playing frame; with no input, ten
            // frames leave about 0.60 of the starting speed (0.95^10).
            float thumbStickDecay = 0.95f; // Lower this to make the ship stop faster
            GamePadState gamepadState = GamePad.GetState(controllingPlayer, GamePadDeadZone.Circular);

            // Each check passes controllingPlayer as an out argument, so the call may reassign it
            // before the next check runs.
            if (Game1.mode == 2)
            {
                if (Game1.inputState.IsNewButtonPress(Buttons.RightShoulder, controllingPlayer, out controllingPlayer) ||
                    Game1.inputState.IsNewKeyPress(Keys.RightShift, controllingPlayer, out controllingPlayer))
                {
                    soundtrack.SwitchDrumMode();
                }
                if (Game1.inputState.IsNewButtonPress(Buttons.LeftShoulder, controllingPlayer, out controllingPlayer) ||
                    Game1.inputState.IsNewKeyPress(Keys.LeftShift, controllingPlayer, out controllingPlayer))
                {
                    soundtrack.SwitchFireMode();
                }
            }

            joystickPosition.X = gamepadState.ThumbSticks.Left.X;
            joystickPosition.Y = gamepadState.ThumbSticks.Left.Y;

            // A dead ship does not come back at once; it waits until getSixteenth reports 9, then
            // enters the spawning branch on later frames.
            if (!alive)
            {
                if (soundtrack.getSixteenth() == 9)
                {
                    alive = true;
                    isHit = false;
                    isSpawning = true;
                }
            }
            // movement... for drums
            // these two else-if's must be in this order because their variables change inside
            else if (isSpawning)
            {
                // Odd sixteenth notes show the full colour and even ones only drop the alpha to 8,
                // so the ship blinks in time with the music while its RGB stays blue.
                if (soundtrack.sixteenthNote == 1 || soundtrack.sixteenthNote == 3 ||
                    soundtrack.sixteenthNote == 5 || soundtrack.sixteenthNote == 7 ||
                    soundtrack.sixteenthNote == 9 || soundtrack.sixteenthNote == 11 ||
                    soundtrack.sixteenthNote == 13 || soundtrack.sixteenthNote == 15)
                {
                    tint = Color.Blue;
                }
                else
                    tint.A = 8;

                // Leaving the spawning state here also sets soundtrack.isPlaying back to true.
                if (soundtrack.sixteenthNote == 15) // this allows for the ship to become visible on sixteenthNote 1
                {
                    isSpawning = false;
                    tint = Color.Blue;
                    soundtrack.isPlaying = true;
                }
            }
            else if (isHit)
            {
                // Recomputed on every hit frame: it is true only on wave 5 with no lives left.
                if (soundtrack.waveNumber == 5 && lives == 0) // indicates if this is the last life, but not last frame
                {
                    lastDeath = true;
                }
                else
                {
                    lastDeath = false;
                }
                
                // Runs on every frame of the hit branch while lastDeath holds, not just once.
                if (lastDeath) // & if the song gets this far
                {
                    soundtrack.playTrumpetPart();
                    
                }

                // Alternates red and dark red on each sixteenth note while the hit plays out.
                if (soundtrack.sixteenthNote == 1 || soundtrack.sixteenthNote == 3 ||
                    soundtrack.sixteenthNote == 5 || soundtrack.sixteenthNote == 7 ||
                    soundtrack.sixteenthNote == 9 || soundtrack.sixteenthNote == 11 ||
                    soundtrack.sixteenthNote == 13 || soundtrack.sixteenthNote == 15)
                {
                    tint = Color.Red;
                }
                else
                {
                    tint = Color.DarkRed;
                }
                // Each axis decays toward zero by 1.5 units per second, and the clamp stops it
                // from crossing zero. For example, at 60 frames per second, 0.02 - 0.025 gives
                // -0.005, which is clamped to 0.
                if (velocity.X > 0)
                {
                    velocity.X -= 1.5f * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                    velocity.X = MathHelper.Clamp(velocity.X, 0, MAX_SPEED);
                }
                if (velocity.X < 0)
                {
                    velocity.X += 1.5f * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                    velocity.X = MathHelper.Clamp(velocity.X, -MAX_SPEED, 0);
                }
                if (velocity.Y > 0)
                {
                    velocity.Y -= 1.5f * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                    velocity.Y = MathHelper.Clamp(velocity.Y, 0, MAX_SPEED);
                }
                if (velocity.Y < 0)
                {
                    velocity.Y += 1.5f * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                    velocity.Y = MathHelper.Clamp(velocity.Y, -MAX_SPEED, 0);
                }
                // A hit ship keeps drifting with its remaining velocity while it waits for the
                // death beat.
                Position += new Vector2(velocity.X, velocity.Y);
                // Death falls on the first frame whose sixteenth note has just become 1, so the
                // hit lasts until that beat. Comparing with previousSixteenthNote stops several
                // frames on the same note from each taking a life.
                if (!lastDeath && soundtrack.sixteenthNote != soundtrack.previousSixteenthNote)
                {
                    if (soundtrack.sixteenthNote == 1)
                    {
                        alive = false;
                        lives--;
                        isHit = false;
                        soundtrack.playCymbal();
                        Game1.playerExplosion.AddParticles(Position);
                        // Running out of lives sets newScore and switches to Game Over. In mode 3,
                        // a score of at least 25000 also unlocks jam mode, but not in trial mode.
                        if (lives < 0)
                        {
                            Game1.newScore = true;
                            Game1.gameState.SetState("Game Over");
                            if (Game1.mode == 3 && Game1.score >= 25000)
                            {
                                if (!Game1.jamUnlocked && !Guide.IsTrialMode)
                                {
                                    Game1.jamUnlocked = true;
                                    Game1.newModeUnlocked = true;
                                }
                            }
                        }
                    }
                }
                else if (lastDeath && soundtrack.trumpetPlayed)
                {
                    // On the last life of wave 5, the ship waits for the trumpet part to finish
                    // instead of for sixteenth note 1, and this path unlocks remix mode outside
                    // trial mode.
                    if (!Game1.remixUnlocked && !Guide.IsTrialMode)
                    {
                        Game1.remixUnlocked = true;
                        Game1.newModeUnlocked = true;
                    }
                    alive = false;
                    Game1.newScore = true;
                    Game1.gameState.SetState("Game Over"); // the game is set on game over the last frame!
                                    // the previous frame is when the trumpet player triggers it
                    isHit = false;
                    // Takes lives from 0 to -1, matching the count left by a normal game over.
                    lives--;
                    Game1.playerExplosion.AddParticles(Position);
                    // The final death fires both the player explosion and the general explosion at
                    // the ship's position.
                    Game1.explosion.AddParticles(Position);
                }
            }
            // playing mode
            else
            {
                // rotation
                if (joystickPosition.X != 0 && joystickPosition.Y != 0)
                {
                    // Turns the stick's counterclockwise angle from +X into a clockwise angle from
                    // straight up, the same convention the keyboard headings use (0 up, Pi/2
                    // right). For example, stick (0.7, 0.7) gives -Pi/4 + Pi/2 = Pi/4, which is
                    // up-right. Stick (-0.7, 0.7) gives -Pi/4, which is wrapped to 7Pi/4. A stick
                    // push along one axis only skips this and uses the exact constants below.
                    targetRotation = (float)(-Math.Atan2(joystickPosition.Y, joystickPosition.X)) + MathHelper.PiOver2;
                    if (targetRotation < 0)
                    {
                        targetRotation = MathHelper.TwoPi + targetRotation;
                    }
                }
                else if (joystickPosition.X > 0)
                {
                    targetRotation = MathHelper.PiOver2; // right
                }
                else if (joystickPosition.X < 0)
                {
                    targetRotation = (float)((3 * Math.PI) / 2); // left
                }
                else if (joystickPosition.Y > 0)
                {
                    targetRotation = 0; // up
                }
                else if (joystickPosition.Y < 0)
                {
                    targetRotation = MathHelper.Pi; // down
                }
                else
                {
                    // With no stick input, the target is the current heading, so the stick does
                    // not turn the ship.
                    targetRotation = rotation;
                }

                // Snaps to the target within 0.05 rad. Otherwise it turns at 5 rad/s, and the
                // first two cases turn across the 0/2Pi seam when that is shorter. For example,
                // rotation 6.0 and target 0.2 meet 0.2 < 6.0 - Pi, so rotation increases past 2Pi
                // and is wrapped below.
                if (Math.Abs(rotation - targetRotation) <= .05f)
                {
                    rotation = targetRotation;
                }
                else if (rotation > MathHelper.Pi && targetRotation < rotation - MathHelper.Pi)
                    { rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds; }
                else if (rotation < MathHelper.Pi && targetRotation > rotation + MathHelper.Pi)
                    { rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds; }
                else if (targetRotation < rotation)
                    { rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds; }
                else if (targetRotation > rotation)
                    { rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds; }

                // Keeps rotation within 0..2Pi after the turn step so that the comparisons on the
                // next frame work.
                if (rotation < 0)
                    { rotation = MathHelper.TwoPi + rotation; }
                else if (rotation > MathHelper.TwoPi)
                    { rotation = rotation - MathHelper.TwoPi; }

                // velocity
                velocity.X += 30 * (float)theGameTime.ElapsedGameTime.TotalSeconds * joystickPosition.X;
                // Subtracts because the stick's Y axis points up while screen Y grows downward.
                // The stick adds up to 30 units per second, against 20 for the keyboard.
                velocity.Y -= 30 * (float)theGameTime.ElapsedGameTime.TotalSeconds * joystickPosition.Y;

                #region Keyboard Input
                // Keyboard input adds on top of any stick input; the combined velocity is limited
                // only at the end of the branch.
                KeyboardState keyboardState = Keyboard.GetState();
                if (keyboardState.IsKeyDown(Keys.Left))
                    velocity.X -= 20 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                if (keyboardState.IsKeyDown(Keys.Right))
                    velocity.X += 20 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                if (keyboardState.IsKeyDown(Keys.Up))
                    velocity.Y -= 20 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                if (keyboardState.IsKeyDown(Keys.Down))
                    velocity.Y += 20 * (float)theGameTime.ElapsedGameTime.TotalSeconds;

                // up-left rotation
                if (keyboardState.IsKeyDown(Keys.Left) && keyboardState.IsKeyDown(Keys.Up))
                {
                    // Each key combination has a fixed heading; here it is 5Pi/3. The circle is
                    // split into two halves around that heading: inside the half that ends at the
                    // heading, rotation rises and is clamped at it. Otherwise it falls at 5 rad/s,
                    // wrapping below 0, so the ship turns toward the heading from either side.
                    if (rotation > (float)((2 * Math.PI) / 3) && rotation < (float)((5 * Math.PI) / 3))
                    {
                        rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        rotation = MathHelper.Clamp(rotation, 0, (float)((5 * Math.PI) / 3));
                    }
                    else if (rotation != (float)((5 * Math.PI) / 3))
                    {
                        rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        if (rotation < 0)
                        {
                            rotation = MathHelper.TwoPi + rotation;
                        }
                    }
                    else
                    {
                        rotation = (float)((5 * Math.PI) / 3);
                    }
                }
                else if (keyboardState.IsKeyDown(Keys.Left) && keyboardState.IsKeyDown(Keys.Down))
                {
                    // Same scheme with a heading of 4Pi/3 for left and down.
                    if (rotation > (float)(Math.PI / 3) && rotation < (float)((4 * Math.PI) / 3))
                    {
                        rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        rotation = MathHelper.Clamp(rotation, 0, (float)((4 * Math.PI) / 3));
                    }
                    else if (rotation != (float)((4 * Math.PI) / 3))
                    {
                        rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        if (rotation < 0)
                        {
                            rotation = MathHelper.TwoPi + rotation;
                        }
                    }
                    else
                    {
                        rotation = (float)((4 * Math.PI) / 3);
                    }
                }
                else if (keyboardState.IsKeyDown(Keys.Left))
                {
                    // Same scheme with a heading of 3Pi/2 for left alone.
                    if (rotation > MathHelper.PiOver2 && rotation < (float)((3 * Math.PI) / 2))
                    {
                        rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        rotation = MathHelper.Clamp(rotation, 0, (float)((3 * Math.PI) / 2));
                    }
                    else if (rotation != (float)((3 * Math.PI) / 2))
                    {
                        rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        if (rotation < 0)
                        {
                            rotation = MathHelper.TwoPi + rotation;
                        }
                    }
                    else
                    {
                        rotation = (float)((3 * Math.PI) / 2);
                    }
                }
                // up-right rotation
                else if (keyboardState.IsKeyDown(Keys.Right) && keyboardState.IsKeyDown(Keys.Up))
                {
                    // Right with up mirrors the left cases: inside the half above Pi/3, rotation
                    // falls and is clamped at Pi/3, and otherwise it rises and wraps past 2Pi.
                    if (rotation < (float)((4 * Math.PI) / 3) && rotation > (float)(Math.PI / 3))
                    {
                        rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        rotation = MathHelper.Clamp(rotation, (float)(Math.PI / 3), MathHelper.TwoPi);
                    }
                    else if (rotation != (float)(Math.PI / 3))
                    {
                        rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        if (rotation > MathHelper.TwoPi)
                        {
                            rotation -= MathHelper.TwoPi;
                        }
                    }
                    else
                    {
                        rotation = (float)(Math.PI / 3);
                    }
                }
                else if (keyboardState.IsKeyDown(Keys.Right) && keyboardState.IsKeyDown(Keys.Down))
                {
                    // Same mirrored scheme with a heading of 2Pi/3 for right and down.
                    if (rotation < (float)((5 * Math.PI) / 3) && rotation > (float)((2 * Math.PI) / 3))
                    {
                        rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        rotation = MathHelper.Clamp(rotation, (float)((2 * Math.PI) / 3), MathHelper.TwoPi);
                    }
                    else if (rotation != (float)((2 * Math.PI) / 3))
                    {
                        rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        if (rotation > MathHelper.TwoPi)
                        {
                            rotation -= MathHelper.TwoPi;
                        }
                    }
                    else
                    {
                        rotation = (float)((2 * Math.PI) / 3);
                    }
                }
                else if (keyboardState.IsKeyDown(Keys.Right))
                {
                    // For right alone, headings past 3Pi/2 or below Pi/2 turn clockwise through 0,
                    // and the rest turn back and are clamped at Pi/2.
                    if (rotation > (float)((3 * Math.PI) / 2) || (rotation >= 0 && rotation < MathHelper.PiOver2))
                    {
                        rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        if (rotation > MathHelper.TwoPi)
                        {
                            rotation -= MathHelper.TwoPi;
                        }
                    }
                    else if (rotation != MathHelper.PiOver2)
                    {
                        rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        rotation = MathHelper.Clamp(rotation, MathHelper.PiOver2, MathHelper.TwoPi);
                    }
                    else
                    {
                        rotation = MathHelper.PiOver2;
                    }
                }
                else if (keyboardState.IsKeyDown(Keys.Up))
                {
                    // The >= check wraps a value that reaches exactly 2Pi back to 0, the up
                    // heading.
                    if (rotation > MathHelper.Pi && rotation < MathHelper.TwoPi)
                    {
                        rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        if (rotation >= MathHelper.TwoPi)
                        {
                            rotation -= MathHelper.TwoPi;
                        }
                    }
                    else if (rotation != 0)
                    {
                        rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        rotation = MathHelper.Clamp(rotation, 0, MathHelper.TwoPi);
                    }
                    else
                    {
                        rotation = 0;
                    }
                }
                else if (keyboardState.IsKeyDown(Keys.Down))
                {
                    // Above Pi the heading falls toward Pi; at or below Pi it rises and is clamped
                    // at Pi.
                    if (rotation > MathHelper.Pi)
                    {
                        rotation -= 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                    }
                    else if (rotation != MathHelper.Pi)
                    {
                        rotation += 5 * (float)theGameTime.ElapsedGameTime.TotalSeconds;
                        rotation = MathHelper.Clamp(rotation, 0, MathHelper.Pi);
                    }
                    else
                    {
                        rotation = MathHelper.Pi;
                    }
                }
                #endregion

                // speed checking (must be at end of update)
                if (Math.Abs(velocity.Y) + Math.Abs(velocity.X) > MAX_SPEED)
                {
                    // Rescales so that the sum of the absolute components equals MAX_SPEED while
                    // keeping their signs and ratio. For example, with a cap of 6, velocity (6,
                    // -3) has a sum of 9 and becomes (4, -2). Because of this, a diagonal such as
                    // (3, 3) moves only about 4.24 units, against 6 along an axis.
                    percentHoriz = velocity.X /
                        (Math.Abs(velocity.Y) + Math.Abs(velocity.X));
                    percentVert = velocity.Y /
                        (Math.Abs(velocity.Y) + Math.Abs(velocity.X));
                    velocity.X = MAX_SPEED * percentHoriz;
                    velocity.Y = MAX_SPEED * percentVert;
                }
                // Velocity is added once per Update and is not scaled by elapsed time, then 95% of
                // it carries into the next frame.
                Position += velocity;
                velocity *= thumbStickDecay;
            }
        }
        #endregion
    }
}

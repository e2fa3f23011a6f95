/*
 * Aims the player's weapon and launches pooled bullets in time with the soundtrack. Each frame,
 * Update or UpdateOneShot reads the right thumbstick and the W, A, S and D keys. It turns rotation
 * toward the chosen bearing at a limited rate, fires when the soundtrack reaches a qualifying note
 * step, and then moves the weapon onto the player. Firing goes through fireWeapon, fireShot2 and
 * fireShot3, which share the bullets list: each revives the first dead bullet or appends a new
 * one, and slows it by the gap between weapon and player rotation. Rotation is in radians from 0
 * to 2π, where 0 points up (negative Y) and π/2 points right, as the sin and negative cos in the
 * bullet speed show.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace wellato
{
    class Weapon : Sprite
    {
        private const int maxBullets = 0;
        /// <summary>
        /// Offset in radians that fireShot2 adds and fireShot3 subtracts, so the three shots fan
        /// out around rotation.
        /// </summary>
        private float spreadAngle = 0.035f;
        /// <summary>
        /// Pool shared by all three fire methods. Dead entries are reused before the list grows, so
        /// its size tracks the most bullets alive at once. It must be assigned before any fire
        /// method runs.
        /// </summary>
        public List<Bullet> bullets;
        /// <summary>
        /// Right-stick reading stored by the latest update call.
        /// </summary>
        private Vector2 joystickPosition;
        /// <summary>
        /// Turn rate in radians per second, multiplied by elapsed seconds and Game1.zoomFactor each
        /// time it is applied.
        /// </summary>
        private float turnspeed = 15f;
        /// <summary>
        /// When set, measure-one shots play playMeasure1Major instead of playMeasure1.
        /// </summary>
        public bool slowdownFlag;

        /// <summary>
        /// Fires one bullet straight along rotation and plays the sound for the current measure.
        /// </summary>
        public void fireWeapon(ContentManager contentManager, Music soundtrack, CalculusWarrior player)
        {
            double turnFactor;
            // turnFactor is the smaller angle between weapon and player rotation, from 0 to π. A
            // raw gap above π is replaced by 2π minus the gap: for example, 6.0 and 0.5 differ by
            // 5.5, giving 2π − 5.5 ≈ 0.78.
            if (Math.Abs(rotation - player.rotation) > MathHelper.Pi)
            {
                turnFactor = MathHelper.TwoPi - Math.Abs(rotation - player.rotation);
            }
            else if (player.rotation != rotation)
            {
                turnFactor = Math.Abs(player.rotation - rotation);
            }
            else
            {
                turnFactor = 0;
            }
            bool fired = false;
            // Revives the first dead bullet instead of allocating a new one. The break means only
            // one bullet is launched per call.
            foreach (Bullet bullet in bullets)
            {
                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.visible = true;
                    bullet.Position = Position;
                    bullet.rotation = rotation;
                    // (sin r, −cos r) is a unit vector, so the speed magnitude is (13 −
                    // 2·turnFactor)·zoomFactor. At zoom 1, a gap of π/2 gives 13 − 3.14 ≈ 9.86,
                    // and the largest gap, π, gives about 6.72.
                    bullet.speed = new Vector2((float)Math.Sin(rotation), -(float)Math.Cos(rotation)) * (13f - (float)(turnFactor * 2)) * Game1.zoomFactor;
                    // Measure one plays playMeasure1, or its major form when slowdownFlag is set.
                    // Any other measure number plays playMeasure2.
                    if (soundtrack.measureNumber == 1)
                    {
                        if (!slowdownFlag) { soundtrack.playMeasure1(); } else { soundtrack.playMeasure1Major();  }
                    }
                    else
                    {
                        soundtrack.playMeasure2();
                    }
                    fired = true;

                    break;
                }
            }
            // No dead bullet was found, so a new one with the same settings is appended to the
            // pool.
            if (!fired)
            {
                Bullet newBullet = new Bullet();
                newBullet.alive = true;
                newBullet.visible = true;
                newBullet.Position = Position;
                newBullet.rotation = rotation;
                newBullet.speed = new Vector2((float)Math.Sin(rotation), -(float)Math.Cos(rotation)) * (13f - (float)(turnFactor * 2)) * Game1.zoomFactor;
                if (soundtrack.measureNumber == 1)
                {
                    if (!slowdownFlag) { soundtrack.playMeasure1(); } else { soundtrack.playMeasure1Major(); }
                }
                else
                {
                    soundtrack.playMeasure2();
                }
                bullets.Add(newBullet);
            }
        }

        /// <summary>
        /// Fires the side shot turned by +spreadAngle at the lower base speed of 11.8. It plays the
        /// measure sound only when soundtrack.fireMode is 1.
        /// </summary>
        public void fireShot2(ContentManager contentManager, Music soundtrack, CalculusWarrior player)
        {
            double turnFactor;
            if (Math.Abs(rotation - player.rotation) > MathHelper.Pi)
            {
                turnFactor = MathHelper.TwoPi - Math.Abs(rotation - player.rotation);
            }
            else if (player.rotation != rotation)
            {
                turnFactor = Math.Abs(player.rotation - rotation);
            }
            else
            {
                turnFactor = 0;
            }
            // Only the bullet's heading is offset; turnFactor is still measured from the weapon's
            // own rotation.
            float shotRotation = rotation + spreadAngle;
            bool fired = false;
            foreach (Bullet bullet in bullets)
            {
                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.visible = true;
                    bullet.Position = Position;
                    bullet.rotation = shotRotation;
                    bullet.speed = new Vector2((float)Math.Sin(shotRotation), -(float)Math.Cos(shotRotation)) * (11.8f - (float)(turnFactor * 2)) * Game1.zoomFactor;
                    // Outside fire mode 1 this shot is silent, leaving fireWeapon's sound as the
                    // only one heard for a spread.
                    if (soundtrack.fireMode == 1)
                    {
                        if (soundtrack.measureNumber == 1)
                        {
                            if (!slowdownFlag) { soundtrack.playMeasure1(); } else { soundtrack.playMeasure1Major(); }
                        }
                        else
                        {
                            soundtrack.playMeasure2();
                        }
                    }
                    fired = true;
                    break;
                }
            }
            if (!fired)
            {
                Bullet newBullet = new Bullet();
                newBullet.alive = true;
                newBullet.visible = true;
                newBullet.Position = Position;
                newBullet.rotation = shotRotation;
                newBullet.speed = new Vector2((float)Math.Sin(shotRotation), -(float)Math.Cos(shotRotation)) * (11.8f - (float)(turnFactor * 2)) * Game1.zoomFactor;
                if (soundtrack.fireMode == 1)
                {
                    if (soundtrack.measureNumber == 1)
                    {
                        if (!slowdownFlag) { soundtrack.playMeasure1(); } else { soundtrack.playMeasure1Major(); }
                    }
                    else
                    {
                        soundtrack.playMeasure2();
                    }
                }
                bullets.Add(newBullet);
            }
        }

        /// <summary>
        /// Fires the other side shot at −spreadAngle with the same 11.8 base speed, and plays no
        /// sound of its own.
        /// </summary>
        public void fireShot3(ContentManager contentManager, Music soundtrack, CalculusWarrior player)
        {
            double turnFactor;
            if (Math.Abs(rotation - player.rotation) > MathHelper.Pi)
            {
                turnFactor = MathHelper.TwoPi - Math.Abs(rotation - player.rotation);
            }
            else if (player.rotation != rotation)
            {
                turnFactor = Math.Abs(player.rotation - rotation);
            }
            else
            {
                turnFactor = 0;
            }
            float shotRotation = rotation - spreadAngle;
            bool fired = false;
            foreach (Bullet bullet in bullets)
            {
                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.visible = true;
                    bullet.Position = Position;
                    bullet.rotation = shotRotation;
                    bullet.speed = new Vector2((float)Math.Sin(shotRotation), -(float)Math.Cos(shotRotation)) * (11.8f - (float)(turnFactor * 2)) * Game1.zoomFactor;
                    fired = true;
                    break;
                }
            }
            if (!fired)
            {
                Bullet newBullet = new Bullet();
                newBullet.alive = true;
                newBullet.visible = true;
                newBullet.Position = Position;
                newBullet.rotation = shotRotation;
                newBullet.speed = new Vector2((float)Math.Sin(shotRotation), -(float)Math.Cos(shotRotation)) * (11.8f - (float)(turnFactor * 2)) * Game1.zoomFactor;
                bullets.Add(newBullet);
            }
        }

        /// <summary>
        /// Per-frame aiming and firing for single shots, paced by soundtrack.isEighth(). The
        /// steering is the same as in Update.
        /// </summary>
        public void UpdateOneShot(GameTime theGameTime, CalculusWarrior player, ContentManager contentManager, Music soundtrack, PlayerIndex controllingPlayer)
        {
             // Get Thumbstick Controls
            GamePadState joypadState = GamePad.GetState(controllingPlayer,GamePadDeadZone.IndependentAxes);
            // The independent-axes dead zone zeroes each axis on its own, so the tests below can
            // check X and Y separately.
            joystickPosition.X = joypadState.ThumbSticks.Right.X;
            joystickPosition.Y = joypadState.ThumbSticks.Right.Y;

            // Any stick deflection fires, but only on frames where isEighth() is true, so holding
            // the stick does not fire every frame.
            if (joystickPosition.X != 0 || joystickPosition.Y != 0)
            {
                if (soundtrack.isEighth())
                {
                    fireWeapon(contentManager, soundtrack, player);
                }
            }
            if (joystickPosition.X != 0 && joystickPosition.Y != 0)
            {
                // Converts the stick angle to a bearing. Up-left (−0.7, 0.7) gives atan2 = 3π/4,
                // so −3π/4 + π/2 = −π/4, which wraps to 7π/4. Right-down (0.7, −0.7) gives −(−π/4)
                // + π/2 = 3π/4.
                targetRotation = -(float)Math.Atan2(joystickPosition.Y, joystickPosition.X) + MathHelper.PiOver2;
                if (targetRotation < 0)
                {
                    targetRotation = MathHelper.TwoPi + targetRotation;
                }
            }
            else if (joystickPosition.X == 1)
            {
                // Reached only when one axis is zero. A bearing is set only at full deflection of
                // exactly ±1 on the other axis; a smaller single-axis value falls through to the
                // last branch.
                targetRotation = MathHelper.PiOver2;
            }
            else if (joystickPosition.X == -1)
            {
                targetRotation = MathHelper.PiOver2 + MathHelper.Pi;
            }
            else if (joystickPosition.Y == 1)
            {
                targetRotation = 0;
            }
            else if (joystickPosition.Y == -1)
            {
                targetRotation = MathHelper.Pi;
            }
            else
            {
                // No usable stick direction, so the target equals rotation and the steering below
                // leaves the angle unchanged.
                targetRotation = rotation;
            }
            // Snaps to the target when within 0.08 rad, directly or across the 0/2π seam; for
            // example, 6.25 and 0.03 differ by 6.22, which is within 0.08 of 2π. This lets the
            // turn settle instead of stepping back and forth past the target.
            if ((Math.Abs(rotation - targetRotation) <= 0.08f) || Math.Abs(Math.Abs(rotation - targetRotation) - MathHelper.TwoPi) <= .08f)
            {
                rotation = targetRotation;
            }
            else if (rotation > MathHelper.Pi && targetRotation < rotation - MathHelper.Pi) 
            {
                // The target lies more than π below rotation, so turning upward through 2π is
                // shorter; rotation 5.5 with target 0.5 turns up and wraps. Each step is turnspeed
                // × seconds × zoom, about 0.25 rad at 60 frames per second and zoom 1.
                rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
            }
            else if (rotation < MathHelper.Pi && targetRotation > rotation + MathHelper.Pi)
            {
                // The target lies more than π above rotation, so turning downward through 0 is
                // shorter.
                rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
            }
            else if (targetRotation < rotation)
            {
                // Otherwise turn directly toward the target, downward here or upward in the next
                // branch.
                rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
            }
            else if (targetRotation > rotation)
            {
                rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
            }
            // Brings the stepped angle back into 0 to 2π so the comparisons above hold on the next
            // frame.
            if (rotation < 0)
            {
                rotation = MathHelper.TwoPi + rotation;
            }
            else if (rotation > MathHelper.TwoPi)
            {
                rotation -= MathHelper.TwoPi;
            }
            // Keys are handled after the stick step. If both are used in one frame, the key turn
            // acts on the stick-adjusted angle, and both blocks can fire.
            KeyboardState keyboardState = Keyboard.GetState();
            if (keyboardState.IsKeyDown(Keys.W) ||
                keyboardState.IsKeyDown(Keys.A) ||
                keyboardState.IsKeyDown(Keys.S) ||
                keyboardState.IsKeyDown(Keys.D))
            {
                // W, A, S or D fire on the same isEighth() condition as the stick.
                if (soundtrack.isEighth())
                {
                    fireWeapon(contentManager, soundtrack, player);
                }
            }
            if (keyboardState.IsKeyDown(Keys.A) && keyboardState.IsKeyDown(Keys.W))
            {
                // W with A heads for 5.2359877 rad. Between 2.0943952 and the target, the angle
                // rises and is clamped at the target; from elsewhere it falls, wrapping below 0,
                // until it enters that range. Every key branch below follows this pattern with its
                // own target and range.
                if (rotation > 2.0943952f && rotation < 5.2359877f)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, 5.2359877f);
                }
                else if (rotation != 5.2359877f)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation < 0)
                    {
                        rotation = MathHelper.TwoPi + rotation;
                    }
                }
                else
                {
                    // Already exactly on the target, so it is held there.
                    rotation = 5.2359877f;
                }

            }
            else if (keyboardState.IsKeyDown(Keys.A) && keyboardState.IsKeyDown(Keys.S))
            {
                // A with S heads for 4.1887903, rising from inside the range that starts at
                // 1.0471976 and falling, with wrap, from outside it.
                if (rotation > 1.0471976f && rotation < 4.1887903f)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, 4.1887903f);

                }
                else if (rotation != 4.1887903f)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation < 0)
                    {
                        rotation = MathHelper.TwoPi + rotation;
                    }
                }
                else
                {
                    rotation = 4.1887903f;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.A))
            {
                // A alone targets π/4 + π/2 + π/2 + π/4 = 3π/2, pointing left. Angles between π/2
                // and 3π/2 rise and are clamped; all others fall and wrap below 0.
                if (rotation > MathHelper.PiOver2 && rotation < MathHelper.PiOver4 + MathHelper.PiOver2 + MathHelper.PiOver2 + MathHelper.PiOver4)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, MathHelper.PiOver4 + MathHelper.PiOver2 + MathHelper.PiOver2 + MathHelper.PiOver4);

                }
                else if (rotation != MathHelper.PiOver4 + MathHelper.PiOver2 + MathHelper.PiOver2 + MathHelper.PiOver4)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation < 0)
                    {
                        rotation = MathHelper.TwoPi + rotation;
                    }
                }
                else
                {
                    rotation = MathHelper.PiOver4 + MathHelper.PiOver2 + MathHelper.PiOver2 + MathHelper.PiOver4;
                }

            }
            else if (keyboardState.IsKeyDown(Keys.D) && keyboardState.IsKeyDown(Keys.W))
            {
                // D with W approaches 1.0471976 from above, falling while below 4.1887903 and
                // clamping at the target. Other angles rise and wrap past 2π.
                if (rotation < 4.1887903f && rotation > 1.0471976f)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 1.0471976f, MathHelper.TwoPi);
                }
                else if (rotation != 1.0471976f)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation > MathHelper.TwoPi)
                    {
                        rotation -= MathHelper.TwoPi;
                    }
                }
                else
                {
                    rotation = 1.0471976f;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.D) && keyboardState.IsKeyDown(Keys.S))
            {
                // D with S works the same way, targeting 2.0943952 with 5.2359877 as the upper
                // edge of the falling range.
                if (rotation < 5.2359877f && rotation > 2.0943952f)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 2.0943952f, MathHelper.TwoPi);
                }
                else if (rotation != 2.0943952f)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation > MathHelper.TwoPi)
                    {
                        rotation -= MathHelper.TwoPi;
                    }
                }
                else
                {
                    rotation = 2.0943952f;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.D))
            {

                // D alone targets π/2, pointing right. Angles above 3π/2 or below π/2 rise,
                // wrapping past 2π; the rest fall and are clamped at π/2.
                if (rotation > MathHelper.PiOver2 + MathHelper.Pi || (rotation >= 0 && rotation < MathHelper.PiOver2))
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation > MathHelper.TwoPi)
                    {
                        rotation -= MathHelper.TwoPi;
                    }

                }
                else if (rotation != MathHelper.PiOver2)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, MathHelper.PiOver2, MathHelper.TwoPi);
                }
                else
                {
                    rotation = MathHelper.PiOver2;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.W))
            {
                // W alone targets 0, pointing up. Angles above π rise and wrap to near 0; angles
                // up to π fall and are clamped at 0.
                if (rotation > MathHelper.Pi && rotation < MathHelper.TwoPi)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation >= MathHelper.TwoPi)
                    {
                        rotation -= MathHelper.TwoPi;
                    }
                }
                else if (rotation != 0)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, MathHelper.TwoPi);
                }
                else
                {
                    rotation = 0;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.S))
            {
                // S alone targets π, pointing down. Angles above π fall without a clamp and can
                // pass below π, after which the next frame rises back and clamps at π.
                if (rotation > MathHelper.Pi)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                }
                else if (rotation != MathHelper.Pi)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, MathHelper.Pi);
                }
                else
                {
                    rotation = MathHelper.Pi;
                }
            }
            // The weapon follows the player. This is set last, so shots fired above start from the
            // previous frame's position.
            Position = player.Position;
        }

        /// <summary>
        /// Main per-frame aiming and firing. It fires on each new sixteenth-note step and, from
        /// wave 4 onward, fires a three-bullet spread.
        /// </summary>
        public void Update(GameTime theGameTime, CalculusWarrior player, ContentManager contentManager, Music soundtrack, PlayerIndex controllingPlayer)
        {
             // Get Thumbstick Controls
            GamePadState joypadState = GamePad.GetState(controllingPlayer, GamePadDeadZone.IndependentAxes);
            joystickPosition.X = joypadState.ThumbSticks.Right.X;
            joystickPosition.Y = joypadState.ThumbSticks.Right.Y;

            if (joystickPosition.X != 0 || joystickPosition.Y != 0)
            {
                // Fires only when sixteenthNote differs from previousSixteenthNote and lies
                // between 1 and 16.
                if (soundtrack.sixteenthNote != soundtrack.previousSixteenthNote && soundtrack.sixteenthNote >= 1 && soundtrack.sixteenthNote <= 16)
                {
                    // Above wave 3, the stick fires the centre shot plus two at ±spreadAngle, but
                    // only while Game1.lastChordCounter is at most 1; otherwise it fires a single
                    // shot.
                    if (soundtrack.waveNumber > 3 && Game1.lastChordCounter <= 1)
                    {
                        fireWeapon(contentManager, soundtrack, player);
                        fireShot2(contentManager, soundtrack, player);
                        fireShot3(contentManager, soundtrack, player);
                    }
                    else
                    {
                        fireWeapon(contentManager, soundtrack, player);
                    }
                }
            }
            // Turns the stick into a target bearing, snaps to it within 0.08, steps the shorter
            // way, and wraps into 0 to 2π.
            if (joystickPosition.X != 0 && joystickPosition.Y != 0)
            {
                targetRotation = -(float)Math.Atan2(joystickPosition.Y, joystickPosition.X) + MathHelper.PiOver2;
                if (targetRotation < 0)
                {
                    targetRotation = MathHelper.TwoPi + targetRotation;
                }
            }
            else if (joystickPosition.X == 1)
            {
                targetRotation = MathHelper.PiOver2;
            }
            else if (joystickPosition.X == -1)
            {
                targetRotation = MathHelper.PiOver2 + MathHelper.Pi;
            }
            else if (joystickPosition.Y == 1)
            {
                targetRotation = 0;
            }
            else if (joystickPosition.Y == -1)
            {
                targetRotation = MathHelper.Pi;
            }
            else
            {
                targetRotation = rotation;
            }
            if ((Math.Abs(rotation - targetRotation) <= 0.08f) || Math.Abs(Math.Abs(rotation - targetRotation) - MathHelper.TwoPi) <= .08f)
            {
                rotation = targetRotation;
            }
            else if (rotation > MathHelper.Pi && targetRotation < rotation - MathHelper.Pi)
            {
                rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
            }
            else if (rotation < MathHelper.Pi && targetRotation > rotation + MathHelper.Pi)
            {
                rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
            }
            else if (targetRotation < rotation)
            {
                rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
            }
            else if (targetRotation > rotation)
            {
                rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
            }
            if (rotation < 0)
            {
                rotation = MathHelper.TwoPi + rotation;
            }
            else if (rotation > MathHelper.TwoPi)
            {
                rotation -= MathHelper.TwoPi;
            }
            KeyboardState keyboardState = Keyboard.GetState();
            if (keyboardState.IsKeyDown(Keys.W) ||
                keyboardState.IsKeyDown(Keys.A) ||
                keyboardState.IsKeyDown(Keys.S) ||
                keyboardState.IsKeyDown(Keys.D))
            {
                if (soundtrack.sixteenthNote != soundtrack.previousSixteenthNote && soundtrack.sixteenthNote >= 1 && soundtrack.sixteenthNote <= 16)  
                { 
                    // Key firing checks only waveNumber, not lastChordCounter, so keys can give
                    // the spread where the stick would fire single shots.
                    if (soundtrack.waveNumber > 3)
                    {
                        fireWeapon(contentManager, soundtrack, player);
                        fireShot2(contentManager, soundtrack, player);
                        fireShot3(contentManager, soundtrack, player);
                    }
                    else
                    {
                        fireWeapon(contentManager, soundtrack, player);
                    }
                }
            }
            // Eight-direction key steering: each branch turns toward its fixed bearing and clamps
            // there.
            if (keyboardState.IsKeyDown(Keys.A) && keyboardState.IsKeyDown(Keys.W))
            {
                if (rotation > 2.0943952f && rotation < 5.2359877f)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, 5.2359877f);
                }
                else if (rotation != 5.2359877f)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation < 0)
                    {
                        rotation = MathHelper.TwoPi + rotation;
                    }
                }
                else
                {
                    rotation = 5.2359877f;
                }

            }
            else if (keyboardState.IsKeyDown(Keys.A) && keyboardState.IsKeyDown(Keys.S))
            {
                if (rotation > 1.0471976f && rotation < 4.1887903f)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, 4.1887903f);

                }
                else if (rotation != 4.1887903f)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation < 0)
                    {
                        rotation = MathHelper.TwoPi + rotation;
                    }
                }
                else
                {
                    rotation = 4.1887903f;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.A))
            {
                if (rotation > MathHelper.PiOver2 && rotation < MathHelper.PiOver4 + MathHelper.PiOver2 + MathHelper.PiOver2 + MathHelper.PiOver4)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, MathHelper.PiOver4 + MathHelper.PiOver2 + MathHelper.PiOver2 + MathHelper.PiOver4);

                }
                else if (rotation != MathHelper.PiOver4 + MathHelper.PiOver2 + MathHelper.PiOver2 + MathHelper.PiOver4)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation < 0)
                    {
                        rotation = MathHelper.TwoPi + rotation;
                    }
                }
                else
                {
                    rotation = MathHelper.PiOver4 + MathHelper.PiOver2 + MathHelper.PiOver2 + MathHelper.PiOver4;
                }

            }
            else if (keyboardState.IsKeyDown(Keys.D) && keyboardState.IsKeyDown(Keys.W))
            {
                if (rotation < 4.1887903f && rotation > 1.0471976f)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 1.0471976f, MathHelper.TwoPi);
                }
                else if (rotation != 1.0471976f)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation > MathHelper.TwoPi)
                    {
                        rotation -= MathHelper.TwoPi;
                    }
                }
                else
                {
                    rotation = 1.0471976f;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.D) && keyboardState.IsKeyDown(Keys.S))
            {
                if (rotation < 5.2359877f && rotation > 2.0943952f)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 2.0943952f, MathHelper.TwoPi);
                }
                else if (rotation != 2.0943952f)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation > MathHelper.TwoPi)
                    {
                        rotation -= MathHelper.TwoPi;
                    }
                }
                else
                {
                    rotation = 2.0943952f;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.D))
            {
                
                if (rotation > MathHelper.PiOver2 + MathHelper.Pi || (rotation >= 0 && rotation < MathHelper.PiOver2))
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation > MathHelper.TwoPi)
                    {
                        rotation -= MathHelper.TwoPi;
                    }

                }
                else if(rotation != MathHelper.PiOver2)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, MathHelper.PiOver2, MathHelper.TwoPi);
                }
                else
                {
                    rotation = MathHelper.PiOver2;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.W))
            {
                if (rotation > MathHelper.Pi && rotation < MathHelper.TwoPi)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    if (rotation >= MathHelper.TwoPi)
                    {
                        rotation -= MathHelper.TwoPi;
                    }
                }
                else if (rotation != 0)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, MathHelper.TwoPi);
                }
                else
                {
                    rotation = 0;
                }
            }
            else if (keyboardState.IsKeyDown(Keys.S))
            {
                if (rotation > MathHelper.Pi)
                {
                    rotation -= turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                }
                else if (rotation != MathHelper.Pi)
                {
                    rotation += turnspeed * (float)theGameTime.ElapsedGameTime.TotalSeconds * Game1.zoomFactor;
                    rotation = MathHelper.Clamp(rotation, 0, MathHelper.Pi);
                }
                else
                {
                    rotation = MathHelper.Pi;
                }
            }
            // Keeps the weapon on the player once aiming and firing are done.
            Position = player.Position;
        }
    }
}

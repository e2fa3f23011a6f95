/*
 * Builds and draws the game's text and icon overlay for menus, high scores, gameplay, game over
 * and credits, with every position given as a fraction of the viewport. Update reads the shared
 * Game1 game state, the score, the player and the Music object. From them it sets the strings,
 * colors and title position that the draw methods later read, so what Draw shows is whatever the
 * latest Update left. Draw dispatches on game state to the menu, HUD, game-over or credits
 * painters. Menu and title colors pulse through counter, which UpdateMenuColor advances, and
 * gameplay elements scale in time with the soundtrack's bar, half and quarter positions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace wellato {
    class HUD {
        /// <summary>
        /// Set by Update: 0.25 of the height normally, and 0.15 on the high-score screen once the
        /// remix is unlocked.
        /// </summary>
        public Vector2 menuTitleDrawPoint;
        /// <summary>
        /// Each draw point is multiplied by the viewport width and height at draw time; on a
        /// 1280x720 viewport (0.15, 0.074) lands at (192, 53.28).
        /// </summary>
        public Vector2 scoreDrawPoint = new Vector2(0.15f, 0.074f);
        public Vector2 waveDrawPoint = new Vector2(0.85f, 0.07f);
        public Vector2 livesDrawPoint = new Vector2(0.37f, 0.07f);
        public Vector2 slowdownDrawPoint = new Vector2(0.60f, 0.07f);
        public Vector2 gameOverDrawPoint = new Vector2(0.5f, 0.5f);
        public Vector2 finalScoreDrawPoint = new Vector2(0.5f, 0.6f);

        /// <summary>
        /// Filled in by Update and only read by the draw methods; each stays null until its Update
        /// branch has run once.
        /// </summary>
        public string stringScore;
        public string stringWave;
        public string stringGameOver;
        public string stringLives;
        public string stringSlowdown;
        public string stringFinalScore;

        public SpriteFont font;

        public Texture2D playerTexture;
        public Texture2D slowdownTexture;
        public Texture2D controllerTexture;
        public Texture2D jamControllerTexture;
        public Texture2D titleTexture;
        public Texture2D logoTexture;

        /// <summary>
        /// Base HUD blue; also the far end of the title pulse and the tint for unselected options
        /// and score rows.
        /// </summary>
        public Color color = new Color(0, 130, 255);
        /// <summary>
        /// Recomputed on every gameplay Update to pulse the slowdown icon and count.
        /// </summary>
        public Color slowdownColor = new Color(0, 130, 255);
        /// <summary>
        /// Blend of titleColorAlt and color by counter, set on the main menu and high-score screen;
        /// DrawTitle, the remix row and the unlock notices use it.
        /// </summary>
        public Color titleColor;
        public Color titleColorAlt;

        /// <summary>
        /// Serves both as the draw scale and as the fraction of the texture size taken for the
        /// origin; at 0.5 the origin is the texture center.
        /// </summary>
        public float playerScale = 0.5f;
        public float slowdownScale = 0.5f;

        /// <summary>
        /// Pulse phase for the menu colors, kept in 0..2 by UpdateMenuColor; counterUp tells
        /// whether it is rising.
        /// </summary>
        public float counter;
        public bool counterUp;

        /// <summary>
        /// Starts the pulse at 0 and falling, so the title begins at titleColorAlt until something
        /// raises counter.
        /// </summary>
        public HUD(SpriteFont font) {
            this.font = font;
            counter = 0f;
            counterUp = false;

            titleColorAlt = new Color(90, 0, 125, 255);
        }

        /// <summary>
        /// While rising, counter grows by twice the elapsed seconds, and on the call after it
        /// reaches 1 it turns to falling at one unit per second. Nothing here turns it back up, so
        /// it cycles only while a caller sets counterUp. At 60 frames a second a full cycle is 0.5
        /// s up and 1 s down.
        /// </summary>
        public void UpdateMenuColor(GameTime gametime)
        {
            // Checked before the step, so a rising counter can pass 1 by one frame's increment
            // before it turns; the clamp below caps it at 2.
            if (counter >= 1f)
            {
                counterUp = false;
            }
            if (counterUp)
            {
                counter += (float)gametime.ElapsedGameTime.TotalSeconds*2f;
            }
            else
            {
               // On mode select a falling counter is frozen, which holds the mode description's
               // fade at its current alpha.
               if(!(Game1.gameState.isModeSelect))
                    counter -= (float)gametime.ElapsedGameTime.TotalSeconds; 
            }
           
            counter = MathHelper.Clamp(counter, 0, 2);
        }

        /// <summary>
        /// Text and tint for the highlighted mode, drawn by DrawMenu under the options at option
        /// slot 4.
        /// </summary>
        public string modeDetail = "";
        public Color modeDetailColor = new Color(255, 255, 255);

        /// <summary>
        /// Draws nothing; it only refreshes fields for the draw methods. The state checks are
        /// separate ifs, so several branches can run in one call.
        /// </summary>
        public void Update(Game1 game, Music soundtrack, CalculusWarrior player, GameTime gameTime) {
            // Outside the unlocked high-score screen, the title point keeps its last value while a
            // HUD fade-out is under way.
            if (Game1.gameState.isHighScores && Game1.remixUnlocked) {
                this.menuTitleDrawPoint = new Vector2(0.5f, 0.15f);
            } else if (!Game1.gameState.HUDFadeOut) {
                this.menuTitleDrawPoint = new Vector2(0.5f, 0.25f);
            }
            if (Game1.gameState.isMainMenu && Game1.gameState.isBase)
            {
                UpdateMenuColor(gameTime);
                // A counter of 0 gives titleColorAlt and 1 gives color; at 0.5 the title is
                // halfway, at RGB (45, 65, 190).
                titleColor = Color.Lerp(titleColorAlt, color, counter);
            }
            if (Game1.gameState.isModeSelect)
            {
                UpdateMenuColor(gameTime);
                modeDetailColor = color;
                // Alpha scales with counter and the byte cast truncates: with counter 0.5, 255 *
                // 0.5 = 127.5 becomes 127.
                modeDetailColor.A = (byte)(modeDetailColor.A * counter);
                // Selection 0 is the original mix, 1 the remix and any other index the jam
                // session; a locked mode shows a different message in trial mode.
                if (Game1.gameState.GetMenuSelected()==0)
                {
                    modeDetail = "The original mix of Wellato. Unadulterated funk for the masses.";
                }
                else if (Game1.gameState.GetMenuSelected()==1)
                {
                    if (Game1.remixUnlocked)
                    {
                        modeDetail = "One life. One relentless wave of enemies.";
                    }
                    else
                    {
                        if (Guide.IsTrialMode)
                            modeDetail = "Only available in the full version.";
                        else
                            modeDetail = "LOCKED: Finish the original mix.";
                    }
                }
                else
                {
                    if (Game1.jamUnlocked)
                    {
                        modeDetail = "Make your own Wellato-y mix. You can't die, so have fun.\n\n\n\nPS: Check the controls screen.";
                    }
                    else
                    {
                        if (Guide.IsTrialMode)
                            modeDetail = "Only available in the full version.";
                        else
                            modeDetail = "LOCKED: Beat the remix high score.";
                    }
                }
            }
            if (Game1.gameState.isHighScores)
            {
                // This is the only place counterUp is set, when the falling counter bottoms out at
                // 0, so the high-score title keeps pulsing back and forth.
                if(counter<=0f)
                {
                    counterUp = true;
                }
                UpdateMenuColor(gameTime);
                titleColor = Color.Lerp(titleColorAlt, color, counter);
            }
            // Paused games keep the gameplay strings fresh because Draw shows the HUD under the
            // pause menu.
            if (Game1.gameState.isGameplay || Game1.gameState.isPaused) {
                this.stringLives = "X " + player.lives;
                this.stringSlowdown = " X " + Game1.slowdownAvailable;
                if (soundtrack.isWaveTransitioning == true) {
                    if (Game1.slowdownAvailable > 0) {
                        // The fifth power keeps the weight small for most of the bar: betweenBars
                        // 0.5 gives 0.03125 and 0.9 gives about 0.59. During transitions the base
                        // is red instead of color.
                        slowdownColor = Color.Lerp(Color.Red, Color.DarkGreen, (float)(Math.Pow(soundtrack.betweenBars(), 5)));
                    }
                    else {
                        slowdownColor = Color.Red;
                    }
                }
                else {
                    if (Game1.slowdownAvailable > 0)
                    {
                        slowdownColor = Color.Lerp(color, Color.DarkGreen, (float)(Math.Pow(soundtrack.betweenBars(), 5)));
                    }
                    else
                    {
                        slowdownColor = color;
                    }
                }
                // Mode 2 reuses the score and wave slots to show the weapon and drum settings in
                // place of score and next-wave level.
                if (Game1.mode != 2)
                {
                    this.stringScore = "score: " + Game1.score;

                    if (soundtrack.isWaveTransitioning == true)
                    {
                        this.stringWave = "prepare for\n\nnext wave";
                    }
                    else
                    {
                        // Waves 1 to 4 preview the following wave's level from the game and wave 5
                        // shows ???; any other waveNumber leaves the previous text in place.
                        if (soundtrack.waveNumber == 1)
                            this.stringWave = "next wave:\n\n" + game.wave2Level;
                        if (soundtrack.waveNumber == 2)
                            this.stringWave = "next wave:\n\n" + game.wave3Level;
                        if (soundtrack.waveNumber == 3)
                            this.stringWave = "next wave:\n\n" + game.wave4Level;
                        if (soundtrack.waveNumber == 4)
                            this.stringWave = "next wave:\n\n" + game.wave5Level;
                        if (soundtrack.waveNumber == 5)
                            this.stringWave = "next wave:\n\n???";
                    }
                }
                else
                {
                    // Only fireMode 1 and 2 are named, and any other value falls through to
                    // trumpet; likewise any drumMode outside 1 to 3 reads as user controlled.
                    if (soundtrack.fireMode == 1)
                        this.stringScore = "weapon mode:\n\nsynthesizer";
                    else if (soundtrack.fireMode == 2)
                        this.stringScore = "weapon mode:\n\nvibraphone";
                    else
                        this.stringScore = "weapon mode:\n\ntrumpet";

                    if (soundtrack.drumMode == 1)
                        this.stringWave = "drum mode:\n\ndefault";
                    else if (soundtrack.drumMode == 2)
                        this.stringWave = "drum mode:\n\nfills";
                    else if (soundtrack.drumMode == 3)
                        this.stringWave = "drum mode:\n\nfiltered";
                    else
                        this.stringWave = "drum mode:\n\nuser controlled";
                }
                        
            }
          
            if (Game1.gameState.isGameOver) {
                // Reaching wave 5 shows The End instead of Game Over.
                if (soundtrack.waveNumber == 5)
                    this.stringGameOver = "The End";
                else
                    this.stringGameOver = "Game Over";
                if (Game1.mode == 1)
                {
                    // A return of -1 from NewScore is treated as not placing on the list.
                    if (Game1.highScoreList.NewScore(Game1.score) == -1)
                    {
                        this.stringFinalScore = "Final Score: " + Game1.score;
                    }
                    else
                    {
                        this.stringFinalScore = "New High Score: " + Game1.score;
                    }
                }
                else if(Game1.mode==2)
                {
                    this.stringFinalScore = "";
                }
                else
                {
                    // The comparison is strictly greater, so tying the stored remix score still
                    // reads Final Score.
                    if (Game1.highScoreList.remixHighScore.score < Game1.score)
                    {
                        this.stringFinalScore = "New High Score: " + Game1.score;
                    }
                    else
                    {
                        this.stringFinalScore = "Final Score: " + Game1.score;
                    }
                }
            }
        }

        /// <summary>
        /// Options stack downward 0.09 of the height apart, starting at 0.4: slot 0 sits at 0.40
        /// and slot 4 at 0.76.
        /// </summary>
        public Vector2 getMenuOptionDrawPoint(int i) {
            return (new Vector2(0.5f, 0.4f + 0.09f * i));
        }

        /// <summary>
        /// With the remix unlocked, rows start two slots down from a higher base to clear the remix
        /// row drawn at 0.23. Row 0 then sits at 0.2 + 0.104 = 0.304 instead of 0.32.
        /// </summary>
        public Vector2 getHighScoreDrawPoint(int i) {
            if (Game1.remixUnlocked)
            {
                return (new Vector2(0.35f, 0.2f + 0.052f * (i + 2)));
            }
            else
            {
                return (new Vector2(0.35f, 0.32f + 0.052f * i));
            }
        }

        /// <summary>
        /// Draws the remix best, when unlocked, centered at 0.23 height in titleColor. Then it
        /// draws one row per list entry: name at 0.35 of the width and score at 0.6, both at 0.9
        /// scale.
        /// </summary>
        public void DrawHighScores(SpriteBatch spriteBatch, Rectangle viewportRect) {
            String tempString;

            if (Game1.remixUnlocked)
            {
                tempString = "Remix:   " + Game1.highScoreList.remixHighScore.name + "   " + Game1.highScoreList.remixHighScore.score;
                spriteBatch.DrawString(font, tempString, new Vector2(0.5f * viewportRect.Width, 0.23f * viewportRect.Height), titleColor, 0, font.MeasureString(tempString) * 0.5f, 1, SpriteEffects.None, 0);
            }

            for (int i = 0; i < Game1.highScoreList.list.Length; i++) {
                if (i == 0)
                {
                    // The first rank gets an extra leading space before its number.
                    tempString = " " + (i + 1) + ".   " + Game1.highScoreList.list[i].name;
                }
                else
                {
                    tempString = (i + 1) + ".   " + Game1.highScoreList.list[i].name;
                }

                // A zero origin anchors these rows at their top-left, unlike the centered strings
                // elsewhere in this class.
                spriteBatch.DrawString(font, tempString, new Vector2(this.getHighScoreDrawPoint(i).X * viewportRect.Width, this.getHighScoreDrawPoint(i).Y * viewportRect.Height), color, 0, new Vector2(0f, 0f), 0.9f, SpriteEffects.None, 0);
                spriteBatch.DrawString(font, "" + Game1.highScoreList.list[i].score, new Vector2(0.6f * viewportRect.Width, this.getHighScoreDrawPoint(i).Y * viewportRect.Height), color, 0, new Vector2(0f, 0f), 0.9f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Centers the title texture on menuTitleDrawPoint scaled to the viewport and tints it with
        /// the pulsing titleColor.
        /// </summary>
        public void DrawTitle(SpriteBatch spriteBatch, Rectangle viewportRect) {
            spriteBatch.Draw(titleTexture, new Vector2(menuTitleDrawPoint.X * viewportRect.Width, menuTitleDrawPoint.Y * viewportRect.Height), null, titleColor, 0, new Vector2(titleTexture.Width * 0.5f, titleTexture.Height * 0.5f), 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Picks a layout by Game1.mode: mode 2 draws only the two setting strings, mode 1 the full
        /// icon-and-count layout, and any other mode just slowdown and score. Scales follow 1 + p^2
        /// * 0.25 for a soundtrack position p, so p = 0.5 gives 1.0625.
        /// </summary>
        public void DrawHUD(SpriteBatch spriteBatch, Rectangle viewportRect, Music soundtrack) {
            if (Game1.mode == 2)
            {
                if (soundtrack.isWaveTransitioning == true)
                {
                    // During wave transitions the text turns red and pulses on quarters rather
                    // than halves.
                    spriteBatch.DrawString(font, this.stringScore, new Vector2(0.25f * viewportRect.Width, this.scoreDrawPoint.Y * viewportRect.Height), Color.Red, 0, font.MeasureString(this.stringScore) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenQuarters(), 2) * 0.25f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringWave, new Vector2(0.75f * viewportRect.Width, this.waveDrawPoint.Y * viewportRect.Height), Color.Red, 0, font.MeasureString(this.stringWave) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenQuarters(), 2) * 0.25f, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.DrawString(font, this.stringScore, new Vector2(0.25f * viewportRect.Width, this.scoreDrawPoint.Y * viewportRect.Height), color, 0, font.MeasureString(this.stringScore) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenHalves(), 2) * 0.25f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringWave, new Vector2(0.75f * viewportRect.Width, this.waveDrawPoint.Y * viewportRect.Height), color, 0, font.MeasureString(this.stringWave) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenHalves(), 2) * 0.25f, SpriteEffects.None, 0);
                }
                return;
            }
            if (Game1.mode == 1)
            {
                if (soundtrack.isWaveTransitioning == true)
                {
                    // Each count is drawn 40 pixels right of its icon; that offset is in pixels,
                    // not a viewport fraction, so it stays fixed across resolutions.
                    spriteBatch.Draw(this.slowdownTexture, new Vector2(this.slowdownDrawPoint.X * viewportRect.Width, this.slowdownDrawPoint.Y * viewportRect.Height), null, slowdownColor, 0, new Vector2(this.slowdownTexture.Width * slowdownScale, this.slowdownTexture.Height * slowdownScale), slowdownScale + (float)(Math.Pow(soundtrack.betweenHalves(), 2) * 0.25), SpriteEffects.None, 0);
                    spriteBatch.Draw(this.playerTexture, new Vector2(this.livesDrawPoint.X * viewportRect.Width, this.livesDrawPoint.Y * viewportRect.Height), null, Color.Red, 0, new Vector2(this.playerTexture.Width * playerScale, this.playerTexture.Height * playerScale), playerScale + (float)(Math.Pow(soundtrack.betweenHalves(), 2) * 0.25), SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringScore, new Vector2(this.scoreDrawPoint.X * viewportRect.Width, this.scoreDrawPoint.Y * viewportRect.Height), Color.Red, 0, font.MeasureString(this.stringScore) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenQuarters(), 2) * 0.25f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringWave, new Vector2(this.waveDrawPoint.X * viewportRect.Width, this.waveDrawPoint.Y * viewportRect.Height), Color.Red, 0, font.MeasureString(this.stringWave) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenQuarters(), 2) * 0.25f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringLives, new Vector2(this.livesDrawPoint.X * viewportRect.Width + 40f, this.livesDrawPoint.Y * viewportRect.Height), Color.Red, 0, font.MeasureString(this.stringLives) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenHalves(), 2) * 0.25f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringSlowdown, new Vector2(this.slowdownDrawPoint.X * viewportRect.Width + 40f, this.slowdownDrawPoint.Y * viewportRect.Height), slowdownColor, 0, font.MeasureString(this.stringSlowdown) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenHalves(), 2) * 0.25f, SpriteEffects.None, 0);
                }
                else
                {
                    // Outside transitions, icons and counts pulse on bars and the score and wave
                    // text on halves.
                    spriteBatch.Draw(this.slowdownTexture, new Vector2(this.slowdownDrawPoint.X * viewportRect.Width, this.slowdownDrawPoint.Y * viewportRect.Height), null, slowdownColor, 0, new Vector2(this.slowdownTexture.Width * slowdownScale, this.slowdownTexture.Height * slowdownScale), slowdownScale + (float)(Math.Pow(soundtrack.betweenBars(), 2) * 0.25), SpriteEffects.None, 0);
                    spriteBatch.Draw(this.playerTexture, new Vector2(this.livesDrawPoint.X * viewportRect.Width, this.livesDrawPoint.Y * viewportRect.Height), null, color, 0, new Vector2(this.playerTexture.Width * playerScale, this.playerTexture.Height * playerScale), playerScale + (float)(Math.Pow(soundtrack.betweenBars(), 2) * 0.25), SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringScore, new Vector2(this.scoreDrawPoint.X * viewportRect.Width, this.scoreDrawPoint.Y * viewportRect.Height), color, 0, font.MeasureString(this.stringScore) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenHalves(), 2) * 0.25f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringWave, new Vector2(this.waveDrawPoint.X * viewportRect.Width, this.waveDrawPoint.Y * viewportRect.Height), color, 0, font.MeasureString(this.stringWave) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenHalves(), 2) * 0.25f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringLives, new Vector2(this.livesDrawPoint.X * viewportRect.Width + 40f, this.livesDrawPoint.Y * viewportRect.Height), color, 0, font.MeasureString(this.stringLives) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenBars(), 2) * 0.25f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, this.stringSlowdown, new Vector2(this.slowdownDrawPoint.X * viewportRect.Width + 40f, this.livesDrawPoint.Y * viewportRect.Height), slowdownColor, 0, font.MeasureString(this.stringSlowdown) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenBars(), 2) * 0.25f, SpriteEffects.None, 0);
                }
                    
                return;
            }
            // Other modes show no lives or wave, so slowdown moves to 0.65 of the width and the
            // score to 0.35.
            spriteBatch.Draw(this.slowdownTexture, new Vector2(0.65f * viewportRect.Width, this.slowdownDrawPoint.Y * viewportRect.Height), null, slowdownColor, 0, new Vector2(this.slowdownTexture.Width * slowdownScale, this.slowdownTexture.Height * slowdownScale), slowdownScale + (float)(Math.Pow(soundtrack.betweenBars(), 2) * 0.25), SpriteEffects.None, 0);
            spriteBatch.DrawString(font, this.stringSlowdown, new Vector2(0.65f * viewportRect.Width + 40f, this.livesDrawPoint.Y * viewportRect.Height), slowdownColor, 0, font.MeasureString(this.stringSlowdown) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenBars(), 2) * 0.25f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, this.stringScore, new Vector2(0.35f * viewportRect.Width, this.scoreDrawPoint.Y * viewportRect.Height), color, 0, font.MeasureString(this.stringScore) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenHalves(), 2) * 0.25f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the menu title at 1.5 scale, then the screen-specific content, then the option
        /// list. The overlays are skipped while HUDFadeOut is set, but the title and the options
        /// are still drawn.
        /// </summary>
        public void DrawMenu(SpriteBatch spriteBatch, Rectangle viewportRect, Music soundtrack) {
            spriteBatch.DrawString(font, Game1.gameState.menuTitle, new Vector2(this.menuTitleDrawPoint.X * viewportRect.Width, this.menuTitleDrawPoint.Y * viewportRect.Height), color, 0, font.MeasureString(Game1.gameState.menuTitle) * 0.5f, 1.5f, SpriteEffects.None, 0);

            if (Game1.gameState.isModeSelect&&!Game1.gameState.HUDFadeOut)
            {
                spriteBatch.DrawString(font, modeDetail, new Vector2(0.5f * viewportRect.Width, getMenuOptionDrawPoint(4).Y * viewportRect.Height), modeDetailColor, 0, font.MeasureString(modeDetail) * 0.5f, 0.9f, SpriteEffects.None, 0);
            }

            if(Game1.gameState.isHowToPlay && Game1.gameState.currentPage!=null)
            {
                // The page is stretched over the whole viewport.
                spriteBatch.Draw(Game1.gameState.currentPage, viewportRect, Color.White);
            }
            if (Game1.gameState.isControls&&!Game1.gameState.HUDFadeOut)
            {
                // Pausing in mode 2 shows the jam controller picture; every other case shows the
                // standard one.
                if (Game1.mode == 2 && Game1.gameState.isPaused==true)
                    spriteBatch.Draw(jamControllerTexture, new Vector2(viewportRect.Width*0.525f, 0.55f * viewportRect.Height), null, Color.White, 0, new Vector2(this.controllerTexture.Width * 0.5f, this.controllerTexture.Height * 0.5f), 1, SpriteEffects.None, 0);
                else
                    spriteBatch.Draw(controllerTexture, new Vector2(viewportRect.Width*0.525f, 0.55f * viewportRect.Height), null, Color.White, 0, new Vector2(this.controllerTexture.Width * 0.5f, this.controllerTexture.Height * 0.5f), 1, SpriteEffects.None, 0);
            }

            // When a mode was just unlocked, the notice replaces the score table; jam is checked
            // first, so once it is unlocked the notice names it.
            if (Game1.gameState.isHighScores&&!Game1.gameState.HUDFadeOut && !Game1.newModeUnlocked) {
                this.DrawHighScores(spriteBatch, viewportRect);
            }else if(Game1.gameState.isHighScores && !Game1.gameState.HUDFadeOut)
            {
                if(Game1.jamUnlocked)
                    spriteBatch.DrawString(font, "You've unlocked Jam Session", new Vector2(0.5f * viewportRect.Width, 0.4f * viewportRect.Height), titleColor, 0, font.MeasureString("You've unlocked Jam Session") * 0.5f, 1, SpriteEffects.None, 0);
                else
                    spriteBatch.DrawString(font, "You've unlocked Expert Remix", new Vector2(0.5f * viewportRect.Width, 0.4f * viewportRect.Height), titleColor, 0, font.MeasureString("You've unlocked Expert Remix") * 0.5f, 1, SpriteEffects.None, 0);
            }

            if (Game1.gameState.isBase && Game1.gameState.isMainMenu && !Game1.gameState.HUDFadeOut) {
                this.DrawTitle(spriteBatch, viewportRect);
            }

            // The selected option is centered at half width in red with the half-beat pulse. The
            // others are left-aligned from 0.4 of the width and greyed when unavailable. An entry
            // without exists leaves a gap at its slot, because positions come from the index.
            for (int i = 0; i < Game1.gameState.menuOptions.Length; i++) {
                if (Game1.gameState.menuOptions[i].exists) {
                    if (Game1.gameState.menuOptions[i].isSelected) {
                        spriteBatch.DrawString(font, Game1.gameState.menuOptions[i].itemString, new Vector2(0.5f * viewportRect.Width, getMenuOptionDrawPoint(i).Y * viewportRect.Height), Color.Red, 0, font.MeasureString(Game1.gameState.menuOptions[i].itemString) * 0.5f, 1 + (float)Math.Pow(soundtrack.betweenHalves(), 2) * 0.25f, SpriteEffects.None, 0);
                    }
                    else {
                        if (Game1.gameState.menuOptions[i].isAvailable) {
                            spriteBatch.DrawString(font, Game1.gameState.menuOptions[i].itemString, new Vector2(0.4f * viewportRect.Width, getMenuOptionDrawPoint(i).Y * viewportRect.Height), color, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                        }
                        else {
                            spriteBatch.DrawString(font, Game1.gameState.menuOptions[i].itemString, new Vector2(0.4f * viewportRect.Width, getMenuOptionDrawPoint(i).Y * viewportRect.Height), new Color(130, 130, 130), 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the game-over headline centered in red at 1.8 scale, with the final score line
        /// below it in the HUD color.
        /// </summary>
        public void DrawGameOver(SpriteBatch spriteBatch, Rectangle viewportRect, Music soundtrack) {
            spriteBatch.DrawString(font, this.stringGameOver, new Vector2(this.gameOverDrawPoint.X * viewportRect.Width, this.gameOverDrawPoint.Y * viewportRect.Height), Color.Red, 0, font.MeasureString(this.stringGameOver) * 0.5f, 1.8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, this.stringFinalScore, new Vector2(this.finalScoreDrawPoint.X * viewportRect.Width, this.finalScoreDrawPoint.Y * viewportRect.Height), color, 0, font.MeasureString(this.stringFinalScore) * 0.5f, 1.25f, SpriteEffects.None, 0);
        }
        
        /// <summary>
        /// The logo and text shrink as Game1.creditsCounter grows: at 10 the logo scale is 0.8 and
        /// the text 1.0. The text scale reaches 0 at 30 and the logo's at 50.
        /// </summary>
        public void DrawCredits(SpriteBatch spriteBatch, Rectangle viewportRect)
        {
            string creditsString = "Copyright 2009 Sam Sample";

            spriteBatch.Draw(logoTexture, new Vector2(this.menuTitleDrawPoint.X * viewportRect.Width, 0.5f * viewportRect.Height), null, Color.White, 0, new Vector2(logoTexture.Width * 0.5f, logoTexture.Height * 0.5f), 1 -  Game1.creditsCounter *0.02f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, creditsString, new Vector2(this.finalScoreDrawPoint.X * viewportRect.Width, 0.75f * viewportRect.Height), color, 0, font.MeasureString(creditsString) * 0.5f, 1.5f - Game1.creditsCounter * 0.05f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Credits draw alongside whatever the chain below picks. Game over without a fade shows
        /// the game-over screen, and during a game-over fade the HUD shows instead. Failing those,
        /// gameplay without a fade gets the HUD, then the main menu is checked, then pause.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Rectangle viewportRect, Music soundtrack) {
            if (Game1.gameState.isCredits || Game1.gameState.wasCredits)
            {
                this.DrawCredits(spriteBatch, viewportRect);
            }
            if (Game1.gameState.isGameOver && !Game1.gameState.HUDFadeOut) {
                this.DrawGameOver(spriteBatch, viewportRect, soundtrack);
            }
            else if ((!Game1.gameState.HUDFadeOut && Game1.gameState.isGameplay) || (Game1.gameState.isGameOver && Game1.gameState.HUDFadeOut)) {
                this.DrawHUD(spriteBatch, viewportRect, soundtrack);
            }
            else if (Game1.gameState.isMainMenu) {
                this.DrawMenu(spriteBatch, viewportRect, soundtrack);
            }
            else if (Game1.gameState.isPaused == true) {
                // The HUD goes on top of the pause menu except on how-to-play, whose page fills
                // the viewport.
                this.DrawMenu(spriteBatch, viewportRect, soundtrack);
                if (!Game1.gameState.isHowToPlay) {
                    this.DrawHUD(spriteBatch, viewportRect, soundtrack);
                }
            }
        }
    }
}

/*
 * Drives a game's music from an XACT audio engine and ties drum patterns, chord changes and enemy
 * deaths to a sixteenth-note clock. CountBeats turns elapsed game time into a position in the bar.
 * Update advances that clock each gameplay frame, picks a drum pattern, starts and stops the chord
 * cues, and rolls chordCounter and measureNumber over. The play*, kill* and hurt* methods read the
 * same shared position fields, so they act only on the frame in which the clock has just moved to
 * a listed sixteenth. Initialize must run before Update, because Update reads and stops the chord
 * cues that Initialize creates. The between* methods turn the fractional position into 0-to-1
 * ramps over eighths, quarters, halves and bars.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace wellato
{
    /// <summary>
    /// Holds the clock position and the music flags as public fields, so other game code can read
    /// and set them directly between calls to Update.
    /// </summary>
    class Music
    {
        /// <summary>
        /// The XACT engine that both banks are built on; Update calls its Update once per frame so
        /// cues keep playing.
        /// </summary>
        AudioEngine engine;
        /// <summary>
        /// Loaded in the constructor and kept in a field; the sound bank's cues draw their wave
        /// data from it.
        /// </summary>
        WaveBank waveBank;
        /// <summary>
        /// Every cue in this class is started through this bank, either with PlayCue for one-shot
        /// sounds or with GetCue for the chord cues that are held so they can be stopped later.
        /// </summary>
        SoundBank soundBank;

        /// <summary>
        /// Alternates between 1 and 2; Update flips it each time chordCounter wraps past 4, so two
        /// measures make one full cycle of chords.
        /// </summary>
        public int measureNumber;
        /// <summary>
        /// Counts bars from 1 to 4 within a measure; CountBeats raises it at the end of each bar,
        /// and Update wraps 5 back to 1.
        /// </summary>
        public int chordCounter;
        public double measureCount;
        /// <summary>
        /// Tempo in quarter notes per minute; at 120 there are 4 * 120 / 60 = 8 sixteenths per
        /// second, so one bar of 16 sixteenths lasts 2 seconds.
        /// </summary>
        public float BPM;
        /// <summary>
        /// The value sixteenthNote had before the latest CountBeats call; whenever the two differ,
        /// the clock has just entered a new sixteenth.
        /// </summary>
        public int previousSixteenthNote;
        /// <summary>
        /// Seconds elapsed since the current bar began; it is reset to 0 when a bar ends.
        /// </summary>
        public double counter;
        /// <summary>
        /// Fractional position in the bar measured in sixteenths, running from 0 to just past 16;
        /// the between* ramps read it.
        /// </summary>
        public double sixteenthNoteInc;
        /// <summary>
        /// Whole-sixteenth index, the floor of sixteenthNoteInc: 0 during the first eighth of a
        /// second at 120 BPM, then 1 to 15, and 16 for the single frame before the bar resets.
        /// </summary>
        public int sixteenthNote;
        /// <summary>
        /// The four chord cues are held as fields so Update can test IsPlaying and stop them;
        /// Update replaces each one with a fresh cue from the bank before playing it.
        /// </summary>
        public Cue chord1;
        public Cue chord2;
        public Cue chord3;
        public Cue chord4;
        public bool isPlaying;

        //Wave Variables
        public int waveNumber;
        public int previousWave;
        /// <summary>
        /// When set, the next downbeat of chord 1 in measure 1 advances waveNumber and plays a
        /// cymbal; before that, the last bar of measure 2 plays drumFill.
        /// </summary>
        public bool isWaveTransitioning;
        /// <summary>
        /// When set, Update plays the slow drum patterns in the branch for waves 2 to 4.
        /// </summary>
        public bool slowdownFlag;

        //Flags
        public bool initChord;
        public bool trumpetPlayed;
        /// <summary>
        /// Cycles 1 to 4 through SwitchDrumMode. In mode 2 (Game1.mode == 2), values 2 to 4
        /// override the normal drum choice with a fill, the slow patterns, or button-played drums.
        /// </summary>
        public int drumMode;
        /// <summary>
        /// Cycles 1 to 3 through SwitchFireMode and chooses which cue set the playMeasure methods
        /// use.
        /// </summary>
        public int fireMode;
        /// <summary>
        /// The four play* flags queue one user drum hit each; PlayUserDrums plays and clears at
        /// most one of them per new sixteenth.
        /// </summary>
        public bool playSnare;
        public bool playKick;
        public bool playHiHat;
        public bool playRim;
        /// <summary>
        /// Defers a cymbal to the next downbeat of chord 1, where Update plays it and clears the
        /// flag.
        /// </summary>
        public bool cymbalRequested;

        /// <summary>
        /// The engine is created first because both banks take it as an argument; the paths are
        /// relative to the process working directory.
        /// </summary>
        public Music()
        {
            engine = new AudioEngine("Content\\Music\\CalculusWarsSoundtrack.xgs");
            soundBank = new SoundBank(engine, "Content\\Music\\Sound Bank.xsb");
            waveBank = new WaveBank(engine, "Content\\Music\\Wave Bank.xwb");
 
        }

        /// <summary>
        /// Resets the clock to the start of chord 1, measure 1, at 120 BPM, and fetches one cue for
        /// each chord field. Those cues keep the fields non-null, so Update's IsPlaying and Stop
        /// calls have objects even before any chord has played.
        /// </summary>
        public void Initialize()
        {
            // Game1.mode 3 starts at wave 4 with initChord false, which sends the first downbeat
            // to the RemixIntro branch in Update; every other mode starts at wave 1 with initChord
            // true.
            if (Game1.mode != 3)
            {
                initChord = true;
                waveNumber = 1;
                previousWave = 1;
            }
            else
            {
                initChord = false;
                waveNumber = 4;
                previousWave = 4;
            }
            
            playSnare = false;
            playKick = false;
            playHiHat = false;
            playRim = false;
            drumMode = 1;
            fireMode = 1;
            isWaveTransitioning = false;
            slowdownFlag = false;
            trumpetPlayed = false;
            isPlaying = true;
            measureNumber = 1;
            chordCounter = 1;
            measureCount = 0;
            BPM = 120;
            counter = 0;
            sixteenthNote = 0;
            sixteenthNoteInc = 0;
            chord1 = soundBank.GetCue("Chord1");
            chord2 = soundBank.GetCue("Chord2");
            chord3 = soundBank.GetCue("Chord3");
            chord4 = soundBank.GetCue("Chord4");
        }

        /// <summary>
        /// Advances fireMode through 1, 2, 3 and wraps back to 1, so repeated calls cycle through
        /// the three playMeasure cue sets.
        /// </summary>
        public void SwitchFireMode()
        {
            fireMode++;

            if (fireMode > 3)
            {
                fireMode = 1;
            }
        }

        /// <summary>
        /// Advances drumMode through 1 to 4 and wraps back to 1; mode 1 means no override of the
        /// normal drum choice in Update.
        /// </summary>
        public void SwitchDrumMode()
        {
            drumMode++;

            if (drumMode > 4)
            {
                drumMode = 1;
            }
        }

        /// <summary>
        /// Plays the intro hi-hats, then turns queued button presses into drum hits on the
        /// sixteenth grid. Only one queued hit sounds per new sixteenth, with priority snare, kick,
        /// hi-hat, rim. For example, pressing X and A in the same frame gives a snare on the next
        /// sixteenth and a kick on the one after.
        /// </summary>
        public void PlayUserDrums()
        {
            playIntroDrums();

            // Sixteenth 0 is excluded, so a press made during the first slot of a bar waits until
            // slot 1.
            if (sixteenthNote != previousSixteenthNote && sixteenthNote >= 1 && sixteenthNote <= 16)
            {
                // Only the flag that fires is cleared, so lower-priority flags stay queued for
                // later sixteenths.
                if (playSnare)
                {
                    soundBank.PlayCue("Snare2");
                    playSnare = false;
                }
                else if (playKick)
                {
                    soundBank.PlayCue("BassDrum2");
                    playKick = false;
                }
                else if (playHiHat)
                {
                    soundBank.PlayCue("HiHat2");
                    playHiHat = false;
                }
                else if (playRim)
                {
                    soundBank.PlayCue("Rim");
                    playRim = false;
                }
            }
        }

        /// <summary>
        /// True only in the frame where the clock has just entered an odd sixteenth (1, 3, ... 15),
        /// that is, on the start of each eighth note; getSixteenth returns -1 on unchanged frames,
        /// so repeated calls within the same sixteenth return false.
        /// </summary>
        public bool isEighth()
        {
            if (getSixteenth() == 1 || getSixteenth() == 3 || getSixteenth() == 5 || getSixteenth() == 7 ||
                getSixteenth() == 9 || getSixteenth() == 11 || getSixteenth() == 13 || getSixteenth() == 15)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Like isEighth, but for sixteenths 1, 5, 9 and 13 only, the starts of the four quarter
        /// notes, and only in the frame they are first reached.
        /// </summary>
        public bool isQuarter()
        {
            if (getSixteenth() == 1 || getSixteenth() == 5 || getSixteenth() == 9 || getSixteenth() == 13)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the current sixteenth only in the frame it changed, and otherwise returns -1,
        /// which matches none of the slot numbers 0 to 16, so callers that compare against a slot
        /// fire once per sixteenth.
        /// </summary>
        public int getSixteenth()
        {
            if (previousSixteenthNote != sixteenthNote)
                return sixteenthNote;
            else
                return -1;
        }

        /// <summary>
        /// Ramps from 1 down to 0 across each eighth note. Windows start at odd sixteenths: with
        /// sixteenthNoteInc = 1 the result is 1, at 2 it is 0.5, and at 3 it is 0, after which the
        /// next window starts again near 1. Before sixteenth 1, and past 17, it returns 0.
        /// </summary>
        public float betweenEighths()
        {
            if (sixteenthNoteInc >= 1 && sixteenthNoteInc <= 3)
            {
                // Each window spans two sixteenths, so (end - position) is at most 2; multiplying
                // by 0.5 scales that to the range 0 to 1.
                return (float)((3f - sixteenthNoteInc) * (.5f));
            }
            else if (sixteenthNoteInc > 3 && sixteenthNoteInc <= 5)
            {
                return (float)((5f - sixteenthNoteInc) * (.5f));
            }
            else if (sixteenthNoteInc > 5 && sixteenthNoteInc <= 7)
            {
                return (float)((7f - sixteenthNoteInc) * (.5f));
            }
            else if (sixteenthNoteInc > 7 && sixteenthNoteInc <= 9)
            {
                return (float)((9f - sixteenthNoteInc) * (.5f));
            }
            else if (sixteenthNoteInc > 9 && sixteenthNoteInc <= 11)
            {
                return (float)((11f - sixteenthNoteInc) * (.5f));
            }
            else if (sixteenthNoteInc > 11 && sixteenthNoteInc <= 13)
            {
                return (float)((13f - sixteenthNoteInc) * (.5f));
            }
            else if (sixteenthNoteInc > 13 && sixteenthNoteInc <= 15)
            {
                return (float)((15f - sixteenthNoteInc) * (.5f));
            }
            else if (sixteenthNoteInc > 15 && sixteenthNoteInc <= 17)
            {
                return (float)((17f - sixteenthNoteInc) * (.5f));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same ramp shape over quarter notes, with windows starting at 1, 5, 9 and 13: for
        /// example, sixteenthNoteInc = 7 gives (9 - 7) * 0.25 = 0.5.
        /// </summary>
        public float betweenQuarters()
        {
            if (sixteenthNoteInc >= 1 && sixteenthNoteInc <= 5)
            {
                // A window of four sixteenths times 0.25 gives a range of 1 down to 0.
                return (float)((5f - sixteenthNoteInc) * (.25f));
            }
            else if (sixteenthNoteInc > 5 && sixteenthNoteInc <= 9)
            {
                return (float)((9f - sixteenthNoteInc) * (.25f));
            }
            else if (sixteenthNoteInc > 9 && sixteenthNoteInc <= 13)
            {
                return (float)((13f - sixteenthNoteInc) * (.25f));
            }
            else if (sixteenthNoteInc > 13 && sixteenthNoteInc <= 17)
            {
                return (float)((17f - sixteenthNoteInc) * (.25f));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Ramps over half-bars, with windows [1,9] and (9,17]: sixteenthNoteInc = 5 gives (9 - 5)
        /// * 0.125 = 0.5.
        /// </summary>
        public float betweenHalves()
        {
            if (sixteenthNoteInc >= 1 && sixteenthNoteInc <= 9)
            {
                return (float)((9f - sixteenthNoteInc) * (.125f));
            }
            else if (sixteenthNoteInc > 9 && sixteenthNoteInc <= 17)
            {
                return (float)((17f - sixteenthNoteInc) * (.125f));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A half-bar ramp shifted so its windows are [13 of one bar, 5 of the next] and (5,13].
        /// The first branch continues the window that began at 13 in the previous bar.
        /// </summary>
        public float betweenHalvesAlternate()
        {
            if (sixteenthNoteInc >= 1 && sixteenthNoteInc <= 5)
            {
                // Continues the shifted window from 0.5 down to 0: sixteenthNoteInc = 3 gives (5 -
                // 3) * 0.125 = 0.25.
                return (float)((5f - sixteenthNoteInc) * (.125f));
            }
            else if (sixteenthNoteInc > 13 && sixteenthNote <= 17)
            {
                // This window runs on into the next bar's [1,5], so 13 gives 1 and 17 gives 0.5.
                return (float)((21f - sixteenthNoteInc) * (.125f));
            }
            else if (sixteenthNoteInc > 5 && sixteenthNoteInc <= 13)
            {
                // Starts just under 1 right after 5 and reaches 0 at 13: sixteenthNoteInc = 9
                // gives 0.5.
                return (float)((13f - sixteenthNoteInc) * (.125f));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Ramps from 1 down to 0 across a whole bar, (17 - position) / 16: sixteenthNoteInc = 9
        /// gives 0.5. It differs from betweenBars only outside [1,17].
        /// </summary>
        public float betweenBarsAlternate()
        {
            if (sixteenthNoteInc >= 1 && sixteenthNoteInc <= 17)
            {
                return (float)((17f - sixteenthNoteInc) * (.0625f));
            }
            else
            {
                // Returning 1 before sixteenth 1 keeps the ramp near its starting value of 1
                // during slot 0. betweenBarsSmooth relies on this to avoid a jump at bar
                // boundaries.
                return 1;
            }
        }

        /// <summary>
        /// Same whole-bar ramp as betweenBarsAlternate, but with 0 outside [1,17].
        /// </summary>
        public float betweenBars()
        {
            if (sixteenthNoteInc >= 1 && sixteenthNoteInc <= 17)
            {
                return (float)((17f - sixteenthNoteInc) * (.0625f));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Makes a triangle that falls from 1 to 0 over chords 1 and 3 and rises back toward 1 over
        /// chords 2 and 4. At the end of chord 1 it reaches (17 - 16) * 0.0625 = 0.0625; in slot 0
        /// of chord 2 it gives 1 - 1 = 0, so the line stays nearly continuous across the bar line.
        /// </summary>
        public float betweenBarsSmooth()
        {
            if (chordCounter == 1 || chordCounter == 3)
            {
                return betweenBarsAlternate();
            }
            else
            {
                return 1 - betweenBarsAlternate();
            }
        }

        /// <summary>
        /// The mirror of betweenBarsSmooth: it rises over chords 1 and 3 and falls over chords 2
        /// and 4.
        /// </summary>
        public float betweenBarsSmoothAlternate()
        {
            return 1 - betweenBarsSmooth();
        }

        /// <summary>
        /// Advances the beat clock by one frame. The bar resets only after a frame has shown
        /// sixteenth 16. On that next call counter is zeroed, dropping the time just added, and
        /// chordCounter is raised, so a new bar starts at sixteenth 0. At 120 BPM a bar lasts 2
        /// seconds plus about one frame.
        /// </summary>
        public void CountBeats(GameTime gameTime)
        {
            
            counter += gameTime.ElapsedGameTime.TotalSeconds;
            // This tests the value left by the previous call, so sixteenth 16 is visible to
            // callers for exactly one frame.
            if (sixteenthNote >= 16)
            {
                // The frame's elapsed time was added just above and is discarded here; the new bar
                // counts from zero.
                counter = 0;
                chordCounter++;
            }

            // Sixteenths per second = 4 sixteenths per beat * BPM / 60 seconds. With BPM 120 and
            // counter 0.3, the result is 4 * 120 * 0.3 / 60 = 2.4.
            sixteenthNoteInc = 4 * BPM * counter / 60.0;
            previousSixteenthNote = sixteenthNote;
            // The sixteenth note
            sixteenthNote = (int)sixteenthNoteInc;
        }

        /// <summary>
        /// Per-frame music step. While paused the clock holds and the chords keep playing. In any
        /// other non-gameplay state all four chord cues stop at once. The audio engine is updated
        /// in every state.
        /// </summary>
        public void Update(GameTime gameTime, CalculusWarrior player)
        {
            // Paused leaves everything below untouched, so the bar position resumes where it
            // stopped.
            if (Game1.gameState.isGameplay || Game1.gameState.isPaused)
            {
                if (Game1.gameState.isGameplay)
                {

                    // The clock must advance before the branches below, because every one of them
                    // compares sixteenthNote with previousSixteenthNote from this call.
                    CountBeats(gameTime);

                    // sixteenthNote stays at 1 for several frames, so clearing isWaveTransitioning
                    // first makes the wave advance only once per transition.
                    if (isWaveTransitioning && sixteenthNote == 1 && chordCounter == 1 && measureNumber == 1)
                    {
                        isWaveTransitioning = false;
                        waveNumber++;
                        playCymbal();
                        // Reaching wave 3 clears initChord, which sends the drums to the
                        // intro-drum branch and, at the end of the measure cycle, triggers the
                        // wave-3 fill in measure 2.
                        if (waveNumber == 3)
                            initChord = false;

                        // In Game1.mode 2 the run ends when the wave would become 5.
                        if (waveNumber == 5 && Game1.mode == 2)
                            Game1.gameState.SetState("Game Over");
                        
                    }

                    // Drum modes 2 to 4 apply only in Game1.mode 2 and replace every other drum
                    // branch below.
                    if (Game1.mode == 2 && drumMode != 1)
                    {
                        if (drumMode == 2)
                        {
                            drumFill();
                        }

                        if (drumMode == 3)
                        {
                            if (chordCounter == 1 || chordCounter == 3)
                                playDrums3Slow();
                            else
                                playDrums4Slow();
                        }

                        // Each button only sets a queued flag; PlayUserDrums then places the hits
                        // on the next free sixteenths, so presses land on the grid rather than at
                        // the moment they are made.
                        if (drumMode == 4)
                        {
                            // IsNewButtonPress writes the pressing player back into
                            // Game1.controllingPlayer through its out argument.
                            if (Game1.inputState.IsNewButtonPress(Buttons.A, Game1.controllingPlayer, out Game1.controllingPlayer))
                            {
                                playKick = true;
                            }

                            if (Game1.inputState.IsNewButtonPress(Buttons.B, Game1.controllingPlayer, out Game1.controllingPlayer))
                            {
                                playRim = true;
                            }

                            if (Game1.inputState.IsNewButtonPress(Buttons.X, Game1.controllingPlayer, out Game1.controllingPlayer))
                            {
                                playSnare = true;
                            }

                            if (Game1.inputState.IsNewButtonPress(Buttons.Y, Game1.controllingPlayer, out Game1.controllingPlayer))
                            {
                                playHiHat = true;
                            }
                            // Runs every frame in drum mode 4, so queued hits play even on frames
                            // without a new press.
                            PlayUserDrums();
                        }
                    }
                    else if (waveNumber == 3 && !initChord && measureNumber == 2 && chordCounter == 4)
                    {
                        // Reached only when wave 3 has cleared initChord and the clock is in the
                        // last bar of measure 2: a fill leads into the wrap, where initChord is
                        // set again.
                        drumFill();
                    }
                    else if (!initChord)
                    {
                        // While initChord is false, only the hi-hats on sixteenths 1 and 9 play;
                        // in Game1.mode 3 the second bar adds a snare on each sixteenth from 9 to
                        // 16.
                        playIntroDrums();

                        // The sixteenthNote != previousSixteenthNote test stops the snare from
                        // playing again on every frame of the same sixteenth.
                        if (Game1.mode == 3 && chordCounter == 2 && sixteenthNote != previousSixteenthNote)
                        {
                            if (sixteenthNote >= 9 && sixteenthNote <= 16)
                            {
                                soundBank.PlayCue("Snare");
                            }
                        }
                    }
                    else if (waveNumber >= 2 && waveNumber != 5)
                    {
                        // A fill on the last bar of measure 2 signals an upcoming wave change;
                        // otherwise odd bars use the playDrums3 pattern and even bars use
                        // playDrums4.
                        if (isWaveTransitioning && chordCounter == 4 && measureNumber == 2)
                            drumFill();
                        else if (chordCounter == 1 || chordCounter == 3)
                        {
                            // The full pattern needs no slowdown, a live player who is not
                            // spawning, and drumMode other than 3; any one of these failing
                            // switches to the slow variant.
                            if (!slowdownFlag && player.alive && !player.isSpawning && drumMode != 3)
                                playDrums3();
                            else
                                playDrums3Slow();
                        }
                        else if (chordCounter == 2 || chordCounter == 4)
                        {
                            if (!slowdownFlag && player.alive && !player.isSpawning && drumMode != 3)
                                playDrums4();
                            else
                                playDrums4Slow();
                        }
                    }
                    else
                    {
                        // Wave 1 and wave 5 get only the hi-hats, plus the fill before a wave
                        // change.
                        if (isWaveTransitioning && chordCounter == 4 && measureNumber == 2)
                            drumFill();

                        playIntroDrums();
                    }

                    
                   
                    // Keeps the held chord in step with the wave by swapping Chord1 for Chord3 on
                    // entering wave 3, and back again after leaving it. Both swaps take effect at
                    // once, in the middle of the bar.
                    if (waveNumber == 3 && chord1.IsPlaying)
                    {
                        chord1.Stop(AudioStopOptions.Immediate);
                        chord3 = soundBank.GetCue("Chord3");
                        chord3.Play();
                    }
                    else if (waveNumber != 3 && chord3.IsPlaying)
                    {
                        chord3.Stop(AudioStopOptions.Immediate);
                        chord1 = soundBank.GetCue("Chord1");
                        chord1.Play();
                    }
                    
                        

                    // In Game1.mode 3 the intro lasts two bars: on reaching the third bar the
                    // clock restarts at chord 1, measure 1, and the cymbal is deferred to that new
                    // downbeat.
                    if (Game1.mode == 3 && !initChord && chordCounter >= 3)
                    {
                        chordCounter = 1;
                        measureNumber = 1;
                        initChord = true;
                        cymbalRequested = true;
                    }
                    
                    // Wrapping the counter makes four bars one measure; the second measure's wrap
                    // also ends any phase in which initChord was false.
                    if (chordCounter >= 5)
                    {
                        chordCounter = 1;
                        if (measureNumber == 1)
                            measureNumber = 2;
                        else
                        {
                            measureNumber = 1;
                            // This is the only place initChord returns to true after wave 3
                            // cleared it, so the wave-3 phase lasts until the end of the current
                            // two-measure cycle.
                            if (!initChord)
                                initChord = true;
                        }
                    }           

                    // Uses getSixteenth so the downbeat actions run only in the single frame the
                    // clock reaches sixteenth 1 of the first bar.
                    if (chordCounter == 1 && getSixteenth() == 1)
                    {
                        if (cymbalRequested)
                        {
                            playCymbal();   
                            cymbalRequested = false;
                        }

                        // Chooses the chord for this measure: measure 2 uses Chord2 (or Chord4 in
                        // wave 3). Measure 1 uses Chord3 in wave 3 or while leaving wave 2,
                        // RemixIntro during the mode-3 intro, and Chord1 otherwise. A fresh cue is
                        // fetched before each Play, since a cue that has already been played
                        // cannot be played again.
                        if (measureNumber == 2)
                        {
                            if (waveNumber == 3)
                            {
                                chord4 = soundBank.GetCue("Chord4");
                                chord4.Play();
                            }
                            else
                            {
                                chord2 = soundBank.GetCue("Chord2");
                                chord2.Play();
                            }
                        }
                        else if (waveNumber == 3)
                        {
                            chord3 = soundBank.GetCue("Chord3");
                            chord3.Play();
                        }
                        else if(waveNumber == 2 && isWaveTransitioning)
                        {
                            chord3 = soundBank.GetCue("Chord3");
                            chord3.Play();
                        }
                        else if (Game1.mode == 3 && !initChord)
                        {
                            // The intro cue is stored in chord2 so the Stop calls for the held
                            // chords also reach it.
                            chord2 = soundBank.GetCue("RemixIntro");
                            chord2.Play();
                        }
                        else
                        {
                            chord1 = soundBank.GetCue("Chord1");
                            chord1.Play();
                        }
                    }

                    // Halfway through the fourth bar the held chord is released with its authored
                    // stop. Only the first of the four fields found playing, in order chord1 to
                    // chord4, is stopped.
                    if (chordCounter == 4 && getSixteenth() == 9)
                    {
                        if (chord1.IsPlaying)
                        {
                            chord1.Stop(AudioStopOptions.AsAuthored);
                        }
                        else if (chord2.IsPlaying)
                        {
                            chord2.Stop(AudioStopOptions.AsAuthored);
                        }
                        else if (chord3.IsPlaying)
                        {
                            chord3.Stop(AudioStopOptions.AsAuthored);
                        }
                        else if (chord4.IsPlaying)
                        {
                            chord4.Stop(AudioStopOptions.AsAuthored);
                        }
                        
                    }
                    
                }
                
                
            }
            else
            {
                // Outside gameplay and pause, all four chords are cut off at once; this is why
                // Initialize must have filled all four fields first.
                chord1.Stop(AudioStopOptions.Immediate);
                chord2.Stop(AudioStopOptions.Immediate);
                chord3.Stop(AudioStopOptions.Immediate);
                chord4.Stop(AudioStopOptions.Immediate);
            }
            // Runs in every state so the engine can finish stopping cues and keep playing one-shot
            // cues.
            engine.Update();
        }        
        public void playCymbal()
        {
            soundBank.PlayCue("Cymbal");          
        }
        public void playSlowDown()
        {
            soundBank.PlayCue("SlowDown");
        }
        public void playChainLost()
        {
            soundBank.PlayCue("ChainLost");
        }
        /// <summary>
        /// Plays the measure-1 phrase for the current fireMode: 1 plays Measure1, 2 plays Vibes,
        /// and any other value plays the trumpet version.
        /// </summary>
        public void playMeasure1()
        {  
            if (fireMode == 1)
                soundBank.PlayCue("Measure1");
            else if (fireMode == 2)
                soundBank.PlayCue("Vibes");
            else
                soundBank.PlayCue("TrumpetMeasure1");
            
        }
        public void playVibes()
        {
            soundBank.PlayCue("Vibes");
        }

        public void playMeasure2()
        {   
            
            if (fireMode == 1)
                soundBank.PlayCue("Measure2");
            else if(fireMode == 2)
                soundBank.PlayCue("Vibes");
            else
                soundBank.PlayCue("TrumpetMeasure2");           
        }
        public void playMeasure1Major()
        {

            if (fireMode == 1)
                soundBank.PlayCue("MajorMeasure1");
            else if (fireMode == 2)
                soundBank.PlayCue("Vibes");
            else
                soundBank.PlayCue("TrumpetMeasure1");
        }
        /// <summary>
        /// Two hi-hats per bar, on sixteenths 1 and 9; it is used by the intro branches and by
        /// PlayUserDrums.
        /// </summary>
        public void playIntroDrums()
        {            
            if (sixteenthNote != previousSixteenthNote)
            {
                if (sixteenthNote == 1)
                {
                    soundBank.PlayCue("HiHat");
                }
                if (sixteenthNote == 9)
                {
                    soundBank.PlayCue("HiHat");
                }
            }
        }

        /// <summary>
        /// Kills the drum enemy only in the frame the clock lands on a drum hit: the bass drum on
        /// sixteenths 1, 9 and 13 of bars 1 and 3, and the snare on 1 and 9 of bars 2 and 4. On any
        /// other frame the enemy is left as it was.
        /// </summary>
        public void killEnemyDrums(EnemyDrums enemy)
        {
            // Each kill block also sets the shared static justKilled, lowers
            // Game1.numberDrumsAlive and adds the enemy's value to Game1.score.
            if (sixteenthNote != previousSixteenthNote)
            {
                if (chordCounter == 1 || chordCounter == 3)
                {
                    if (sixteenthNote == 1)
                    {
                        soundBank.PlayCue("BassDrum");
                        enemy.alive = false;
                        EnemyDrums.justKilled = true;
                        Game1.numberDrumsAlive--;
                        Game1.score += enemy.value;
                    }

                    if (sixteenthNote == 9)
                    {
                        soundBank.PlayCue("BassDrum");
                        enemy.alive = false;
                        EnemyDrums.justKilled = true;
                        Game1.numberDrumsAlive--;
                        Game1.score += enemy.value;
                    }


                    if (sixteenthNote == 13)
                    {
                        soundBank.PlayCue("BassDrum");
                        enemy.alive = false;
                        EnemyDrums.justKilled = true;
                        Game1.numberDrumsAlive--;
                        Game1.score += enemy.value;
                    }
                }

                else
                {
                    if (sixteenthNote == 1)
                    {
                        soundBank.PlayCue("Snare");
                        enemy.alive = false;
                        EnemyDrums.justKilled = true;
                        Game1.numberDrumsAlive--;
                        Game1.score += enemy.value;
                    }

                    if (sixteenthNote == 9)
                    {
                        soundBank.PlayCue("Snare");
                        enemy.alive = false;
                        EnemyDrums.justKilled = true;
                        Game1.numberDrumsAlive--;
                        Game1.score += enemy.value;
                    }
                }
            }
        }

        /// <summary>
        /// Kills the bass enemy on a bass note of the current groove. Outside wave 3, this happens
        /// on sixteenths 1 (long note) and 13 (short note) of bars 1 and 3 only. In wave 3 it
        /// happens on sixteenths 1, 3, 7 and 9 of any bar.
        /// </summary>
        public void killEnemyBass(EnemyBass enemy)
        {
            if (sixteenthNote != previousSixteenthNote)
            {
                // Outside wave 3, bars 2 and 4 have no listed slot, so a kill requested in those
                // bars waits for a later call.
                if (waveNumber != 3)
                {
                    if (chordCounter == 1 || chordCounter == 3)
                    {
                        if (sixteenthNote == 1)
                        {
                            soundBank.PlayCue("Bass1Long");
                            enemy.alive = false;
                            EnemyBass.justKilled = true;
                            Game1.numberBassAlive--;
                            Game1.score += enemy.value;
                        }

                        if (sixteenthNote == 13)
                        {
                            soundBank.PlayCue("Bass1Short");
                            enemy.alive = false;
                            EnemyBass.justKilled = true;
                            Game1.numberBassAlive--;
                            Game1.score += enemy.value;
                        }
                    }
                }
                else
                {
                    // Each wave-3 slot has its own cue, so the kill sound follows a short riff: 1
                    // and 9 use Bass1Short, 3 uses Bass1Short2, and 7 uses Bass2Short.
                    if (sixteenthNote == 1 || sixteenthNote == 9)
                    {
                        soundBank.PlayCue("Bass1Short");
                        enemy.alive = false;
                        EnemyBass.justKilled = true;
                        Game1.numberBassAlive--;
                        Game1.score += enemy.value;
                    }

                    if (sixteenthNote == 3)
                    {
                        soundBank.PlayCue("Bass1Short2");
                        enemy.alive = false;
                        EnemyBass.justKilled = true;
                        Game1.numberBassAlive--;
                        Game1.score += enemy.value;
                    }

                    if (sixteenthNote == 7)
                    {
                        soundBank.PlayCue("Bass2Short");
                        enemy.alive = false;
                        EnemyBass.justKilled = true;
                        Game1.numberBassAlive--;
                        Game1.score += enemy.value;
                    }

                    
                }


            }
        }

        /// <summary>
        /// On the start of each eighth note it plays a vocal cue, takes one point of life, clears
        /// isHit and spawns particles at the enemy with its tint. The slot set is the same as in
        /// isEighth.
        /// </summary>
        public void hurtEnemyVocal(EnemyVocal enemy)
        {
            if( getSixteenth() == 1 || getSixteenth() == 3 || getSixteenth() == 5 || getSixteenth() == 7 ||
                getSixteenth() == 9 || getSixteenth() == 11 || getSixteenth() == 13 || getSixteenth() == 15)
            {
                soundBank.PlayCue("Vocal");
                enemy.life--;
                // Clearing isHit means a single hit costs one life point, taken on the next eighth
                // rather than on every frame.
                enemy.isHit = false;
                Game1.rapperExplosion.AddParticles(enemy.Position, enemy.tint);
            }
            
        }

        /// <summary>
        /// Kills the vocal enemy only when the clock reaches sixteenth 11 or 13 of any bar.
        /// </summary>
        public void killEnemyVocal(EnemyVocal enemy)
        {
            if (getSixteenth() == 11 || getSixteenth() == 13)
            {
                soundBank.PlayCue("VocalCamone");
                enemy.alive = false;
                EnemyVocal.justKilled = true;
                Game1.numberVocalAlive--;
                Game1.score += enemy.value;
            }
        }

        /// <summary>
        /// Kills the trumpet enemy with a note from the trumpet line. In wave 3 any eighth note
        /// will do, with the pitch chosen at random. Outside wave 3 the note depends on bar,
        /// measure and sixteenth, and the table matches playTrumpetPart, so kills sound as that
        /// melody.
        /// </summary>
        public void killEnemyTrumpet(EnemyTrumpet enemy)
        {
            // Every slot in the table below is odd, so in wave 3, where this branch takes all odd
            // sixteenths, the table never produces a kill.
            if (waveNumber == 3 && isEighth())
            {
                // NextDouble is in [0,1), so doubling and truncating gives 0 or 1 with about equal
                // odds: 1 plays High F#, 0 plays F#.
                int i = (int)(Enemy.random.NextDouble() * 2);

                if (i == 1)
                {
                    soundBank.PlayCue("High F#");
                    enemy.alive = false;
                    EnemyTrumpet.justKilled = true;
                    Game1.numberTrumpetAlive--;
                    Game1.score += enemy.value;
                }
                else
                {
                    soundBank.PlayCue("F#");
                    enemy.alive = false;
                    EnemyTrumpet.justKilled = true;
                    Game1.numberTrumpetAlive--;
                    Game1.score += enemy.value;
                }
            }
            else if (chordCounter == 1)
            {
                if (measureNumber == 1)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("F#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                   
                    if (getSixteenth() == 11 || getSixteenth() == 15)
                    {
                        soundBank.PlayCue("High E");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }

                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("C#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                }
                if (measureNumber == 2)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("G#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                    if (getSixteenth() == 11)
                    {
                        soundBank.PlayCue("Low E");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("Low D");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("Low C#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                }
            }

            else if (chordCounter == 2)
            {
                
                if (measureNumber == 1)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("A");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                    if (getSixteenth() == 3)
                    {
                        soundBank.PlayCue("F#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }

                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("High F#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                }
            }

            else if (chordCounter == 3)
            {
               
                if (measureNumber == 1)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("C#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                    if (getSixteenth() == 3)
                    {
                        soundBank.PlayCue("A");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                }
                if (measureNumber == 2)
                {
                    if (getSixteenth() == 11)
                    {
                        soundBank.PlayCue("C#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }

                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("A");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }

                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("G#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                }
            }

            else if (chordCounter == 4)
            {
                
                if (measureNumber == 1)
                {
                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("A");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }

                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("B");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                }
                if (measureNumber == 2)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("B");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }

                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("Low D");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }

                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("Low C#");
                        enemy.alive = false;
                        EnemyTrumpet.justKilled = true;
                        Game1.numberTrumpetAlive--;
                        Game1.score += enemy.value;
                    }
                }
            }
        }

        /// <summary>
        /// Kills the guitar enemy on sixteenth 1 of bars 1 and 3, or on sixteenth 11 of any bar,
        /// with a riff cue chosen by measure. The slow variant plays when Game1's slowdown flag is
        /// set.
        /// </summary>
        public void killEnemyGuitar(EnemyGuitar enemy)
        {
            if (getSixteenth() == 1 && (chordCounter == 1 || chordCounter == 3))
            {
                if (measureNumber == 1)
                {
                    // On the downbeat, the slow variant also requires Game1.slowdownCounter < 1.
                    if (Game1.slowdownFlag && Game1.slowdownCounter < 1)
                        soundBank.PlayCue("Guitar1Slow");
                    else
                        soundBank.PlayCue("Guitar1");
                }
                else if (measureNumber == 2)
                {
                    if (Game1.slowdownFlag && Game1.slowdownCounter < 1)
                        soundBank.PlayCue("Guitar3Slow");
                    
                    else             
                        soundBank.PlayCue("Guitar3");
                }
                enemy.alive = false;
                EnemyGuitar.justKilled = true;
                Game1.numberGuitarAlive--;
                Game1.score += enemy.value;
            }

            else if (getSixteenth() == 11)
            {
                if (measureNumber == 1)
                {
                    // On sixteenth 11 only Game1.slowdownFlag decides the slow variant;
                    // slowdownCounter is not checked here.
                    if (Game1.slowdownFlag)                    
                        soundBank.PlayCue("Guitar2Slow");
                                     
                    else             
                        soundBank.PlayCue("Guitar2");
                }
                else if(measureNumber == 2)
                {
                    if (Game1.slowdownFlag)
                        soundBank.PlayCue("Guitar4Slow");
                    
                    else
                        soundBank.PlayCue("Guitar4");
                }
                enemy.alive = false;
                EnemyGuitar.justKilled = true;
                Game1.numberGuitarAlive--;
                Game1.score += enemy.value;
            }
        }

        /// <summary>
        /// Plays the trumpet melody over the two-measure cycle, one note per listed slot, in the
        /// frame the clock reaches it. The same note table is written out separately in
        /// killEnemyTrumpet, so a change to one leaves the other unchanged.
        /// </summary>
        public void playTrumpetPart()
        {
            if (chordCounter == 1)
            {
                if (measureNumber == 1)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("F#");
                    }
                    if (getSixteenth() == 11 || getSixteenth() == 15)
                    {
                        soundBank.PlayCue("High E");
                    }
                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("C#");
                    }
                }
                if (measureNumber == 2)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("G#");
                    }
                    if (getSixteenth() == 11)
                    {
                        soundBank.PlayCue("Low E");
                    }
                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("Low D");
                    }
                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("Low C#");
                    }
                }
            }

            else if (chordCounter == 2)
            {
                if (measureNumber == 1)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("A");
                    }
                    if (getSixteenth() == 3)
                    {
                        soundBank.PlayCue("F#");
                    }
                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("High F#");
                    }
                }
            }

            else if (chordCounter == 3)
            {
                if (measureNumber == 1)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("C#");
                    }
                    if (getSixteenth() == 3)
                    {
                        soundBank.PlayCue("A");
                    }
                }
                if (measureNumber == 2)
                {
                    if (getSixteenth() == 11)
                    {
                        soundBank.PlayCue("C#");
                    }
                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("A");
                    }
                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("G#");
                    }
                }
            }

            else if (chordCounter == 4)
            {
                if (measureNumber == 1)
                {
                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("A");
                    }
                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("B");
                    }
                }
                if (measureNumber == 2)
                {
                    if (getSixteenth() == 1)
                    {
                        soundBank.PlayCue("B");
                    }
                    if (getSixteenth() == 13)
                    {
                        soundBank.PlayCue("Low D");
                    }
                    if (getSixteenth() == 15)
                    {
                        soundBank.PlayCue("Low C#");
                        // The last note of the cycle marks the whole melody as played.
                        trumpetPlayed = true;
                    }
                }
            }
            
        }

        /// <summary>
        /// Full groove for bars 1 and 3: hi-hat on most early sixteenths, kick on 1, 8, 11 and 12,
        /// snare on 5, 10 and 13, and rim on 15 and 16. Sixteenths 0 and 6 are silent.
        /// </summary>
        public void playDrums3()
        {
            if (sixteenthNote != previousSixteenthNote)
            {
                if (sixteenthNote == 1)
                {
                    soundBank.PlayCue("BassDrum2");
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 2)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 3)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 4)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 5)
                {
                    soundBank.PlayCue("HiHat2");
                    soundBank.PlayCue("Snare2");
                }
                if (sixteenthNote == 7)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 8)
                {
                    soundBank.PlayCue("BassDrum2");
                }
                if (sixteenthNote == 9)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 10)
                {
                    soundBank.PlayCue("Snare2");
                }
                if (sixteenthNote == 11)
                {
                    soundBank.PlayCue("BassDrum2");
                }
                if (sixteenthNote == 12)
                {
                    soundBank.PlayCue("BassDrum2");
                }
                if (sixteenthNote == 13)
                {
                    soundBank.PlayCue("HiHat2");
                    soundBank.PlayCue("Snare2");
                }
                if (sixteenthNote == 14)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 15)
                {
                    soundBank.PlayCue("Rim");
                }
                if (sixteenthNote == 16)
                {
                    soundBank.PlayCue("Rim");
                }
            }
        }

        /// <summary>
        /// Full groove for bars 2 and 4. It matches playDrums3 except that there is no kick on 11
        /// and no rim on 15 or 16, which leaves the end of the bar open.
        /// </summary>
        public void playDrums4()
        {
            if (sixteenthNote != previousSixteenthNote)
            {
                if (sixteenthNote == 1)
                {
                    soundBank.PlayCue("BassDrum2");
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 2)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 3)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 4)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 5)
                {
                    soundBank.PlayCue("Snare2");
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 7)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 8)
                {
                    soundBank.PlayCue("BassDrum2");
                }
                if (sixteenthNote == 9)
                {
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 10)
                {
                    soundBank.PlayCue("Snare2");
                }
                if (sixteenthNote == 12)
                {
                    soundBank.PlayCue("BassDrum2");
                }
                if (sixteenthNote == 13)
                {
                    soundBank.PlayCue("Snare2");
                    soundBank.PlayCue("HiHat2");
                }
                if (sixteenthNote == 14)
                {
                    soundBank.PlayCue("HiHat2");
                }
            }
        }

        /// <summary>
        /// Slow counterpart of playDrums3, with the same kick, snare and rim slots but the *3 and
        /// Rim2 cues and no hi-hat.
        /// </summary>
        public void playDrums3Slow()
        {
            if (sixteenthNote != previousSixteenthNote)
            {
                if (sixteenthNote == 1)
                {
                    soundBank.PlayCue("BassDrum3");
                }
                if (sixteenthNote == 5)
                {
                    soundBank.PlayCue("Snare3");
                }
                if (sixteenthNote == 8)
                {
                    soundBank.PlayCue("BassDrum3");
                }
                if (sixteenthNote == 10)
                {
                    soundBank.PlayCue("Snare3");
                }
                if (sixteenthNote == 11)
                {
                    soundBank.PlayCue("BassDrum3");
                }
                if (sixteenthNote == 12)
                {
                    soundBank.PlayCue("BassDrum3");
                }
                if (sixteenthNote == 13)
                {
                    soundBank.PlayCue("Snare3");
                }
                if (sixteenthNote == 15)
                {
                    soundBank.PlayCue("Rim2");
                }
                if (sixteenthNote == 16)
                {
                    soundBank.PlayCue("Rim2");
                }
            }
        }

        /// <summary>
        /// Slow counterpart of playDrums4: kick on 1, 8 and 12, snare on 5, 10 and 13, and no
        /// hi-hat.
        /// </summary>
        public void playDrums4Slow()
        {
            if (sixteenthNote != previousSixteenthNote)
            {
                if (sixteenthNote == 1)
                {
                    soundBank.PlayCue("BassDrum3");
                }
                if (sixteenthNote == 5)
                {
                    soundBank.PlayCue("Snare3");
                }
                if (sixteenthNote == 8)
                {
                    soundBank.PlayCue("BassDrum3");
                }
                if (sixteenthNote == 10)
                {
                    soundBank.PlayCue("Snare3");
                }
                if (sixteenthNote == 12)
                {
                    soundBank.PlayCue("BassDrum3");
                }
                if (sixteenthNote == 13)
                {
                    soundBank.PlayCue("Snare3");
                }
            }
        }

        /// <summary>
        /// Plays a hit on every new sixteenth from 1 to 16, alternating two cues so a bar gives
        /// eight of each.
        /// </summary>
        public void drumFill()
        {
            if (sixteenthNote != previousSixteenthNote && sixteenthNote >= 1 && sixteenthNote <= 16)
            {
                // Odd sixteenths use DrumHit1 and even sixteenths use DrumHit2; sixteenth 0 is
                // already excluded above, so the first hit of a bar is DrumHit1.
                if (sixteenthNote % 2 == 1)
                {
                    soundBank.PlayCue("DrumHit1");
                }
                else if (sixteenthNote % 2 == 0)
                {
                    soundBank.PlayCue("DrumHit2");
                }
            }
        }

        public void Bass()
        {
            soundBank.PlayCue("BassLongNoLimit");            
        }

        public void playIntro()
        {
            soundBank.PlayCue("RemixIntro");
        }

        /// <summary>
        /// On sixteenth 9 of each bar it plays one of two speed-up cues chosen by position in the
        /// two-measure cycle.
        /// </summary>
        public void playSlowedDown()
        {
            if (sixteenthNote != previousSixteenthNote)
            {
                if (sixteenthNote == 9)
                {
                    // SpeedUp plays in bars 1 to 3 of measure 1 and in bar 4 of measure 2;
                    // SpeedUp2 plays in bar 4 of measure 1 and in bars 1 to 3 of measure 2.
                    if ((measureNumber == 1 && chordCounter != 4) || (measureNumber == 2 && chordCounter == 4))
                        soundBank.PlayCue("SpeedUp");                    
                    else                    
                        soundBank.PlayCue("SpeedUp2");                    
                }
            }
        }
    }
}

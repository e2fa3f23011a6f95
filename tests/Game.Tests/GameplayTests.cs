/*
 * Runs a game frame by frame to check play: ship and weapon control, beat-timed firing, enemy hits
 * and kills, lives, the drum chain, wave changes, the tempo slowdown, the jam session rules and
 * the end of a game. Each test starts a game in a mode, then sets the game types' static state
 * directly (score, wave, chain, lives, hit flags) to reach a case at once instead of playing up to
 * it. Beat-timed results are awaited with WaitFor on the sixteenth-note counter, usually after
 * JustBefore, with a small frame bound so that a late event fails the test.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using wellato;
using Xunit;

namespace Game.Tests
{
    public class GameplayTests : GameTest
    {
        [Fact]
        public void ArrowKeysMoveAndTurnTheShipAndTheCameraKeepsItCentred()
        {
            StartGame(1);
            // Read before moving, so the later comparison can show the field scrolled left under
            // the ship.
            float fieldLeft = Get<PlayingField>("playingField").Left;
            Hold(Keys.Right);
            Frames(25);

            Assert.True(Player.velocity.X > 0);
            // Holding right turns the ship to face right, a quarter turn of PiOver2 radians from
            // straight up.
            Assert.Equal(MathHelper.PiOver2, Player.rotation, 3);
            // 640 is half the 1280-pixel back buffer width checked at start-up, so the ship stays
            // at the horizontal centre while it moves right.
            Assert.Equal(640, Player.Position.X, 1);
            Assert.True(Get<PlayingField>("playingField").Left < fieldLeft);
        }

        [Fact]
        public void InTheFirstWaveWFiresOneShotUpwardOnEachEighthNote()
        {
            StartGame(1);
            Hold(Keys.W);
            // At sixteenth 2 exactly one shot exists, and at sixteenth 3 a second has joined it,
            // so shots come one eighth note, two sixteenths, apart.
            WaitFor(() => Soundtrack.sixteenthNote == 2);
            Assert.Single(PlayerWeapon.bullets);
            WaitFor(() => Soundtrack.sixteenthNote == 3);
            Assert.Equal(2, PlayerWeapon.bullets.Count(b => b.alive));
            Assert.Equal(0, PlayerWeapon.bullets[0].speed.X, 3);
            // The shot moves straight up: no X speed, and a negative Y speed of 13 scaled by the
            // zoom factor, since screen Y grows downward.
            Assert.Equal(-13f * Game1.zoomFactor, PlayerWeapon.bullets[0].speed.Y, 3);
        }

        [Fact]
        public void FromWaveFourEachSixteenthFiresASpreadOfThree()
        {
            StartGame(1);
            // Set after the start so the wave four fire pattern applies at once.
            Soundtrack.waveNumber = 4;
            Hold(Keys.W);
            WaitFor(() => Soundtrack.sixteenthNote == 1);

            // The three bullets of one volley fan out 0.035 radians to either side of the centre
            // shot.
            Assert.Equal(new[] { -0.035f, 0f, 0.035f }, PlayerWeapon.bullets.Select(b => b.rotation).OrderBy(r => r).ToArray());
            WaitFor(() => Soundtrack.sixteenthNote == 2);
            // Two sixteenths at three bullets each give six alive.
            Assert.Equal(6, PlayerWeapon.bullets.Count(b => b.alive));
        }

        [Fact]
        public void TheRightStickTurnsTheWeaponAtItsTurnRateAndSnapsOnlyWhenClose()
        {
            StartGame(1);
            // Right stick pushed fully right, left stick at rest.
            GamePad.SimulatedStates[0] = new GamePadState(Vector2.Zero, new Vector2(1, 0), 0, 0);
            Frames(1);
            // One frame turns the weapon by its rate, 15 scaled by the zoom factor per second,
            // over a 1/60-second frame, not straight to the stick's angle.
            Assert.Equal(15f * Game1.zoomFactor / 60, PlayerWeapon.rotation, 3);
            // Exact equality shows the weapon settles on the stick angle PiOver2 within six frames
            // without passing it.
            WaitFor(() => PlayerWeapon.rotation == MathHelper.PiOver2, 6);

            // Just short of a full turn is close to straight up.
            GamePad.SimulatedStates[0] = new GamePadState(Vector2.Zero, new Vector2(0, 1), 0, 0);
            // 0.05 radians short of a full turn is only 0.05 from the stick's straight-up angle of
            // 0, so one frame snaps it to exactly 0.
            PlayerWeapon.rotation = MathHelper.TwoPi - 0.05f;
            Frames(1);
            Assert.Equal(0, PlayerWeapon.rotation);
        }

        [Fact]
        public void BassSpawnOnTheThirdSixteenthAndAShotKillsOneOnTheBeatForItsScore()
        {
            StartGame(1);
            WaitFor(() => Enemies.Count > 0);
            // The first spawn brings two bass enemies.
            Assert.Equal(2, Game1.numberBassAlive);
            Enemy bass = Enemies[0];
            Assert.Equal("Bass", bass.ID);

            // Cleared so the bass can be hit now, and placed 150 pixels straight above the ship in
            // the path of upward shots.
            bass.isSpawning = false;
            bass.Position = Player.Position + new Vector2(0, -150);
            Hold(Keys.W);
            WaitFor(() => bass.isHit);
            Hold();
            // A hit only marks the bass; it stays alive until the beat.
            Assert.True(bass.alive);
            // Firing has stopped, so the kill comes from the hit already taken, landing within
            // three frames of sixteenth 13.
            JustBefore(13);
            WaitFor(() => !bass.alive, 3);

            // One bass kill is worth 25 points from a starting score of 0, and the bass count
            // drops from 2 to 1.
            Assert.Equal(25, Game1.score);
            Assert.Equal(1, Game1.numberBassAlive);
            Assert.NotEmpty(Active(Game1.explosion));
        }

        [Fact]
        public void AnEnemyTouchingTheShipHitsIt()
        {
            StartGame(1);
            WaitFor(() => Enemies.Count > 0);
            // Clearing isSpawning lets the enemy collide; two frames give the contact time to
            // register.
            Enemies[0].isSpawning = false;
            Enemies[0].Position = Player.Position;
            Frames(2);

            Assert.True(Player.isHit);
        }

        [Fact]
        public void PixelCollisionNeedsOpaqueTexelsToMeetNotJustTheBoundingBoxes()
        {
            // 100 texels fill a 10 by 10 texture; a new Color array is all zeros, so every texel
            // of clear has alpha 0 and is transparent.
            Color[] opaque = Enumerable.Repeat(Color.White, 100).ToArray();
            Color[] clear = new Color[100];
            Matrix square = Matrix.CreateTranslation(new Vector3(0, 0, 0));
            // A 10 by 10 square turned 45 degrees about its centre, and its bounding box.
            Matrix diamondNearTheCorner = Matrix.CreateTranslation(new Vector3(-5, -5, 0)) * Matrix.CreateRotationZ(MathHelper.PiOver4) * Matrix.CreateTranslation(new Vector3(16, 16, 0));
            // The diamond's edges lie 5 from its centre along the diagonal. Centred at (16,16),
            // the square's corner (10,10) is about 8.49 away, so they miss. Centred at (12,12),
            // the corner is only about 2.83 away and inside.
            Matrix diamondOnTheCorner = Matrix.CreateTranslation(new Vector3(-5, -5, 0)) * Matrix.CreateRotationZ(MathHelper.PiOver4) * Matrix.CreateTranslation(new Vector3(12, 12, 0));

            // The near diamond's bounding box spans about 8.93 to 23.07 on each axis (16 ± 5√2),
            // which overlaps the square's 0 to 10, so a box test alone would report a hit.
            Assert.True(new Rectangle(0, 0, 10, 10).Intersects(Sprite.CalculateBoundingRectangle(new Rectangle(0, 0, 10, 10), diamondNearTheCorner)));
            Assert.False(Game1.IntersectPixels(square, 10, 10, opaque, diamondNearTheCorner, 10, 10, opaque));
            Assert.True(Game1.IntersectPixels(square, 10, 10, opaque, diamondOnTheCorner, 10, 10, opaque));
            // Overlapping shapes do not collide when one side's texels are all transparent.
            Assert.False(Game1.IntersectPixels(square, 10, 10, clear, diamondOnTheCorner, 10, 10, opaque));
        }

        [Fact]
        public void AHitCostsALifeOnTheNextDownbeatTheShipRespawnsAndTheLastLifeEndsTheGame()
        {
            StartGame(1);
            // A hit takes effect at the downbeat, not at once.
            Player.isHit = true;
            JustBefore(16);
            WaitFor(() => !Player.alive, 12);
            // Three lives drop to two when the ship explodes.
            Assert.Equal(2, Player.lives);
            Assert.NotEmpty(Active(Game1.playerExplosion));

            JustBefore(9);
            // The ship comes back around sixteenth 9 still spawning, and finishes spawning by
            // sixteenth 15.
            WaitFor(() => Player.alive, 3);
            Assert.True(Player.isSpawning);
            JustBefore(15);
            WaitFor(() => !Player.isSpawning, 3);

            // With no lives left, a further hit takes lives to -1 and ends the game at the next
            // downbeat.
            Player.lives = 0;
            Player.isHit = true;
            JustBefore(16);
            WaitFor(() => State.isGameOver, 12);
            Assert.Equal(-1, Player.lives);
        }

        [Fact]
        public void TheDrumChainGrowsOnEachDownbeatWhileTheKillsKeepPaceAndIsLostWhenTheyDoNot()
        {
            StartGame(1);
            // A chain of 2 that is up grows to 3 at the next downbeat.
            EnemyDrums.bigChain = 2;
            EnemyDrums.bigChainUp = true;
            WaitFor(() => Soundtrack.sixteenthNote == 1, 10);
            Assert.Equal(3, EnemyDrums.bigChain);

            // One drum killed by the second sixteenth keeps the chain up.
            EnemyDrums.justKilled = true;
            WaitFor(() => Soundtrack.sixteenthNote == 2, 10);
            // The single kill counts one toward the small chain.
            Assert.Equal(1, EnemyDrums.smallChain);
            Assert.True(EnemyDrums.bigChainUp);

            // No second one by the tenth loses it.
            JustBefore(10);
            // Reaching sixteenth 10 without another kill drops the chain flag and resets the big
            // chain to 0.
            WaitFor(() => Soundtrack.sixteenthNote == 10, 3);
            Assert.False(EnemyDrums.bigChainUp);
            Assert.Equal(0, EnemyDrums.bigChain);
        }

        [Fact]
        public void AWaveAdvancesAtTheNextPhraseStartOnceItsScoreIsReached()
        {
            StartGame(1);
            // A score of 1500 is enough to start wave one's transition on the very next frame.
            Game1.score = 1500;
            Frames(1);
            Assert.True(Soundtrack.isWaveTransitioning);
            Assert.Equal("prepare for\n\nnext wave", Get<HUD>("hud").stringWave);

            // Chord 4 of the second measure is the last bar of the phrase, so the next downbeat
            // starts a new phrase: wave 2, back at measure 1.
            Soundtrack.chordCounter = 4;
            Soundtrack.measureNumber = 2;
            JustBefore(16);
            WaitFor(() => Soundtrack.waveNumber == 2, 12);
            Assert.False(Soundtrack.isWaveTransitioning);
            Assert.Equal(1, Soundtrack.measureNumber);
        }

        [Fact]
        public void SpaceAtTheBarLineSlowsTheTempoForACharge()
        {
            StartGame(1);
            // A press just after sixteenth 5, mid-bar, does not arm the slowdown.
            JustBefore(5);
            Frames(1);
            Press(Keys.Space);
            Assert.False(Game1.preSlowdown);

            // Just after the bar line a press arms it. By the next downbeat one of three charges
            // is spent and the tempo falls from 120 to 90 beats a minute.
            JustBefore(16);
            Frames(2);
            Press(Keys.Space);
            WaitFor(() => Game1.slowdownFlag, 12);
            Assert.Equal(2, Game1.slowdownAvailable);
            Assert.Equal(90, Soundtrack.BPM);

            // It lasts past a second, to the next downbeat.
            Game1.slowdownCounter = 1.5;
            JustBefore(16);
            WaitFor(() => !Game1.slowdownFlag, 15);
            // The tempo returns to 120 once the slowdown ends.
            Assert.Equal(120, Soundtrack.BPM);
        }

        [Fact]
        public void UnpluggingThePadPausesTheGame()
        {
            // A connected pad is simulated before the start, so its later loss is a change.
            GamePad.SimulatedStates[0] = Pad();
            StartGame(1);
            Frames(1);
            Assert.True(State.isGameplay);

            // A default GamePadState reads as disconnected.
            GamePad.SimulatedStates[0] = new GamePadState();
            Frames(1);
            Assert.True(State.isPaused);
        }

        [Fact]
        public void JamSessionHasNoDeathsNoChargesToSpendAndEndsWithTheFifthWave()
        {
            // Mode 2 is the jam session.
            StartGame(2);
            Press(Keys.Space);
            WaitFor(() => Game1.slowdownFlag, 12);
            // The charge count stays at 3, so the slowdown spends nothing here.
            Assert.Equal(3, Game1.slowdownAvailable);

            WaitFor(() => Enemies.Count > 0);
            Enemies[0].isSpawning = false;
            Enemies[0].Position = Player.Position;
            Frames(2);
            // The same contact that hits the ship in the original mix leaves it unhit here.
            Assert.False(Player.isHit);

            // Wave 4, already transitioning on the last bar of a phrase, moves to wave 5, which
            // ends the session.
            Soundtrack.waveNumber = 4;
            Soundtrack.isWaveTransitioning = true;
            Soundtrack.chordCounter = 4;
            Soundtrack.measureNumber = 2;
            JustBefore(16);
            WaitFor(() => State.isGameOver, 15);
            Assert.Equal(5, Soundtrack.waveNumber);
        }

        [Fact]
        public void InJamSessionTheShiftKeysSwitchDrumsAndSoundsAndThePadPlaysDrumsOnTheGrid()
        {
            GamePad.SimulatedStates[0] = Pad();
            StartGame(2);
            // One left shift press takes fireMode to 2, and three right shift presses take
            // drumMode to 4.
            Press(Keys.LeftShift);
            Assert.Equal(2, Soundtrack.fireMode);
            Press(Keys.RightShift);
            Press(Keys.RightShift);
            Press(Keys.RightShift);
            Assert.Equal(4, Soundtrack.drumMode);

            // Waits until the clock reports a sixteenth, so the pad press falls on the grid.
            WaitFor(() => Soundtrack.getSixteenth() != -1);
            Press(Buttons.A);
            Assert.True(Soundtrack.playKick);
            // The kick clears once played, and it plays on the sixteenth right after the press.
            WaitFor(() => !Soundtrack.playKick, 9);
            Assert.Equal(Soundtrack.previousSixteenthNote + 1, Soundtrack.sixteenthNote);
        }

        [Fact]
        public void TheGameOverScreenShowsTheFinalOrNewHighScoreAndTheEndAfterTheLastWave()
        {
            StartGame(1);
            // 900 gives the plain final score line, while 5000 after the fifth wave gives the
            // ending title and a new high score line.
            Game1.score = 900;
            game.SetGameState("Game Over");
            Frames(1);
            HUD hud = Get<HUD>("hud");
            Assert.Equal("Game Over", hud.stringGameOver);
            Assert.Equal("Final Score: 900", hud.stringFinalScore);

            Game1.score = 5000;
            Soundtrack.waveNumber = 5;
            Frames(1);
            Assert.Equal("The End", hud.stringGameOver);
            Assert.Equal("New High Score: 5000", hud.stringFinalScore);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SurvivingToTheLastTrumpetPartUnlocksTheRemixOnlyInTheFullGame(bool trial)
        {
            // Runs once in trial and once in the full game. Each run is set to the last wave after
            // the trumpet part, with the final life lost on this frame.
            Guide.SimulateTrialMode = trial;
            StartGame(1);
            Soundtrack.waveNumber = 5;
            Soundtrack.previousWave = 5;
            Soundtrack.trumpetPlayed = true;
            Player.lives = 0;
            Player.isHit = true;
            Frames(1);

            Assert.True(State.isGameOver);
            // Only the full game unlocks the remix and raises the new mode notice.
            Assert.Equal(!trial, Game1.remixUnlocked);
            Assert.Equal(!trial, Game1.newModeUnlocked);
        }
    }
}

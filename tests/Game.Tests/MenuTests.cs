/*
 * Walks the menu tree with key and pad presses, checking where the selection lands, which submenu
 * is open and what each entry does, in both trial and full game. Each test starts at the main
 * menu; Choose picks an entry, and WaitFor(MenuReady) lets a new submenu settle before the next
 * input. The trial main menu has five entries, with Unlock Full Game at index 3. The full game has
 * four, with Quit at index 3.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using wellato;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void UpAndDownMoveWithinTheMainMenuAndStopAtItsEnds()
        {
            StartAtMainMenu();
            Press(Keys.Down);
            Assert.Equal(1, State.GetMenuSelected());
            Press(Keys.Up);
            Press(Keys.Up);
            Assert.Equal(0, State.GetMenuSelected());
            // Five downs from the top stop at the last entry, index 4, instead of wrapping.
            for (int i = 0; i < 5; i++)
                Press(Keys.Down);
            Assert.Equal(4, State.GetMenuSelected());
        }

        [Fact]
        public void TheFullGameHasNoUnlockEntryAndQuitSitsOneHigher()
        {
            Guide.SimulateTrialMode = false;
            StartAtMainMenu();
            // In the full game the same five presses stop at index 3, since entry 4 does not
            // exist.
            for (int i = 0; i < 5; i++)
                Press(Keys.Down);

            Assert.Equal(3, State.GetMenuSelected());
            Assert.Equal("Quit", State.menuOptions[3].itemString);
            Assert.False(State.menuOptions[4].exists);
        }

        [Fact]
        public void HelpOpensItsSubmenuAndBackReturns()
        {
            StartAtMainMenu();
            Choose(1);
            WaitFor(MenuReady);

            Assert.True(State.isHelpOptions);
            Assert.Equal("How to Play", State.menuOptions[0].itemString);
            // Entry 2 of the help submenu goes back.
            Choose(2);
            Assert.True(State.isBase);
        }

        [Fact]
        public void HowToPlayPagesTurnWithPadAAndXAndCancelGoesBack()
        {
            StartAtMainMenu();
            Choose(1);
            Choose(0);
            WaitFor(MenuReady);
            Assert.True(State.isHowToPlay);
            Assert.Same(State.howToPlayer, State.currentPage);

            // Pad A turns the page forward and X turns it back.
            Press(Buttons.A);
            WaitFor(MenuReady);
            Assert.Equal(1, State.pageNumber);
            Assert.Same(State.howToEnemies, State.currentPage);
            Press(Buttons.X);
            WaitFor(MenuReady);
            Assert.Same(State.howToPlayer, State.currentPage);
            // There is no page before the first.
            Press(Buttons.X);
            Assert.Equal(0, State.pageNumber);

            // Escape cancels out of the pages to the help submenu.
            Press(Keys.Escape);
            Assert.True(State.isHelpOptions);
        }

        [Fact]
        public void ControlsShowsOnlyBackAndReturnsToHelp()
        {
            StartAtMainMenu();
            Choose(1);
            Choose(1);
            WaitFor(MenuReady);

            Assert.True(State.isControls);
            // The only selectable item is Back at index 5, past the regular entries, and Enter
            // picks it.
            Assert.Equal(5, State.GetMenuSelected());
            Assert.Equal("Back", State.menuOptions[5].itemString);
            Press(Keys.Enter);
            Assert.True(State.isHelpOptions);
        }

        [Fact]
        public void HighScoresShowTheTableAndTheFirstPressOnlyClearsAnUnlockNotice()
        {
            StartAtMainMenu();
            Choose(2);
            WaitFor(MenuReady);
            Assert.True(State.isHighScores);
            Assert.Equal("High Scores", State.menuTitle);
            Assert.Equal(5, State.GetMenuSelected());

            // While an unlock notice is up the title changes, and the first Enter only clears the
            // notice, staying on the high scores.
            Game1.newModeUnlocked = true;
            Frames(1);
            Assert.Equal("Congratulations!", State.menuTitle);
            Press(Keys.Enter);
            Assert.False(Game1.newModeUnlocked);
            Assert.True(State.isHighScores);

            Press(Keys.Escape);
            Assert.True(State.isBase);
        }

        [Fact]
        public void TheTrialOffersTheUnlockWhichSignsNobodyInAndKeepsTheExtraModesLocked()
        {
            // Starting at the main menu clears the flag, so it is set again afterwards to test the
            // locks.
            Game1.remixUnlocked = true;
            StartAtMainMenu();
            Game1.remixUnlocked = true;
            Assert.Equal("Unlock Full Game", State.menuOptions[3].itemString);

            Choose(3);
            // Choosing Unlock Full Game leaves the simulated trial in place and returns to the
            // main menu.
            Frames(2);
            Assert.True(Guide.IsTrialMode);
            Assert.True(State.isMainMenu && State.isBase);

            // Three ups move from index 3 to Play at index 0.
            Press(Keys.Up);
            Press(Keys.Up);
            Press(Keys.Up);
            Choose(0);
            WaitFor(MenuReady);
            Assert.True(State.isModeSelect);
            // In the trial both extra modes are unavailable even when unlocked, and choosing one
            // starts no game.
            Assert.False(State.menuOptions[1].isAvailable);
            Assert.False(State.menuOptions[2].isAvailable);
            Choose(1);
            Assert.False(State.isGameplay);
        }

        [Fact]
        public void OriginalMixStartsWaveOneWithThreeLives()
        {
            StartAtMainMenu();
            Choose(0);
            Choose(0);

            Assert.True(State.isGameplay);
            Assert.Equal(1, Game1.mode);
            Assert.Equal(1, Soundtrack.waveNumber);
            Assert.Equal(3, Player.lives);
        }

        [Theory]
        [InlineData(1, 3, 4, 0)]
        [InlineData(2, 2, 1, 3)]
        public void UnlockedModesStartInTheFullGame(int entry, int mode, int wave, int lives)
        {
            Guide.SimulateTrialMode = false;
            StartAtMainMenu();
            Game1.remixUnlocked = true;
            Game1.jamUnlocked = true;
            Choose(0);
            Choose(entry);

            Assert.True(State.isGameplay);
            Assert.Equal(mode, Game1.mode);
            Assert.Equal(wave, Soundtrack.waveNumber);
            Assert.Equal(lives, Player.lives);
        }

        [Fact]
        public void ALockedModeDoesNotStartInTheFullGame()
        {
            Guide.SimulateTrialMode = false;
            StartAtMainMenu();
            Choose(0);
            // Without the unlock flags, entry 1 stays on the mode menu and shows the locked
            // message.
            Choose(1);

            Assert.False(State.isGameplay);
            Assert.Equal("LOCKED: Finish the original mix.", Get<HUD>("hud").modeDetail);
        }

        [Fact]
        public void EscapePausesAndResumesOnTheBeatItLeftAndThePauseMenuQuitsToTheMainMenu()
        {
            StartGame(1);
            Frames(20);
            Press(Keys.Escape);
            Assert.True(State.isPaused);
            // While paused, the beat counter reads 0 and its value is held in pausedCounter.
            Assert.Equal(0, Soundtrack.counter);
            double parked = game.pausedCounter;
            Assert.True(parked > 0);

            Press(Keys.Escape);
            Assert.True(State.isGameplay);
            // Resuming puts the held value back and the next frame adds 1/60 second, so play
            // resumes on the beat it left.
            Assert.Equal(parked + 1 / 60.0, Soundtrack.counter, 3);

            Press(Keys.Escape);
            // Entry 4 of the pause menu goes to the main menu.
            Choose(4);
            Assert.True(State.isMainMenu);
        }
    }
}

/*
 * Ends an original mix game with a set score and feeds typed names through standard input. It then
 * checks whether a name is asked for, how a bad name is handled, and that the new table is saved
 * and loaded on the next start. Standard output is swapped to read or silence the prompts, so
 * Dispose puts the old writer back.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using wellato;
using Xunit;

namespace Game.Tests
{
    public class ScoreTests : GameTest
    {
        readonly TextWriter console = Console.Out;

        public override void Dispose()
        {
            Console.SetOut(console);
            base.Dispose();
        }

        /// <summary>
        /// A game of the original mix just over with the score, the names to type waiting on
        /// standard input.
        /// </summary>
        void GameOverWith(int score, string typed)
        {
            // Each line of typed is one name entry, read in order.
            Console.SetIn(new StringReader(typed));
            StartGame(1);
            Game1.score = score;
            Game1.newScore = true;
            game.SetGameState("Game Over");
            Frames(1);
        }

        [Fact]
        public void TheTrialAsksNoNameForAHighScore()
        {
            // A high score in the trial asks for no name, so the default top entry stays first.
            GameOverWith(50000, "Ada\n");
            Press(Keys.Enter);

            Assert.False(Guide.IsVisible);
            Assert.True(State.isMainMenu);
            Assert.Equal("Quinn", Game1.highScoreList.list[0].name);
        }

        [Fact]
        public void ANameWithACharacterTheFontLacksIsAskedForAgainAndAGoodOneTakesItsRank()
        {
            Guide.SimulateTrialMode = false;
            StringWriter prompts = new StringWriter();
            Console.SetOut(prompts);
            // The first name holds a character the font lacks, so it is rejected and the second
            // line is read.
            GameOverWith(5000, "Zo\u00eb\nAda\n");
            Press(Keys.Enter);
            // 5000 ranks eighth, index 7, pushing the entries below it down one place.
            WaitFor(() => Game1.highScoreList.list[7].name == "Ada", 30);

            Assert.Contains("Invalid Name!", prompts.ToString());
            Assert.Equal(5000, Game1.highScoreList.list[7].score);
            Assert.Equal("Hollis", Game1.highScoreList.list[8].name);
            Assert.Equal("Ines", Game1.highScoreList.list[9].name);
        }

        [Fact]
        public void TheNewTableIsSavedThenShownAndTheNextStartLoadsIt()
        {
            Guide.SimulateTrialMode = false;
            Console.SetOut(TextWriter.Null);
            GameOverWith(40000, "Ada\n");
            Press(Keys.Enter);
            WaitFor(() => State.isHighScores, 30);
            Assert.True(State.isMainMenu);
            Assert.True(File.Exists(Path.Combine(saveFolder, "SavedGames", "WellatoSave", "savegame.xml")));

            game.Dispose();
            // Clearing the table shows the next start reads it from the save. The credits counter
            // near four seconds lets the intro end almost at once.
            Game1.highScoreList = null;
            Game1.creditsCounter = 3.98f;
            game = new Game1();
            StartAtMainMenu();
            Assert.Equal("Ada", Game1.highScoreList.list[0].name);
            Assert.Equal(40000, Game1.highScoreList.list[0].score);
        }
    }
}

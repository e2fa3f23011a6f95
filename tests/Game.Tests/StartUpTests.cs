/*
 * Checks the game's first frames: window size, loaded components, the intro and the move to the
 * main menu. It also checks loading the save file, or using the default high score table and
 * locked modes without one.
 */
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using wellato;
using Xunit;

namespace Game.Tests
{
    public class StartUpTests : GameTest
    {
        [Fact]
        public void StartsInA1280x720WindowWithItsPartsLoadedAndTheIntroShowing()
        {
            Game1.creditsCounter = 0;
            Frames(1);

            Assert.Equal(1280, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.Equal(6, game.Components.Count);
            Assert.NotNull(Player.mSpriteTexture);
            Assert.True(State.isCredits);
            Assert.False(State.isMainMenu);
        }

        [Fact]
        public void TheMainMenuFadesInAfterFourSecondsOfIntro()
        {
            // 3.95 plus one 1/60-second frame is about 3.97, still in the intro; three more frames
            // reach about 4.02, past four seconds.
            Game1.creditsCounter = 3.95f;
            Frames(1);
            Assert.True(State.isCredits);

            Frames(3);
            Assert.True(State.isMainMenu);
            Assert.True(Get<bool>("creditsDone"));
            StartAtMainMenu();
            Assert.Equal("Play", State.menuOptions[0].itemString);
            Assert.Equal("Quit", State.menuOptions[4].itemString);
        }

        [Fact]
        public void LoadsTheSaveWrittenBefore()
        {
            string folder = Path.Combine(saveFolder, "SavedGames", "WellatoSave");
            Directory.CreateDirectory(folder);
            // The save sets only the remix flag, so the jam session stays locked.
            SaveGame save = new SaveGame { highScoreList = new HighScoreList(), remixUnlocked = true };
            // 50000 beats the default top score, taking rank 0 and moving the default leader to
            // rank 1.
            save.highScoreList.SetNewScore("Zed", 50000, 0);
            using (FileStream stream = File.Create(Path.Combine(folder, "savegame.xml")))
                new XmlSerializer(typeof(SaveGame)).Serialize(stream, save);

            StartAtMainMenu();

            Assert.Equal("Zed", Game1.highScoreList.list[0].name);
            Assert.Equal("Quinn", Game1.highScoreList.list[1].name);
            Assert.True(Game1.remixUnlocked);
            Assert.False(Game1.jamUnlocked);
        }

        [Fact]
        public void WithoutASaveTheDefaultTableIsUsedAndTheModesAreLocked()
        {
            // Set before the start to show that starting with no save clears it.
            Game1.remixUnlocked = true;
            StartAtMainMenu();

            Assert.Equal("Quinn", Game1.highScoreList.list[0].name);
            Assert.Equal(38475, Game1.highScoreList.list[0].score);
            Assert.False(Game1.remixUnlocked);
        }
    }
}

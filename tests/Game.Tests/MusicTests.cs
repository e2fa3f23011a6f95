using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    public class MusicTests : GameTest
    {
        [Fact]
        public void TheBeatClockCountsSixteenthsBarsAndPhrasesAndDrivesTheChordCues()
        {
            StartGame(1);
            WaitFor(() => Soundtrack.sixteenthNote == 1, 10);
            Assert.True(Soundtrack.chord1.IsPlaying);
            // 120 beats a minute: 8 sixteenths a second.
            Frames(30);
            Assert.Equal(5, Soundtrack.sixteenthNote);

            Press(Keys.Escape);
            Assert.True(Soundtrack.chord1.IsPaused);
            Press(Keys.Escape);
            Assert.False(Soundtrack.chord1.IsPaused);

            // Halfway through the fourth bar the chord is released.
            Soundtrack.chordCounter = 4;
            JustBefore(9);
            Frames(1);
            Assert.False(Soundtrack.chord1.IsPlaying);

            // After four bars the second measure starts on the second chord loop.
            ToNextDownbeat();
            Assert.Equal(1, Soundtrack.chordCounter);
            Assert.Equal(2, Soundtrack.measureNumber);
            Assert.True(Soundtrack.chord2.IsPlaying);

            // The third wave swaps the first loop for the third.
            Soundtrack.measureNumber = 2;
            Soundtrack.chordCounter = 4;
            ToNextDownbeat();
            Soundtrack.waveNumber = 3;
            Frames(1);
            Assert.False(Soundtrack.chord1.IsPlaying);
            Assert.True(Soundtrack.chord3.IsPlaying);
        }
    }
}

using System.Diagnostics;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// MonoGame can run the window of only the first game in a process, so Run is tried in a
    /// process of its own: this test assembly, started by itself.
    /// </summary>
    public class QuitTests : GameTest
    {
        static void Main()
        {
            using (QuitTests test = new QuitTests())
            {
                test.StartAtMainMenu();
                test.Choose(4);
                test.game.Run();
            }
        }

        [Fact]
        public void QuitOnTheMainMenuEndsRun()
        {
            using (Process child = Process.Start("dotnet", "\"" + typeof(QuitTests).Assembly.Location + "\""))
            {
                bool ended = child.WaitForExit(90000);
                if (!ended)
                    child.Kill();
                Assert.True(ended, "Quit did not end Run");
                Assert.Equal(0, child.ExitCode);
            }
        }
    }
}

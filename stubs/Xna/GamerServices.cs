// Stand-in for XNA Game Studio 3.1: Microsoft.Xna.Framework.GamerServices (Guide, Gamer,
// SignedInGamer, GamerPrivileges, GamerServicesComponent). A plain stand-in for Xbox LIVE sign-in,
// the marketplace and the on-screen keyboard: the game is a trial unless a test's own call sets
// Guide.SimulateTrialMode to false; nobody signs in; the keyboard prompt writes its title and
// description to the console and reads one line of standard input in the background.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>
        /// Always true, except where a test sets it false.
        /// </summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        /// <summary>
        /// True from BeginShowKeyboardInput until EndShowKeyboardInput takes the result.
        /// </summary>
        public static bool IsVisible { get; private set; }

        /// <summary>
        /// Nobody can sign in here.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly) { }

        /// <summary>
        /// There is no marketplace here: the game stays a trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            IsVisible = true;
            Console.WriteLine(title);
            Console.WriteLine(description);
            TextReader input = Console.In;
            return Task.Run(() => input.ReadLine());
        }

        /// <summary>
        /// The line read, or null where input has ended (a cancelled prompt).
        /// </summary>
        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            IsVisible = false;
            return ((Task<string>)result).Result;
        }

        /// <summary>
        /// Completes at once with the one storage device.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return Task.FromResult(new StorageDevice());
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
    }

    public class SignedInGamer
    {
        SignedInGamer() { }

        public string Gamertag { get { return null; } }
        public GamerPrivileges Privileges { get { return null; } }
    }

    public class SignedInGamerCollection
    {
        /// <summary>
        /// Nobody is signed in: null for every player.
        /// </summary>
        public SignedInGamer this[PlayerIndex index] { get { return null; } }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get { return new SignedInGamerCollection(); } }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }
}

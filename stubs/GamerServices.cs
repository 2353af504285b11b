// Stand-in for XNA's Xbox Live gamer services (sign-in and purchase), which no registry serves.
// Nobody is signed in and the game stays a trial: only a test's own call signs a gamer in or
// buys the game. No guide is ever shown.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>Kept for the game's call; it does not change IsTrialMode.</summary>
        public static bool SimulateTrialMode { get; set; }

        /// <summary>Unpaid; only a test's own call sets it to false (bought).</summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible { get { return false; } }

        /// <summary>There is no marketplace here, so nothing is bought.</summary>
        public static void ShowMarketplace(PlayerIndex player) { }

        /// <summary>There is no sign-in service here, so nobody is signed in.</summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly) { }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class GamerProfile
    {
        private readonly byte[] picture;

        internal GamerProfile(byte[] picture)
        {
            this.picture = picture;
        }

        public Stream GetGamerPicture()
        {
            return new MemoryStream(picture, false);
        }
    }

    public abstract class Gamer
    {
        private static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }

        public string Gamertag { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        private readonly GamerProfile profile;

        /// <summary>A test's own sign-in: the gamer appears at playerIndex.</summary>
        internal SignedInGamer(PlayerIndex playerIndex, string gamertag, bool isSignedInToLive, bool allowPurchaseContent, byte[] picture)
        {
            Gamertag = gamertag;
            IsSignedInToLive = isSignedInToLive;
            Privileges = new GamerPrivileges { AllowPurchaseContent = allowPurchaseContent };
            profile = new GamerProfile(picture);
            SignedInGamers.SignIn(playerIndex, this);
        }

        public bool IsSignedInToLive { get; private set; }

        public GamerPrivileges Privileges { get; private set; }

        public GamerProfile GetProfile()
        {
            return profile;
        }
    }

    public class SignedInGamerCollection
    {
        private readonly Dictionary<PlayerIndex, SignedInGamer> gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        /// <summary>Null where nobody is signed in.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                SignedInGamer gamer;
                gamers.TryGetValue(index, out gamer);
                return gamer;
            }
        }

        public int Count { get { return gamers.Count; } }

        /// <summary>A test's own sign-in; null signs the gamer at index out.</summary>
        internal void SignIn(PlayerIndex index, SignedInGamer gamer)
        {
            if (gamer == null)
                gamers.Remove(index);
            else
                gamers[index] = gamer;
        }
    }
}

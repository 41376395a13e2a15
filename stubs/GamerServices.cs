// Stand-in for Xbox LIVE's sign-in, presence and marketplace (XNA's GamerServices), which no
// package serves on this platform. It keeps one local profile and nothing else: nobody is signed
// in at start, ShowSignIn signs in the computer's user on PlayerIndex.One, the guide closes at
// once, the marketplace sells nothing, and the copy is always in trial mode unless a test says
// otherwise through SimulateTrialMode.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum GamerPresenceMode { CampaignMode, SurvivalMode, TutorialMode }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
    }

    public class Gamer
    {
        public string Gamertag { get; internal set; }

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedInEventArgs> SignedIn;
        // Nobody signs out of the stand-in, so this is never raised.
#pragma warning disable CS0067
        public static event EventHandler<SignedOutEventArgs> SignedOut;
#pragma warning restore CS0067

        public PlayerIndex PlayerIndex { get; internal set; }
        public GamerPresence Presence { get; } = new GamerPresence();

        internal static void RaiseSignedIn(SignedInGamer gamer)
        {
            SignedIn?.Invoke(null, new SignedInEventArgs(gamer));
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; }
    }

    /// <summary>
    /// The gamers signed in on this machine; indexing a pad nobody is signed in on gives null.
    /// </summary>
    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        private readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers.Find(g => g.PlayerIndex == index); }
        }

        internal void Add(SignedInGamer gamer) { gamers.Add(gamer); }

        internal void Clear() { gamers.Clear(); }

        public IEnumerator<SignedInGamer> GetEnumerator() { return gamers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// Starting the gamer services starts with nobody signed in.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
            Gamer.SignedInGamers.Clear();
        }
    }

    public static class Guide
    {
        // The stand-in's guide closes as soon as it is shown.
        public static bool IsVisible { get { return false; } }

        // A copy that was never bought; only a test sets this.
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (Gamer.SignedInGamers[PlayerIndex.One] != null)
            {
                return;
            }
            SignedInGamer gamer = new SignedInGamer { Gamertag = Environment.UserName, PlayerIndex = PlayerIndex.One };
            Gamer.SignedInGamers.Add(gamer);
            SignedInGamer.RaiseSignedIn(gamer);
        }

        // Nothing is for sale here: the marketplace closes at once and buys nothing.
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}

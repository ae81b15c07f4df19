using UnityEngine;

using GooglePlayGames.BasicApi;
using GooglePlayGames.Android;

namespace GooglePlayGames {
    // Factory class for creating the platform play games client.
    internal class PlayGamesClientFactory  {

        /// <summary>
        /// Always returns the Android client; no other platform client is created here.
        /// </summary>
        internal static IPlayGamesClient GetPlatformPlayGamesClient() {
            return new AndroidClient ();
        }

    }

}

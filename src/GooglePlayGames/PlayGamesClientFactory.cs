using UnityEngine;

namespace GooglePlayGames {
    /// <summary>
    /// Factory class for Play Games client objects.
    /// </summary>
    internal class PlayGamesClientFactory {
        public PlayGamesClientFactory() {
        }


        /// <summary>
        /// Returns the correct client object for the current platform.
        /// </summary>
        /// <returns>The platform-specific client object.</returns>
        internal static GooglePlayGames.BasicApi.IPlayGamesClient GetPlatformPlayGamesClient() {
            // Editor runs get a DummyClient; every player build, on any platform, gets the
            // AndroidClient.
            if (Application.isEditor) {
                return new GooglePlayGames.BasicApi.DummyClient();
            } else {
                return new GooglePlayGames.Android.AndroidClient();
            }

        }
    }
}

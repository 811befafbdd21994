using System;

namespace GooglePlayGames {
    /// <summary>
    /// Version of the Play Games Unity plugin.
    /// </summary>
    public class PluginVersion {
        /// <summary>
        /// Version code corresponding to this version.
        /// </summary>
        public const int VersionInt = 2306;
        /// <summary> String representation of this version.</summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        /// Minimum GMS core version this client will work with.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000L;

        /// <summary>
        /// Every member is a constant, so instances carry no state; read the values through the
        /// type.
        /// </summary>
        public PluginVersion() {
        }
    }
}

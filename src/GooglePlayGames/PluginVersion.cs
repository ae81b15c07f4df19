namespace GooglePlayGames
{
    /// <summary>
    /// Container class for plugin version metadata.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The integer-encoded plugin version number.  This is intended to be
        /// a monotonically increasing number.
        ///
        /// <para> The version is encoded in MMmmRRRR where MM is the major
        /// version (00 to 99), mm is the minor version (00 to 99), and RRRR is
        /// the revision (0000 to 9999). </para>
        /// </summary>
        public const int VersionInt = 2048;

        /// <summary>
        /// The human-readable plugin version string.  This is intended to
        /// follow Semantic Versioning as in http://semver.org/ where the
        /// version is in <major>.<minor>.<revision> format with optional
        /// pre-release version at the end.
        /// </summary>
        public const string VersionString = "0.8.00";
    }
}

namespace GooglePlayGames
{
    /// <summary>
    /// Stores information about the version of this plugin.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// Plugin current version code, as an integer.
        /// For example, 305 means version 0.3.05.
        /// </summary>
        public const int VersionInt = 2306;

        /// <summary>
        /// Plugin current version code, as a string.
        /// For example, "0.3.05".
        /// </summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        /// Minimum version number of GMS Core required by the plugin.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000;
    }
}

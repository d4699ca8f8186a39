namespace Model.Configuration
{
    public static class AppBuildConfig
    {
        /// <summary>
        /// Whether HTTP requests and responses are logged.
        /// </summary>
        public static bool LogEnabled = true;
    }
}

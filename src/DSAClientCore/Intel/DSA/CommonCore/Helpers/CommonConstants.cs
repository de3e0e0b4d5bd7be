namespace Intel.DSA.CommonCore.Helpers
{
    /// <summary>
    /// The product's registry key and facts about the Windows it runs on.
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>
        /// The product's key under HKEY_LOCAL_MACHINE, which holds the settings.
        /// </summary>
        public const string IDSA_SETTINGS_KEY = @"Software\Intel\Driver and Support Assistant";

        /// <summary>
        /// True on Windows 10 and later (Windows 11 is version 10.0 too).
        /// </summary>
        public static bool IsWin10 => Environment.OSVersion.Version.Major >= 10;

        /// <summary>
        /// True on Windows 7 (version 6.1) and older.
        /// </summary>
        public static bool IsWin7OrOlder => Environment.OSVersion.Version < new Version(6, 2);

        /// <summary>
        /// The Program Files folder, from the ProgramFiles environment variable.
        /// </summary>
        public static string ProgramFilesDir => Environment.ExpandEnvironmentVariables("%ProgramFiles%");
    }
}

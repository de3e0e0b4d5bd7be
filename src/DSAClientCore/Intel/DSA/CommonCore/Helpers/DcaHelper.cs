namespace Intel.DSA.CommonCore.Helpers
{
    /// <summary>
    /// Finds the telemetry collector, a program of its own that keeps its settings (the user's
    /// consent) under HKLM SOFTWARE\Intel\SUR\ICIP and is installed in the matching folder under
    /// Program Files. Its consent dialog is the executable looked for here.
    /// </summary>
    public static class DcaHelper
    {
        private const string DCA_EXECUTABLE_NAME = "IcipConsent.exe";

        /// <summary>
        /// The path of the collector's consent executable, whether or not it is installed.
        /// </summary>
        public static string DcaExecutablePath()
        {
            return Path.Combine(CommonConstants.ProgramFilesDir, "Intel", "SUR", "ICIP", DCA_EXECUTABLE_NAME);
        }

        /// <summary>
        /// True when the collector is installed.
        /// </summary>
        public static bool IsDcaAvailable()
        {
            return File.Exists(DcaExecutablePath());
        }
    }
}

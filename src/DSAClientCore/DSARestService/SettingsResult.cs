namespace DSARestService
{
    /// <summary>
    /// The result of a settings change: ErrorCode 0 success, 1 unknown setting, 2 bad value,
    /// 3 setting not enabled, 4 failure; DsaUrl is set when the language changed.
    /// </summary>
    public class SettingsResult
    {
        public bool Success { get; set; }

        public int ErrorCode { get; set; }

        public string DsaUrl { get; set; }
    }
}

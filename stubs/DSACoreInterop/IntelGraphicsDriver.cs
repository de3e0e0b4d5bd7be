// Stand-in for DSACoreInterop.IntelGraphicsDriver (README, "Stand-ins"): reads the machine
// description's "GraphicsDriver" section, what the installed Intel graphics driver reports.
namespace DSACoreInterop
{
    /// <summary>
    /// The Intel graphics driver's resizable BAR query.
    /// </summary>
    public class IntelGraphicsDriver
    {
        /// <summary>
        /// Win32 ERROR_FILE_NOT_FOUND: no Intel graphics driver to ask.
        /// </summary>
        private const int ErrorFileNotFound = 2;

        /// <summary>
        /// Asks the driver whether resizable BAR is supported and enabled. The query fails with
        /// ERROR_FILE_NOT_FOUND on a machine without a "GraphicsDriver" section, and with the
        /// section's "ErrorCode" where that is not 0.
        /// </summary>
        public ResizableBarStatus CheckResizableBarStatus()
        {
            var section = Machine.Section("GraphicsDriver");
            if (section == null)
            {
                return new ResizableBarStatus { ErrorCode = ErrorFileNotFound };
            }
            var driver = section.Value;
            var errorCode = driver.TryGetProperty("ErrorCode", out var code) ? code.GetInt32() : 0;
            if (errorCode != 0)
            {
                return new ResizableBarStatus { ErrorCode = errorCode };
            }
            return new ResizableBarStatus
            {
                Success = true,
                IsResizableBarSupported = driver.GetProperty("ResizableBarSupported").GetBoolean(),
                IsResizableBarEnabled = driver.GetProperty("ResizableBarEnabled").GetBoolean()
            };
        }
    }

    /// <summary>
    /// The answer of the resizable BAR query.
    /// </summary>
    public class ResizableBarStatus
    {
        /// <summary>
        /// Whether the driver answered; the two flags are meaningful only then.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Whether the platform supports resizable BAR.
        /// </summary>
        public bool IsResizableBarSupported { get; set; }

        /// <summary>
        /// Whether resizable BAR is enabled.
        /// </summary>
        public bool IsResizableBarEnabled { get; set; }

        /// <summary>
        /// The Win32 error code of a failed query, 0 otherwise.
        /// </summary>
        public int ErrorCode { get; set; }
    }
}

namespace DSAArcDetect64.Models
{
    /// <summary>
    /// Wraps the native driver's resizable BAR query.
    /// </summary>
    public class IntelGraphicsDriver
    {
        protected DSACoreInterop.IntelGraphicsDriver GraphicsDriverNative { get; set; }

        public IntelGraphicsDriver()
        {
            this.GraphicsDriverNative = new DSACoreInterop.IntelGraphicsDriver();
        }

        /// <summary>
        /// Returns an indication whether the driver check succeeds or fails. If success the resizable bar status will be provided.
        /// </summary>
        /// <param name="isSupported"></param>
        /// <param name="isEnabled"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public bool CheckResizableBarStatus(out bool isSupported, out bool isEnabled, out int errorCode)
        {
            var result = this.GraphicsDriverNative.CheckResizableBarStatus();
            isSupported = result.IsResizableBarSupported;
            isEnabled = result.IsResizableBarEnabled;
            errorCode = result.ErrorCode;

            return result.Success;
        }
    }
}

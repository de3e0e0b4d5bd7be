namespace DSARestService.ClientModels
{
    /// <summary>
    /// One entry per record in the session's install progress; no size or byte counts are reported
    /// for installs.
    /// </summary>
    public class InstallStatus
    {
        public uint Id { get; set; }
   
        /// <summary>
        /// 0 -> in progress (preparing, downloading, verifying, etc)
        /// 1 -> succeeded
        /// 2 -> failed
        /// 3 -> canceled
        /// </summary>
        public int Status { get; set; }
    }
}

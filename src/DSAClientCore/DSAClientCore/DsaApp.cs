using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Network;
using DSAClientCore.Interfaces;

namespace DSAClientCore
{
	/// <summary>
	/// Provides a global point of control for the DSA core.
	/// </summary>
	public static class DsaApp
	{
		/// <summary>
		/// Access to the Service Helper controller.
		/// </summary>
		public static ServiceHelperController ServiceHelper { get; } = ServiceHelperController.GetInstance();
        
        /// <summary>
        /// Provide access to the websocket functionality
        /// </summary>
        public static IWebSocketListener WebSocketHttpListener { get; set; }

        /// <summary>
        /// Provides access to common file download & storage functionality
        /// </summary>
        public static DownloadController Download { get; set; }

        /// <summary>
        /// Provides access to cache of recently downloaded file cache metadata
        /// </summary>
        public static DownloadCacheController DownloadCache { get; private set; } = new DownloadCacheController();

        /// <summary>
        ///  Provides access to current install history
        /// </summary>
        public static InstallHistoryController InstallHistory { get; set; }
	}
}

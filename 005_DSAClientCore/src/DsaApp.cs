/*
 * Holds process-wide controllers as static properties. ServiceHelper and DownloadCache are created
 * when the type initializes, while the listener, download and install-history controllers stay
 * null until other code assigns them.
 */
using DSAClientCore.Controllers;
using DSAClientCore.Controllers.Network;
using DSAClientCore.Interfaces;
using DSAClientCore.Controllers.Configuration;

namespace DSAClientCore
{
    public static class DsaApp
    {
        public static ServiceHelperController ServiceHelper { get; } = ServiceHelperController.GetInstance();

        public static IWebSocketListener WebSocketHttpListener { get; set; }

        public static DownloadController Download { get; set; }

        public static DownloadCacheController DownloadCache { get; private set; } = new DownloadCacheController();

        public static InstallHistoryController InstallHistory { get; set;}
    }
}

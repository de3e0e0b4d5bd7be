/*
 * Fetches product-detection results from the service in three variants: a language-aware scan, its
 * refresh form and a post-install scan. Each clears ScanResults, sends a GET, parses the reply and
 * then stamps LastScan. Any exception clears both, and the return value tells whether parsed
 * results are present.
 */
using System;
using DSAClientCore.Models;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;

namespace DSABridge.Managed
{
	public class Scan
    {
	    public ScanResults ScanResults { get; private set; } = null;

	    /// <summary>
	    /// Local time of the last call that parsed without throwing; Session compares it against a
	    /// 300-second age to decide when to rescan.
	    /// </summary>
	    public DateTime? LastScan { get; private set; } = null;

	    public bool GetProductsAndDownloads(RestClient restClient, UserLanguage userLanguage)
	    {
		    // Cleared first so a failed call never leaves earlier results behind.
		    ScanResults = null;

		    try
		    {
				Intel.DSA.Common.Controllers.BaseLocalizationController.GetUriPathFromUserLanguage(userLanguage, out string language, out string country);
			    Uri uri = restClient.RequestBuilder.GetScanRequest(language, country);
			    string responseBody = restClient.GetResponseFromService(uri);
			    ScanResults = ScanResults.FromJson(responseBody);
			    // If FromJson returns null without throwing, LastScan is still set but the call
			    // returns false.
			    LastScan = DateTime.Now;
		    }
		    catch
		    {
				ScanResults = null;
				LastScan = null;
		    }

		    return ScanResults != null;
	    }

		public bool GetProductsAndDownloadsRefresh(RestClient restClient, UserLanguage userLanguage)
    	{
    	    ScanResults = null;

    	    try
    	    {
				Intel.DSA.Common.Controllers.BaseLocalizationController.GetUriPathFromUserLanguage(userLanguage, out string language, out string country);
    	        Uri uri = restClient.RequestBuilder.GetScanRefreshRequest(language, country);
    	        string responseBody = restClient.GetResponseFromService(uri);
    	        ScanResults = ScanResults.FromJson(responseBody);
    	        LastScan = DateTime.Now;
    	    }
    	    catch
    	    {
    	        ScanResults = null;
    	        LastScan = null;
    	    }

    	    return ScanResults != null;
    	}

	    public bool GetProductsAndDownloadsAfterInstall(RestClient restClient)
	    {
		    ScanResults = null;

		    try
		    {
			    Uri uri = restClient.RequestBuilder.GetAfterInstallScanRequest();
			    string responseBody = restClient.GetResponseFromService(uri);
			    ScanResults = ScanResults.FromJson(responseBody);
			    LastScan = DateTime.Now;
		    }
		    catch
		    {
				ScanResults = null;
				LastScan = null;
		    }

		    return ScanResults != null;
	    }
    }
}

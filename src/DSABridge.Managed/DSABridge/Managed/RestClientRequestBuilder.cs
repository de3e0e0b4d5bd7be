/*
 * Builds loopback URIs for each service endpoint from a fixed base, a per-endpoint path and a
 * query that always ends with the bridge assembly version. Builders for POST endpoints also return
 * the JSON body through an out parameter; the URI itself never carries the update id.
 */
using System;
using System.Reflection;
using DSABridge.Managed.Models;
using Intel.DSA.CommonCore.Enums;

namespace DSABridge.Managed
{
	/// <summary>
	/// This class constructs a Uniform Resource Identifier (URI) for use with the Integration Bridge API used to communicate with the Intel DSA.
	///
	/// The order of URI parameters assumes using the following paradigm:
	///     HttpSchemeAndAuthority + IntegrationBridgeApiRoute + IntegrationBridgeApiPathAndQuery
	///
	/// NOTE: Any parameters passed into member functions as null values will be resolved to empty strings.
	///
	/// Results in this form:
	///     http://127.0.0.1:port/intel/v1.0/path?queryKey=queryValue
	/// </summary>
	public class RestClientRequestBuilder
	{
		/// <summary>
		/// Set by the constructor; RestClient creates one builder per candidate port while probing
		/// and keeps the one for the port that answered.
		/// </summary>
		public int Port { get; private set; } = 0;

		// Scheme, authority and route
		private static string HttpSchemeAndAuthority => "http://127.0.0.1";
		private static string IntegrationBridgeApiRoute => "/intel/v1.0/";
		private string IntegrationBridgeApiUri => HttpSchemeAndAuthority + ":" + Port + IntegrationBridgeApiRoute;
		
		// Paths
		private static string Ping => "ping";
		private static string Scan => "detect/getproductsanddownloads";
		private static string ScanAfterInstall => "detect/getproductsanddownloadsafterinstall";
		private static string Download => "download";
		private static string DownloadProgress => "download/progress";
		private static string DownloadCancel => "download/cancel";
		private static string Install => "install";
		private static string InstallProgress => "install/progress";
		private static string ScanRefresh => "detect/getproductsanddownloadsrefresh";
		
		// Self Update
		private static string SelfUpdate => "selfupdate/update";
		
		private string BridgeVer => "bridgeVer";
		private string SourceParameter => BridgeVer + "=" + Assembly.GetExecutingAssembly().GetName().Version;

		public RestClientRequestBuilder(int port)
		{
			Port = port;
		}

		public Uri GetPingRequest()
		{
			// FindServicePort checks the reply for an id of 200, not for this 100.
			string uriString = IntegrationBridgeApiUri + Ping + "?id=100"
				+ "&" + SourceParameter;
			return new Uri(uriString);
		}

		public Uri GetScanRequest(string language, string country)
		{
			// language and country are concatenated as given, without URI escaping; the refresh
			// builder below differs only in its path.
			string uriString = IntegrationBridgeApiUri + Scan + "?language=" + language
				+ "&country=" + country
				+ "&" + SourceParameter;
			return new Uri(uriString);
		}
		
		public Uri GetScanRefreshRequest(string language, string country)
		{
			string uriString = IntegrationBridgeApiUri + ScanRefresh + "?language=" + language
				+ "&country=" + country
				+ "&" + SourceParameter;
			return new Uri(uriString);
		}

		/// <summary>
		/// Takes no language, so bridgeVer is the only query parameter and follows the question
		/// mark directly.
		/// </summary>
		public Uri GetAfterInstallScanRequest()
		{
			string uriString = IntegrationBridgeApiUri + ScanAfterInstall
				+ "?" + SourceParameter;
			return new Uri(uriString);
		}

		public Uri GetDownloadRequest(uint updateId, out string requestBody)
		{
			UpdateIdsRequest updateIds = new UpdateIdsRequest(updateId);
			requestBody = updateIds.ToJson();

			string uriString = IntegrationBridgeApiUri + Download
				+ "?" + SourceParameter;
			return new Uri(uriString);
		}

		public Uri GetDownloadProgressRequest()
		{
			string uriString = IntegrationBridgeApiUri + DownloadProgress
				+ "?" + SourceParameter;
			return new Uri(uriString);
		}

		/// <summary>
		/// Bodies differ by endpoint: for update 42, cancel sends {"id":42} while download sends
		/// {"ids":[42],"mode":0}, with mode being InstallMode.Default.
		/// </summary>
		public Uri GetCancelDownloadRequest(uint updateId, out string requestBody)
		{
			UpdateIdRequest updateIdRequest = new UpdateIdRequest(updateId);
			requestBody = updateIdRequest.ToJson();

			string uriString = IntegrationBridgeApiUri + DownloadCancel
				+ "?" + SourceParameter;
			return new Uri(uriString);
		}

		/// <summary>
		/// Same body shape as download, but mode carries the caller's install mode as its integer
		/// value.
		/// </summary>
		public Uri GetInstallRequest(uint updateId, InstallMode installMode, out string requestBody)
		{
			UpdateIdsRequest updateIds = new UpdateIdsRequest(updateId, installMode);
			requestBody = updateIds.ToJson();

			string uriString = IntegrationBridgeApiUri + Install
				+ "?" + SourceParameter;
			return new Uri(uriString);
		}

		public Uri GetInstallProgressRequest()
		{
			string uriString = IntegrationBridgeApiUri + InstallProgress
				+ "?" + SourceParameter;
			return new Uri(uriString);
		}

		/// <summary>
		/// Builds the URI only; SelfUpdate.Update posts to it with an empty body.
		/// </summary>
		public Uri GetSelfUpdateRequest()
		{
			string uriString = IntegrationBridgeApiUri + SelfUpdate
				+ "?" + SourceParameter;
			return new Uri(uriString);
		}
	}
}

/*
 * Contract for downloads: start a batch or one automatic download, cancel by nullable update ID,
 * read progress keyed by update ID, and check prior downloads.
 */
using System.Collections.ObjectModel;
using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
	internal interface IDownloadManager
	{
		void StartDownloads(ReadOnlyCollection<UpdateDownload> updatesToDownload, bool fromIntegrationBridge);
		void StartAutomaticDownload(UpdateDownload update);
		void CancelDownload(int? updateId);
		ReadOnlyDictionary<int,DownloadStatus> GetDownloadProgress();
		bool IsDownloading();
		bool IsUpdateAlreadyDownloaded(int updateId, SoftwareConfigurationFile file, string downloadDirectory, bool fromIntegrationBridge);
	}
}

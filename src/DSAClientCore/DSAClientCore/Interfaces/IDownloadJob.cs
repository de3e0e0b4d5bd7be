/*
 * Contract for one download job: priority and update, Start/Stop, plus progress and stopped
 * events.
 */
using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
	internal interface IDownloadJob
	{
		DownloadPriorityLevel Priority { get; set; }
		UpdateDownload Update { get; set; }

		void Start();
		void Stop();

		event DownloadDataReceivedEvent DownloadProgress;
		event DownloadStoppedEvent DownloadStopped;
	}
}

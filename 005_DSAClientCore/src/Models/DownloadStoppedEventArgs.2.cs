namespace DSAClientCore.Models
{
	/// <summary>
	/// Signature for the DownloadStopped event raised by download jobs.
	/// </summary>
	internal delegate void DownloadStoppedEvent(object sender, DownloadStoppedEventArgs e);
}

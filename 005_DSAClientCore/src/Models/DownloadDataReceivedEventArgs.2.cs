namespace DSAClientCore.Models
{
	/// <summary>
	/// Signature for the DownloadProgress event raised by download jobs.
	/// </summary>
	internal delegate void DownloadDataReceivedEvent(object sender, DownloadDataReceivedEventArgs e);
}

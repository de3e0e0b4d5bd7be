/*
 * Two priority levels a download can carry: automatic or user-initiated.
 */
namespace DSAClientCore.Models
{
	public enum DownloadPriorityLevel
	{ Automatic, UserInitiated }
}

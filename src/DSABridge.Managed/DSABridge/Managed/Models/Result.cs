/*
 * Outcome codes returned by Install, SelfUpdate and Session; Success is zero.
 */
namespace DSABridge.Managed.Models
{
	public enum Result
	{
		NotImplemented = -1,
		Success = 0,
		Error = 1,
		ServiceNotFound = 2,
		ServiceNotRunning = 3,
		NoInternetConnection = 4,
		RebootRequired = 5,
		NoServicePort = 6,
		SelfUpdating = 7
	}
}

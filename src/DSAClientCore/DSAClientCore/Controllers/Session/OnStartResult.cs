namespace DSAClientCore.Controllers.Session
{
	/// <summary>
	/// SessionNotStarted is first, so a default value of this type means no session was started.
	/// </summary>
	internal enum OnStartResult
	{
		SessionNotStarted,
		SessionStarted,
		SessionStartedFailState,
		PersistentSessionNotStarted,
		FailedNoInternet,
		// The name an earlier caller gives FailedNoInternet.
		NoInternet = FailedNoInternet
	}
}

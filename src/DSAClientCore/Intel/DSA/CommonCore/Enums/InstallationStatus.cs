namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// Install.CheckInstallProgress maps these individually, not by the numeric ordering noted
    /// below.
    /// </summary>
    public enum InstallationStatus
    {
		Success = 0,
		Failed = 1,
		AwaitingReboot = 2,
		Canceled = 3,
		// Results above this point indicate installation is complete
		Unstarted = 4,
		Installing = 5,
		ImmediateReboot = 6,
		PendingResult = 7,
		SystemCanceled = 8,
		// Unknown should be below any other values so any other values are equivalent
		Unknown = 9,
		NotApplicable = 10,
		Processing = 11
		};
}

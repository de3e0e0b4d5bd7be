namespace SydeNex.ViewModels;

/// <summary>
/// What the tray's icon shows (IconConverter): the critical icon while updates are available.
/// </summary>
public enum TrayState
{
    NoState,
    Downloading,
    Installing,
    RestartRequired,
    UpToDate,
    UpdatesAvailable,
    CriticalUpdatesAvailable
}

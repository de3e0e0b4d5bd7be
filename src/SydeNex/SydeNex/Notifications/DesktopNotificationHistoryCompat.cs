using System.Collections.Generic;
using Windows.UI.Notifications;

namespace SydeNex.Notifications;

/// <summary>
/// The toasts of the tray's AUMID in the action center; a packaged tray (no AUMID) has its
/// package's.
/// </summary>
public class DesktopNotificationHistoryCompat
{
    private readonly string _aumid;

    public DesktopNotificationHistoryCompat(string aumid)
    {
        _aumid = aumid;
    }

    /// <summary>
    /// The toasts shown so far and not dismissed.
    /// </summary>
    public IReadOnlyList<ToastNotification> GetHistory()
    {
        return string.IsNullOrEmpty(_aumid)
            ? ToastNotificationManager.History.GetHistory()
            : ToastNotificationManager.History.GetHistory(_aumid);
    }

    /// <summary>
    /// Removes all of them.
    /// </summary>
    public void Clear()
    {
        if (string.IsNullOrEmpty(_aumid))
        {
            ToastNotificationManager.History.Clear();
        }
        else
        {
            ToastNotificationManager.History.Clear(_aumid);
        }
    }
}

using System.Runtime.InteropServices;
using Microsoft.Toolkit.Uwp.Notifications;

namespace SydeNex.Notifications;

/// <summary>
/// What a click on one of the tray's toasts does: it opens the link that the toast or its button
/// carries. Its class id is the one the service sets on the tray's shortcut
/// (System.AppUserModel.ToastActivatorCLSID).
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[Guid("233525E0-5434-46EF-B464-FD7E45E2E145")]
public class TrayNotificationActivator : NotificationActivator
{
    /// <summary>
    /// Opens <paramref name="arguments"/>, the link of what was clicked.
    /// </summary>
    public override void OnActivated(string arguments, NotificationUserInput userInput, string appUserModelId)
    {
        if (!string.IsNullOrEmpty(arguments))
        {
            App.OpenUrl(arguments);
        }
    }
}

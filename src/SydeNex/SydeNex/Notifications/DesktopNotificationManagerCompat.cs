/*
 * Registers the process for Windows toast notifications, and only after that setup hands out
 * notifiers and history objects. RegisterAumidAndComServer records the app id and writes a
 * per-user COM LocalServer32 entry that points at this executable. RegisterActivator registers the
 * activator's class factory with COM in this process and keeps the cookie that UnregisterActivator
 * needs. CreateToastNotifier and History both go through EnsureRegistered, so both registration
 * calls must come first. A packaged process counts as registered for the first step, and the
 * packaged check calls the package API once and caches the answer.
 */
using Microsoft.Toolkit.Uwp.Notifications;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Windows.UI.Notifications;

namespace SydeNex.Notifications;
/// <summary>
/// Manages toast notifications for both WPF and UWP applications. Call RegisterAumidAndComServer
/// for any notifications to work, and call RegisterActivator if you'd like to handle notification
/// activation. You can also access the DesktopNotificationHistoryCompat via this class for working with
/// notification history (remove history, clear all history, get history).
/// </summary>
public class DesktopNotificationManagerCompat
{
    /// <summary>
    /// Null or blank ids throw before any state changes. In a packaged process the id is cleared
    /// and no registry entry is written, so later notifiers use the package's own identity.
    /// </summary>
    public static void RegisterAumidAndComServer<T>(string aumid) where T : NotificationActivator
    {
        if (string.IsNullOrWhiteSpace(aumid))
        {
            throw new ArgumentException("You must provide an AUMID.", nameof(aumid));
        }

        if (DesktopBridgeHelpers.IsRunningAsUwp())
        {
            _aumid = null;
            _registeredAumidAndComServer = true;
            return;
        }

        _aumid = aumid;
        // MainModule gives the running executable, so toast activation starts this same file.
        string exePath = Process.GetCurrentProcess().MainModule.FileName;

        RegisterComServer<T>(exePath);

        _registeredAumidAndComServer = true;
    }
        
    public const string TOAST_ACTIVATED_LAUNCH_ARG = "-ToastActivated";
    private static bool _registeredAumidAndComServer;
    private static string _aumid;

    private static void RegisterComServer<T>(string exePath) where T : NotificationActivator
    {
        // typeof(T).GUID reflects the activator's Guid attribute. The tripled braces yield one
        // literal brace on each side, giving a path of the form CLSID\{guid}\LocalServer32.
        string regString = $@"SOFTWARE\Classes\CLSID\{{{typeof(T).GUID}}}\LocalServer32";
        var subkey = Registry.CurrentUser.CreateSubKey(regString);
        // The default value is the quoted executable path followed by -ToastActivated, so COM
        // starts the executable with that argument appended.
        subkey.SetValue(null, $@"""{exePath}"" {TOAST_ACTIVATED_LAUNCH_ARG}");
    }

    public static void RegisterActivator<T>() where T : NotificationActivator
    {
        Type type = typeof(T);

        // Both attribute checks read only T itself (inherit is false), so attributes declared on a
        // base class do not count.
        var comVisibleAttribute = (ComVisibleAttribute)type.GetCustomAttribute(typeof(ComVisibleAttribute), false);
        if (comVisibleAttribute == null || !comVisibleAttribute.Value)
        {
            throw new InvalidOperationException("The NotificationActivator type must have ComVisible(true) attribute.");
        }

        var guidAttribute = (GuidAttribute)type.GetCustomAttribute(typeof(GuidAttribute), false);
        if (guidAttribute == null)
        {
            throw new InvalidOperationException("The NotificationActivator type must have a GUID attribute.");
        }

        var factory = new NotificationActivatorClassFactory(type);
        var classId = new Guid(guidAttribute.Value);

        // A negative HRESULT means failure and is raised as a COMException that carries the code.
        // On success the cookie is kept, because revoking the registration needs it.
        int result = NativeMethods.CoRegisterClassObject(ref classId, factory, 4u, 1u, out int cookie);
        if (result < 0)
        {
            throw new COMException("Failed to register COM class object", result);
        }

        _activatorCookie = cookie;
        _registeredActivator = true;
    }

    private static bool _registeredActivator;
    private static int _activatorCookie;

    /// <summary>
    /// Does nothing unless RegisterActivator succeeded, so a second call after the first is a
    /// no-op.
    /// </summary>
    public static void UnregisterActivator()
    {
        if (!_registeredActivator)
        {
            return;
        }

        // Revoke class object registration
        if (_activatorCookie != 0)
        {
            NativeMethods.CoRevokeClassObject(_activatorCookie);
            _activatorCookie = 0;
        }

        _registeredActivator = false;
    }

    internal static ToastNotifier CreateToastNotifier()
    {
        EnsureRegistered();

        // An empty id, which is the packaged case, picks the parameterless overload tied to the
        // package identity.
        return String.IsNullOrEmpty(_aumid) ?
            ToastNotificationManager.CreateToastNotifier() 
            : ToastNotificationManager.CreateToastNotifier(_aumid);
    }
        
    /// <summary>
    /// Each read builds a new history object bound to the current id, which is null when the
    /// process is packaged.
    /// </summary>
    public static DesktopNotificationHistoryCompat History
    {
        get
        {
            EnsureRegistered();
            return new DesktopNotificationHistoryCompat(_aumid);
        }
    }
        
    /// <summary>
    /// The two checks run in order, so a missing id registration is reported before a missing
    /// activator. In a packaged process only the activator check can throw.
    /// </summary>
    private static void EnsureRegistered()
    {
        if (!_registeredAumidAndComServer)
        {
            // if we are running in the context of an uwp app assume we are registered
            // as the uwp apps context will ensure the notifications are working
            if (DesktopBridgeHelpers.IsRunningAsUwp())
            {
                _registeredAumidAndComServer = true;
            }
            else
            {
                throw new Exception("You must call RegisterAumidAndComServer first.");
            }
        }

        if (!_registeredActivator)
        {
            throw new Exception("You must call RegisterActivator first.");
        }
    }

    /// <summary>
    /// True only when the process runs with package identity.
    /// </summary>
    public static bool CanUseHttpImages => DesktopBridgeHelpers.IsRunningAsUwp();

    private class DesktopBridgeHelpers
    {
        private const long APPMODEL_ERROR_NO_PACKAGE = 15700L;

        private static bool? _isRunningAsUwp;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetCurrentPackageFullName(
            ref int packageFullNameLength,
            StringBuilder packageFullName
        );

        public static bool IsRunningAsUwp()
        {
            if (!_isRunningAsUwp.HasValue)
            {
                if (IsWindows7OrLower)
                {
                    _isRunningAsUwp = false;
                }
                else
                {
                    // The first call passes a zero-capacity buffer so the API writes the needed
                    // size into length. The second call fills a buffer of that size. Only the
                    // no-package code counts as not packaged; any other result counts as packaged.
                    int length = 0;

                    StringBuilder sb = new StringBuilder(0);
                    int result = GetCurrentPackageFullName(ref length, sb);

                    sb = new StringBuilder(length);
                    result = GetCurrentPackageFullName(ref length, sb);

                    _isRunningAsUwp = result != APPMODEL_ERROR_NO_PACKAGE;
                }
            }

            return _isRunningAsUwp.Value;
        }

        private static bool IsWindows7OrLower
        {
            get
            {
                // Folds major and minor into one number. For example, 6 and 1 give 6.1 and 10 and
                // 0 give 10.0, so only versions up to 6.1 skip the package API.
                int versionMajor = Environment.OSVersion.Version.Major;
                int versionMinor = Environment.OSVersion.Version.Minor;
                double version = versionMajor + ((double)versionMinor / 10);
                return version <= 6.1;
            }
        }
    }
}

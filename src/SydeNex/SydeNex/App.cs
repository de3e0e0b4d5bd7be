using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using CoreWCF.Configuration;
using DSAClientCore.WcfModels;
using DSACommunicationServiceProxy;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Helpers;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Microsoft.Toolkit.Uwp.Notifications;
using SydeNex.Notifications;
using SydeNex.TrayCommunicationService;
using SydeNex.ViewModels;
using Windows.UI.Notifications;
using static Intel.DSA.CommonCore.Global;
using DesktopNotificationManagerCompat = SydeNex.Notifications.DesktopNotificationManagerCompat;
using Forms = System.Windows.Forms;
using Notification = Intel.DSA.CommonCore.Rules.Models.Notification;
using TrayResources = SydeNex.Resources.Resources;

namespace SydeNex;

/// <summary>
/// The tray, started by the service in the user's session ("openbrowser" opens the DSA page too):
/// its log, the endpoint the service helper calls (Tray), the notification icon with its menu,
/// and the last scan's notifications as toasts.
/// </summary>
public class App : Application
{
    /// <summary>
    /// The application user model id the toasts are shown under.
    /// </summary>
    private const string AUMID = "Intel.DSA.SydeNex";

    private readonly Tray _tray = new Tray();
    private Forms.NotifyIcon _notifyIcon;
    private WebApplication _trayHost;

    /// <summary>
    /// The culture the tray's texts are in (Tray.UpdateLanguage).
    /// </summary>
    public string CultureSetting { get; set; }

    /// <summary>
    /// Set when Tray.UpdateLanguage has changed the tray's language.
    /// </summary>
    public bool LanguageChanged { get; set; }

    [STAThread]
    public static void Main()
    {
        new App { ShutdownMode = ShutdownMode.OnExplicitShutdown }.Run();
    }

    /// <summary>
    /// Opens <paramref name="url"/> in the user's browser.
    /// </summary>
    public static void OpenUrl(string url)
    {
        try
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch (Exception e)
        {
            Logging.TraceError("Failed to open " + url, e, typeof(App));
        }
    }

    /// <summary>
    /// Builds the icon's menu anew, in the current culture: each item opens one of
    /// UrlController's links.
    /// </summary>
    public void UpdateContextMenu()
    {
        var menu = new Forms.ContextMenuStrip();
        menu.Items.Add(CreateMenuItem(TrayResources.MenuOpenDsa, UrlController.GetDsaUrl));
        menu.Items.Add(CreateMenuItem(TrayResources.MenuFaq, UrlController.GetFaqUrl));
        menu.Items.Add(CreateMenuItem(TrayResources.MenuSupport, UrlController.GetSupportUrl));
        menu.Items.Add(CreateMenuItem(TrayResources.MenuIcip, UrlController.GetIcipUrl));
        _notifyIcon.ContextMenuStrip?.Dispose();
        _notifyIcon.ContextMenuStrip = menu;
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        // The tray's log, Tray.log, opened as RestartLogging reopens it.
        Logging = new LoggingController(false);
        _tray.RestartLogging();

        StartTrayService();

        try
        {
            DesktopNotificationManagerCompat.RegisterAumidAndComServer<TrayNotificationActivator>(AUMID);
            DesktopNotificationManagerCompat.RegisterActivator<TrayNotificationActivator>();
        }
        catch (Exception exception)
        {
            Logging.TraceError("Failed to register the toast activator", exception, GetType());
        }

        _notifyIcon = new Forms.NotifyIcon { Visible = true };
        SetTrayState(TrayState.NoState);
        UpdateContextMenu();

        // The service runs as another user: the tray tells it the user's culture, which a
        // SystemDefault language setting stands for, then applies the language.
        CallDsa(dsa => dsa.SetSystemDefaultLanguage(CultureInfo.CurrentUICulture.Name));
        _tray.UpdateLanguage();

        CallDsa(dsa =>
        {
            AutoDetectDetails details = dsa.GetLastScanDetails();
            SetTrayState(details.AvailableUpdates > 0 ? TrayState.UpdatesAvailable
                : details.AvailableUpdates == 0 ? TrayState.UpToDate : TrayState.NoState);
            foreach (Notification notification in details.Notifications ?? Enumerable.Empty<Notification>())
            {
                ShowToast(notification);
            }
        });

        if (e.Args.Contains(Common.OPEN_DSA_IN_BROWSER))
        {
            OpenUrl(UrlController.GetDsaUrl());
        }
    }

    protected override void OnExit(ExitEventArgs e)
    {
        _notifyIcon?.Dispose();
        DesktopNotificationManagerCompat.UnregisterActivator();
        try
        {
            _trayHost?.StopAsync().GetAwaiter().GetResult();
        }
        catch
        {
            // Do nothing
        }

        base.OnExit(e);
    }

    /// <summary>
    /// Hosts Tray at Common.TRAY_SERVICE_ENDPOINT, where the service helper relays stoptray,
    /// openfolderdialog, updatetraylanguage and restarttraylogging.
    /// </summary>
    private void StartTrayService()
    {
        try
        {
            var hostBuilder = WebApplication.CreateBuilder();
            hostBuilder.WebHost.UseNetNamedPipe(options =>
            {
                options.Listen(new Uri(Common.TRAY_SERVICE_ENDPOINT));
            });
            hostBuilder.Services.AddServiceModelServices();

            _trayHost = hostBuilder.Build();
            _trayHost.UseServiceModel(builder =>
            {
                builder.AddService<Tray>();
                builder.AddServiceEndpoint<Tray, ITray>(new CoreWCF.NetNamedPipeBinding(), "");
            });

            _trayHost.Start();
            Logging.TraceInformation("Tray service started", GetType());
        }
        catch (Exception e)
        {
            Logging.TraceError("Failed to start the tray service", e, GetType());
        }
    }

    /// <summary>
    /// Calls the service's Dsa endpoint; a failure is logged.
    /// </summary>
    private void CallDsa(Action<DsaClient> call)
    {
        try
        {
            using (var dsa = new DsaClient(
                new System.ServiceModel.NetNamedPipeBinding(),
                new EndpointAddress(Common.DSA_SERVICE_ENDPOINT)))
            {
                call(dsa);
            }
        }
        catch (Exception e)
        {
            Logging.TraceError("Failed to call the service", e, GetType());
        }
    }

    /// <summary>
    /// Shows <paramref name="trayState"/>'s icon (IconConverter).
    /// </summary>
    private void SetTrayState(TrayState trayState)
    {
        var iconPath = (string)new IconConverter().Convert(trayState, typeof(string), null, CultureInfo.CurrentCulture);
        using (Stream stream = GetResourceStream(new Uri(iconPath, UriKind.Relative)).Stream)
        {
            _notifyIcon.Icon = new System.Drawing.Icon(stream);
        }
    }

    /// <summary>
    /// Shows <paramref name="notification"/> as a toast: a click on it opens its primary link,
    /// each button its own link (TrayNotificationActivator).
    /// </summary>
    private void ShowToast(Notification notification)
    {
        try
        {
            var builder = new ToastContentBuilder()
                .AddToastActivationInfo(notification.PrimaryButtonLink, ToastActivationType.Foreground)
                .AddText(notification.Title)
                .AddText(notification.Body);
            if (!string.IsNullOrEmpty(notification.PrimaryButtonText))
            {
                builder.AddButton(notification.PrimaryButtonText, ToastActivationType.Foreground, notification.PrimaryButtonLink);
            }

            if (!string.IsNullOrEmpty(notification.SecondaryButtonText))
            {
                builder.AddButton(notification.SecondaryButtonText, ToastActivationType.Foreground, notification.SecondaryButtonLink);
            }

            var toast = new ToastNotification(builder.GetToastContent().GetXml());
            DesktopNotificationManagerCompat.CreateToastNotifier().Show(toast);
        }
        catch (Exception e)
        {
            Logging.TraceError("Failed to show a notification", e, GetType());
        }
    }

    private static Forms.ToolStripMenuItem CreateMenuItem(string text, Func<string> getUrl)
    {
        return new Forms.ToolStripMenuItem(text)
        {
            Command = new DelegateCommand { CommandAction = () => OpenUrl(getUrl()) }
        };
    }
}

/*
 * Implements the tray's service operations. They arrive on a host thread and are marshalled onto
 * the WPF UI thread with Dispatcher.Invoke before they touch windows or App state.
 * OpenFolderDialog shows the DirectorySelector dialog, screens the choice against a length limit
 * and the system special folders, and reports the outcome back through a named-pipe DsaClient.
 * UpdateLanguage reads the language settings, switches the localization culture and context menu
 * only when the culture differs, and returns the resolved user language as an int. RestartLogging
 * reopens the log file, and Stop shuts the application down.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.ServiceModel;
using System.Windows;
using DSACommunicationServiceProxy;
using SydeNex.ViewModels;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using WPFLocalizeExtension.Engine;
using static Intel.DSA.CommonCore.Global;

namespace SydeNex.TrayCommunicationService;

/// <summary>
/// Contains all methods that are supported by the Tray
/// </summary>
[SuppressMessage(
    "Design",
    "CA1715:Identifiers should have correct prefix",
    Justification = "Expected by tray"
)]
public class Tray : ITray, ITrayControl, ISettingsSupport
{
    /// <summary>
    /// Called through the service contract. It shows the folder picker and reports exactly one
    /// outcome back over the named pipe: FolderSelected, InvalidFolderSelected, Cancelled or
    /// ErrorDialogOpen.
    /// </summary>
    public void OpenFolderDialog()
    {
        // guard against a there is already an open form
        if (DirectorySelector.OpenForm != null)
        {
            // Returns without sending any result, so only the dialog that is already showing
            // answers the caller. DirectorySelector.OpenForm is static and is set only while
            // GetDirectory shows its owner form.
            return;
        }

        // Invoke blocks until the dialog closes and the answer is sent, so this service call
        // returns only after that.
        Application.Current.Dispatcher.Invoke(() =>
        {
            try
            {
                // The saved directory becomes the dialog's start folder when it exists on disk.
                ISettingsRead settingsReadController = new SettingsReadController();

                // display the dialog
                var directorySelector = new DirectorySelector();
                string folderSelection = directorySelector.GetDirectory(
                    settingsReadController.GetDsaDirectory()
                );

                // return the selected folder
                var netNamedPipeBinding = new System.ServiceModel.NetNamedPipeBinding();
                // A new client is opened after the dialog closes, and the using block closes it
                // after the single result call.
                var endpointAddress =
                    new System.ServiceModel.EndpointAddress("net.pipe://localhost/dsa/dsa");
                using (
                    var proxy = new DsaClient(
                        netNamedPipeBinding,
                        endpointAddress
                    )
                )
                {
                    if (folderSelection != null)
                    {
                        // Length is checked first, so an over-long path is rejected without
                        // scanning the special folders. Either failure reports
                        // InvalidFolderSelected and does not send the path.
                        var isValidDirectoryChoice = folderSelection.Length <= CrossSolutionCommon.DIRECTORY_SIZE_LIMIT &&
                            IsValidDirectoryChoice(folderSelection);

                        if (isValidDirectoryChoice)
                        {
                            proxy.OpenFolderDialogResult(
                                SelectFolderResult.FolderSelected,
                                folderSelection
                            );
                        }
                        else
                        {
                            proxy.OpenFolderDialogResult(
                                SelectFolderResult.InvalidFolderSelected,
                                null
                            );
                        }
                    }
                    else
                    {
                        // cancel
                        proxy.OpenFolderDialogResult(
                            SelectFolderResult.Cancelled,
                            null
                        );
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure here, including one from the pipe calls above, is answered with
                // ErrorDialogOpen on a new client. Errors while sending that answer are swallowed,
                // since nothing further can be reported.
                Logging.TraceError(
                    "Failed to open folder dialog",
                    e,
                    GetType(),
                    nameof(OpenFolderDialog)
                );

                // return error
                try
                {
                    var netNamedPipeBinding = new System.ServiceModel.NetNamedPipeBinding();
                    var endpointAddress =
                        new System.ServiceModel.EndpointAddress("net.pipe://localhost/dsa/dsa");
                    using (
                        var proxy = new DsaClient(
                            netNamedPipeBinding,
                            endpointAddress
                        )
                    )
                    {
                        proxy.OpenFolderDialogResult(
                            SelectFolderResult.ErrorDialogOpen,
                            null
                        );
                    }
                }
                catch
                {
                    // ignore all errors here
                }
            }
        });
    }

    public int UpdateLanguage()
    {
        // These defaults stay in effect if reading settings fails, so the tray falls back to en-US
        // and English.
        string cultureSetting = "en-US";
        LanguageSetting languageSetting = LanguageSetting.En;
        UserLanguage systemDefaultLanguage = UserLanguage.En;
        ISettingsRead settingsReadController;
        try
        {
            settingsReadController = new SettingsReadController();
            languageSetting = settingsReadController.GetLanguageSetting();
            systemDefaultLanguage = settingsReadController.GetSystemDefaultLanguage();
            // If a later read throws after an earlier one succeeded, the values already read are
            // kept alongside the remaining defaults.
            cultureSetting = Global.Localization.GetCultureFromLanguageSetting(
                languageSetting,
                systemDefaultLanguage
            );
        }
        catch (Exception e)
        {
            Logging.TraceError(
                "Failed to get user's language setting. Falling back to English",
                e,
                GetType(),
                nameof(UpdateLanguage)
            );
        }

        // App state and the localization engine belong to the UI thread, hence the synchronous
        // dispatch.
        Application.Current.Dispatcher.Invoke(() =>
        {
            try
            {
                // guard against resource reload on every call
                if (((App)Application.Current).CultureSetting != cultureSetting)
                {
                    // Cached culture data is dropped before the new culture is applied. The App
                    // then records the culture, sets LanguageChanged and rebuilds its context
                    // menu.
                    System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
                    LocalizeDictionary.Instance.Culture =
                        System.Globalization.CultureInfo.GetCultureInfo(cultureSetting);
                    ((App)Application.Current).CultureSetting = cultureSetting;
                    ((App)Application.Current).LanguageChanged = true;
                    ((App)Application.Current).UpdateContextMenu();
                }
            }
            catch (Exception e)
            {
                Logging.TraceError(
                    "Setting language failed for " + cultureSetting,
                    e,
                    GetType(),
                    nameof(UpdateLanguage)
                );
            }
        });

        // Computed from the same setting values the culture came from, so it reflects the settings
        // even when applying the culture failed.
        return (int)Global.Localization.GetUserLanguageFromLanguageSetting(
            languageSetting,
            systemDefaultLanguage
        );
    }

    public void RestartLogging()
    {
        // The settings read sits outside the try, so a failure there propagates to the caller
        // instead of falling back.
        ISettingsRead settingsReadController = new SettingsReadController();
        var logDirectory = settingsReadController.GetDsaLocalLogDirectory();

        try
        {
            // If initialising fails, the shared Logging instance is replaced with NoLogging, so
            // later trace calls still have a target.
            Logging.Initialize(logDirectory, "Tray.log", false, true);
        }
        catch
        {
            // fall back to no logging
            Logging = new NoLogging();
        }
    }

    /// <summary>
    /// Rejects a path that equals, ignoring case, the full path of any special folder on this
    /// machine, such as the Desktop folder itself. Subfolders of those folders pass.
    /// </summary>
    private bool IsValidDirectoryChoice(string normalizedSelectedPath)
    {
        foreach (
            Environment.SpecialFolder specialFolder in Enum.GetValues(
                typeof(Environment.SpecialFolder)
            )
        )
        {
            string specialFolderPath;
            try
            {
                // GetFolderPath returns an empty string for folders absent on this system, and
                // GetFullPath throws on empty input, so such folders are skipped.
                specialFolderPath = Path.GetFullPath(
                    Environment.GetFolderPath(specialFolder)
                );
            }
            catch
            {
                continue;
            }

            if (
                normalizedSelectedPath.Equals(
                    specialFolderPath,
                    StringComparison.OrdinalIgnoreCase
                )
            )
            {
                return false;
            }
        }

        return true;
    }

    public void Stop()
    {
        // Shutting down the WPF application closes the tray. The call comes on the host's
        // thread; the application belongs to the UI thread.
        Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown());
    }
}

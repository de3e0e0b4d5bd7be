/*
 * Implements the IDsa, IInstall, INotification and ISettings service operations by forwarding each
 * call to client-side controllers. Install details and event notifications go to the
 * PersistentSession singleton. Scan details and the default language go through controllers built
 * for that call. Most of the logic handles the outcome of a folder-picker dialog: a chosen folder
 * is validated, normalized, created, saved to settings and announced over a WebSocket, and then
 * the old folder's files are moved on a delayed background task. Every WebSocket send runs as an
 * unawaited task whose errors are discarded.
 */
using static Intel.DSA.CommonCore.Global;
using Intel.DSA.CommonCore.Helpers;
using System;
using System.Runtime.CompilerServices;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.WcfModels;
using System.Threading.Tasks;

namespace DSACommunicationService
{
    /// <summary>
    /// Declares no fields, so each method builds the controllers it needs; the only shared instance
    /// it touches directly is PersistentSession.GetInstance().
    /// </summary>
    public class Dsa : IDsa, IInstall, INotification, ISettings
    {
        /// <summary>
        /// Passes updateId straight to the session singleton; its result or exception reaches the
        /// caller unchanged.
        /// </summary>
        public InstallDetail GetInstallDetail(int updateId)
        {
            return DSAClientCore.Controllers.Session.PersistentSession.GetInstance().GetInstallDetail(updateId);
        }

        public DSAClientCore.WcfModels.AutoDetectDetails GetLastScanDetails()
        {
            // A new controller, with its own new SettingsController, is built on every call, so
            // nothing is cached here between calls.
            DSAClientCore.Controllers.AutoCheckScanController autoCheckScanController = new DSAClientCore.Controllers.AutoCheckScanController(
                new DSAClientCore.Controllers.Computer.SettingsController());
            return autoCheckScanController.GetAutoDetectDetails();
        }

        public void AddEventNotification(DSAClientCore.Models.EventNotificationTypes notificationType)
        {
            // No validation or error handling here; the session singleton decides what happens to
            // the notification type.
            DSAClientCore.Controllers.Session.PersistentSession.GetInstance().AddEventNotification(notificationType);
        }

        /// <summary>
        /// Dispatches on the dialog outcome. Only FolderSelected does any synchronous work; the
        /// other four listed cases queue a WebSocket error and log it. A value outside the five
        /// cases does nothing. Exceptions thrown synchronously in the switch are logged, not
        /// rethrown.
        /// </summary>
        public void OpenFolderDialogResult(DSAClientCore.Models.SelectFolderResult selectFolderResult, string selectedFolder)
        {
            try
            {
                switch (selectFolderResult)
                {
                    case DSAClientCore.Models.SelectFolderResult.FolderSelected:
                        {
                            HandleFolderSelected(selectedFolder);
                            break;
                        }
                    case DSAClientCore.Models.SelectFolderResult.InvalidFolderSelected:
                        {
                            // Fire-and-forget: the task is discarded, not awaited, so the log line
                            // below may be written before the message goes out, and the empty
                            // catch drops any send failure.
                            _ = Task.Run(async () =>
                            {
                                try
                                {
                                    // A fresh WebSocketController is created for each message;
                                    // none is kept between sends.
                                    DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                                    await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.InvalidFolderSelected, "User chose an invalid directory");
                                } catch { }
                            });
                            Logging.TraceInformation("User selected invalid folder", GetType(), nameof(OpenFolderDialogResult));
                            break;
                        }
                    case DSAClientCore.Models.SelectFolderResult.Cancelled:
                        {
                            _ = Task.Run(async () =>
                            {
                                try
                                {
                                    DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                                    await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.UserCancelledFolderDialog, "User cancelled dialog");
                                } catch { }
                            });
                            Logging.TraceInformation("User cancelled folder dialog", GetType(), nameof(OpenFolderDialogResult));
                            break;
                        }
                    case DSAClientCore.Models.SelectFolderResult.UnexecutedByTray:
                        {
                            _ = Task.Run(async () =>
                            {
                                try
                                {
                                    DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                                    await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.FailedToExecuteByTray, "Tray failed to open dialog");
                                } catch { }
                            });
                            // Logged as an error, while the invalid-folder and cancelled cases
                            // above are only informational.
                            Logging.TraceError("Tray failed to open folder dialog", GetType(), nameof(OpenFolderDialogResult));
                            break;
                        }
                    // Sends the same FailedToExecuteByTray code as UnexecutedByTray, so the web
                    // client can tell the two apart only by the message text.
                    case DSAClientCore.Models.SelectFolderResult.FailedToCallTray:
                        {
                            _ = Task.Run(async () =>
                            {
                                try
                                {
                                    DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                                    await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.FailedToExecuteByTray, "SeviceHelper failed to open dialog");
                                } catch { }
                            });
                            Logging.TraceError("ServiceHelper failed to call Tray to open folder dialog", GetType(), nameof(OpenFolderDialogResult));
                            break;
                        }
                }
            }
            catch (Exception exception)
            {
                Logging.TraceError(exception, GetType(), nameof(OpenFolderDialogResult));
            }
        }

        /// <summary>
        /// Maps the culture name to a UserLanguage, then stores it through a new
        /// SettingsController. An exception from either step is logged and swallowed, so the caller
        /// gets no sign of failure.
        /// </summary>
        public void SetSystemDefaultLanguage(string currentCultureName)
        {
            try
            {
                Intel.DSA.Common.Rules.Enums.UserLanguage userLanguage = Intel.DSA.CommonCore.Controllers.LocalizationController.GetUserLanguageFromCultureName(currentCultureName);
                DSAClientCore.Controllers.Computer.SettingsController settingsController = new DSAClientCore.Controllers.Computer.SettingsController();
                settingsController.SetSystemDefaultLanguage(userLanguage);
            }
            catch (Exception exception)
            {
                Logging.TraceError(exception, GetType(), nameof(SetSystemDefaultLanguage));
            }
        }

        /// <summary>
        /// Applies a chosen downloads folder in a fixed order: reject blank or over-long input,
        /// reject UNC paths, normalize, skip if unchanged, create or verify, save settings, notify,
        /// then schedule the file move. Each rejection sends InvalidFolderSelected and returns, so
        /// settings are written only after the directory check has passed.
        /// </summary>
        private void HandleFolderSelected(string selectedFolder)
        {
            //Null, empty, and too long
            if (string.IsNullOrWhiteSpace(selectedFolder) || selectedFolder.Length > CrossSolutionCommon.DIRECTORY_SIZE_LIMIT)
            {
                _ = Task.Run(async () =>
                {
                    try
                    {
                        DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                        await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.InvalidFolderSelected, "User chose an invalid directory");
                    } catch { }
                });
                return;
            }

            Logging.TraceInformation("User selected new downloads folder", GetType(), nameof(HandleFolderSelected));

            ISettingsRead settingsReadController = new Intel.DSA.CommonCore.Controllers.Computer.SettingsReadController();
            // The original is read before anything changes, because the delayed move later needs
            // it as the source directory.
            string originalDownloadFolder = settingsReadController.GetDownloadsDirectory();

            // Both paths are made absolute so the equality test below compares like with like. An
            // exception from GetFullPath is not caught in this method: it reaches
            // OpenFolderDialogResult's catch and is logged, and no WebSocket result is sent.
            string fullPathToOriginalDownloadsDirectory = System.IO.Path.GetFullPath(originalDownloadFolder);
            string fullPathToSelectedDirectory = System.IO.Path.GetFullPath(selectedFolder);

            //Do not allow network paths
            if (fullPathToSelectedDirectory.StartsWith(@"\\", StringComparison.Ordinal))
            {
                _ = Task.Run(async () =>
                {
                    try
                    {
                        DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                        await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.InvalidFolderSelected, "User chose an invalid directory");
                    } catch { }
                });
                return;
            }

            // Normalization happens before the equality test, so the converted path is compared,
            // not the raw selection. Any exception from the helper is reported as an invalid
            // folder.
            try
            {
                // Convert path if needed
                fullPathToSelectedDirectory = Intel.DSA.CommonCore.Helpers.Common.AddDsaToPathIfNeeded(fullPathToSelectedDirectory);
            }
            catch
            {
                _ = Task.Run(async () =>
                {
                    try
                    {
                        DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                        await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.InvalidFolderSelected, "User chose an invalid directory");
                    } catch { }
                });
                return;
            }

            // No change so skip modifications
            if (fullPathToSelectedDirectory.Equals(fullPathToOriginalDownloadsDirectory, StringComparison.OrdinalIgnoreCase))
            {
                // An unchanged selection returns without sending any WebSocket result, unlike the
                // other return paths in this method.
                return;
            }

            IFileSystemSafety fileSystemSafety = new Intel.DSA.CommonCore.Controllers.Computer.FileSystemSafetyController(new Intel.DSA.CommonCore.Controllers.Computer.FileSystemController());
            // Starting at false means an exception from the create-or-verify call counts the same
            // as a false result: it is logged and then reported as InvalidFolderSelected.
            bool createSucceeded = false;
            try
            {
                createSucceeded = fileSystemSafety.CreateOrVerifyDsaDownloadsDirectory(fullPathToSelectedDirectory);
            } catch(Exception exception)
            {
                Logging.TraceError("Create Downloads directory failed", exception, GetType(), nameof(HandleFolderSelected));
            }

            if (!createSucceeded)
            {
                _ = Task.Run(async () =>
                {
                    try
                    {
                        DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                        await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.InvalidFolderSelected, "User chose an invalid directory");

                    }
                    catch { }
                });
                return;
            }

            // The three writes run in order, and this method does not undo any write that finished
            // before an exception. An ArgumentException is reported as an invalid folder; any
            // other exception is reported as NewFolderNotSavedToRegistry.
            try
            {
                DSAClientCore.Interfaces.ISettings settingsWriteController = new DSAClientCore.Controllers.Computer.SettingsController();
                settingsWriteController.SetDownloadsDirectoryBase(fullPathToSelectedDirectory);
                settingsWriteController.SetDownloadsDirectoryFallback(false);
                settingsWriteController.SetDsaDirectoryFallback(false);
            } catch(ArgumentException)
            {
                _ = Task.Run(async () =>
                {
                    try
                    {
                        DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                        await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.InvalidFolderSelected, "User chose an invalid directory");
                    }
                    catch { }
                });
                return;
            } catch(Exception)
            {
                _ = Task.Run(async () =>
                {
                    try
                    {
                        DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                        await webSocketController.SendOpenDialogFolderResult(DSAClientCore.Models.WebSocketErrorCode.NewFolderNotSavedToRegistry, "New DSA folder not saved");

                    } catch { }
                });
                return;
            }

            // On success the normalized path is sent, not the raw selection, and it is sent before
            // any files are moved.
            _ = Task.Run(async () =>
            {
                try
                {
                    DSAClientCore.Controllers.DsaWebClient.WebSocketController webSocketController = new DSAClientCore.Controllers.DsaWebClient.WebSocketController();
                    await webSocketController.SendOpenDialogFolderResult(fullPathToSelectedDirectory);
                } catch { }
            });

            // The move runs on its own unobserved task after a two-second delay. The destination
            // is read back from settings, not taken from fullPathToSelectedDirectory, so it is
            // whatever value the settings read returns at that moment.
            _ = Task.Run(async () =>
            {
                await Task.Delay(2000);
                MoveFilesToNewFolder(originalDownloadFolder, settingsReadController.GetDownloadsDirectory());
            });
        }

        /// <summary>
        /// Moves files one at a time. An error on one file is swallowed and the loop continues. An
        /// error in the directory check or the enumeration ends the whole move silently, with
        /// nothing logged.
        /// </summary>
        private void MoveFilesToNewFolder(string oldDirectory, string newDirectory)
        {
            try{
                IFileSystemSafety fileSystemSafety = new Intel.DSA.CommonCore.Controllers.Computer.FileSystemSafetyController(new Intel.DSA.CommonCore.Controllers.Computer.FileSystemController());
                // The whole move is abandoned unless the old directory reports SafeDirectory.
                Intel.DSA.CommonCore.Enums.PathSafetyEnum directorySafety = fileSystemSafety.IsDirectorySafe(oldDirectory, false);
                if (directorySafety != Intel.DSA.CommonCore.Enums.PathSafetyEnum.SafeDirectory)
                {
                    Logging.TraceInformation($"Aborting file move, directory is not safe {directorySafety}", GetType(), nameof(MoveFilesToNewFolder));
                    return;
                }
                // Only top-level files are enumerated; subdirectories and their contents stay in
                // the old folder.
                foreach (string file in System.IO.Directory.EnumerateFiles(oldDirectory))
                {
                    // Opening the file first makes a file held open incompatibly by another
                    // process throw here, so it is skipped. FileShare.Delete leaves the file
                    // movable while this handle is open.
                    try
                    {
                        // Just to ensure it is not locked
                        using(System.IO.FileStream stream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read | System.IO.FileShare.Delete))
                        {
                            // Check that we are allowed to move the file
                            Intel.DSA.CommonCore.Enums.PathSafetyEnum fileSafety = fileSystemSafety.IsFileSafe(file, false);
                            // Only files that pass the file safety check are moved.
                            if (fileSafety != Intel.DSA.CommonCore.Enums.PathSafetyEnum.SafeFile)
                            {
                                continue;
                            }

                            //Check for overwrites
                            string newTargetFilePath = System.IO.Path.Combine(newDirectory, System.IO.Path.GetFileName(file));
                            if (System.IO.File.Exists(newTargetFilePath))
                            {
                                // Only one suffix is tried: if "report.pdf" already exists, the
                                // target becomes "report.pdf.001". If that name is also taken, no
                                // further numbering is attempted.
                                newTargetFilePath += ".001";
                            }

                            //Ensure the new path is safe to use
                            if (fileSystemSafety.IsFileSafe(newTargetFilePath, false) != Intel.DSA.CommonCore.Enums.PathSafetyEnum.SafeFile)
                            {
                                continue;
                            }

                            //Move the file
                            if (!fileSystemSafety.SafeFileMove(file, newDirectory, System.IO.Path.GetFileName(newTargetFilePath)))
                            {
                                // A false result from the move is neither logged nor retried.
                                continue;
                            }
                        }
                    } catch { }
                }
            } catch { }
        }
    }
}

/*
 * Static helpers shared across the client. They cover fixed strings for named-pipe endpoints, tray
 * command words and folder names, invariant date text, and build-kind checks that go through the
 * replaceable BuildKind object. They also compare versions, start and stop Windows services with
 * bounded waits, probe the registry for installed runtimes, and resolve a service name in
 * non-production builds by matching an executable path against the WMI Win32_Service list.
 * Installer logs are copied by running CopyInstallerLogsInternal on each source folder, which
 * tries every file against a fixed sequence of name prefixes through CopyMatchingFile. Many public
 * helpers catch exceptions and report failure through a return value or the log instead of
 * throwing.
 */
using System;
using System.IO;
using System.Globalization;
using System.ServiceProcess;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Management;
using System.Text.RegularExpressions;
using System.Runtime.Versioning;
using Microsoft.Win32;

using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers;

namespace Intel.DSA.CommonCore.Helpers
{
    [SupportedOSPlatform("windows")]
    public static class Common
    {
        #region constants

        #region windows
        public const string IDSA_OS_ID_REGISTRY_NAME = @"DsaId";

        /// <summary>
        /// Month and day are not zero-padded. GetInvariantDate must parse exactly the pattern
        /// GetInvariantDateString writes, so a round trip keeps the date but drops the time of day.
        /// </summary>
        public const string XML_DATE_FORMAT = "M/d/yyyy";

        /// <summary>
        /// The Win32 sentinel handle value (-1) that handle-returning APIs give on failure.
        /// </summary>
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        #endregion

        #region dsa specific
        
        public const string BIOS = "BIOS";
        public const string UNKNOWN_VERSION = "UNKNOWN";

        public const string TRAY_SERVICE_ENDPOINT = "net.pipe://localhost/sydenex/tray";
        public const string UPDATE_SERVICE_ENDPOINT = "net.pipe://localhost/dsaupdate/update";
        public const string DSA_SERVICE_ENDPOINT = "net.pipe://localhost/dsa/dsa";

        public const string INTEL_FOLDER_NAME = "Intel";
        public const string DSA_FOLDER_NAME = "DSA";
        public const string TEMP_FOLDER_NAME = "Temp";

        public const string OPEN_DSA_IN_BROWSER = "openbrowser";
        public const string INSTALL_COMMAND = "install";
        public const string INSTALL_LAUNCH_COMMAND = "installstartup";
        public const string STOP_TRAY_COMMAND = "stoptray";
        public const string OPEN_FOLDER_COMMAND = "openfolder";
        public const string OPEN_ICIP_COMMAND = "openicip";
        public const string OPEN_FOLDER_DIALOG_COMMAND = "openfolderdialog";
        public const string RESTART_TRAY_LOGGING_COMMAND = "restarttraylogging";
        public const string UPDATE_TRAY_LANGUAGE_COMMAND = "updatetraylanguage";

        public const string TRAY_LOG_FILE = "Tray.log";

        //Refer to SydeNexUpdateHandler.cs
        public const string FROM_NOTIF_PARAMETER = "fromnotif";
        public const string UPDATE_NOW_PARAMETER = "updatenow";

        /// <summary>
        /// Seconds, turned into a TimeSpan for each WaitForStatus call. A path with two waits can
        /// therefore block for up to 120 seconds in total.
        /// </summary>
        private const int SERVICE_START_STATE_CHANGE_WAIT_TIME = 60;
        private const int SERVICE_STOP_STATE_CHANGE_WAIT_TIME = 60;
        #endregion
        #endregion

        #region getter setter
        /// <summary>
        /// IsBetaBuild, IsDevBuild, IsProdBuild and GetServiceName all go through this object, so
        /// assigning another IBuildKind changes what they report.
        /// </summary>
        public static IBuildKind BuildKind { get; set; }
        #endregion

        /// <summary>
        /// Runs before any member of Common is first used, so BuildKind is never null unless code
        /// later assigns null to it.
        /// </summary>
        static Common()
        {
            BuildKind = new BuildKindController();
        }
        #region static methods
        #region constants conversions
        public static string GetInvariantDateString(DateTime date)
        {
            return date.ToString(XML_DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        public static DateTime GetInvariantDate(string dateString)
        {
            // XmlConvert.ToDateTime throws a FormatException when the text does not match the
            // M/d/yyyy pattern, and this method does not catch it.
            return System.Xml.XmlConvert.ToDateTime(dateString, XML_DATE_FORMAT);
        }
        #endregion

        #region build kind
        public static bool IsBetaBuild()
        {
            return BuildKind.IsBetaBuild();
        }

        public static bool IsDevBuild()
        {
            return BuildKind.IsDevBuild();
        }

        public static bool IsProdBuild()
        {
            return BuildKind.IsProdBuild();
        }
        #endregion

        #region compare versions
        /// <summary>
        /// Returns the CompareTo sign of the first component that differs: negative when installed
        /// is older, 0 when equal, positive when installed is newer. An empty installed array gives
        /// -1 and an empty update array gives 1. A null array throws inside the try, is logged, and
        /// yields -1.
        /// </summary>
        public static int CompareVersions(int[] installedVersionComponents, int[] updateVersionComponents,
            ILogging logger)
        {
            int comparison = -1;
            try
            {
                // An empty installed array returns -1 here, with no warning logged.
                if (installedVersionComponents.SequenceEqual(new int[] { }))
                {
                    return comparison;
                }

                //Treat empty version component arrays as invalid.
                if (installedVersionComponents.Length == 0 && updateVersionComponents.Length == 0)
                {
                    logger?.TraceWarning("UpdateVersion and InstalledVersion are not valid, " +
                        "installedVersionComponents and updateVersionComponents are empty", typeof(Common),
                        nameof(CompareVersions));
                    return comparison;
                }

                if (installedVersionComponents.Length == 0)
                {
                    logger?.TraceWarning("InstalledVersion is not valid, installedVersionComponents is empty",
                        typeof(Common), nameof(CompareVersions));
                    return comparison;
                }

                if (updateVersionComponents.Length == 0)
                {
                    logger?.TraceWarning("UpdateVersion is not valid, updateVersionComponents is empty",
                        typeof(Common), nameof(CompareVersions));
                    // Installed has components but the update has none, so installed is treated as
                    // the newer one.
                    return 1;
                }

                // The shorter array is padded with zeros so both arrays have equal length. For
                // example, installed [10,2] and update [10,2,5] become [10,2,0] and [10,2,5], and
                // the loop stops at index 2 with -1. Array.Resize only rebinds the local
                // parameter, so the caller's array keeps its length.
                if (installedVersionComponents.Length < updateVersionComponents.Length)
                {
                    int oldLength = installedVersionComponents.Length;
                    Array.Resize(ref installedVersionComponents, updateVersionComponents.Length);
                    for (int i = oldLength; i < installedVersionComponents.Length; i++)
                    {
                        installedVersionComponents[i] = 0;
                    }
                }
                else if (updateVersionComponents.Length < installedVersionComponents.Length)
                {
                    int oldLength = updateVersionComponents.Length;
                    Array.Resize(ref updateVersionComponents, installedVersionComponents.Length);
                    for (int i = oldLength; i < updateVersionComponents.Length; i++)
                    {
                        updateVersionComponents[i] = 0;
                    }
                }

                comparison = 0;
                int counter = 0;
                // The loop stops at the first unequal component. If every component matches,
                // comparison stays 0.
                while (comparison == 0 && counter < installedVersionComponents.Length)
                {
                    int installedComponent = installedVersionComponents[counter];
                    int updateComponent = updateVersionComponents[counter];

                    comparison = installedComponent.CompareTo(updateComponent);
                    counter++;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the current comparison is returned, which is -1 if the
                // failure came before the loop.
                logger?.TraceError(ex, typeof(Common), nameof(CompareVersions));
            }
            return comparison;
        }

        /// <summary>
        /// Determine which version string is newer.
        /// </summary>
        /// <param name="version1"></param>
        /// <param name="version2"></param>
        /// <returns>Returns 1 if version1 is newer, 0 if they are equal, and -1 if version2 is newer</returns>
        public static int CompareVersionStrings(string version1, string version2, ILogging logging)
        {
            /*
             * Given a valid versioning string, uses built-in functionality to determine which is newer.
             * Otherwise, compares the numbers within the versioning string
             * Valid versioning strings are e.g. "10.11.0.1"
             */
            try
            {
                // The Version constructor throws on null, on fewer than two or more than four
                // parts, and on non-numeric or negative parts, and any of these sends control to
                // the catch fallback. Missing parts count as lower here, so "1.2" against "1.2.0"
                // returns -1.
                Version installed_version = new Version(version1);
                Version available_version = new Version(version2);

                if (installed_version > available_version)
                {
                    return 1;
                }
                else if (installed_version == available_version)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                // The fallback turns each string into integer components through
                // MaskController.ApplyComparisonMask and compares them with CompareVersions. No
                // logger is passed, so its warnings are not written.
                int[] first = MaskController.ApplyComparisonMask(version1, null, logging);
                int[] second = MaskController.ApplyComparisonMask(version2, null, logging);
                return CompareVersions(first, second, null);
            }
        }
        #endregion

        /// <summary>
        /// These process-wide values start null until other code assigns them.
        /// </summary>
        public static string DsaVersionString { get; set; }
        public static Version DsaVersion { get; set; }
        public static string InstallationId { get; set; }

        /// <summary>
        /// Appends " (REV C)" for the four listed values and " (REV D)" for anything else. For
        /// example, "3B" becomes "3B (REV C)", and a null input becomes " (REV D)".
        /// </summary>
        public static string TranslateDualBandRevision(String revisionValue)
        {
            // This will be done because OS is returning REV_B for REV_C. 
            // REV_D still will be same as REV_B
            if (revisionValue == "3B" || revisionValue == "43" || revisionValue == "48" || revisionValue == "50")
            {
                return revisionValue + " (REV C)";
            }
            else
            {
                return revisionValue + " (REV D)";
            }
        }

        // Starts windows service if it is stopped or paused.
        public static bool StartService(string serviceName, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                // Reading Status for a service name that does not exist throws, and the general
                // catch below turns that into false with a message.
                using (ServiceController service = new ServiceController(serviceName))
                {
                    // Each of the seven controller states has its own path toward Running. A
                    // pending state is first allowed to settle before Start or Continue is issued.
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            break;
                        case ServiceControllerStatus.Paused:
                            service.Continue();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME)); // Adding the waitforstatus to check appropriate status
                            break;
                        case ServiceControllerStatus.StartPending:
                        case ServiceControllerStatus.ContinuePending:
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            break;
                        // The code waits for Paused before calling Continue, so Continue is only
                        // sent to a service that has finished pausing.
                        case ServiceControllerStatus.PausePending:
                            service.WaitForStatus(ServiceControllerStatus.Paused, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            service.Continue();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME)); // Adding the waitforstatus to check appropriate status
                            break;
                        // A stop in progress must reach Stopped before Start can be issued.
                        case ServiceControllerStatus.StopPending:
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            break;
                        case ServiceControllerStatus.Running:
                            // do nothing.
                            break;
                    }
                }
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                // WaitForStatus throws this timeout type when any single wait exceeds 60 seconds.
                // It is caught before the general catch so the message can name the wait time.
                errorMessage = $"Failed to start {serviceName} within {SERVICE_START_STATE_CHANGE_WAIT_TIME} seconds";
                return false;
            }
            catch (Exception e)
            {
                // The full exception text, including the stack trace, is placed in errorMessage.
                errorMessage = $"Failed to start {serviceName}: {e}";
                return false;
            }

            return true;
        }

        // Stops windows service if it is running.
        public static bool StopService(string serviceName, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    // Each state is driven toward Stopped. Already Stopped returns true without
                    // any call.
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            // do nothing.
                            break;
                        case ServiceControllerStatus.Running:
                        case ServiceControllerStatus.Paused:
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_STOP_STATE_CHANGE_WAIT_TIME));
                            break;
                        // A service that is starting or resuming is first allowed to reach
                        // Running, so Stop is only issued from a settled state.
                        case ServiceControllerStatus.StartPending:
                        case ServiceControllerStatus.ContinuePending:
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_STOP_STATE_CHANGE_WAIT_TIME));
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_STOP_STATE_CHANGE_WAIT_TIME));
                            break;
                        case ServiceControllerStatus.PausePending:
                            service.WaitForStatus(ServiceControllerStatus.Paused, TimeSpan.FromSeconds(SERVICE_STOP_STATE_CHANGE_WAIT_TIME));
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_STOP_STATE_CHANGE_WAIT_TIME));
                            break;
                        // A stop already in progress only needs waiting, and no second Stop is
                        // sent.
                        case ServiceControllerStatus.StopPending:
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_STOP_STATE_CHANGE_WAIT_TIME));
                            break;
                    }
                }
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                errorMessage = $"Failed to stop {serviceName} within {SERVICE_STOP_STATE_CHANGE_WAIT_TIME} seconds";
                return false;
            }
            catch (Exception e)
            {
                errorMessage = $"Failed to stop {serviceName}: {e}";
                return false;
            }

            return true;
        }

        public static bool IsDotNetFx462Installed()
        {
            // release stays null if the lookup throws. A null never satisfies the >= test below,
            // so the method then returns false.
            int? release = null;
            try
            {
                release = GetDotNetRelease();
            }
            catch (Exception e)
            {
                Global.Logging.TraceWarning(e, typeof(Common), nameof(IsDotNetFx462Installed));
            }

            // Any Release value at or above this threshold returns true.
            int minRelease = 394802; //462 release
            return release >= minRelease;
        }

        /// <summary>
        /// Reads the same registry path twice, with the third argument to GetRegistryKey set to
        /// true and then false. It returns true as soon as any value name under the key starts with
        /// "8.". An exception in the first attempt is logged and the second attempt still runs.
        /// </summary>
        public static bool IsDotNet8Installed()
        {
            try
            {
                RegistryKey dotnetKeyX64 = Global.Registry.GetRegistryKey(
                    RegistryHive.LocalMachine,
                    @"SOFTWARE\dotnet\Setup\InstalledVersions\x86\sharedfx\Microsoft.NETCore.App", true, false);
                if (dotnetKeyX64 != null)
                {
                    // Value names are checked here, not subkey names.
                    string[] subKeyNames = dotnetKeyX64.GetValueNames();

                    foreach (string subKeyName in subKeyNames)
                    {
                        if (subKeyName.StartsWith("8."))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Global.Logging.TraceWarning(e, typeof(Common), nameof(IsDotNet8Installed));
            }

            try
            {
                RegistryKey dotnetKeyX86 = Global.Registry.GetRegistryKey(
                    RegistryHive.LocalMachine,
                    @"SOFTWARE\dotnet\Setup\InstalledVersions\x86\sharedfx\Microsoft.NETCore.App", false, false);
                if (dotnetKeyX86 != null)
                {
                    string[] subKeyNames = dotnetKeyX86.GetValueNames();

                    foreach (string subKeyName in subKeyNames)
                    {
                        if (subKeyName.StartsWith("8."))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Global.Logging.TraceWarning(e, typeof(Common), nameof(IsDotNet8Installed));
            }

            return false;
        }

        /// <summary>
        /// Production builds return defaultServiceName at once. Other builds look for the other
        /// project's executable under a bin\Debug folder, then under bin\x86\Debug. They return the
        /// Name of the first Win32_Service whose PathName equals that path, ignoring case. A
        /// PathName with quotes or arguments does not match, and any miss or exception falls back
        /// to defaultServiceName.
        /// </summary>
        public static string GetServiceName(string selfProjectName, string serviceToGetProjectName,
            string serviceToGetFilename, string defaultServiceName)
        {
            if (!IsProdBuild())
            {
                try
                {
                    // CodeBase is a file URI, so it is parsed as a Uri and LocalPath is used to
                    // get a plain directory path.
                    string callingAssemblyPath = Assembly.GetExecutingAssembly().CodeBase;
                    Uri callingAssemblyUri = new Uri(callingAssemblyPath);
                    string callingAssemblyDirectory = Path.GetDirectoryName(callingAssemblyUri.LocalPath);
                    // The marker is the fixed folder name followed by selfProjectName\bin. If the
                    // running assembly does not sit under that layout, the warning branch below is
                    // taken.
                    string compareString = Path.Combine("applications.support.os-agnostic.dsa.dsa-client", selfProjectName, "bin");
                    int index = callingAssemblyDirectory.IndexOf(compareString, StringComparison.OrdinalIgnoreCase);
                    if (index > -1)
                    {
                        // Keeps the path up to and including the fixed folder name. For example,
                        // "...\<marker>\Self\bin\Debug" becomes "...\<marker>", which then gets
                        // "\Other\bin\Debug" and the file name appended.
                        string parentDirectory = callingAssemblyDirectory.Substring(0,
                            index + "applications.support.os-agnostic.dsa.dsa-client".Length);
                        string serviceDirectory = Path.Combine(parentDirectory, serviceToGetProjectName, "bin", "Debug");
                        string pathToCheck = Path.Combine(serviceDirectory, serviceToGetFilename);
                        if (!File.Exists(pathToCheck))
                        {
                            Global.Logging.TraceWarning($"No file with path {pathToCheck} found. Trying x86",
                                typeof(Common), nameof(GetServiceName));
                            serviceDirectory = Path.Combine(parentDirectory, serviceToGetProjectName, "bin", "x86", "Debug");
                            pathToCheck = Path.Combine(serviceDirectory, serviceToGetFilename);
                        }

                        if (File.Exists(pathToCheck))
                        {
                            WmiSearchController wmiSearch = new WmiSearchController(Global.Logging)
                            {
                                SuppressLogging = true
                            };

                            // Every installed service is listed, and SuppressLogging is set on the
                            // searcher.
                            List<WmiInstance> instances = wmiSearch.ExecuteWmiQuery("root\\CIMV2", "SELECT * FROM Win32_Service");
                            foreach (WmiInstance instance in instances)
                            {
                                WmiProperty property = instance.Properties["PathName"];
                                if (pathToCheck.Equals(property.Value as string, StringComparison.OrdinalIgnoreCase))
                                {
                                    return instance.Properties["Name"].Value as string;
                                }
                            }

                            Global.Logging.TraceWarning($"No service with path {pathToCheck} found", typeof(Common), nameof(GetServiceName));
                        }
                        else
                        {
                            Global.Logging.TraceWarning($"No file with path {pathToCheck} found", typeof(Common), nameof(GetServiceName));
                        }
                    }
                    else
                    {
                        Global.Logging.TraceWarning($"{callingAssemblyDirectory} doesn't have {compareString}", typeof(Common),
                            nameof(GetServiceName));
                    }
                }
                catch (Exception e)
                {
                    Global.Logging.TraceError(e, typeof(Common), nameof(GetServiceName));
                }
            }

            return defaultServiceName;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the input is longer than
        /// CrossSolutionCommon.DIRECTORY_SIZE_LIMIT. Because the check runs before "\DSA" is
        /// appended, the returned path can be up to four characters over that limit.
        /// </summary>
        public static string AddDsaToPathIfNeeded(string normalizedSelectedFolder)
        {
            if (normalizedSelectedFolder.Length > CrossSolutionCommon.DIRECTORY_SIZE_LIMIT)
            {
                throw new ArgumentOutOfRangeException(nameof(normalizedSelectedFolder));
            }

            // The match ignores case, so "D:\Apps\dsa" is returned unchanged and "D:\Apps" becomes
            // "D:\Apps\DSA". A trailing separator defeats the match, so "D:\Apps\DSA\" becomes
            // "D:\Apps\DSA\DSA".
            if (!normalizedSelectedFolder.EndsWith(@"\" + DSA_FOLDER_NAME, StringComparison.OrdinalIgnoreCase))
            {
                normalizedSelectedFolder = Path.Combine(normalizedSelectedFolder, DSA_FOLDER_NAME);
            }

            return normalizedSelectedFolder;
        }

        /// <summary>
        /// Copies from the current user's temp folder and then from the Windows SystemTemp folder.
        /// An exception during the first folder skips the second, and all exceptions are swallowed.
        /// </summary>
        public static void CopySystemInstallerLogs()
        {
            try
            {
                CopyInstallerLogsInternal(Path.GetTempPath());

                string rootDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                string systemTempDirectory = Path.Combine(rootDirectory, "SystemTemp");
                CopyInstallerLogsInternal(systemTempDirectory);
            }
            catch
            {
            }
        }

        public static void CopyInstallerLogs()
        {
            try
            {
                CopyInstallerLogsInternal(Path.GetTempPath());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns null when the value is missing, is empty, or the read throws. Only the throwing
        /// case is logged.
        /// </summary>
        public static string GetMsvcVersion()
        {
            try
            {
                string version = Global.Registry.GetStringValue(RegistryHive.LocalMachine,
                    @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\X64", "Version");
                if (string.IsNullOrEmpty(version))
                {
                    return null;
                }

                return version;
            }
            catch (Exception e)
            {
                Global.Logging.TraceError(e, typeof(Common), nameof(GetMsvcVersion));
                return null;
            }
        }
        #endregion

        #region helper methods

        /// <summary>
        /// The destination directory comes from settings on each call. A source folder that cannot
        /// be listed is skipped silently.
        /// </summary>
        private static void CopyInstallerLogsInternal(string path)
        {
            ISettingsRead settingsRead = new SettingsReadController();
            string installsDirectory = settingsRead.GetDsaInstallsLogDirectory();

            string[] filePaths;
            try
            {
                filePaths = Directory.GetFiles(path);
            }
            catch
            {
                return;
            }

            FileSystemSafetyController fileSafety = new FileSystemSafetyController(new FileSystemController());
            foreach (string filePath in filePaths)
            {
                try
                {
                    // Files the safety check does not report as SafeFile are never read.
                    if (fileSafety.IsFileSafe(filePath) != PathSafetyEnum.SafeFile)
                    {
                        continue;
                    }

                    FileInfo fileInfo = new FileInfo(filePath);
                    // The prefix and extension pairs are tried in this order, and a true result
                    // stops further checks for that file. Per-file exceptions are swallowed so one
                    // bad file does not stop the rest.
                    if (CopyMatchingFile(installsDirectory, fileInfo, "Intel®_Driver_&_Support_Assistant", ".log"))
                    {
                        continue;
                    }

                    if (CopyMatchingFile(installsDirectory, fileInfo, "Microsoft_.NET_Core_Runtime", ".log"))
                    {
                        continue;
                    }

                    if (CopyMatchingFile(installsDirectory, fileInfo, "dd_vcredist_amd64", ".log"))
                    {
                        continue;
                    }
                    if (CopyMatchingFile(installsDirectory, fileInfo, "dd_vcredist_x86", ".log"))
                    {
                        continue;
                    }
                    if (CopyMatchingFile(installsDirectory, fileInfo, "Microsoft .NET Framework", ".html"))
                    {
                        continue;
                    }
                    CopyMatchingFile(installsDirectory, fileInfo, "dd_NetFx", ".txt");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads the Release integer from the .NET Framework v4 Client setup key. Exceptions are
        /// not caught here but by the caller.
        /// </summary>
        private static int? GetDotNetRelease()
        {
            RegistryKey ndpKey = Global.Registry.GetRegistryKey(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Net Framework Setup\NDP\v4\Client", false, false);
            return Global.Registry.GetIntValue(ndpKey, "Release");
        }

        /// <summary>
        /// Returns false when the name prefix or the extension does not match, ignoring case.
        /// FileInfo.Extension includes the dot, so callers pass ".log" and not "log". It also
        /// returns false when the destination already exists. Otherwise it returns true, whether or
        /// not a copy was written.
        /// </summary>
        internal static bool CopyMatchingFile(string installsDirectory, FileInfo fileInfo, string fileNamePrefix, string filenameExtension)
        {
            if (!fileInfo.Name.StartsWith(fileNamePrefix, StringComparison.OrdinalIgnoreCase) || !filenameExtension.Equals(fileInfo.Extension, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // There can be invalid characters, especially from WMIC.
            string sanitizedName = Regex.Replace(fileInfo.Name, "[^a-zA-Z0-9_.]+", "_");

            // Every run of characters other than ASCII letters, digits, underscore and dot becomes
            // a single "_". For example, "Microsoft .NET Framework Setup.html" becomes
            // "Microsoft_.NET_Framework_Setup.html".
            string destinationPath = Path.Combine(installsDirectory, sanitizedName);
            IFileSystemSafety fileSafety = new FileSystemSafetyController(new FileSystemController());
            PathSafetyEnum pathSafety = fileSafety.IsFileSafe(destinationPath);
            // When the destination is not judged SafeFile, nothing is written but the method still
            // returns true, so the caller stops trying other prefixes.
            if (pathSafety == PathSafetyEnum.SafeFile)
            {
                if (File.Exists(destinationPath))
                {
                    // Don't copy the same file multiple times.
                    return false;
                }

                // The whole file is read into memory so user folder names can be masked before the
                // copy is written.
                string text = File.ReadAllText(fileInfo.FullName);
                // ex "C:\Users\<user>\AppData\...
                string userDirectoryPattern = @"(?<!\w)\.*\\Users\\([^\\]*)\\.*(?!\w)";
                // Group 1 is the path segment right after "\Users\". Every occurrence of that text
                // anywhere in the file becomes "XXXX", not only the one inside the path. The
                // trailing .* runs to the end of the line, so each line yields at most one match.
                foreach (Match match in Regex.Matches(text, userDirectoryPattern))
                {
                    if (match.Success && match.Groups.Count > 1)
                    {
                        // We replace <user> with X's as should not need it, but it may be useful for development etc..
                        text = text.Replace(match.Groups[1].Value, "XXXX");
                    }
                }
                File.WriteAllText(destinationPath, text);
            }

            return true;
        }
        #endregion
    }
}

/*
 * Shared Windows helpers for the client: build-kind checks routed through a replaceable BuildKind
 * object, version and date comparison, starting and stopping services with bounded waits, registry
 * probes for installed runtimes, and copying installer logs with user names masked. Most methods
 * catch their own exceptions and report failure as a return value, a null, an error message or a
 * log entry rather than throwing; AddDsaToPathIfNeeded and GetInvariantDate do throw. Log copying
 * goes from CopySystemInstallerLogs or CopyInstallerLogs into CopyInstallerLogsInternal, which
 * filters each file through a safety check and then tries CopyMatchingFile once per known prefix
 * and extension.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Xml;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models;
using Microsoft.Win32;
using static Intel.DSA.CommonCore.Global;

namespace Intel.DSA.CommonCore.Helpers
{
    /// <summary>
    /// Marks every member as Windows-only, which matches its use of the service controller, WMI and
    /// the registry.
    /// </summary>
    [SupportedOSPlatform("windows")]

    public static class Common
    {
        public const string IDSA_OS_ID_REGISTRY_NAME = "DsaId";

        /// <summary>
        /// Month and day carry no leading zero and the year has four digits; both date helpers use
        /// this one pattern so a written date reads back the same way.
        /// </summary>
        public const string XML_DATE_FORMAT = "M/d/yyyy";

        /// <summary>
        /// Win32 sentinel handle value, -1 as a pointer, that handle-returning native calls give on
        /// failure.
        /// </summary>
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        public const string BIOS = "BIOS";

        public const string UNKNOWN_VERSION = "UNKNOWN";

        public const string TRAY_SERVICE_ENDPOINT = "net.pipe://localhost/sydenex/tray";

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

        public const string FROM_NOTIF_PARAMETER = "fromnotif";

        public const string UPDATE_NOW_PARAMETER = "updatenow";

        // Wait time for setting a service into Start state.
        const int SERVICE_START_STATE_CHANGE_WAIT_TIME = 60;

        // Wait time for correctly setting a service into Stop state.
        const int SERVICE_STOP_STATE_CHANGE_WAIT_TIME = 60;

        // Name of the repository folder that holds the dev builds
        const string DSA_CLIENT_REPOSITORY_NAME = "applications.support.os-agnostic.dsa.dsa-client";


        /// <summary>
        /// Every IsBetaBuild, IsDevBuild and IsProdBuild call forwards to this object, so assigning
        /// another IBuildKind changes all three and, through IsProdBuild, whether GetServiceName
        /// searches for a dev service.
        /// </summary>
        public static IBuildKind BuildKind { get; set; } = new BuildKindController();


        /// <summary>
        /// Formats with the invariant culture, so the separator stays '/' whatever the current
        /// culture is.
        /// </summary>
        public static string GetInvariantDateString(DateTime date) =>
            date.ToString(XML_DATE_FORMAT, CultureInfo.InvariantCulture);

        /// <summary>
        /// Parses only text in XML_DATE_FORMAT; any other layout makes XmlConvert throw a
        /// FormatException, which is not caught here.
        /// </summary>
        public static DateTime GetInvariantDate(string dateString) =>
            XmlConvert.ToDateTime(dateString, XML_DATE_FORMAT);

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

        /// <summary>
        /// Returns a negative value when the installed version is older, zero when equal and
        /// positive when newer; any failure, including null arrays, ends in the catch and returns
        /// -1.
        /// </summary>
        public static int CompareVersions(int[] installedVersionComponents, int[] updateVersionComponents, ILogging logger)
        {
            int valueToReturn = -1;
            try
            {
                // An empty installed list returns -1 at once; a null array throws here and is
                // caught below, also giving -1.
                if (installedVersionComponents.SequenceEqual(new int[] { }))
                {
                    return valueToReturn;
                }

                if (installedVersionComponents.Length == 0 && updateVersionComponents.Length == 0)
                {
                    logger?.TraceWarning("UpdateVersion and InstalledVersion are not valid, installedVersionComponents and updateVersionComponents are empty", typeof(Common));
                    return valueToReturn;
                }

                // Empty installed means the update counts as newer (-1); empty update means the
                // installed version counts as newer (1).
                if (installedVersionComponents.Length == 0)
                {
                    logger?.TraceWarning("InstalledVersion is not valid, installedVersionComponents is empty", typeof(Common));
                    return valueToReturn;
                }
                else if (updateVersionComponents.Length == 0)
                {
                    logger?.TraceWarning("UpdateVersion is not valid, updateVersionComponents is empty", typeof(Common));
                    return 1;
                }

                // Pads the shorter list with trailing zeros so both have equal length;
                // Array.Resize allocates a new array, so the caller's array is left unchanged.
                // Example: [1,2] against [1,2,0] becomes [1,2,0] against [1,2,0] and compares
                // equal.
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

                // Walks components left to right and stops at the first difference. Example:
                // [1,3,0] against [1,2,9] gives 3.CompareTo(2), a positive value, at index 1, so
                // the installed version is newer.
                valueToReturn = 0;
                for (int i = 0; valueToReturn == 0 && i < installedVersionComponents.Length; i++)
                {
                    int installedComponent = installedVersionComponents[i];
                    int updateComponent = updateVersionComponents[i];
                    valueToReturn = installedComponent.CompareTo(updateComponent);
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the result at its last value, which is -1 when it happens
                // before the comparison loop.
                logger?.TraceError(ex, typeof(Common));
            }

            return valueToReturn;
        }

        /// <summary>
        /// Returns 1, 0 or -1 by System.Version comparison when both strings parse as a Version,
        /// that is two to four numeric parts.
        /// </summary>
        public static int CompareVersionStrings(string version1, string version2, ILogging? logging)
        {
            try
            {
                Version v1 = new Version(version1);
                Version v2 = new Version(version2);
                if (v1 > v2) return 1;
                if (v1 == v2) return 0;
                if (v1 < v2) return -1;
            }
            catch
            {
                // Strings that Version cannot parse, such as a single number, one with letters, or
                // null, are turned into int arrays by MaskController and compared component by
                // component without a logger.
                int[] version1Ints = MaskController.ApplyComparisonMask(version1, null, logging);
                int[] version2Ints = MaskController.ApplyComparisonMask(version2, null, logging);
                return CompareVersions(version1Ints, version2Ints, null);
            }

            return 0;
        }

        public static string DsaVersionString { get; set; }

        public static Version DsaVersion { get; set; }

        public static string InstallationId { get; set; }

        /// <summary>
        /// Maps the four listed revision codes to REV C and every other value to REV D: '43' gives
        /// '43 (REV C)', '4A' gives '4A (REV D)'.
        /// </summary>
        public static string TranslateDualBandRevision(string revisionValue)
        {
            if (revisionValue == "3B" || revisionValue == "43" || revisionValue == "48" || revisionValue == "50")
            {
                return revisionValue + " (REV C)";
            }

            return revisionValue + " (REV D)";
        }

        /// <summary>
        /// Brings a service to Running from any of its seven states; each wait lasts at most
        /// SERVICE_START_STATE_CHANGE_WAIT_TIME seconds, so the two-wait cases can take twice that.
        /// Returns false with errorMessage set on timeout or any other exception, for example when
        /// no service has that name.
        /// </summary>
        public static bool StartService(string serviceName, out string errorMessage)
        {
            errorMessage = null;

            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            break;

                        case ServiceControllerStatus.Paused:
                            service.Continue();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            break;

                        case ServiceControllerStatus.StartPending:
                        case ServiceControllerStatus.ContinuePending:
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            break;

                        // A pausing service cannot be continued until it reaches Paused, so that
                        // state is awaited first.
                        case ServiceControllerStatus.PausePending:
                            service.WaitForStatus(ServiceControllerStatus.Paused, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            service.Continue();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            break;

                        // A stopping service must finish stopping before Start can be called on
                        // it.
                        case ServiceControllerStatus.StopPending:
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_START_STATE_CHANGE_WAIT_TIME));
                            break;

                        case ServiceControllerStatus.Running:
                            // Nothing to do
                            break;
                    }
                }
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                errorMessage = $"Failed to start {serviceName} within {SERVICE_START_STATE_CHANGE_WAIT_TIME} seconds";
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = $"Failed to start {serviceName}: {ex}";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counterpart of StartService that drives the service to Stopped, with the same per-wait
        /// limit and the same error reporting through the return value and errorMessage.
        /// </summary>
        public static bool StopService(string serviceName, out string errorMessage)
        {
            errorMessage = null;

            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            // Nothing to do
                            break;

                        case ServiceControllerStatus.Running:
                        case ServiceControllerStatus.Paused:
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_STOP_STATE_CHANGE_WAIT_TIME));
                            break;

                        // A starting or resuming service is allowed to reach Running before it is
                        // asked to stop.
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
            catch (Exception ex)
            {
                errorMessage = $"Failed to stop {serviceName}: {ex}";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A failed read or a missing key or value leaves netFxVersion null, and the lifted
        /// comparison null &gt;= minVersion is false, so the method then returns false.
        /// </summary>
        public static bool IsDotNetFx462Installed()
        {
            int? netFxVersion = null;

            try
            {
                netFxVersion = GetDotNetRelease();
            }
            catch (Exception ex)
            {
                Logging.TraceWarning(ex, typeof(Common));
            }

            const int minVersion = 394802;

            return netFxVersion >= minVersion;
        }

        /// <summary>
        /// Looks for any value name starting with '8.' (for example '8.0.1') under the NETCore.App
        /// key, trying the lookup first with the third GetRegistryKey argument true and then false;
        /// a throw or no match in the first try falls through to the second, and false comes only
        /// when both find nothing.
        /// </summary>
        public static bool IsDotNet8Installed()
        {
            try
            {
                RegistryKey? dotNet = Global.Registry.GetRegistryKey(RegistryHive.LocalMachine, @"SOFTWARE\dotnet\Setup\InstalledVersions\x86\sharedfx\Microsoft.NETCore.App", true, false);

                if (dotNet is not null)
                {
                    string[] values = dotNet.GetValueNames();

                    foreach (string value in values)
                    {
                        if (value.StartsWith("8."))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.TraceWarning(ex, typeof(Common));
            }

            try
            {
                RegistryKey? dotNet = Global.Registry.GetRegistryKey(RegistryHive.LocalMachine, @"SOFTWARE\dotnet\Setup\InstalledVersions\x86\sharedfx\Microsoft.NETCore.App", false, false);

                if (dotNet is not null)
                {
                    string[] values = dotNet.GetValueNames();

                    foreach (string value in values)
                    {
                        if (value.StartsWith("8."))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.TraceWarning(ex, typeof(Common));
            }

            return false;
        }

        /// <summary>
        /// In production returns defaultServiceName unchanged. Otherwise it finds the repository
        /// folder from this assembly's location, expects the other project's Debug output inside
        /// it, and returns the name of the installed service whose PathName equals that file path;
        /// any miss or error falls back to defaultServiceName.
        /// </summary>
        public static string GetServiceName(string selfProjectName, string serviceToGetProjectName, string serviceToGetFilename, string defaultServiceName)
        {
            if (!IsProdBuild())
            {
                // Set the name of the service running from the project
                try
                {
                    // Get file path of the current executable
                    string executableCodeBasePath = Assembly.GetExecutingAssembly().CodeBase;

                    // CodeBase is a file URI, so it is converted to a local path before the
                    // directory is taken.
                    Uri executableUri = new Uri(executableCodeBasePath);

                    string executablePath = Path.GetDirectoryName(executableUri.LocalPath);

                    // What we need until the project name, since the rest of it will be different in dev or repo builds
                    string dsaClientBinPath = Path.Combine(DSA_CLIENT_REPOSITORY_NAME, selfProjectName, "bin");
                    // Example: an executable under C:\src\ followed by the repository name,
                    // \ProjA\bin\Debug, with selfProjectName ProjA, matches at the repository
                    // folder, and repoNamePath becomes C:\src\ plus the repository name.
                    int repoNameIndex = executablePath.IndexOf(dsaClientBinPath, StringComparison.OrdinalIgnoreCase);

                    if (repoNameIndex > -1)
                    {
                        // This is the path up to and including the repository folder
                        string repoNamePath = executablePath.Substring(0, repoNameIndex + DSA_CLIENT_REPOSITORY_NAME.Length);

                        // This is the path to where the desired service executable should be in a dev build
                        string serviceExePath = Path.Combine(repoNamePath, serviceToGetProjectName, "bin", "Debug");
                        string fileToCheck = Path.Combine(serviceExePath, serviceToGetFilename);

                        if (!File.Exists(fileToCheck))
                        {
                            // Check the x86 folder too
                            Logging.TraceWarning("No file with path " + fileToCheck + " found. Trying x86", typeof(Common));

                            serviceExePath = Path.Combine(repoNamePath, serviceToGetProjectName, "bin", "x86", "Debug");
                            fileToCheck = Path.Combine(serviceExePath, serviceToGetFilename);
                        }

                        // Check if the file exists
                        if (File.Exists(fileToCheck))
                        {
                            // Get a list of all the installed services
                            WmiSearchController wmiSearch = new WmiSearchController(Logging);
                            wmiSearch.SuppressLogging = true;

                            List<WmiInstance> services = wmiSearch.ExecuteWmiQuery(@"root\CIMV2", "SELECT * FROM Win32_Service", null);

                            // loop over all the services
                            foreach (WmiInstance service in services)
                            {
                                // The comparison is exact apart from letter case, so a PathName
                                // holding anything besides the bare path does not match.
                                WmiProperty property = service.Properties["PathName"];

                                // The service path matches the dev build executable
                                if (fileToCheck.Equals(property.Value as string, StringComparison.OrdinalIgnoreCase))
                                {
                                    return service.Properties["Name"].Value as string;
                                }
                            }
                            Logging.TraceWarning("No service with path " + fileToCheck + " found", typeof(Common));
                        }
                        else
                        {
                            Logging.TraceWarning("No file with path " + fileToCheck + " found", typeof(Common));
                        }
                    }
                    else
                    {
                        Logging.TraceWarning(executablePath + " doesn't have " + dsaClientBinPath, typeof(Common));
                    }
                }
                catch (Exception ex)
                {
                    Logging.TraceError(ex, typeof(Common));
                }

                // Didn't find the service, so return the default name specified by the caller
                return defaultServiceName;
            }
            else
            {
                // Prod case, service name should not change
                return defaultServiceName;
            }
        }

        /// <summary>
        /// Appends the DSA folder unless the path already ends with \DSA in any letter case:
        /// C:\Tools becomes C:\Tools\DSA, while C:\Tools\dsa is returned as is.
        /// </summary>
        public static string AddDsaToPathIfNeeded(string normalizedSelectedFolder)
        {
            // Reject paths longer than 256 characters before appending the DSA folder.
            if (normalizedSelectedFolder.Length > 256)
            {
                throw new ArgumentOutOfRangeException(nameof(normalizedSelectedFolder));
            }

            if (!normalizedSelectedFolder.EndsWith(@"\DSA", StringComparison.OrdinalIgnoreCase))
            {
                normalizedSelectedFolder = Path.Combine(normalizedSelectedFolder, DSA_FOLDER_NAME);
            }

            return normalizedSelectedFolder;
        }

        /// <summary>
        /// Scans the current temp folder and then the SystemTemp folder under Windows; a failure in
        /// the first scan also skips the second.
        /// </summary>
        public static void CopySystemInstallerLogs()
        {
            try
            {
                CopyInstallerLogsInternal(Path.GetTempPath());

                string windowsPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                string system32InstallerLogsPath = Path.Combine(windowsPath, "SystemTemp");
                CopyInstallerLogsInternal(system32InstallerLogsPath);
            }
            catch
            {
                // Failures to copy installer logs are ignored.
            }
        }

        /// <summary>
        /// Same as CopySystemInstallerLogs but scans only the current temp folder.
        /// </summary>
        public static void CopyInstallerLogs()
        {
            try
            {
                CopyInstallerLogsInternal(Path.GetTempPath());
            }
            catch
            {
                // Failures to copy installer logs are ignored.
            }
        }

        /// <summary>
        /// Returns the Version string of the x64 Visual C++ runtime from the registry, or null when
        /// the value is empty, missing or the read throws.
        /// </summary>
        public static string? GetMsvcVersion()
        {
            try
            {
                string? value = Global.Registry.GetStringValue(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\X64", "Version");

                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                return value;
            }
            catch (Exception ex)
            {
                Logging.TraceError(ex, typeof(Common));
                return null;
            }
        }

        /// <summary>
        /// Scans only the top level of path; each file that passes the safety check is tried
        /// against the prefix and extension pairs in order, and the first call returning true skips
        /// the rest.
        /// </summary>
        private static void CopyInstallerLogsInternal(string path)
        {
            // The destination folder for every copy comes from settings on each call.
            ISettingsRead settings = new SettingsReadController();

            string installerLogsPath = settings.GetDsaInstallsLogDirectory();

            string[] files;

            try
            {
                files = Directory.GetFiles(path);

            }
            catch
            {
                return; // Nothing found or no access
            }

            FileSystemSafetyController fileSystemSafetyController = new FileSystemSafetyController(new FileSystemController());

            foreach (string file in files)
            {
                try
                {
                    // Source files that fail the safety check are skipped before their names are
                    // examined.
                    PathSafetyEnum fileSafetyStatus = fileSystemSafetyController.IsFileSafe(file, false);

                    if (fileSafetyStatus != PathSafetyEnum.Safe)
                    {
                        continue;
                    }

                    FileInfo fileInfo = new FileInfo(file);

                    if (CopyMatchingFile(installerLogsPath, fileInfo, "Intel®_Driver_&_Support_Assistant", ".log"))
                    {
                        continue;
                    }

                    if (CopyMatchingFile(installerLogsPath, fileInfo, "Microsoft_.NET_Core_Runtime", ".log"))
                    {
                        continue;
                    }

                    if (CopyMatchingFile(installerLogsPath, fileInfo, "dd_vcredist_amd64", ".log"))
                    {
                        continue;
                    }

                    if (CopyMatchingFile(installerLogsPath, fileInfo, "dd_vcredist_x86", ".log"))
                    {
                        continue;
                    }

                    if (CopyMatchingFile(installerLogsPath, fileInfo, "Microsoft .NET Framework", ".html"))
                    {
                        continue;
                    }

                    if (CopyMatchingFile(installerLogsPath, fileInfo, "dd_NetFx", ".txt"))
                    {
                        continue;
                    }
                }
                catch
                {
                    // Suppress exceptions caused by copying failures which may be caused by permissions issues.
                }
            }
        }

        /// <summary>
        /// Reads the Release value under the v4 Client key; a null here makes
        /// IsDotNetFx462Installed return false.
        /// </summary>
        private static int? GetDotNetRelease()
        {
            RegistryKey? dotNet = Global.Registry.GetRegistryKey(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Net Framework Setup\NDP\v4\Client", false, false);
            return Global.Registry.GetIntValue(dotNet, "Release");
        }

        /// <summary>
        /// Returns false when the name does not start with the prefix or the extension differs,
        /// both ignoring case, and also when the sanitized copy already exists; otherwise returns
        /// true, even when the destination fails the safety check and nothing is written.
        /// </summary>
        internal static bool CopyMatchingFile(string installsDirectory, FileInfo fileInfo, string fileNamePrefix, string filenameExtension)
        {
            if (!fileInfo.Name.StartsWith(fileNamePrefix, StringComparison.OrdinalIgnoreCase) || !filenameExtension.Equals(fileInfo.Extension, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Each run of characters other than letters, digits, underscore and dot becomes one
            // underscore: 'Microsoft .NET Framework 4.8 Setup.html' becomes
            // 'Microsoft_.NET_Framework_4.8_Setup.html'.
            string sanitizedFilename = Regex.Replace(fileInfo.Name, @"[^a-zA-Z0-9_.]+", "_");
            string copiedFilePath = Path.Combine(installsDirectory, sanitizedFilename);
            IFileSystemSafety fileSystemSafetyController = new FileSystemSafetyController(new FileSystemController());

            if (fileSystemSafetyController.IsFileSafe(copiedFilePath, false) == PathSafetyEnum.Safe)
            {
                if (File.Exists(copiedFilePath))
                {
                    // If the filename exists, we consider the file already copied
                    return false;
                }

                // Mask user names found in profile paths of the installer log
                string fileContent = File.ReadAllText(fileInfo.FullName);
                // The group captures the folder name right after \Users\, and every occurrence of
                // that text anywhere in the file is replaced, not just inside the path:
                // C:\Users\someone\AppData turns each 'someone' in the log into XXXX.
                const string Pattern = @"(?<!\w)\.*\\Users\\([^\\]*)\\.*(?!\w)";

                foreach (Match match in Regex.Matches(fileContent, Pattern))
                {
                    if (match.Success && match.Groups.Count > 1)
                    {
                        fileContent = fileContent.Replace(match.Groups[1].Value, "XXXX");
                    }
                }

                // Only the copy holds the masked text; the source log is left as it was.
                File.WriteAllText(copiedFilePath, fileContent);

            }

            return true;
        }
    }
}

/*
 * Starts a separate helper executable in the logged-in user's session to carry out user-facing
 * actions, each given to it as a command-line verb with optional arguments. A single shared
 * instance exposes one public method per action; each passes its command line to
 * StartServiceHelper. StartServiceHelper requires an active user session, resolves the executable
 * path, launches it and returns the new process id. Outside production builds, the path lookup
 * first tries a debug build located relative to the running assembly, then falls back to the
 * installed location.
 */
using Intel.DSA.CommonCore.Controllers;
using static Intel.DSA.CommonCore.Global;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interop;
using System;
using System.IO;
using System.Reflection;

namespace DSAClientCore.Controllers
{
    public class ServiceHelperController : LoggingBaseClass
    {
        private static readonly ServiceHelperController _instance = new ServiceHelperController();

        /// <summary>
        /// The explicit static constructor stops the type from being marked beforefieldinit, so the
        /// shared instance is created when the class is first used.
        /// </summary>
        static ServiceHelperController() { }

        public static ServiceHelperController GetInstance()
        {
            return _instance;
        }

        public int Install(int updateId)
        {
            TraceMethodStart($"updateId: {updateId}");

            const string kCMD = "install";
            string cmdLine = $"{kCMD} {updateId}";
            var serviceHelperPid = StartServiceHelper(cmdLine);

            TraceMethodEnd($"DSAServiceHelper process id: {serviceHelperPid}");

            return serviceHelperPid;
        }

        public int OpenIcip()
        {
            TraceMethodStart();

            var serviceHelperPid = StartServiceHelper("openicip");

            TraceMethodEnd($"DSAServiceHelper process id: {serviceHelperPid}");

            return serviceHelperPid;
        }

        public int OpenFolder(string folderPath)
        {
            // The path is wrapped in quotes so that a folder path containing spaces reaches the
            // helper as one argument.
            string cmdLine = $"openfolder \"{folderPath}\"";
            int serviceHelperPid;

            TraceMethodStart();

            serviceHelperPid = StartServiceHelper(cmdLine);

            TraceMethodEnd($"DSAServiceHelper process id: {serviceHelperPid}");

            return serviceHelperPid;
        }

        /// <summary>
        /// The returned process id is discarded here, as it is in OpenFolderDialog and
        /// RestartTrayLogging.
        /// </summary>
        public void StopTray()
        {
            StartServiceHelper("stoptray");
        }

        public void OpenFolderDialog()
        {
            StartServiceHelper("openfolderdialog");
        }

        public int UpdateTrayLanguage()
        {
            return StartServiceHelper("updatetraylanguage");
        }

        public void RestartTrayLogging()
        {
            StartServiceHelper("restarttraylogging");
        }

        /// <summary>
        /// Private so that GetInstance's shared instance is the only one.
        /// </summary>
        private ServiceHelperController()
        {
        }

        private static int StartServiceHelper(string cmdLine)
        {
            TraceMethodStart(typeof(ServiceHelperController), $"cmdLine: {cmdLine}", nameof(StartServiceHelper));

            // This check sits outside the try, so a missing session surfaces as this plain
            // exception rather than the wrapped "Failed to start" one below.
            if (!ProcessExtensions.ActiveUserSessionExists())
            {
                throw new Exception("No active user session for service helper");
            }

            try
            {
                var serviceHelperPath = GetServiceHelperPath();
                Logging.TraceInformation("Running " + serviceHelperPath + " with " + cmdLine, typeof(ServiceHelperController), nameof(StartServiceHelper));
                var pid = ProcessExtensions.StartProcessAsLoggedInUser(serviceHelperPath, cmdLine, null, true);
                TraceMethodEnd(typeof(ServiceHelperController), pid, nameof(StartServiceHelper));

                return pid;
            }
            catch (Exception e)
            {
                // Any failure in path resolution or launch is rethrown with the command line in
                // the message and the original exception kept as the inner exception.
                throw new Exception("Failed to start DSAServiceHelper command '" + cmdLine + "'", e);
            }
        }

        private static string GetServiceHelperPath()
        {
            // The debug lookup runs only in non-production builds; any miss or error there falls
            // through to the installed path.
            if (!Common.IsProdBuild())
            {
                try
                {
                    // If we are running in Visual Studio projects, then translate build output path
                    // to a path in the sibling DSAServiceHelper project which can be spawned in a debugger.

                    var currentPath = Assembly.GetExecutingAssembly().CodeBase;
                    var uri = new Uri(currentPath);
                    var localPath = uri.LocalPath;
                    var dir = Path.GetDirectoryName(localPath);
                    var srcPath = Path.Combine("applications.support.os-agnostic.dsa.dsa-client", "DSAService", "bin");

                    // Example: with dir
                    // "C:\src\applications.support.os-agnostic.dsa.dsa-client\DSAService\bin\Debug",
                    // the match starts at the repository folder.
                    var srcIndex = dir.IndexOf(srcPath, StringComparison.OrdinalIgnoreCase);
                    if (srcIndex > -1)
                    {
                        // Keeps everything up to the end of the repository folder name, for
                        // example "C:\src\applications.support.os-agnostic.dsa.dsa-client", so the
                        // sibling DSAServiceHelper\bin\Debug folder can be built from it.
                        var rootPath = dir.Substring(0, srcIndex + "applications.support.os-agnostic.dsa.dsa-client".Length);
                        var debugPath = Path.Combine(rootPath, "DSAServiceHelper", "bin", "Debug");
                        var exePath = Path.Combine(debugPath, "DSAServiceHelper.exe");
                        if (File.Exists(exePath))
                        {
                            return exePath;
                        }

                        Logging.TraceWarning(exePath + " not found", typeof(ServiceHelperController), nameof(GetServiceHelperPath));
                    }
                    else
                    {
                        Logging.TraceWarning(dir + " doesn't have " + srcPath, typeof(ServiceHelperController), nameof(GetServiceHelperPath));
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed so that the installed path below is still
                    // returned.
                    Logging.TraceError(e, typeof(ServiceHelperController), nameof(GetServiceHelperPath));
                }
            }

            return Path.Combine(CommonConstants.ProgramFilesDir, @"Intel\Driver and Support Assistant\x86",
                "DSAServiceHelper.exe");
        }
    }
}

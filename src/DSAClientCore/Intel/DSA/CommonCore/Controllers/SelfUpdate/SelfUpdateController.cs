using System.Diagnostics;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers.SelfUpdate
{
    /// <summary>
    /// The installer side of self-update: whether DSA is up to date, where its installer comes
    /// from and goes to, and whether a downloaded installer is the one expected.
    /// </summary>
    /// <remarks>
    /// Installers are kept in the temporary folder of the services (both run as LocalSystem): the
    /// update service saves each download as "DSAUpdateService-&lt;random&gt;.exe", and installers
    /// downloaded otherwise are named "DSAInstaller-*.exe". The service deletes both at start.
    /// </remarks>
    public static class SelfUpdateController
    {
        private const string UPDATE_SERVICE_INSTALLER_PREFIX = "DSAUpdateService-";
        private const string DOWNLOADED_INSTALLER_PREFIX = "DSAInstaller-";
        private const string INSTALLER_EXTENSION = ".exe";

        /// <summary>
        /// True when <paramref name="currentVersion"/> is at least
        /// <paramref name="latestVersion"/>, or when self-update is switched off
        /// (<see cref="ISettingsRead.GetDisableAutoSelfUpdate"/>).
        /// </summary>
        public static bool IsUpToDate(Version latestVersion, Version currentVersion, ISettingsRead settings)
        {
            if (settings.GetDisableAutoSelfUpdate())
            {
                Global.Logging?.TraceInformation("Self-update is disabled", typeof(SelfUpdateController));
                return true;
            }

            return currentVersion >= latestVersion;
        }

        /// <summary>
        /// The installer that updates <paramref name="currentVersion"/> to the latest version:
        /// "https://&lt;data host&gt;/installer/&lt;current version&gt;". The server sends its
        /// hash in the X-DSA-Hash header, to HEAD and GET alike.
        /// </summary>
        public static Uri GetInstallerUri(SourceEnvironment sourceEnvironment, Version currentVersion)
        {
            return new Uri($"https://{InstallationHelpers.GetCloudHostname(sourceEnvironment)}/installer/{currentVersion}");
        }

        /// <summary>
        /// The installers the update service has downloaded.
        /// </summary>
        public static FileInfo[] GetUpdateServiceInstallerFiles()
        {
            return GetTempInstallerFiles(UPDATE_SERVICE_INSTALLER_PREFIX);
        }

        /// <summary>
        /// The installers downloaded other than by the update service.
        /// </summary>
        public static FileInfo[] GetDownloadedInstallerFiles()
        {
            return GetTempInstallerFiles(DOWNLOADED_INSTALLER_PREFIX);
        }

        /// <summary>
        /// A new path, not guessable, for the update service to download an installer to.
        /// </summary>
        public static string GetUpdateServiceInstallerRandomFilepath()
        {
            string randomName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            return Path.Combine(Path.GetTempPath(), UPDATE_SERVICE_INSTALLER_PREFIX + randomName + INSTALLER_EXTENSION);
        }

        /// <summary>
        /// True when the installer's file version is <paramref name="expectedVersion"/> and newer
        /// than <paramref name="currentVersion"/>, so installing it is an update.
        /// </summary>
        public static bool IsDownloadedInstallerExpectedVersion(string installerPath, Version expectedVersion, Version currentVersion)
        {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(installerPath);
            var installerVersion = new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart, versionInfo.FilePrivatePart);
            if (installerVersion != expectedVersion || installerVersion <= currentVersion)
            {
                Global.Logging?.TraceWarning($"Installer {installerPath} is version {installerVersion}, expected {expectedVersion} (current {currentVersion})", typeof(SelfUpdateController));
                return false;
            }

            return true;
        }

        private static FileInfo[] GetTempInstallerFiles(string prefix)
        {
            return new DirectoryInfo(Path.GetTempPath()).GetFiles(prefix + "*" + INSTALLER_EXTENSION);
        }
    }
}

/*
 * Checks Windows paths for redirection through links and builds a directory tree with fixed
 * access-control lists. IsDirectorySafe and IsFileSafe sort a path into a plain directory or file,
 * or into a reparse point, a hard link or the wrong kind of entry. The create, delete and
 * access-check methods refuse to act unless those checks pass.
 * CreateOrVerifyDsaDirectoriesAndFiles passes a parent-first list of subdirectories to
 * CreateOrVerifyDirectory. That method either audits an existing directory with one of the
 * Are...PermissionsValid checks, or creates it with a matching Create...Directory function and
 * then audits it. SafeFileMove and TryOpenPinnedSafeDirectory work from a directory handle opened
 * through Kernel32Controller rather than from a path string.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Interop;
using Intel.DSA.CommonCore.Models.Exceptions;
using Intel.DSA.CommonCore.Models.Telemetry;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// Marked Windows-only because the class reads and writes NTFS access-control lists through
    /// DirectorySecurity and compares well-known Windows security identifiers.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class FileSystemSafetyController : IFileSystemSafety
    {
        /// <summary>
        /// Receives TraceError output from IsFileSafe, IsDirectorySafe and SafeFileMove. The
        /// permission checks and tree-building steps write through Global.Logging and
        /// Global.Telemetry instead, so a logger passed to the second constructor does not capture
        /// those messages.
        /// </summary>
        private ILogging _logging;
        private readonly IFileSystem _fileSystem;

        /// <summary>
        /// Well-known SID for the LocalSystem account; every expected layout except the all-access
        /// one gives it FullControl.
        /// </summary>
        private readonly SecurityIdentifier _localSystemSid = new("S-1-5-18");
        /// <summary>
        /// Well-known SID for the built-in Administrators group, which gets a reduced delete-only
        /// or write-oriented mask rather than full control in the layouts built here.
        /// </summary>
        private readonly SecurityIdentifier _localAdminsSid = new("S-1-5-32-544");
        /// <summary>
        /// Well-known SID for Authenticated Users: read-only in the LocalSystem and Administrators
        /// layouts, full control in the all-access layout.
        /// </summary>
        private readonly SecurityIdentifier _authUsersSid = new("S-1-5-11");

        /// <summary>
        /// Copies Global.Logging at construction time, so it must already be set when this overload
        /// runs; later changes to Global.Logging are not seen by _logging.
        /// </summary>
        public FileSystemSafetyController(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
            _logging = Global.Logging;
        }
        /// <summary>
        /// Lets a caller supply its own logger for the TraceError paths.
        /// </summary>
        public FileSystemSafetyController(IFileSystem fileSystem, ILogging logging)
        {
            _fileSystem = fileSystem;
            _logging = logging;
        }

        /// <summary>
        /// Sorts a file path into a PathSafetyEnum value. A path that does not exist yet counts as
        /// SafeFile as long as its parent directory passes IsDirectorySafe, which lets callers
        /// check a destination before writing it. silentMode only suppresses the error trace; the
        /// result is the same.
        /// </summary>
        public PathSafetyEnum IsFileSafe(string path, bool silentMode = false)
        {
            // Null or empty input is a caller error and throws rather than returning a
            // PathSafetyEnum value; the catch below does not cover it.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path cannot be null or empty", nameof(path));
            }

            try
            {
                // Checked first, so a directory passed as a file is reported as FileIsDirectory
                // instead of being examined as a file.
                if (_fileSystem.DirectoryExists(path))
                {
                    return PathSafetyEnum.FileIsDirectory;
                }

                // For a bare name such as a.txt GetDirectoryName returns an empty string, and for
                // a root such as C:\ it returns null. IsDirectorySafe then throws
                // ArgumentException, which the catch below turns into PathSafetyEnum.Exception.
                string directoryPath = Path.GetDirectoryName(path);
                // A parent verdict other than SafeDirectory, such as DirectoryReparsePoint, is
                // returned unchanged, so callers of a file check can receive directory-kind
                // values.
                PathSafetyEnum pathSafety = IsDirectorySafe(directoryPath, false);
                if (pathSafety != PathSafetyEnum.SafeDirectory)
                {
                    return pathSafety;
                }

                // The reparse and hard-link tests only apply to an existing file; a missing file
                // skips them and falls through to SafeFile.
                if (_fileSystem.FileExists(path))
                {
                    // The reparse point test runs before the hard-link test, so a file that is
                    // both reports FileReparsePoint.
                    if (_fileSystem.IsFileReparsePoint(path))
                    {
                        return PathSafetyEnum.FileReparsePoint;
                    }
                    else if (_fileSystem.FileHasHardLinks(path))
                    {
                        return PathSafetyEnum.FileHardLink;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure from the file-system probes, including the ArgumentException from
                // the parent check, becomes PathSafetyEnum.Exception rather than propagating.
                if (!silentMode)
                {
                    _logging.TraceError($"Failed to check if file {path} is safe.", e, this.GetType(), nameof(IsFileSafe));
                }
                return PathSafetyEnum.Exception;
            }

            return PathSafetyEnum.SafeFile;
        }

        /// <summary>
        /// Sorts a directory path into a PathSafetyEnum value. As in IsFileSafe, a path that does
        /// not exist counts as SafeDirectory, which lets the create methods call this before a
        /// directory is made.
        /// </summary>
        public PathSafetyEnum IsDirectorySafe(string path, bool silentMode = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path cannot be null or empty", nameof(path));
            }

            try
            {
                // A regular file at the path is rejected first, so a file cannot be taken for a
                // missing directory and reported as safe.
                if (_fileSystem.FileExists(path))
                {
                    return PathSafetyEnum.DirectoryIsFile;
                }

                if (_fileSystem.DirectoryExists(path))
                {
                    // Only an existing directory can be a reparse point, so the reparse test sits
                    // inside the existence check.
                    if (_fileSystem.IsDirectoryReparsePoint(path))
                    {
                        return PathSafetyEnum.DirectoryReparsePoint;
                    }
                }
            }
            catch (Exception e)
            {
                // Probe exceptions become PathSafetyEnum.Exception; callers compare against
                // SafeDirectory, so they treat it like any other unsafe verdict.
                if (!silentMode)
                {
                    _logging.TraceError($"Failed to check if directory {path} is safe.", e, this.GetType(), nameof(IsDirectorySafe));
                }
                return PathSafetyEnum.Exception;
            }

            return PathSafetyEnum.SafeDirectory;
        }

        /// <summary>
        /// Builds or audits the whole directory tree under dsaDirectory and returns false at the
        /// first step that fails. For the default directory it first makes sure
        /// CommonApplicationData and an Intel folder inside it exist and are safe. For the fallback
        /// it does the same under the Windows Temp folder, and any other directory goes straight to
        /// the tree. The tree is then processed parent before child, because each creation needs
        /// its parent to exist already.
        /// </summary>
        public bool CreateOrVerifyDsaDirectoriesAndFiles(string dsaDirectory, bool silentMode = false)
        {
            // Only appends " (Fallback)" to telemetry messages, so failures in the fallback tree
            // can be told apart.
            bool isFallback = false;

            // The comparison ignores case, so a configured path that differs from the default only
            // in letter case still gets the parent checks.
            if (dsaDirectory.Equals(SettingsReadController.DefaultDsaDirectory, StringComparison.OrdinalIgnoreCase))
            {
                string commonApplicationData = _fileSystem.GetCommonApplicationDataFolder();
                // A missing CommonApplicationData folder is reported and ends the method, since
                // nothing beneath it can be created.
                if (!Directory.Exists(commonApplicationData))
                {
                    if (!silentMode)
                    {
                        Global.Telemetry.RecordException(new CreateOrVerifyMissingDirectoryException("CommonApplicationData"), GetType(), false, nameof(CreateOrVerifyDsaDirectoriesAndFiles));
                    }
                    return false;
                }

                // CommonApplicationData itself must not be a file or a reparse point; its verdict
                // is named in the telemetry message.
                PathSafetyEnum directorySafety = IsDirectorySafe(commonApplicationData, silentMode);
                if (directorySafety != PathSafetyEnum.SafeDirectory)
                {
                    if (!silentMode)
                    {
                        Global.Telemetry.RecordException(new CreateOrVerifyUnsafeDirectoryException($"CommonApplicationData: {directorySafety}"), GetType(), false, nameof(CreateOrVerifyDsaDirectoriesAndFiles));
                    }
                    return false;
                }

                string rootNameForDirectory = "Intel";
                string intelDirectory = Path.Combine(commonApplicationData, rootNameForDirectory);
                if (!Directory.Exists(intelDirectory))
                {
                    // The Intel folder is only created when its path is not a file or reparse
                    // point; otherwise creation is skipped and the check after this block reports
                    // the unsafe verdict. Directory.CreateDirectory sets no rules, so the folder
                    // carries whatever permissions it inherits.
                    if (IsDirectorySafe(intelDirectory, silentMode) == PathSafetyEnum.SafeDirectory)
                    {
                        try
                        {
                            Directory.CreateDirectory(intelDirectory);
                        }
                        catch (Exception e)
                        {
                            if (!silentMode)
                            {
                                Global.Telemetry.RecordException(new CreateOrVerifyCreateDirectoryFailedException($"{rootNameForDirectory}: {e.GetType().Name}"), GetType(), false, nameof(CreateOrVerifyDsaDirectoriesAndFiles));
                            }
                            return false;
                        }
                    }
                }

                // Runs whether or not the folder was just created, so an Intel folder that already
                // existed is also checked for being a reparse point.
                directorySafety = IsDirectorySafe(intelDirectory, silentMode);
                if (directorySafety != PathSafetyEnum.SafeDirectory)
                {
                    if (!silentMode)
                    {
                        Global.Telemetry.RecordException(new CreateOrVerifyConfirmSafeDirectoryException($"{rootNameForDirectory}: {directorySafety}"), GetType(), false, nameof(CreateOrVerifyDsaDirectoriesAndFiles));
                    }
                    return false;
                }
            }
            else if (dsaDirectory.Equals(SettingsReadController.DsaDirectoryFallback, StringComparison.OrdinalIgnoreCase))
            {
                isFallback = true;
                // %SystemRoot% is expanded from the environment; for example, a SystemRoot of
                // C:\Windows gives C:\Windows\Temp as the parent of the Intel folder.
                string windowsFolder = Environment.ExpandEnvironmentVariables("%SystemRoot%");
                string windowsTempDirectory = Path.Combine(windowsFolder, "Temp");
                // A missing Windows Temp folder ends the fallback branch, just as a missing
                // CommonApplicationData folder ends the default branch.
                if (!Directory.Exists(windowsTempDirectory))
                {
                    if (!silentMode)
                    {
                        Global.Telemetry.RecordException(new CreateOrVerifyMissingTempDirectoryException(windowsTempDirectory), GetType(), false, nameof(CreateOrVerifyDsaDirectoriesAndFiles));
                    }
                    return false;
                }

                PathSafetyEnum directorySafety = IsDirectorySafe(windowsTempDirectory, silentMode);
                if (directorySafety != PathSafetyEnum.SafeDirectory)
                {
                    if (!silentMode)
                    {
                        Global.Telemetry.RecordException(new CreateOrVerifyUnsafeDirectoryException($"Temp: {directorySafety}"), GetType(), false, nameof(CreateOrVerifyDsaDirectoriesAndFiles));
                    }
                    return false;
                }

                string rootNameForDirectory = "Intel";
                string intelDirectory = Path.Combine(windowsTempDirectory, rootNameForDirectory);
                if (!Directory.Exists(intelDirectory))
                {
                    // Same create-if-safe then re-check sequence as the default branch, with
                    // telemetry tagged "Temp".
                    if (IsDirectorySafe(intelDirectory, silentMode) == PathSafetyEnum.SafeDirectory)
                    {
                        try
                        {
                            Directory.CreateDirectory(intelDirectory);
                        }
                        catch (Exception e)
                        {
                            if (!silentMode)
                            {
                                Global.Telemetry.RecordException(new CreateOrVerifyCreateDirectoryFailedException($"Temp: {e.GetType().Name}"), GetType(), false, nameof(CreateOrVerifyDsaDirectoriesAndFiles));
                            }
                            return false;
                        }
                    }
                }

                directorySafety = IsDirectorySafe(intelDirectory, silentMode);
                if (directorySafety != PathSafetyEnum.SafeDirectory)
                {
                    if (!silentMode)
                    {
                        Global.Telemetry.RecordException(new CreateOrVerifyConfirmSafeDirectoryException($"Temp: {directorySafety}"), GetType(), false, nameof(CreateOrVerifyDsaDirectoriesAndFiles));
                    }
                    return false;
                }
            }

            // Root of the tree. It is created with explicit, protected LocalSystem rules, so its
            // rules must not be inherited (shouldBeInherited false) and must match the three-entry
            // LocalSystem layout.
            bool valid = this.CreateOrVerifyDirectory(dsaDirectory,
                                                      "DSA",
                                                      isFallback,
                                                      false,
                                                      CreateLocalSystemDirectory,
                                                      AreLocalSystemPermissionsValid,
                                                      silentMode);
            if (!valid)
            {
                return false;
            }

            // Data is created with no explicit rules and inherits the root's three rules. Those
            // rules were set with ContainerInherit and ObjectInherit and no propagation limits, so
            // the inherited copies keep those flags and pass the same LocalSystem check with
            // shouldBeInherited true.
            valid = this.CreateOrVerifyDirectory(Path.Combine(dsaDirectory, "Data"),
                                                 "Data",
                                                 isFallback,
                                                 true,
                                                 CreateSafeDirectory,
                                                 AreLocalSystemPermissionsValid,
                                                 silentMode);
            if (!valid)
            {
                return false;
            }

            // Downloads gets its own explicit rules, which give Administrators write and execute
            // rights; the Administrators check then expects those rules to be non-inherited.
            valid = this.CreateOrVerifyDirectory(Path.Combine(dsaDirectory, "Downloads"),
                                                 "Downloads",
                                                 isFallback,
                                                 false,
                                                 CreateAdministratorsDirectory,
                                                 AreAdministratorsPermissionsValid,
                                                 silentMode);
            if (!valid)
            {
                return false;
            }

            // Logs and Logs\Service both inherit the root's LocalSystem layout. Logs must come
            // first because Service is created inside it.
            valid = this.CreateOrVerifyDirectory(Path.Combine(dsaDirectory, "Logs"),
                                                 "Logs",
                                                 isFallback,
                                                 true,
                                                 CreateSafeDirectory,
                                                 AreLocalSystemPermissionsValid,
                                                 silentMode);
            if (!valid)
            {
                return false;
            }

            valid = this.CreateOrVerifyDirectory(Path.Combine(dsaDirectory, "Logs", "Service"),
                                                 "Service",
                                                 isFallback,
                                                 true,
                                                 CreateSafeDirectory,
                                                 AreLocalSystemPermissionsValid,
                                                 silentMode);
            if (!valid)
            {
                return false;
            }

            // Logs\Local gets a single explicit rule giving Authenticated Users full control,
            // which replaces the inherited LocalSystem layout for everything below it.
            valid = this.CreateOrVerifyDirectory(Path.Combine(dsaDirectory, "Logs", "Local"),
                                                 "Local",
                                                 isFallback,
                                                 false,
                                                 CreateAllAccessDirectory,
                                                 AreAllAccessPermissionsValid,
                                                 silentMode);
            if (!valid)
            {
                return false;
            }

            // Installs inherits from Local, so it is checked against the one-rule all-access
            // layout with shouldBeInherited true; its result is the method's result.
            valid = this.CreateOrVerifyDirectory(Path.Combine(dsaDirectory, "Logs", "Local", "Installs"),
                                                 "Installs",
                                                 isFallback,
                                                 true,
                                                 CreateSafeDirectory,
                                                 AreAllAccessPermissionsValid,
                                                 silentMode);
            return valid;
        }

        /// <summary>
        /// Builds or audits only a base directory and its Downloads child, using the same layouts
        /// as the root and Downloads steps of the full tree. There is no silentMode here, so every
        /// failure is reported, and no CommonApplicationData or Intel checks run first.
        /// </summary>
        public bool CreateOrVerifyDsaDownloadsDirectory(string downloadsDirectoryBase)
        {
            // The base uses the LocalSystem layout. It must succeed first, because creating
            // Downloads needs an existing, safe parent.
            bool valid = this.CreateOrVerifyDirectory(downloadsDirectoryBase,
                                                      "DSA",
                                                      false,
                                                      false,
                                                      CreateLocalSystemDirectory,
                                                      AreLocalSystemPermissionsValid);
            if (!valid)
            {
                return false;
            }

            valid = this.CreateOrVerifyDirectory(Path.Combine(downloadsDirectoryBase, "Downloads"),
                                                 "Downloads",
                                                 false,
                                                 false,
                                                 CreateAdministratorsDirectory,
                                                 AreAdministratorsPermissionsValid);
            if (!valid)
            {
                return false;
            }

            return valid;
        }

        /// <summary>
        /// Reads the directory from settings and runs the full tree build for it.
        /// </summary>
        public bool CreateOrVerifyDsaDirectoriesAndFiles(ISettingsRead readOnlySettings, bool silentMode = false)
        {
            return this.CreateOrVerifyDsaDirectoriesAndFiles(readOnlySettings.GetDsaDirectory(), silentMode);
        }

        /// <summary>
        /// Always targets the fallback location, so the Temp-based parent checks run and failures
        /// are reported.
        /// </summary>
        public bool CreateOrVerifyFallbackDsaDirectoriesAndFiles()
        {
            return this.CreateOrVerifyDsaDirectoriesAndFiles(SettingsReadController.DsaDirectoryFallback, false);
        }

        /// <summary>
        /// Audits a directory after CreateOrVerifyDirectory has tried to create it: the directory
        /// must now exist, be safe and pass checkPermissionsFunc. It reports through the
        /// VerifyDirectory... telemetry types, so a failure here can be told apart from one found
        /// on a directory that already existed.
        /// </summary>
        private bool VerifyDirectory(string dsaDirectory, string directoryType, bool isFallback, bool shouldBeInherited, Func<string, string, bool, bool, bool> checkPermissionsFunc, bool silentMode = false)
        {
            if (_fileSystem.DirectoryExists(dsaDirectory))
            {
                PathSafetyEnum actualType = IsDirectorySafe(dsaDirectory);
                if (IsDirectorySafe(dsaDirectory) != PathSafetyEnum.SafeDirectory)
                {
                    if (!silentMode)
                    {
                        Global.Telemetry.RecordException(new VerifyDirectoryUnsafeDirectoryException($"{directoryType}: {actualType}" + (isFallback ? " (Fallback)" : "")), GetType(), false, nameof(VerifyDirectory));
                    }
                    return false;
                }

                // This is the same function the caller used for the existing-directory case, so a
                // newly created directory is held to the same layout.
                bool isValid = checkPermissionsFunc(dsaDirectory, directoryType, shouldBeInherited, silentMode);
                if (isValid)
                {
                    return true;
                }

                if (!silentMode)
                {
                    Global.Telemetry.RecordException(new VerifyDirectoryCheckPermFuncFailedException(directoryType + (isFallback ? " (Fallback)" : "")), GetType(), false, nameof(VerifyDirectory));
                }
            }
            else
            {
                if (!silentMode)
                {
                    Global.Telemetry.RecordException(new VerifyDirectoryMissingDirectoryException(directoryType + (isFallback ? " (Fallback)" : "")), GetType(), false, nameof(VerifyDirectory));
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts a directory only when its access list, counting inherited and explicit entries
        /// together, has exactly three Allow rules. Each rule must carry ContainerInherit and
        /// ObjectInherit, no propagation flags, the expected inherited state, and one of the three
        /// allowed pairs of identity and mask. Any read failure or mismatch yields false.
        /// </summary>
        private bool AreLocalSystemPermissionsValid(string directory, string directoryType, bool shouldBeInherited, bool silentMode = false)
        {
            bool countIsValid;
            AuthorizationRuleCollection rules = null;
            try
            {
                DirectoryInfo di = new DirectoryInfo(directory);
                DirectorySecurity acl = di.GetAccessControl();
                // Explicit and inherited rules are both included, and identities come back as
                // SIDs, so the comparisons below match SID string values rather than account
                // names.
                rules = acl.GetAccessRules(true, true, typeof(SecurityIdentifier));

                // An extra rule of any kind, such as one added for another user, fails the count
                // before any rule is examined.
                countIsValid = rules != null && rules.Count == 3;
            }
            catch (Exception e)
            {
                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"Can't get access rules for {directoryType} directory: {e}", GetType(), nameof(AreLocalSystemPermissionsValid));
                }
                countIsValid = false;
            }

            if (!countIsValid)
            {
                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"{directoryType} directory rules count is incorrect", GetType(), nameof(AreLocalSystemPermissionsValid));
                }
                return false;
            }

            foreach (FileSystemAccessRule rule in rules)
            {
                // Every rule must have the same inherited state, so a directory that mixes
                // explicit and inherited entries is rejected.
                if (shouldBeInherited != rule.IsInherited)
                {
                    if (!silentMode)
                    {
                        Global.Logging.WriteErrorToEventLog($"{directoryType} directory IsInherited value is incorrect", GetType(), nameof(AreLocalSystemPermissionsValid));
                    }
                    return false;
                }

                // Deny rules are rejected outright, as are rules whose inheritance or propagation
                // flags differ from what the create functions set.
                if (rule.AccessControlType == AccessControlType.Deny ||
                    rule.PropagationFlags != PropagationFlags.None ||
                    rule.InheritanceFlags != (InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit))
                {
                    if (!silentMode)
                    {
                        Global.Logging.WriteErrorToEventLog($"{directoryType} directory rules details are incorrect", GetType(), nameof(AreLocalSystemPermissionsValid));
                    }
                    return false;
                }

                if (rule.IdentityReference.Value == _localSystemSid.Value && rule.FileSystemRights == (FileSystemRights.FullControl))
                {
                    continue;
                }

                // FileSystemAccessRule adds Synchronize to Allow rules, so the mask read back for
                // the DeleteSubdirectoriesAndFiles grant includes it and the comparison must
                // include it too.
                if (rule.IdentityReference.Value == _localAdminsSid.Value && rule.FileSystemRights == (FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.Synchronize))
                {
                    continue;
                }

                // The expected mask is FileSystemRights.Read plus Synchronize. ListDirectory and
                // ReadData are the same bit, so listing both does not change the value.
                if (rule.IdentityReference.Value == _authUsersSid.Value && rule.FileSystemRights == (FileSystemRights.ListDirectory | FileSystemRights.ReadData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.ReadPermissions | FileSystemRights.Synchronize))
                {
                    continue;
                }

                // A rule whose SID or mask matches none of the allowed pairs fails the check; the
                // message includes both, so the offending entry can be found.
                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"{directoryType} directory rule ({rule.FileSystemRights}) for security identifier {rule.IdentityReference.Value} is wrong", GetType(), nameof(AreLocalSystemPermissionsValid));
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same structure and rules as the LocalSystem check. Only the Administrators mask differs:
        /// it must equal what CreateAdministratorsDirectory grants, plus Synchronize.
        /// </summary>
        private bool AreAdministratorsPermissionsValid(string directory, string directoryType, bool shouldBeInherited, bool silentMode = false)
        {
            bool countIsValid;
            AuthorizationRuleCollection rules = null;
            try
            {
                DirectoryInfo di = new DirectoryInfo(directory);
                DirectorySecurity acl = di.GetAccessControl();
                rules = acl.GetAccessRules(true, true, typeof(SecurityIdentifier));

                // Three rules are expected: the SYSTEM, Administrators and Authenticated Users
                // entries that CreateAdministratorsDirectory sets.
                countIsValid = rules != null && rules.Count == 3;
            }
            catch (Exception e)
            {
                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"Can't get access rules for {directoryType} directory: {e}", GetType(), nameof(AreAdministratorsPermissionsValid));
                }
                countIsValid = false;
            }

            if (!countIsValid)
            {
                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"{directoryType} directory rules count is incorrect", GetType(), nameof(AreAdministratorsPermissionsValid));
                }
                return false;
            }

            foreach (FileSystemAccessRule rule in rules)
            {
                if (shouldBeInherited != rule.IsInherited)
                {
                    if (!silentMode)
                    {
                        Global.Logging.WriteErrorToEventLog($"{directoryType} directory IsInherited value is incorrect", GetType(), nameof(AreAdministratorsPermissionsValid));
                    }
                    return false;
                }

                if (rule.AccessControlType == AccessControlType.Deny ||
                    rule.PropagationFlags != PropagationFlags.None ||
                    rule.InheritanceFlags != (InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit))
                {
                    if (!silentMode)
                    {
                        Global.Logging.WriteErrorToEventLog($"{directoryType} directory rules details are incorrect", GetType(), nameof(AreAdministratorsPermissionsValid));
                    }
                    return false;
                }

                if (rule.IdentityReference.Value == _localSystemSid.Value && rule.FileSystemRights == (FileSystemRights.FullControl))
                {
                    continue;
                }

                // CreateFiles shares its bit with WriteData, and AppendData shares its bit with
                // CreateDirectories. The mask therefore allows writing and creating entries,
                // writing attributes, execute or traverse, and deleting children, but has no read
                // bits; the rule read back must match it exactly.
                if (rule.IdentityReference.Value == _localAdminsSid.Value && rule.FileSystemRights == (FileSystemRights.CreateFiles | FileSystemRights.AppendData | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ExecuteFile | FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.WriteAttributes | FileSystemRights.Synchronize))
                {
                    continue;
                }

                if (rule.IdentityReference.Value == _authUsersSid.Value && rule.FileSystemRights == (FileSystemRights.ListDirectory | FileSystemRights.ReadData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.ReadPermissions | FileSystemRights.Synchronize))
                {
                    continue;
                }

                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"{directoryType} directory rule ({rule.FileSystemRights}) for security identifier {rule.IdentityReference.Value} is wrong", GetType(), nameof(AreAdministratorsPermissionsValid));
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expects exactly one rule, Authenticated Users with FullControl, under the same flag,
        /// propagation and inherited-state rules as the other checks.
        /// </summary>
        private bool AreAllAccessPermissionsValid(string directory, string directoryType, bool shouldBeInherited, bool silentMode = false)
        {
            bool countIsValid;
            AuthorizationRuleCollection rules = null;
            try
            {
                DirectoryInfo di = new DirectoryInfo(directory);
                DirectorySecurity acl = di.GetAccessControl();
                rules = acl.GetAccessRules(true, true, typeof(SecurityIdentifier));

                countIsValid = rules != null && rules.Count == 1;
            }
            catch (Exception e)
            {
                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"Can't get access rules for {directoryType} directory: {e}", GetType(), nameof(AreAllAccessPermissionsValid));
                }
                countIsValid = false;
            }

            if (!countIsValid)
            {
                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"{directoryType} directory rules count is incorrect", GetType(), nameof(AreAllAccessPermissionsValid));
                }
                return false;
            }

            foreach (FileSystemAccessRule rule in rules)
            {
                if (shouldBeInherited != rule.IsInherited)
                {
                    if (!silentMode)
                    {
                        Global.Logging.WriteErrorToEventLog($"{directoryType} directory IsInherited value is incorrect", GetType(), nameof(AreAllAccessPermissionsValid));
                    }
                    return false;
                }

                if (rule.AccessControlType == AccessControlType.Deny ||
                    rule.PropagationFlags != PropagationFlags.None ||
                    rule.InheritanceFlags != (InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit))
                {
                    Global.Logging.WriteErrorToEventLog($"{directoryType} directory rules details are incorrect", GetType(), nameof(AreAllAccessPermissionsValid));
                    return false;
                }

                // FullControl already contains Synchronize, so the mask read back compares equal
                // without adding it.
                if (rule.IdentityReference.Value == _authUsersSid.Value && rule.FileSystemRights == (FileSystemRights.FullControl))
                {
                    continue;
                }

                if (!silentMode)
                {
                    Global.Logging.WriteErrorToEventLog($"{directoryType} directory rule ({rule.FileSystemRights}) for security identifier {rule.IdentityReference.Value} is wrong", GetType(), nameof(AreAllAccessPermissionsValid));
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the root layout: SYSTEM full control, Administrators only able to delete
        /// children, Authenticated Users read. All three rules are inheritable to subfolders and
        /// files, so children created without explicit rules get the same layout.
        /// </summary>
        public bool CreateLocalSystemDirectory(string rootDirectory, string directory)
        {
            DirectorySecurity dirSecurity = new DirectorySecurity();
            dirSecurity.AddAccessRule(new FileSystemAccessRule(_localSystemSid,
                                                               FileSystemRights.FullControl,
                                                               InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                               PropagationFlags.None,
                                                               AccessControlType.Allow));

            dirSecurity.AddAccessRule(new FileSystemAccessRule(_localAdminsSid,
                                                               FileSystemRights.DeleteSubdirectoriesAndFiles,
                                                               InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                               PropagationFlags.None,
                                                               AccessControlType.Allow));

            dirSecurity.AddAccessRule(new FileSystemAccessRule(_authUsersSid,
                                                               FileSystemRights.Read,
                                                               InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                               PropagationFlags.None,
                                                               AccessControlType.Allow));

            // Any exception during creation, including one from di.Create, is returned as false;
            // the caller then records a create-failed event.
            try
            {
                return this.CreateSafeDirectoryWithAccessRules(rootDirectory, directory, dirSecurity);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the one-rule layout that gives Authenticated Users full control, which lets any
        /// signed-in user write beneath the directory.
        /// </summary>
        public bool CreateAllAccessDirectory(string rootDirectory, string directory)
        {
            DirectorySecurity dirSecurity = new DirectorySecurity();
            dirSecurity.AddAccessRule(new FileSystemAccessRule(_authUsersSid,
                                                               FileSystemRights.FullControl,
                                                               InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                               PropagationFlags.None,
                                                               AccessControlType.Allow));

            try
            {
                return this.CreateSafeDirectoryWithAccessRules(rootDirectory, directory, dirSecurity);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks that a directory path is absolute, is not a file or reparse point, and is
        /// writable. A UNC path is tested by trying the network share, while a local path must also
        /// open a valid handle before its permissions are read. error names the stage that failed.
        /// </summary>
        public bool IsValidDirectoryWriteAccess(string directory, out string error)
        {
            try
            {
                // Relative paths are refused before any file-system probe, so the later checks
                // only ever see absolute paths.
                if (!_fileSystem.IsDirectoryAbsolutePath(directory))
                {
                    error = "Not valid directory because not absolute path";
                    return false;
                }

                PathSafetyEnum directorySafetyEnum = IsDirectorySafe(directory);
                if (directorySafetyEnum != PathSafetyEnum.SafeDirectory)
                {
                    error = $"Not valid directory because not safe: {directorySafetyEnum}";
                    return false;
                }

                bool hasValidPermissions;
                if (_fileSystem.IsDirectoryUnc(directory))
                {
                    // For a network share the handle and permission checks are skipped; the
                    // share's own write test decides the result.
                    hasValidPermissions = _fileSystem.NetworkShareHasWriteAccess(directory, out error);
                    if (!hasValidPermissions)
                    {
                        error = "Not valid directory because cannot create directory on network share: " + error;
                    }
                    return hasValidPermissions;
                }

                if (!_fileSystem.DirectoryHasValidHandle(directory))
                {
                    error = "Not valid directory because invalid directory handle";
                    return false;
                }

                hasValidPermissions = _fileSystem.HasWriteAccess(directory, out error);
                // The prefix is added whenever HasWriteAccess set an error, even if it returned
                // true. A false result with a null error leaves error null.
                if (error != null)
                {
                    error = "Not valid write access directory because no write or full control permissions: " + error;
                }

                return hasValidPermissions;
            }
            catch (Exception e)
            {
                // Any exception becomes false with its message in error, so the method does not
                // throw.
                error = "IsValidDirectoryWriteAccess exception (" + e.Message + ")";
                return false;
            }
        }

        /// <summary>
        /// Read-access counterpart of IsValidDirectoryWriteAccess, with shorter error texts; error
        /// starts as null and stays null on success.
        /// </summary>
        public bool IsValidDirectoryReadAccess(string directory, out string error)
        {
            error = null;
            try
            {
                if (!_fileSystem.IsDirectoryAbsolutePath(directory))
                {
                    error = "not absolute path";
                    return false;
                }

                PathSafetyEnum directorySafetyEnum = IsDirectorySafe(directory);
                if (directorySafetyEnum != PathSafetyEnum.SafeDirectory)
                {
                    error = $"not safe ({directorySafetyEnum})";
                    return false;
                }

                // Only the absolute-path and safety checks apply to UNC paths; such a path returns
                // true without any permission test.
                if (_fileSystem.IsDirectoryUnc(directory))
                {
                    // don't know how to get windows permissions of network share directory
                    return true;
                }

                if (!_fileSystem.DirectoryHasValidHandle(directory))
                {
                    error = "invalid directory handle";
                    return false;
                }

                bool hasValidPermissions = _fileSystem.HasReadAccess(directory, out error);
                // The prefix is added when the check fails or reports an error, so a false result
                // with a null error gives "no read permission: " with nothing after it.
                if (!hasValidPermissions || error != null)
                {
                    error = "no read permission: " + error;
                }

                return hasValidPermissions;
            }
            catch (Exception e)
            {
                error = "exception (" + e.Message + ")";
                return false;
            }
        }

        /// <summary>
        /// Refuses to delete anything IsFileSafe does not rate SafeFile, throwing
        /// FileNotSafeException with the enum name as its message. A missing file under a safe
        /// directory still counts as SafeFile, so FileDelete decides that case.
        /// </summary>
        public bool SafeFileDelete(string path)
        {
            PathSafetyEnum pathSafety = IsFileSafe(path, false);
            if (pathSafety != PathSafetyEnum.SafeFile)
            {
                throw new FileNotSafeException(pathSafety.ToString());
            }
            return _fileSystem.FileDelete(path);
        }

        /// <summary>
        /// Same check, using the FileInfo's full path; the FileInfo itself is then handed to
        /// FileDelete.
        /// </summary>
        public bool SafeFileDelete(FileInfo fi)
        {
            PathSafetyEnum pathSafety = IsFileSafe(fi.FullName, false);
            if (pathSafety != PathSafetyEnum.SafeFile)
            {
                throw new FileNotSafeException(pathSafety.ToString());
            }
            return _fileSystem.FileDelete(fi);
        }

        /// <summary>
        /// Directory counterpart of SafeFileDelete: any verdict other than SafeDirectory, including
        /// Exception, throws DirectoryNotSafeException before DirectoryDelete is reached.
        /// </summary>
        public bool SafeDirectoryDelete(DirectoryInfo di, bool recursive)
        {
            // CWE-22, CWE-59, CWE-61

            PathSafetyEnum pathSafety = IsDirectorySafe(di.FullName, false);
            if (pathSafety != PathSafetyEnum.SafeDirectory)
            {
                throw new DirectoryNotSafeException(pathSafety.ToString());
            }
            return _fileSystem.DirectoryDelete(di, recursive);
        }

        /// <summary>
        /// Moves a file into a directory reached through an open handle rather than through the
        /// path string. The destination name must be a single plain component, and the directory is
        /// opened through Kernel32Controller and checked not to be a reparse point. The target path
        /// is built from the path the handle resolves to. Each failure returns false, and File.Move
        /// errors are logged.
        /// </summary>
        public bool SafeFileMove(string sourceFilePath, string destinationDirectory, string destinationFileName)
        {
            // Empty inputs return false rather than throwing.
            if (string.IsNullOrEmpty(sourceFilePath)
                || string.IsNullOrEmpty(destinationDirectory)
                || string.IsNullOrEmpty(destinationFileName))
            {
                return false;
            }

            // Rejects names that could leave the directory: any separator, a colon (drive letters
            // and alternate data streams), and the . and .. entries. For example ..\x.txt and a:b
            // return false, while x.txt passes.
            if (destinationFileName.IndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) >= 0
                || destinationFileName.IndexOf(':') >= 0
                || destinationFileName == "."
                || destinationFileName == "..")
            {
                return false;
            }

            Kernel32Controller k32Control = new Kernel32Controller();

            IntPtr directoryHandle = k32Control.GetReparseSafeDirectoryHandle(destinationDirectory);
            // The SafeFileHandle owns the raw handle and closes it when the using block ends.
            // File.Move runs inside the block, so the directory handle stays open for the whole
            // move.
            using (SafeFileHandle directorySafeHandle = new SafeFileHandle(directoryHandle, ownsHandle: true))
            {
                if (directorySafeHandle.IsInvalid)
                {
                    return false;
                }

                if (!k32Control.IsHandleSafeDirectory(directorySafeHandle))
                {
                    return false;
                }

                // The destination is built from the path the handle resolves to, not from
                // destinationDirectory as given.
                string targetDirectory = k32Control.GetFinalPathByHandle(directorySafeHandle);
                if (string.IsNullOrEmpty(targetDirectory))
                {
                    return false;
                }

                // TrimEnd prevents a doubled separator: a resolved path of C:\Dir or C:\Dir\ both
                // give C:\Dir\x.txt for x.txt.
                string finalDestination = targetDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + destinationFileName;

                try
                {
                    // File.Move is called without an overwrite flag, so an existing file at the
                    // destination makes it throw and the method returns false.
                    File.Move(sourceFilePath, finalDestination);
                }
                catch (Exception e)
                {
                    _logging.TraceError("SafeFileMove failed to move file", e, GetType(), nameof(SafeFileMove));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Opens a handle to the directory that the caller keeps open while working in it.
        /// The handle is only returned when it refers to a directory that is not a reparse point.
        /// CWE-363
        /// </summary>
        public bool TryOpenPinnedSafeDirectory(string directory, out SafeFileHandle pinnedHandle)
        {
            // The out value is null on each failure path. A caller only owns a handle when the
            // method returns true, and must dispose it then.
            pinnedHandle = null;

            if (string.IsNullOrEmpty(directory))
            {
                return false;
            }

            Kernel32Controller k32Control = new Kernel32Controller();
            IntPtr rawHandle = k32Control.GetReparseSafeDirectoryHandle(directory);
            SafeFileHandle handle = new SafeFileHandle(rawHandle, ownsHandle: true);

            // The wrapper is disposed on each failure path, so no handle stays open after a false
            // result.
            if (handle.IsInvalid)
            {
                handle.Dispose();
                return false;
            }

            // Verify handle points to a safe (non-reparse-point) directory
            if (!k32Control.IsHandleSafeDirectory(handle))
            {
                handle.Dispose();
                return false;
            }

            pinnedHandle = handle;
            return true;
        }

        /// <summary>
        /// Downloads layout: SYSTEM full control; Administrators can create, write, execute and
        /// delete children but have no read bits; Authenticated Users can read. The rules are
        /// inheritable, like the root layout.
        /// </summary>
        private bool CreateAdministratorsDirectory(string rootDirectory, string directory)
        {
            DirectorySecurity dirSecurity = new DirectorySecurity();
            dirSecurity.AddAccessRule(new FileSystemAccessRule(_localSystemSid,
                                                               FileSystemRights.FullControl,
                                                               InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                               PropagationFlags.None,
                                                               AccessControlType.Allow));

            dirSecurity.AddAccessRule(new FileSystemAccessRule(_localAdminsSid,
                                                               FileSystemRights.CreateFiles | FileSystemRights.AppendData | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ExecuteFile | FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.WriteAttributes,
                                                               InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                               PropagationFlags.None,
                                                               AccessControlType.Allow));

            dirSecurity.AddAccessRule(new FileSystemAccessRule(_authUsersSid,
                                                               FileSystemRights.Read,
                                                               InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                               PropagationFlags.None,
                                                               AccessControlType.Allow));

            try
            {
                return this.CreateSafeDirectoryWithAccessRules(rootDirectory, directory, dirSecurity);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shared step for each entry in the tree. An existing directory is audited in place: it
        /// must be safe and pass checkPermissionsFunc, and its rules are never rewritten. A missing
        /// directory is split into parent and leaf, created through createDirectoryFunc, then
        /// audited by VerifyDirectory. The create and check functions must describe the same
        /// layout, or a newly created directory fails its own audit.
        /// </summary>
        private bool CreateOrVerifyDirectory(string dsaDirectory,
                                             string directoryType,
                                             bool isFallback,
                                             bool shouldBeInherited,
                                             Func<string, string, bool> createDirectoryFunc,
                                             Func<string, string, bool, bool, bool> checkPermissionsFunc,
                                             bool silentMode = false)
        {
            if (_fileSystem.DirectoryExists(dsaDirectory))
            {
                PathSafetyEnum actualType = IsDirectorySafe(dsaDirectory);
                if (actualType != PathSafetyEnum.SafeDirectory)
                {
                    if (!silentMode)
                    {
                        Global.Telemetry.RecordException(new CreateOrVerifyUnsafeDirectoryException($"{directoryType}: {actualType}" + (isFallback ? " (Fallback)" : "")), GetType(), false, nameof(CreateOrVerifyDirectory));
                    }
                    return false;
                }

                bool isValid = checkPermissionsFunc(dsaDirectory, directoryType, shouldBeInherited, silentMode);
                if (isValid)
                {
                    return true;
                }

                if (!silentMode)
                {
                    Global.Telemetry.RecordException(new CreateOrVerifyUnsafeTreeException(directoryType + (isFallback ? " (Fallback)" : "")), GetType(), false, nameof(CreateOrVerifyDirectory));
                    Global.Logging.WriteErrorToEventLog($"{directoryType} directory is invalid", GetType(), nameof(CreateOrVerifyDirectory));
                }
                return false;
            }

            // The path is split on the platform separator with empty pieces dropped.
            // C:\ProgramData\Intel\DSA gives C:, ProgramData, Intel, DSA, so the parent becomes
            // C:\ProgramData\Intel and the leaf DSA. A single component such as C:\ gives one
            // piece and fails the length check.
            string[] splitDirectoryFullPath = SplitDirectoryPath(dsaDirectory);
            if (splitDirectoryFullPath.Length < 2)
            {
                if (!silentMode)
                {
                    Global.Telemetry.RecordException(new CreateOrVerifyInvalidPathLengthException(), GetType(), false, nameof(CreateOrVerifyDirectory));
                }
                return false;
            }

            // Rejoining with a single separator also collapses any doubled separators in the
            // input.
            string existingRootDirectory = String.Join(Path.DirectorySeparatorChar, splitDirectoryFullPath, 0, splitDirectoryFullPath.Length - 1);
            // CreateSafeDirectory has no catch, so an exception from Directory.CreateDirectory
            // inside it reaches this method's caller instead of becoming false.
            if (!createDirectoryFunc(existingRootDirectory, splitDirectoryFullPath.Last()))
            {
                if (!silentMode)
                {
                    Global.Telemetry.RecordException(new CreateOrVerifyCreateFuncFailedException(directoryType + (isFallback ? " (Fallback)" : "")), GetType(), false, nameof(CreateOrVerifyDirectory));
                    Global.Logging.WriteErrorToEventLog($"Failed to create {directoryType} directory with correct permissions", GetType(), nameof(CreateOrVerifyDirectory));
                }
                return false;
            }

            return this.VerifyDirectory(dsaDirectory, directoryType, isFallback, shouldBeInherited, checkPermissionsFunc, silentMode);
        }

        /// <summary>
        /// Only Path.DirectorySeparatorChar is split on; AltDirectorySeparatorChar stays inside the
        /// pieces.
        /// </summary>
        private string[] SplitDirectoryPath(string directory)
        {
            return directory.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Creates the directory with no explicit rules, so it takes the inheritable rules of its
        /// parent; the inherited-state checks for Data, Logs, Service and Installs depend on this.
        /// </summary>
        private bool CreateSafeDirectory(string rootDirectory, string directory)
        {
            return this.CreateSafeDirectoryWithAccessRules(rootDirectory, directory, null);
        }

        // CWE-732
        private bool CreateSafeDirectoryWithAccessRules(string rootDirectory, string directory, DirectorySecurity securityRules)
        {
            // Creation needs an existing parent that is not a file or reparse point, so the tree
            // steps must run parent before child.
            if (!_fileSystem.DirectoryExists(rootDirectory))
            {
                return false;
            }

            if (this.IsDirectorySafe(rootDirectory) != PathSafetyEnum.SafeDirectory)
            {
                return false;
            }

            string fullDirectoryPath = Path.Combine(rootDirectory, directory);
            // Creates the directory only when the target path is safe and absent. An existing
            // directory is left as it is, rules untouched, and only its safety decides the result.
            if (this.IsDirectorySafe(fullDirectoryPath) == PathSafetyEnum.SafeDirectory && !_fileSystem.DirectoryExists(fullDirectoryPath))
            {
                if (securityRules == null)
                {
                    // Without explicit rules the new directory inherits from rootDirectory.
                    Directory.CreateDirectory(fullDirectoryPath);
                }
                else
                {
                    // With explicit rules the directory is created with that security descriptor
                    // in one step, so it never exists with inherited permissions. The rules are
                    // protected, so the parent's inheritable rules are not merged into them.
                    securityRules.SetAccessRuleProtection(true, false);
                    DirectoryInfo di = new DirectoryInfo(fullDirectoryPath);
                    di.Create(securityRules);
                }
            }

            // Call IsDirectorySafe again in case the directory is created but unsafe
            return this.IsDirectorySafe(fullDirectoryPath) == PathSafetyEnum.SafeDirectory;
        }

    }
}

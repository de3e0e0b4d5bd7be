/*
 * Runs FileSystemSafetyController against the real disk in a temporary root. It checks the codes
 * returned for missing paths, symbolic links, and paths that exist as the other kind. It also
 * checks that the DSA tree can be created under a folder made by CreateAllAccessDirectory. xUnit
 * makes a new instance for each test, so each test gets its own root.
 */
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Xunit;

namespace DSA.Tests.Settings
{
    /// <summary>
    /// The path-safety decisions that guard the DSA directories and downloads, made by
    /// FileSystemSafetyController over the real file system, in a temporary directory. The DSA
    /// tree is created from /, as the service does (README, "DSAService"): the working directory
    /// is the process's, so the tests are in the registry collection.
    /// </summary>
    [Collection("Registry")]
    public class FileSystemSafetyControllerTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("dsa-safety-").FullName;
        /// <summary>
        /// A real FileSystemController, so each check reads the actual files and links.
        /// </summary>
        private readonly FileSystemSafetyController _safety = new FileSystemSafetyController(new FileSystemController(), new NoLogging());

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void MissingPathsAreSafeToCreate()
        {
            Assert.Equal(PathSafetyEnum.SafeDirectory, _safety.IsDirectorySafe(Path.Combine(_root, "Downloads")));
            Assert.Equal(PathSafetyEnum.SafeFile, _safety.IsFileSafe(Path.Combine(_root, "update.exe")));
            // A file whose parent folder is also missing is still reported as safe to create.
            Assert.Equal(PathSafetyEnum.SafeFile, _safety.IsFileSafe(Path.Combine(_root, "Downloads", "update.exe")));
        }

        [Fact]
        public void TheTreeIsCreatedAndVerifiedUnderAParentWithRulesToInherit()
        {
            // The working directory is process-wide. It is saved here and restored in finally, so
            // later tests start where they expect.
            string workingDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = "/";
            try
            {
                // Rules that subfolders inherit, as ProgramData has on Windows.
                Assert.True(_safety.CreateAllAccessDirectory(_root, "ProgramData"));

                // Creates the DSA folder beneath the ProgramData folder made just above; both
                // calls must succeed.
                Assert.True(_safety.CreateOrVerifyDsaDirectoriesAndFiles(Path.Combine(_root, "ProgramData", "DSA"), true));
            }
            finally
            {
                Environment.CurrentDirectory = workingDirectory;
            }
        }

        [Fact]
        public void LinksAreUnsafe()
        {
            string directory = Directory.CreateDirectory(Path.Combine(_root, "target")).FullName;
            string file = Path.Combine(directory, "update.exe");
            File.WriteAllText(file, "installer");
            string directoryLink = Directory.CreateSymbolicLink(Path.Combine(_root, "Downloads"), directory).FullName;
            string fileLink = File.CreateSymbolicLink(Path.Combine(_root, "setup.exe"), file).FullName;

            Assert.Equal(PathSafetyEnum.DirectoryReparsePoint, _safety.IsDirectorySafe(directoryLink));
            // A file inside a linked directory reports the directory's code, so the parent path is
            // checked as well as the file.
            Assert.Equal(PathSafetyEnum.DirectoryReparsePoint, _safety.IsFileSafe(Path.Combine(directoryLink, "update.exe")));
            Assert.Equal(PathSafetyEnum.FileReparsePoint, _safety.IsFileSafe(fileLink));
        }

        [Fact]
        public void PathsOfTheOtherKindAreUnsafe()
        {
            // The names are swapped: a file is named like the downloads directory and a directory
            // like the installer.
            string file = Path.Combine(_root, "Downloads");
            File.WriteAllText(file, "not a directory");
            string directory = Directory.CreateDirectory(Path.Combine(_root, "update.exe")).FullName;

            Assert.Equal(PathSafetyEnum.DirectoryIsFile, _safety.IsDirectorySafe(file));
            // A path beneath a plain file reports DirectoryIsFile: its parent fails before the
            // file itself is looked at.
            Assert.Equal(PathSafetyEnum.DirectoryIsFile, _safety.IsFileSafe(Path.Combine(file, "update.exe")));
            Assert.Equal(PathSafetyEnum.FileIsDirectory, _safety.IsFileSafe(directory));
        }
    }
}

// Stand-in (README, "Stand-ins"): the folder where the event log and service stand-ins keep what
// Windows keeps for the whole machine (the System.ServiceModel.NetNamedPipe stand-in builds this
// file too, for its pipes).

namespace WindowsStandIn
{
    /// <summary>
    /// The folder of the registry file that DSA_REGISTRY names, so that the programs of one run
    /// share it; without DSA_REGISTRY, the folder "dsa" in the system's temporary folder.
    /// </summary>
    internal static class RunFolder
    {
        /// <summary>
        /// The variable that names the registry file.
        /// </summary>
        internal const string RegistryFileVariable = "DSA_REGISTRY";

        /// <summary>
        /// The full path of <paramref name="name"/> in the run folder; the folder is created.
        /// </summary>
        internal static string PathOf(string name)
        {
            string registryFile = Environment.GetEnvironmentVariable(RegistryFileVariable);
            string folder = string.IsNullOrEmpty(registryFile)
                ? Path.Combine(Path.GetTempPath(), "dsa")
                : Path.GetDirectoryName(Path.GetFullPath(registryFile));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }
    }
}

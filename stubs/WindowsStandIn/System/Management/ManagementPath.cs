// Stand-in for System.Management.ManagementPath off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// The path of a WMI object, e.g. Win32_Service.Name="Spooler" (a relative path), optionally
    /// after \\server\namespace:.
    /// </summary>
    public class ManagementPath
    {
        /// <summary>
        /// Holds the path.
        /// </summary>
        public ManagementPath(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The path as given.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// The class the path names.
        /// </summary>
        public string ClassName => ObjectPath.Parse(Path).ClassName;
    }
}

using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;

namespace DSAClientCore.Helpers
{
    /// <summary>
    /// A list kept as a JSON file in the DSA data directory (install history, hidden updates and
    /// messages). The path must pass the file-safety check before it is read or written.
    /// </summary>
    internal static class JsonDataFile
    {
        /// <summary>
        /// Reads the list; a file that does not exist yet gives an empty list.
        /// </summary>
        internal static List<T> Read<T>(string path, IFileSystemSafety fileSystemSafety)
        {
            CheckSafe(path, fileSystemSafety);
            if (!File.Exists(path))
            {
                return new List<T>();
            }

            return JsonSerializer.Deserialize<List<T>>(File.ReadAllText(path)) ?? new List<T>();
        }

        internal static void Write<T>(string path, List<T> items, IFileSystemSafety fileSystemSafety)
        {
            CheckSafe(path, fileSystemSafety);
            File.WriteAllText(path, JsonSerializer.Serialize(items, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static void CheckSafe(string path, IFileSystemSafety fileSystemSafety)
        {
            PathSafetyEnum pathSafety = fileSystemSafety.IsFileSafe(path);
            if (pathSafety != PathSafetyEnum.SafeFile)
            {
                throw new UnsafeFileException($"{path} is not safe: {pathSafety}");
            }
        }
    }
}

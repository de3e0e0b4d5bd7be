using System.Collections.Generic;
using System.IO;

namespace DSAClientCore.Interfaces
{
    /// <summary>
    /// File access abstraction to allow for retrieving files.
    /// </summary>
    public interface IDataFileSource
    {
        /// <summary>
        /// Get file names only from the source
        /// </summary>
        /// <returns>List of file names</returns>
        List<string> GetFileNames();

        /// <summary>
        /// Get a specified file from the source
        /// </summary>
        /// <param name="filename">The name of the file including the extension</param>
        /// <returns>A stream with the contents of the file</returns>
        Stream GetFile(string filename);
    }
}

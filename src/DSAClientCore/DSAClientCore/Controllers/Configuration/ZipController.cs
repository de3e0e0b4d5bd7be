using System.IO.Compression;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;

namespace DSAClientCore.Controllers.Configuration
{
    /// <summary>
    /// Reads the files of a zip archive held in a stream, such as the configuration data package.
    /// The archive is opened when the controller is made, so a stream that is not a zip archive
    /// fails there; the stream stays the caller's and is not closed.
    /// </summary>
    public class ZipController : IDataFileSource
    {
        private readonly ZipArchive _zipArchive;
        private readonly object _zipArchiveLock = new object();

        /// <summary>
        /// Opens the zip archive in <paramref name="stream"/>, which must be seekable; its position
        /// does not matter.
        /// </summary>
        /// <exception cref="InvalidZipException">The stream does not hold a zip archive.</exception>
        public ZipController(Stream stream)
        {
            try
            {
                _zipArchive = new ZipArchive(stream, ZipArchiveMode.Read, true);
            }
            catch (InvalidDataException ex)
            {
                throw new InvalidZipException("The data is not a zip archive", ex);
            }
        }

        /// <summary>
        /// The full names of the archive's entries (folder entries included), in archive order.
        /// </summary>
        public List<string> GetFileNames()
        {
            lock (_zipArchiveLock)
            {
                return _zipArchive.Entries.Select(entry => entry.FullName).ToList();
            }
        }

        /// <summary>
        /// The contents of the entry named <paramref name="filename"/> (its full name, matched
        /// exactly), read into a new stream positioned at its start.
        /// </summary>
        /// <exception cref="ZipSearchException">The archive has no such entry.</exception>
        /// <exception cref="ZipReadException">The entry can't be read.</exception>
        public Stream GetFile(string filename)
        {
            lock (_zipArchiveLock)
            {
                ZipArchiveEntry entry = _zipArchive.GetEntry(filename);
                if (entry == null)
                {
                    throw new ZipSearchException($"{filename} is not in the zip archive");
                }

                var contents = new MemoryStream();
                try
                {
                    using (Stream entryStream = entry.Open())
                    {
                        entryStream.CopyTo(contents);
                    }
                }
                catch (InvalidDataException ex)
                {
                    contents.Dispose();
                    throw new ZipReadException($"{filename} can't be read from the zip archive", ex);
                }

                contents.Position = 0;
                return contents;
            }
        }
    }
}

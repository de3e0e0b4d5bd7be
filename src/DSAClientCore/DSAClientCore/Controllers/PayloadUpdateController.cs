using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Threading.Tasks;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Models;
using System.Linq;
using System.Text;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;
using System.Security.Cryptography;
using DSAClientCore.Interfaces;
using DiffMatchPatch;

namespace DSAClientCore.Controllers
{
    /// <summary>
    /// Decides how a downloaded configuration package relates to the cached one and produces the
    /// bytes to keep: the download as is, or the cached package patched in place and checked
    /// against the hash in the update metadata.
    /// </summary>
    public class PayloadUpdateController
    {
        private const string META_DATA_FILE_NAME = "meta.json";
        private readonly ILogging _logging;
        private readonly ITelemetry _telemetry;

        public PayloadUpdateController(ILogging logging, ITelemetry telemetry)
        {
            _logging = logging;
            _telemetry = telemetry;
        }

        /// <summary>
        /// Takes the payload and determines if an update is needed, outputting a PayloadUpdate object result
        /// </summary>
        /// <param name="cachedPayloadId">Payload ID of the cached content</param>
        /// <param name="updateContent">Content bytes of the payload to check for updates</param>
        /// <param name="cachedPayloadContent">Content bytes of the cached payload</param>
        /// <returns>New PayloadUpdate object containing the new payload id as well as update status (NoUpdate, FullUpdate, PartialUpdate, InvalidUpdate, UnknownUpdate)</returns>
        public async Task<PayloadUpdate> GetPayloadUpdate(string cachedPayloadId, byte[] updateContent, byte[] cachedPayloadContent)
        {
            try
            {
                using (MemoryStream updateMemoryStream = new MemoryStream())
                {
                    using (MemoryStream cachedPayloadMemoryStream = new MemoryStream())
                    {
                        // Both streams are filled by Write, so their position ends at the end;
                        // ZipController and ZipArchive are relied on to read from their own
                        // offsets.
                        updateMemoryStream.Write(updateContent, 0, updateContent.Length);
                        cachedPayloadMemoryStream.Write(cachedPayloadContent, 0, cachedPayloadContent.Length);

                        ZipController updateZipController = new ZipController(updateMemoryStream);

                        ConfigurationDataSourceController configurationDataSourceController = new ConfigurationDataSourceController(updateZipController, null);
                        ConfigurationMetadata updateMetadata = await configurationDataSourceController.GetConfigurationMetadataAsync();

                        // The update metadata alone decides the branch; the cached package is only
                        // opened when a patch is needed.
                        PayloadUpdateType updateType = GetUpdateType(updateMetadata, cachedPayloadId);
                        switch (updateType)
                        {
                            case PayloadUpdateType.NoUpdate:
                                _logging?.TraceInformation("No update to: " + updateMetadata.PayloadId + " from: " + cachedPayloadId, this.GetType(), nameof(GetPayloadUpdate));
                                return new PayloadUpdate(null, null, PayloadUpdateType.NoUpdate);
                            case PayloadUpdateType.FullUpdate:
                                _logging?.TraceInformation("Full payload update to: " + updateMetadata.PayloadId + " from: " + cachedPayloadId, this.GetType(), nameof(GetPayloadUpdate));

                                // A full update is returned unchanged, so the only check is that
                                // every file named in its metadata is actually present in the
                                // archive.
                                foreach (var filename in updateMetadata.PayloadFiles)
                                {
                                    if (!updateZipController.GetFileNames().Contains(filename))
                                    {
                                        throw new PayloadUpdateInvalidException("File " + filename + " exists in new payload metadata but does not exist in the new payload file set.");
                                    }
                                }

                                return new PayloadUpdate(updateMetadata.PayloadId, updateContent, PayloadUpdateType.FullUpdate);
                            case PayloadUpdateType.PartialUpdate:
                                _logging?.TraceInformation("Patch update to: " + updateMetadata.PayloadId + " from: " + cachedPayloadId, this.GetType(), nameof(GetPayloadUpdate));

                                // The cached stream is patched in place, so after this call it no
                                // longer holds the original cached package.
                                byte[] patchedContent = await ApplyPatch(updateMetadata, updateZipController, cachedPayloadMemoryStream);

                                return new PayloadUpdate(updateMetadata.PayloadId, patchedContent, PayloadUpdateType.PartialUpdate);
                            default:
                                _logging?.TraceError("Invalid update to: " + updateMetadata.PayloadId + " from: " + cachedPayloadId, this.GetType(), nameof(GetPayloadUpdate));
                                return new PayloadUpdate(null, null, PayloadUpdateType.InvalidUpdate);
                        }
                    }
                }
            }
            catch (PayloadUpdateInvalidException payloadInvalidEx)
            {
                try
                {
                    _logging?.TraceError(payloadInvalidEx, this.GetType(), nameof(GetPayloadUpdate));
                    _telemetry?.RecordException(new InvalidPayloadUpdateException(payloadInvalidEx.Message), this.GetType(), false, nameof(GetPayloadUpdate));
                }
                catch { /* ignore any logging or telemetry exceptions */ }
                return new PayloadUpdate(null, null, PayloadUpdateType.InvalidUpdate);
            }
            catch (Exception e)
            {
                try
                {
                    _logging?.TraceError(e, this.GetType(), nameof(GetPayloadUpdate));
                    _telemetry?.RecordException(new ErrorPayloadUpdateException(e.Message), this.GetType(), false, nameof(GetPayloadUpdate));
                }
                catch { /* ignore any logging or telemetry exceptions */ }
                return new PayloadUpdate(null, null, PayloadUpdateType.UnknownUpdate);
            }
        }

        /// <summary>
        /// Gets the Payload ID from the metadata of the payload content
        /// </summary>
        /// <param name="content">content bytes of the payload to get the id from</param>
        /// <returns>Current payload ID</returns>
        public async Task<string> GetPayloadIdAsync(byte[] content)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(content))
                {
                    ZipController zipController = new ZipController(memoryStream);
                    ConfigurationDataSourceController configurationDataSourceController = new ConfigurationDataSourceController(zipController, null);
                    ConfigurationMetadata metadata = await configurationDataSourceController.GetConfigurationMetadataAsync();
                    return metadata.PayloadId;
                }
            }
            catch(Exception e)
            {
                _logging?.TraceError(e, this.GetType(), nameof(GetPayloadIdAsync));
            }

            // Any failure to read the metadata gives an empty string rather than an exception.
            return string.Empty;
        }

        /// <summary>
        /// Synchronous twin of GetPayloadIdAsync with the same empty-string result on failure.
        /// </summary>
        public string GetPayloadId(byte[] content)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(content))
                {
                    ZipController zipController = new ZipController(memoryStream);
                    ConfigurationDataSourceController configurationDataSourceController = new ConfigurationDataSourceController(zipController, null);
                    ConfigurationMetadata metadata = configurationDataSourceController.GetConfigurationMetadata();
                    return metadata.PayloadId;
                }
            }
            catch (Exception e)
            {
                _logging?.TraceError(e, this.GetType(), nameof(GetPayloadId));
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes the cached payload id and the updated files and Determines the type of update
        /// </summary>
        /// <param name="updateMetadata">Metadata of the updated content payload</param>
        /// <param name="cachedPayloadId">Payload ID of the cached content</param>
        /// <returns>Type of update operation that needs to be performed on the content</returns>
        internal static PayloadUpdateType GetUpdateType(ConfigurationMetadata updateMetadata, string cachedPayloadId)
        {
            // Ids are compared ignoring case, and an equal id wins before any other rule, so a
            // package already cached never triggers work.
            if (string.Equals(cachedPayloadId, updateMetadata.PayloadId, StringComparison.OrdinalIgnoreCase))
            {
                return PayloadUpdateType.NoUpdate;
            }
            else if (string.IsNullOrEmpty(updateMetadata.PayloadFromId) && !string.Equals(cachedPayloadId, updateMetadata.PayloadId, StringComparison.OrdinalIgnoreCase))
            {
                return PayloadUpdateType.FullUpdate;
            }
            else if (string.Equals(cachedPayloadId, updateMetadata.PayloadFromId, StringComparison.OrdinalIgnoreCase) && !string.Equals(cachedPayloadId, updateMetadata.PayloadId, StringComparison.OrdinalIgnoreCase))
            {
                return PayloadUpdateType.PartialUpdate;
            }
            else
            {
                return PayloadUpdateType.InvalidUpdate;
            }
        }

        /// <summary>
        /// Checks to see if the passed in file is a diff file (*.diff)
        /// </summary>
        internal bool IsDiff(string fileName)
        {
            // The check is case-sensitive and uses the current culture, so a file ending in
            // ".DIFF" is not taken as a diff.
            return fileName.EndsWith(".diff");
        }

        /// <summary>
        /// Take a file name and converts its extension to a .diff file extension
        /// </summary>
        /// <param name="fileName">File name to convert</param>
        /// <returns>The converted file name</returns>
        internal string ConvertFileNameToDiff(string fileName)
        {
            // Replace swaps every occurrence of the extension, not just the last one, e.g.
            // "a.json" becomes "a.diff".
            string extension = Path.GetExtension(fileName);
            fileName = fileName.Replace(extension, ".diff");
            return fileName;
        }

        /// <summary>
        /// Updates the provided zip archive entry using the provided contents
        /// </summary>
        /// <param name="entry">Entry in the zip archive to update</param>
        /// <param name="newContents">New contents to update the entry with</param>
        internal void UpdateEntry(ZipArchiveEntry entry, byte[] newContents)
        {
            using (var entryStream = entry.Open())
            {
                // Truncating first keeps no bytes of the longer old contents behind the shorter
                // new ones.
                entryStream.SetLength(0);
                using (var entryStreamWriter = new StreamWriter(entryStream))
                {
                    // Bytes are written to the base stream directly, so the writer adds no
                    // encoding or byte-order mark.
                    entryStreamWriter.BaseStream.Write(newContents, 0, newContents.Length);
                    entryStreamWriter.Flush();
                }
            }

            // Setting the timestamp can fail on some entries; the contents are already written, so
            // the failure is ignored.
            try
            {
                entry.LastWriteTime = DateTimeOffset.Now;
            }
            catch { }
        }

        /// <summary>
        /// Adds a new entry to the provided zip archive using the given file name
        /// </summary>
        /// <param name="zipArchive">Zip archive to add a new entry</param>
        /// <param name="fileName">Full path of file to add</param>
        /// <param name="contents">Bytes of the file to add</param>
        internal void AddNewEntry(ZipArchive zipArchive, string fileName, byte[] contents)
        {
            ZipArchiveEntry entry = zipArchive.CreateEntry(fileName);
            using (var entryStreamWriter = new StreamWriter(entry.Open()))
            {
                entryStreamWriter.BaseStream.Write(contents, 0, contents.Length);
            }
        }

        /// <summary>
        /// Takes the payload files and concatenates them in a specific order
        /// </summary>
        /// <param name="zipArchive">The zip archive containing the files to concatenate</param>
        /// <param name="orderedFileNames">The desired order to concatenate the files</param>
        /// <returns>Concatenated byte array from the payload files</returns>
        /// <exception cref="PayloadUpdateInvalidException" />
        internal byte[] ConcatenatePayloadBytes(ZipArchive zipArchive, List<string> orderedFileNames)
        {
            byte[] result = Array.Empty<byte>();
            // The metadata file is never counted, so the archive must hold exactly one entry per
            // listed payload file.
            if (zipArchive.Entries.Count(x => x.FullName != META_DATA_FILE_NAME) != orderedFileNames.Count)
            {
                throw new PayloadUpdateInvalidException("Number of files in updated payload does not match the metadata file set");
            }

            // Order matters: the hash is taken over the files joined in metadata order, so another
            // order gives another hash.
            for (int i = 0; i < orderedFileNames.Count; i++)
            {
                string fileName = orderedFileNames[i];
                if (fileName == META_DATA_FILE_NAME)
                {
                    continue;
                }

                if (!zipArchive.Entries.Any(x => x.FullName == fileName))
                {
                    throw new PayloadUpdateInvalidException("Updated payload is missing " + fileName);
                }

                using (var entryStream = zipArchive.GetEntry(fileName).Open())
                {
                    using (MemoryStream entryMemoryStream = new MemoryStream())
                    {
                        entryStream.CopyTo(entryMemoryStream);
                        // Each Concat copies the whole result again, so the cost grows with the
                        // square of the file count.
                        result = result.Concat(entryMemoryStream.ToArray()).ToArray();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the SHA1 hash of the provided bytes as a hexadecimal formatted string
        /// </summary>
        /// <param name="inputBytes">Bytes to hash with SHA1</param>
        /// <returns>SHA1 hash of the input bytes as hexadecimal formatted string</returns>
        internal static string GetSha1HashString(byte[] inputBytes)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte b in GetSha1Hash(inputBytes))
            {
                // Upper-case hex, two digits per byte, e.g. byte 10 becomes "0A"; the expected
                // hash is compared with ordinal case-sensitive Equals.
                stringBuilder.Append(b.ToString("X2"));
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates the SHA1 hash of the provided bytes
        /// </summary>
        /// <param name="inputBytes">Bytes to hash with SHA1</param>
        /// <returns>SHA1 hash of the input bytes as a byte array</returns>
        internal static byte[] GetSha1Hash(byte[] inputBytes)
        {
            SHA1 sha1Cryptography = SHA1.Create();
            return sha1Cryptography.ComputeHash(inputBytes);
        }

        /// <summary>
        /// Applies a diff to a file and provides the result as a byte array
        /// </summary>
        /// <param name="fromFileBytes">Bytes from the base file</param>
        /// <param name="diffFileBytes">Bytes from the diff file</param>
        /// <returns>Resulting file bytes after applying the diff</returns>
        /// <exception cref="Exception" />
        public static byte[] ApplyDiff(byte[] fromFileBytes, byte[] diffFileBytes)
        {
            string fromFileContent = Encoding.UTF8.GetString(fromFileBytes);
            string diffFileContent = Encoding.UTF8.GetString(diffFileBytes);

            diff_match_patch dmp = new diff_match_patch();
            // Patches are text-based, so both sides are read as UTF-8 and the result is written
            // back as UTF-8.
            List<Patch> patches = dmp.patch_fromText(diffFileContent);
            object[] results = dmp.patch_apply(patches, fromFileContent);
            if (results.Length >= 2)
            {
                string resultContent = (string)results[0];
                bool[] applyResults = (bool[])results[1];
                // Any single hunk failing rejects the whole file, so a partly patched file is
                // never returned.
                if (applyResults.Any(patchResult => !patchResult))
                {
                    throw new Exception("Not all patches were applied");
                }
                return Encoding.UTF8.GetBytes(resultContent);
            }

            throw new Exception("Unexpected result set returned by patch_apply");
        }

        /// <summary>
        /// Applies a patch package to the cached archive: diffs are applied to matching files,
        /// whole files replace or add entries, files not listed are removed, and the result must
        /// match the metadata hash.
        /// </summary>
        private async Task<byte[]> ApplyPatch(ConfigurationMetadata updateMetadata, ZipController updateZipController, MemoryStream cachedPayloadMemoryStream)
        {
            // leaveOpen is true so the archive can be disposed, writing its central directory,
            // while the stream stays readable for the return value.
            using (var finalArchive = new ZipArchive(cachedPayloadMemoryStream, ZipArchiveMode.Update, true))
            {
                ZipController cachedPayloadZipController = new ZipController(cachedPayloadMemoryStream);
                ConfigurationDataSourceController configurationDataSourceController = new ConfigurationDataSourceController(cachedPayloadZipController, null);
                ConfigurationMetadata cachedMetadata = await configurationDataSourceController.GetConfigurationMetadataAsync();

                List<string> updateFiles = updateMetadata.PayloadFiles.ToList();
                // meta.json is always carried over so the patched package holds the new metadata
                // and keeps its new payload id.
                if (!updateFiles.Contains(META_DATA_FILE_NAME))
                {
                    updateFiles.Add(META_DATA_FILE_NAME);
                }

                foreach (var metaPayloadFileName in updateFiles)
                {
                    // A listed file may arrive either whole or as a diff; the first match found is
                    // used.
                    string fileName = updateZipController.GetFileNames().FirstOrDefault(x => x == metaPayloadFileName || x == ConvertFileNameToDiff(metaPayloadFileName));

                    // A listed file that is in neither form keeps its cached contents.
                    if (fileName != null)
                    {
                        if (IsDiff(fileName))
                        {
                            //Check to see if there is a matching file for the diff patch
                            if (!cachedPayloadZipController.GetFileNames().Any(x => x == metaPayloadFileName))
                            {
                                throw new PayloadUpdateInvalidException("File " + fileName + " is a diff, but the original file cannot be found in the existing payload.");
                            }

                            byte[] patchedFileBytes;
                            using (var payloadReader = new StreamReader(cachedPayloadZipController.GetFile(metaPayloadFileName)))
                            {
                                using (var patchReader = new StreamReader(updateZipController.GetFile(fileName)))
                                {
                                    patchedFileBytes = ApplyDiff(Encoding.UTF8.GetBytes(payloadReader.ReadToEnd()),
                                        Encoding.UTF8.GetBytes(patchReader.ReadToEnd()));
                                }
                            }

                            ZipArchiveEntry currentEntry = finalArchive.GetEntry(metaPayloadFileName);
                            UpdateEntry(currentEntry, patchedFileBytes);
                        }
                        else
                        {
                            ZipArchiveEntry currentEntry = finalArchive.GetEntry(fileName);
                            using (Stream updateEntryStream = updateZipController.GetFile(fileName))
                            {
                                using (MemoryStream updateMemoryStream = new MemoryStream())
                                {
                                    updateEntryStream.CopyTo(updateMemoryStream);
                                    byte[] updateFileContent = updateMemoryStream.ToArray();

                                    if (currentEntry != null)
                                    {
                                        UpdateEntry(currentEntry, updateFileContent);
                                    }
                                    else
                                    {
                                        AddNewEntry(finalArchive, fileName, updateFileContent);
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs after all updates so that entries just added or replaced are not removed;
                // anything cached but not listed is dropped.
                foreach (var cachedFileName in cachedPayloadZipController.GetFileNames())
                {
                    if (!updateFiles.Any(x => x == cachedFileName))
                    {
                        ZipArchiveEntry entryToDelete = finalArchive.GetEntry(cachedFileName);
                        entryToDelete.Delete();
                    }
                }

                // The hash check must run before the archive is disposed; throwing here leaves the
                // stream half-patched, but the caller then returns no content.
                byte[] newPayloadBytes = ConcatenatePayloadBytes(finalArchive, updateMetadata.PayloadFiles);
                string newHash = GetSha1HashString(newPayloadBytes);
                if (!newHash.Equals(updateMetadata.PayloadHash))
                {
                    throw new PayloadUpdateInvalidException("Newly generated hash does not match the payload hash.");
                }
            }

            // Read after the using block so the zip central directory has been written to the
            // stream.
            return cachedPayloadMemoryStream.ToArray();
        }
    }
}

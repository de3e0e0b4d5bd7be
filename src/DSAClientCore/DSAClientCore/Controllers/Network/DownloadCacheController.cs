/*
 * Caches downloaded payloads by URI in two places: an in-memory concurrent dictionary, and a
 * data-directory copy made of a JSON index plus one content file per entry. The constructor fills
 * memory from disk, and GetBytes reads memory only. Each update method changes the memory entry
 * first. It then reloads the whole disk list, drops entries last retrieved over seven days ago,
 * replaces the entry for that URI and rewrites the content files and the index. Every path is
 * checked with the file system safety controller before it is read or written, and most failures
 * are logged rather than thrown.
 */
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Constants;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using static Intel.DSA.CommonCore.Global;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;
using System.Collections.Concurrent;
using System.Text.Json;

namespace DSAClientCore.Controllers.Network;

public class DownloadCacheController
{
    private const string _cacheFileName = "download-cache.json";
    /// <summary>
    /// Keyed by uri.ToString(). It is built once from disk at construction, then changed only by
    /// the update methods and RemoveEntry.
    /// </summary>
    private ConcurrentDictionary<string, DownloadCache> _downloadCache;
    private readonly ISettingsRead _readOnlySettings;
    /// <summary>
    /// Passed to AddDays, so the negative value puts the cutoff seven days before Time.UtcNow.
    /// </summary>
    private readonly double CUTOFF_THRESHOLD = -7; // how many days old before refreshing the cache

    public DownloadCacheController()
    {
        _readOnlySettings = new SettingsReadController();
        _downloadCache = LoadFromPersistentDownloadCache();
        Time = new Time();
    }

    /// <summary>
    /// The settings must be assigned before LoadFromPersistentDownloadCache runs, because loading
    /// reads the data directory from them.
    /// </summary>
    internal DownloadCacheController(ISettingsRead readOnlySettings, ITime time)
    {
        _readOnlySettings = readOnlySettings;
        _downloadCache = LoadFromPersistentDownloadCache();
        Time = time;
    }

    /// <summary>
    /// Uses the same uri.ToString() key form that UpdateCache stores under. An unknown URI returns
    /// null.
    /// </summary>
    private DownloadCache? GetDownloadFromCache(Uri uri)
    {
        try
        {
            string uriString = uri.ToString();
            if (_downloadCache.ContainsKey(uriString))
            {
                return _downloadCache[uriString];
            }
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }

        return null;
    }

    /// <summary>
    /// Entries with an empty Uri or null Content are skipped. If two entries share a Uri, the
    /// indexer assignment lets the later one win. LastRetrieved comes from disk, so staleness
    /// survives a restart.
    /// </summary>
    private ConcurrentDictionary<string, DownloadCache> LoadFromPersistentDownloadCache()
    {
        List<PersistentDownloadCacheItem> persistentDownloadCache = GetPersistentDownloadCacheFromFile();
        ConcurrentDictionary<string, DownloadCache> result = [];
        foreach (PersistentDownloadCacheItem cacheEntry in persistentDownloadCache)
        {
            if (!string.IsNullOrEmpty(cacheEntry.Uri) && cacheEntry.Content is not null)
            {
                try
                {
                    DownloadCache downloadCache = new()
                    {
                        PayloadId = cacheEntry.PayloadId,
                        FileName = cacheEntry.FileName,
                        LastModified = cacheEntry.LastModified,
                        LastRetrieved = cacheEntry.LastRetrieved,
                        Content = cacheEntry.Content
                    };
                    result[cacheEntry.Uri] = downloadCache;
                }
                catch (Exception ex)
                {
                    CrossSolutionCommon.SafeLogError(ex, GetType());
                    continue;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Reads the index, then loads each listed content file and computes its PayloadId from the
    /// bytes; PayloadId is never read from the index. A missing or unsafe index, one unsafe content
    /// file, or any exception gives an empty list. UpdatePersistentCacheEntry rebuilds from this
    /// result, so after an empty return the saved index holds only the new entry.
    /// </summary>
    private List<PersistentDownloadCacheItem> GetPersistentDownloadCacheFromFile()
    {
        try
        {
            string dataDirectory = _readOnlySettings.GetDsaDataDirectory();
            string cacheFilePath = Path.Combine(dataDirectory, _cacheFileName);
            if (!File.Exists(cacheFilePath))
            {
                CrossSolutionCommon.SafeLogError($"{_cacheFileName} does not exist", GetType());
                return [];
            }

            FileSystemSafetyController fileSystemSafetyController = new(new FileSystemController());
            PathSafetyEnum pathSafetyEnum = fileSystemSafetyController.IsFileSafe(cacheFilePath, false);
            if (pathSafetyEnum != PathSafetyEnum.SafeFile)
            {
                CrossSolutionCommon.SafeLogError($"{_cacheFileName} is not safe {pathSafetyEnum}", GetType());
                return [];
            }

            List<PersistentDownloadCacheInfo> persistentDownloadCacheInfos = [];
            using (StreamReader sr = new(cacheFilePath))
            {
                string fileContent = sr.ReadToEnd();
                // An empty index file counts as no entries and is also reported to telemetry.
                if (string.IsNullOrEmpty(fileContent))
                {
                    CrossSolutionCommon.SafeLogError($"{_cacheFileName} is empty", GetType());
                    Telemetry.RecordException(new DownloadCacheEmptyException(), GetType(), false);
                    persistentDownloadCacheInfos = [];
                }
                else
                {
                    // If the JSON text is the literal null, this yields null, and the loop below
                    // throws; the catch then returns an empty list.
                    persistentDownloadCacheInfos = JsonSerializer.Deserialize<List<PersistentDownloadCacheInfo>>(fileContent)!;
                }
            }

            List<PersistentDownloadCacheItem> result = [];
            PayloadUpdateController payloadUpdateController = new(Logging, Telemetry);
            foreach (PersistentDownloadCacheInfo info in persistentDownloadCacheInfos)
            {
                // FileName is resolved against the data directory, and the result is checked like
                // the index itself.
                string payloadPath = Path.Combine(dataDirectory, info.FileName);
                pathSafetyEnum = fileSystemSafetyController.IsFileSafe(payloadPath, false);
                if (pathSafetyEnum != PathSafetyEnum.SafeFile)
                {
                    CrossSolutionCommon.SafeLogError($"{info.FileName} is not safe {pathSafetyEnum}", GetType());
                    return [];
                }

                byte[] content = File.ReadAllBytes(payloadPath);
                string payloadId = payloadUpdateController.GetPayloadId(content);
                result.Add(new PersistentDownloadCacheItem(info, payloadId, content));
            }

            return result;
        }
        catch (Exception ex)
        {
            CrossSolutionCommon.SafeLogError(ex, GetType());
            return [];
        }
    }

    /// <summary>
    /// Content files are written before the index. A failed check returns at once, so content files
    /// already written stay on disk while the old index is kept.
    /// </summary>
    private void SavePersistentDownloadCacheToFile(List<PersistentDownloadCacheItem> peristentDownloadCache)
    {
        try
        {
            FileSystemSafetyController fileSystemSafetyController = new(new FileSystemController());
            string dataDirectory = _readOnlySettings.GetDsaDataDirectory();

            PathSafetyEnum pathSafetyEnum = fileSystemSafetyController.IsDirectorySafe(dataDirectory, false);
            if (pathSafetyEnum != PathSafetyEnum.SafeDirectory)
            {
                Logging.TraceError($"Failed to save download cache because data directory is not safe {pathSafetyEnum}", GetType());
                return;
            }

            // A missing directory is created (or verified) through the safety controller; if that
            // fails, nothing is written.
            if (!Directory.Exists(dataDirectory) && !fileSystemSafetyController.CreateOrVerifyDsaDirectoriesAndFiles(_readOnlySettings, false))
            {
                Logging.TraceError($"Failed to save download cache because data directory does not exist and cannot be created", GetType());
                return;
            }

            string cacheFilePath = Path.Combine(dataDirectory, _cacheFileName);
            pathSafetyEnum = fileSystemSafetyController.IsFileSafe(cacheFilePath, false);
            if (pathSafetyEnum != PathSafetyEnum.SafeFile)
            {
                Logging.TraceError($"Failed to save download cache because file is not safe {pathSafetyEnum}", GetType());
                return;
            }

            foreach (PersistentDownloadCacheItem item in peristentDownloadCache)
            {
                string cacheContentPath = Path.Combine(dataDirectory, item.FileName);
                pathSafetyEnum = fileSystemSafetyController.IsFileSafe(cacheContentPath, false);
                if (pathSafetyEnum != PathSafetyEnum.SafeFile)
                {
                    Logging.TraceError($"Failed to save download cache because file is not safe {pathSafetyEnum}", GetType());
                    return;
                }

                // Content is non-null for items loaded from disk, because they were built from
                // read bytes, and for the new item built from the caller's content.
                AddOrUpdateCachedFile(cacheContentPath, item.Content!);
            }

            using StreamWriter file = new(cacheFilePath);
            // The StreamWriter above truncates the old index on open and is disposed when the
            // method ends.
            JsonSerializerOptions options = new() { WriteIndented = true };
            // The cast makes System.Text.Json serialize the declared base type, so only Uri,
            // FileName, LastModified and LastRetrieved reach the index. PayloadId is recomputed on
            // load, and Content lives in its own file.
            string jsonString = JsonSerializer.Serialize(peristentDownloadCache.Select(x => (PersistentDownloadCacheInfo)x), options);

            file.Write(jsonString);
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }
    }

    /// <summary>
    /// A whole-list read-modify-write: load from disk, prune stale entries, drop every entry with
    /// this URI, append the new one, then save. The content file name is derived from the URI by
    /// GetFileName.
    /// </summary>
    private void UpdatePersistentCacheEntry(string uri, string payloadId, byte[] content, DateTimeOffset lastModified, DateTimeOffset lastRetrieved)
    {
        try
        {
            PersistentDownloadCacheItem persistentDownloadCacheItem = new()
            {
                Uri = uri,
                PayloadId = payloadId,
                FileName = GetFileName(uri),
                Content = content,
                LastModified = lastModified,
                LastRetrieved = lastRetrieved
            };

            List<PersistentDownloadCacheItem> peristentDownloadCache = GetPersistentDownloadCacheFromFile();
            RemoveOldEntries(peristentDownloadCache);
            // Iterating backwards keeps RemoveAt from shifting unvisited items and skipping
            // duplicates.
            for (int i = peristentDownloadCache.Count - 1; i >= 0; i--)
            {
                if (peristentDownloadCache[i].Uri == uri)
                {
                    peristentDownloadCache.RemoveAt(i);
                }
            }

            peristentDownloadCache.Add(persistentDownloadCacheItem);
            SavePersistentDownloadCacheToFile(peristentDownloadCache);
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }
    }

    /// <summary>
    /// Rewrites the file only when it is missing or its bytes differ, so unchanged content is not
    /// written again.
    /// </summary>
    private void AddOrUpdateCachedFile(string cacheContentPath, byte[] cacheContent)
    {
        byte[]? oldContent = null;
        if (File.Exists(cacheContentPath))
        {
            oldContent = File.ReadAllBytes(cacheContentPath);
        }

        if (oldContent == null || !cacheContent.SequenceEqual(oldContent))
        {
            File.WriteAllBytes(cacheContentPath, cacheContent);
        }
    }

    /// <summary>
    /// The clock is read only by IsEntryStale. Its setter is internal, so it can be replaced after
    /// construction.
    /// </summary>
    internal ITime Time { private get; set; }

    /// <summary>
    /// Iterates backwards so that removals do not skip items. IsEntryStale logs each removal.
    /// </summary>
    internal void RemoveOldEntries(List<PersistentDownloadCacheItem> persistentDownloadCacheItems)
    {
        for (int i = persistentDownloadCacheItems.Count - 1; i >= 0; i--)
        {
            if (IsEntryStale(persistentDownloadCacheItems[i].Uri, persistentDownloadCacheItems[i].LastRetrieved))
            {
                persistentDownloadCacheItems.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// A null URI is ignored.
    /// </summary>
    internal void RemoveEntry(Uri uri)
    {
        if (uri != null)
        {
            RemoveEntry(uri.ToString());
        }
    }

    /// <summary>
    /// The disk copy is updated first. If the URI is not in memory, the thrown exception is caught
    /// and logged, which skips the information log, but the disk removal has already happened.
    /// </summary>
    internal void RemoveEntry(string uriString)
    {
        try
        {
            List<PersistentDownloadCacheItem> peristentDownloadCache = GetPersistentDownloadCacheFromFile();
            peristentDownloadCache.RemoveAll(x => x.Uri == uriString);
            SavePersistentDownloadCacheToFile(peristentDownloadCache);

            if (!_downloadCache.TryRemove(uriString, out DownloadCache? _))
            {
                throw new Exception("Failed to remove from in-memory cache");
            }

            Logging.TraceInformation("Removed " + uriString + " from cache", GetType());
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }
    }

    /// <summary>
    /// Example: with now at day 10, the cutoff is day 3. An entry retrieved on day 2 is stale, and
    /// one retrieved exactly at the cutoff is not, because the comparison is strict. Any exception
    /// returns false.
    /// </summary>
    public bool IsEntryStale(string uri, DateTimeOffset lastRetrieved)
    {
        try
        {
            var cutoff = new DateTimeOffset(Time.UtcNow.AddDays(CUTOFF_THRESHOLD));
            if (lastRetrieved < cutoff)
            {
                Logging.TraceInformation($"{uri} is stale. {lastRetrieved} < {cutoff}", GetType());
                return true;
            }
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }

        return false;
    }

    /// <summary>
    /// Reads only the in-memory dictionary and does no staleness check, so a stale entry is still
    /// returned.
    /// </summary>
    public DownloadCache? GetBytes(Uri uri)
    {
        try
        {
            return GetDownloadFromCache(uri);
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }

        return null;
    }

    /// <summary>
    /// LastRetrieved is taken from DateTimeOffset.UtcNow, not from the Time property. The memory
    /// entry is replaced first, then the disk copy.
    /// </summary>
    public void UpdateCache(Uri uri, string payloadId, byte[] content, DateTimeOffset lastModified)
    {
        try
        {
            string uriString = uri.ToString();
            DownloadCache cache = new()
            {
                PayloadId = payloadId,
                LastModified = lastModified,
                LastRetrieved = DateTimeOffset.UtcNow,
                Content = content
            };

            // The update lambda ignores the old value, so any existing entry for the key is
            // replaced by the new one.
            _downloadCache.AddOrUpdate(uriString, cache, (k, v) => cache);
            UpdatePersistentCacheEntry(uriString, payloadId, content, lastModified, cache.LastRetrieved);

            Logging.TraceInformation($"Cached item: {uriString}, LastModified: {lastModified}", GetType());
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }
    }

    /// <summary>
    /// Only existing in-memory entries are touched; an unknown URI does nothing. Content is
    /// non-null because loaded entries without content are skipped.
    /// </summary>
    public void UpdateCacheLastRetrieved(Uri uri)
    {
        try
        {
            string uriString = uri.ToString();
            if (_downloadCache.TryGetValue(uriString, out DownloadCache? cache))
            {
                // The stored object is changed in place, then written back with AddOrUpdate before
                // the disk copy is refreshed.
                cache.LastRetrieved = DateTimeOffset.UtcNow;
                _downloadCache.AddOrUpdate(uriString, cache, (k, v) => cache);
                UpdatePersistentCacheEntry(uriString, cache.PayloadId, cache.Content!, cache.LastModified, cache.LastRetrieved);

                Logging.TraceInformation($"Cached item: {uriString}, LastRetrieved: {cache.LastRetrieved}", GetType());
            }
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }
    }

    /// <summary>
    /// Same flow as UpdateCacheLastRetrieved, except the caller's LastModified is also stored, so
    /// the content and PayloadId stay unchanged.
    /// </summary>
    public void UpdateCacheLastModifiedAndRetrieved(Uri uri, DateTimeOffset lastModified)
    {
        try
        {
            string uriString = uri.ToString();
            if (_downloadCache.TryGetValue(uriString, out DownloadCache? cache))
            {
                cache.LastModified = lastModified;
                cache.LastRetrieved = DateTimeOffset.UtcNow;
                _downloadCache.AddOrUpdate(uriString, cache, (k, v) => cache);
                UpdatePersistentCacheEntry(uriString, cache.PayloadId, cache.Content!, cache.LastModified, cache.LastRetrieved);

                Logging.TraceInformation($"Cached item: {uriString}, LastModified: {lastModified}, LastRetrieved: {cache.LastRetrieved}", GetType());
            }
        }
        catch (Exception ex)
        {
            Logging.TraceError(ex, GetType());
        }
    }

    internal static string GetFileName(string uriString)
    {
        string fileName = uriString
            .Replace("https://", string.Empty)
            .Replace("dsadata-", string.Empty)
            .Replace("dsadata", string.Empty)
            .Replace(".intel.com", string.Empty);
        if(fileName.Split('/').Length > 3)
        {
            // With over three segments the last one is dropped, so URIs differing only in that
            // segment share one file name.
            fileName = fileName[..fileName.LastIndexOf('/')];
        }
        fileName = fileName.TrimStart('/');
        foreach (char c in Path.GetInvalidFileNameChars())
        {
            fileName = fileName.Replace(c, '-');
        }
        return fileName + ".zip";
    }
}

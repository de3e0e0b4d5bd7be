/*
 * Adds the payload id and content bytes to the index record; the index file omits both because it
 * is serialized as the base type.
 */
namespace DSAClientCore.Controllers.Network;

public class PersistentDownloadCacheItem : PersistentDownloadCacheInfo
{
    public string PayloadId { get; set; } = null!;
    public byte[]? Content { get; set; }
    public PersistentDownloadCacheItem() { }
    /// <summary>
    /// Copies every index field and attaches the computed payload id and read bytes.
    /// </summary>
    public PersistentDownloadCacheItem(PersistentDownloadCacheInfo info, string payloadId, byte[] content)
    {
        Uri = info.Uri;
        FileName = info.FileName;
        PayloadId = payloadId;
        LastModified = info.LastModified;
        LastRetrieved = info.LastRetrieved;
        Content = content;
    }
}

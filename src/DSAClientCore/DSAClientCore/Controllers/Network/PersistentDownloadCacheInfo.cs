/*
 * Index record for one cached download: source URI, content file name, timestamps.
 */
namespace DSAClientCore.Controllers.Network;

public class PersistentDownloadCacheInfo
{
    public string Uri { get; set; } = null!;
    public string FileName { get; set; } = null!;
    public DateTimeOffset LastModified { get; set; }
    public DateTimeOffset LastRetrieved { get; set; }
}

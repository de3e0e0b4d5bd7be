/*
 * Immutable description of one file to download: name, id, URL, expected size and hash. The
 * constructor does no validation, so null or empty values pass straight through.
 */
namespace DSAClientCore.Models
{
    public class DownloadInfo
    {
        public DownloadInfo(string fileName, int id, string downloadUrl, long fileSize, string fileHash)
        {
            FileName = fileName;
            Id = id;
            DownloadUrl = downloadUrl;
            FileSize = fileSize;
            FileHash = fileHash;
        }

        public string FileName { get; }
        public int Id { get; }
        public string DownloadUrl { get; }
        public long FileSize { get; }
        public string FileHash { get; }
    }
}

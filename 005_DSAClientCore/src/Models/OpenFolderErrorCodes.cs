/*
 * Result codes for opening a folder; OpenFailed implicitly takes value 2.
 */
namespace DSAClientCore.Models
{
    public enum OpenFolderErrorCodes
    {
        NoError = 0,
        DirectoryNotFound = 1,
        OpenFailed
    }
}

/*
 * Result codes for opening a folder dialog; 0 means no error.
 */
namespace DSAClientCore.Models
{
    public enum OpenFolderDialogErrorCodes
    {
        NoError = 0,
        TrayRequestFailed = 1
    }
}

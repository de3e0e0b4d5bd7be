/*
 * Error codes for reading install history; NoError is zero.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum GetInstallHistoryErrorCodes
    {
        NoError = 0,
        InvalidIndex = 1,
        InvalidSize = 2,
        IndexOutOfRange = 3,
        GetFailed = 4,
    }
}

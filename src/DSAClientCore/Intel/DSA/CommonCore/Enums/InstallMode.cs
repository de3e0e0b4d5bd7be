/*
 * Install modes sent as integers in install request bodies; Default is zero.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum InstallMode
    {
        Default,
        Clean,
        Express,
        Custom,
        Silent,
        Unattended,
        AutoWithPreDownload,
        NotRefreshed,
    }
}

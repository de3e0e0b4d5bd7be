/*
 * How long a hidden message stays hidden; Month is zero.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum HiddenMessageDurations
    {
        Month = 0,
        Week = 1,
        Forever = 2
    }
}

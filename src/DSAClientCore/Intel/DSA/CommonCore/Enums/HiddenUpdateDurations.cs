/*
 * How long a hidden update stays hidden; the values mirror HiddenMessageDurations.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum HiddenUpdateDurations
    {
        Month = 0,
        Week = 1,
        Forever = 2
    }
}

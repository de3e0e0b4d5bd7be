/*
 * Notification frequencies, numbered 0 for Never through 3 for Weekly.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum NotificationFrequencyEnum
    {
        Never,
        Immediate,
        Daily,
        Weekly
    }
}

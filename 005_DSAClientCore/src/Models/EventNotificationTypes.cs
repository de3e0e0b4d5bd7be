/*
 * Kinds of event notification; None is 0, the default of an unset value.
 */
namespace DSAClientCore.Models
{
    public enum EventNotificationTypes
    {
        None,
        UnableToCheckForUpdates,
        AutomaticUpdateFailed
    }
}

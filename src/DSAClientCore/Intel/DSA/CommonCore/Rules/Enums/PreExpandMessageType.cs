/*
 * Lists the pre-expand message kinds; None is zero, the default value.
 */
namespace Intel.DSA.CommonCore.Rules.Enums
{
    public enum PreExpandMessageType
    {
        None,
        WithoutOptIn,
        WithOptIn,
        DisableUpdate
    }
}

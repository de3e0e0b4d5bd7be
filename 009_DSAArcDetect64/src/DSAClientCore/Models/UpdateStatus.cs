/*
 * Four update states, including a needed update that is blocked.
 */
namespace DSAClientCore.Models
{
    public enum UpdateStatus
    {
        NotApplicable,
        UpToDate,
        NeedsUpdate,
        NeedsUpdateBlocked
    }
}

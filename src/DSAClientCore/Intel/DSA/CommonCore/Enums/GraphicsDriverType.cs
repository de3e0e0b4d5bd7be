/*
 * Graphics driver kinds, with NotApplicable as the zero default.
 */
namespace Intel.DSA.CommonCore.Enums
{
    public enum GraphicsDriverType
    {
        NotApplicable = 0,
        Pro = 1,
        Client = 2
    }
}

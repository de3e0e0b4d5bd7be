/*
 * Exposes INumberRounder's AbiToProjectionVftablePtr under INumberRounderMethods by reading the
 * interface's static field on each access.
 */
namespace ABI.Windows.Globalization.NumberFormatting
{
    internal static class INumberRounderMethods
    {
        public unsafe static nint AbiToProjectionVftablePtr => global::ABI.Windows.Globalization.NumberFormatting.INumberRounder.AbiToProjectionVftablePtr;
    }
}

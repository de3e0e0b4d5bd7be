/*
 * Exposes INumberRounderOption's AbiToProjectionVftablePtr under INumberRounderOptionMethods; each
 * read of the property returns the interface's static field.
 */
namespace ABI.Windows.Globalization.NumberFormatting
{
    internal static class INumberRounderOptionMethods
    {
        public unsafe static nint AbiToProjectionVftablePtr => global::ABI.Windows.Globalization.NumberFormatting.INumberRounderOption.AbiToProjectionVftablePtr;
    }
}

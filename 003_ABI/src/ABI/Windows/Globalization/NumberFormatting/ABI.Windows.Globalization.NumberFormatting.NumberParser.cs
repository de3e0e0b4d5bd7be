/*
 * Exposes INumberParser's AbiToProjectionVftablePtr under INumberParserMethods by reading the
 * interface's static field.
 */
namespace ABI.Windows.Globalization.NumberFormatting
{
    internal static class INumberParserMethods
    {
        public unsafe static nint AbiToProjectionVftablePtr => global::ABI.Windows.Globalization.NumberFormatting.INumberParser.AbiToProjectionVftablePtr;
    }
}

/*
 * Exposes ISignedZeroOption's AbiToProjectionVftablePtr under ISignedZeroOptionMethods, returning
 * that interface's static field as an nint.
 */
using System;
using System.Runtime.CompilerServices;
using WinRT;
namespace ABI.Windows.Globalization.NumberFormatting
{
    #nullable enable

    internal static class ISignedZeroOptionMethods
    {
        public unsafe static nint AbiToProjectionVftablePtr => global::ABI.Windows.Globalization.NumberFormatting.ISignedZeroOption.AbiToProjectionVftablePtr;
    }
}

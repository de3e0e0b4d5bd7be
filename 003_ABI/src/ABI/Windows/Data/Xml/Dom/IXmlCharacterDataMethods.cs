/*
 * Exposes the IXmlCharacterData native vtable pointer by reading the static field on the ABI
 * interface.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using WinRT;

#pragma warning disable 

namespace ABI.Windows.Data.Xml.Dom
{
    internal static class IXmlCharacterDataMethods
    {
        public static IntPtr AbiToProjectionVftablePtr => global::ABI.Windows.Data.Xml.Dom.IXmlCharacterData.AbiToProjectionVftablePtr;
    }
}

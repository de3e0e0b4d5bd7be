/*
 * Exposes the IXmlNode native vtable pointer by reading the static AbiToProjectionVftablePtr on
 * the ABI IXmlNode type.
 */
using WinRT;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;

#pragma warning disable 

namespace ABI.Windows.Data.Xml.Dom
{
    using IUnknownVftbl = WinRT.Interop.IUnknownVftbl;

    internal static class IXmlNodeMethods
    {
        public static IntPtr AbiToProjectionVftablePtr => global::ABI.Windows.Data.Xml.Dom.IXmlNode.AbiToProjectionVftablePtr;
    }
}

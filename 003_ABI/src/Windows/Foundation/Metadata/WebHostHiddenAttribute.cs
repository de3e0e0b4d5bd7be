/*
 * Marker attribute for classes, structs, enums, interfaces and delegates, applied at most once per
 * type; its constructor takes nothing and it holds no state.
 */
using System;
using System.Runtime.Versioning;
using WinRT;

namespace Windows.Foundation.Metadata
{
    [WindowsRuntimeType("Windows.Foundation.FoundationContract")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false)]
    [SupportedOSPlatformAttribute("Windows10.0.10240.0")]
    [ContractVersion(typeof(FoundationContract), 65536u)]
    internal sealed class WebHostHiddenAttribute : Attribute
    {
        public WebHostHiddenAttribute() { }
    }
}

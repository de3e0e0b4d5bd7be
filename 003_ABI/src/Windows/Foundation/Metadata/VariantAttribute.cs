/*
 * Marker attribute for a property or parameter, at most one per target; its constructor takes no
 * arguments and it stores no data.
 */
using System;
using System.Runtime.Versioning;
using WinRT;

namespace Windows.Foundation.Metadata
{
    [WindowsRuntimeType("Windows.Foundation.FoundationContract")]
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    [SupportedOSPlatformAttribute("Windows10.0.10240.0")]
    [ContractVersion(typeof(FoundationContract), 65536u)]
    internal sealed class VariantAttribute : Attribute
    {
        public VariantAttribute() { }
    }
}

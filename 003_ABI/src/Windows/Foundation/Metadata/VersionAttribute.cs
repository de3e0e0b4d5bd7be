/*
 * Attribute allowed any number of times on any target; both constructors take a version number,
 * one also a platform, and neither stores it.
 */
using System;
using System.Runtime.Versioning;
using WinRT;

namespace Windows.Foundation.Metadata
{
    [WindowsRuntimeType("Windows.Foundation.FoundationContract")]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    [SupportedOSPlatformAttribute("Windows10.0.10240.0")]
    [ContractVersion(typeof(FoundationContract), 65536u)]
    internal sealed class VersionAttribute : Attribute
    {
        public VersionAttribute(uint version) { }
        public VersionAttribute(uint version, Platform platform) { }
    }
}

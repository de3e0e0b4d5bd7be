/*
 * The OS counts as compatible only when it is 64-bit and its major version is 10 or higher, both
 * read from Environment.
 */
using System;

namespace DSAArcDetect64.Models
{
    public class Os
    {
        public bool IsCompatible()
        {
            return (Is64BitOs() && IsWin10OrLater());
        }

        protected bool Is64BitOs()
        {
            return Environment.Is64BitOperatingSystem;
        }

        protected bool IsWin10OrLater()
        {
            return Environment.OSVersion.Version.Major >= 10;
        }
    }
}

// Stand-in for System.Security.Principal.WindowsIdentity off Windows (README, "Stand-ins").
namespace System.Security.Principal
{
    public class WindowsIdentity
    {
        public static WindowsIdentity GetCurrent() => new WindowsIdentity();
    }
}

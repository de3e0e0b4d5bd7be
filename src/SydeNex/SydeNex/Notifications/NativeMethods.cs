using System;
using System.Runtime.InteropServices;

namespace SydeNex.Notifications;

/// <summary>
/// The COM calls that make the toast activator's class object known to COM while the tray runs.
/// </summary>
internal static class NativeMethods
{
    /// <summary>
    /// Registers <paramref name="pUnk"/> as the class object of <paramref name="rclsid"/>; the
    /// cookie revokes it. Returns an HRESULT.
    /// </summary>
    [DllImport("ole32.dll")]
    public static extern int CoRegisterClassObject(
        [MarshalAs(UnmanagedType.LPStruct)] ref Guid rclsid,
        [MarshalAs(UnmanagedType.IUnknown)] object pUnk,
        uint dwClsContext,
        uint flags,
        out int lpdwRegister
    );

    /// <summary>
    /// Revokes the registration that <see cref="CoRegisterClassObject"/> made. Returns an HRESULT.
    /// </summary>
    [DllImport("ole32.dll")]
    public static extern int CoRevokeClassObject(int dwRegister);
}

using System;
using System.Runtime.InteropServices;

namespace SydeNex.Notifications;

/// <summary>
/// The class object COM asks for a toast activator when the user clicks a toast: it makes one of
/// the activator type it was given.
/// </summary>
internal class NotificationActivatorClassFactory : NotificationActivatorClassFactory.IClassFactory
{
    private const int CLASS_E_NOAGGREGATION = unchecked((int)0x80040110);

    private readonly Type _activatorType;

    public NotificationActivatorClassFactory(Type activatorType)
    {
        _activatorType = activatorType;
    }

    /// <summary>
    /// Makes an activator and hands out its interface <paramref name="riid"/>.
    /// </summary>
    public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
    {
        ppvObject = IntPtr.Zero;
        if (pUnkOuter != IntPtr.Zero)
        {
            return CLASS_E_NOAGGREGATION;
        }

        IntPtr unknown = Marshal.GetIUnknownForObject(Activator.CreateInstance(_activatorType));
        try
        {
            return Marshal.QueryInterface(unknown, in riid, out ppvObject);
        }
        finally
        {
            Marshal.Release(unknown);
        }
    }

    /// <summary>
    /// The tray's process stays while it runs, so there is nothing to hold.
    /// </summary>
    public int LockServer(bool fLock)
    {
        return 0;
    }

    /// <summary>
    /// COM's IClassFactory.
    /// </summary>
    [ComImport]
    [Guid("00000001-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IClassFactory
    {
        [PreserveSig]
        int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

        [PreserveSig]
        int LockServer(bool fLock);
    }
}

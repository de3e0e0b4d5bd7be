/*
 * Provides a factory attribute that turns a Windows Runtime object, received as an IInspectable,
 * into the projected UserNotificationListener class.
 */
namespace ABI.Windows.UI.Notifications.Management
{
    /// <summary>
    /// Kept out of editor completion lists because only the interop layer is meant to use it.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class UserNotificationListenerRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.UI.Notifications.Management.UserNotificationListener(inspectable.ObjRef);
    }
}

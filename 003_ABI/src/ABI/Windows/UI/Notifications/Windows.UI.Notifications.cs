/*
 * Provides a factory attribute that turns a raw WinRT inspectable object into a projected
 * Notification by passing that object's ObjRef to the Notification constructor.
 */
using static WinRT.ExceptionHelpers;

namespace ABI.Windows.UI.Notifications
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class NotificationRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.UI.Notifications.Notification(inspectable.ObjRef);
    }
}

/*
 * Provides two factory attributes that turn a raw WinRT inspectable object into a projected
 * NotificationBinding or NotificationData. Each override passes only the inspectable's ObjRef to
 * the projected type's constructor.
 */
using static WinRT.ExceptionHelpers;

namespace ABI.Windows.UI.Notifications
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class NotificationBindingRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Each call builds a new wrapper, and nothing is cached here.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.UI.Notifications.NotificationBinding(inspectable.ObjRef);
    }
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class NotificationDataRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// Works the same way as the binding factory above but returns NotificationData.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.UI.Notifications.NotificationData(inspectable.ObjRef);
    }
}

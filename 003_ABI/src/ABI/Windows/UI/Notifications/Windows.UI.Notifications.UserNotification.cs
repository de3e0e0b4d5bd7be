/*
 * Provides a factory attribute that wraps an incoming IInspectable as the projected
 * UserNotification class.
 */
namespace ABI.Windows.UI.Notifications
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class UserNotificationRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The projected instance is built from the inspectable's ObjRef, so it reuses that
        /// existing reference.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.UI.Notifications.UserNotification(inspectable.ObjRef);
    }
}

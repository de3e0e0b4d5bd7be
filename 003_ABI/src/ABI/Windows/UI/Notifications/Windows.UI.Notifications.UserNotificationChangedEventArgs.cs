/*
 * Provides a factory attribute that turns an incoming IInspectable into the projected
 * UserNotificationChangedEventArgs class.
 */
namespace ABI.Windows.UI.Notifications
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class UserNotificationChangedEventArgsRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The inspectable's existing object reference is passed to the projected event-args
        /// constructor.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.UI.Notifications.UserNotificationChangedEventArgs(inspectable.ObjRef);
    }
}

/*
 * Provides a factory attribute that wraps an incoming IInspectable as the projected
 * ToastNotificationManagerForUser class.
 */
namespace ABI.Windows.UI.Notifications
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class ToastNotificationManagerForUserRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The projected instance is built around the inspectable's existing object reference,
        /// taken from its ObjRef.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.UI.Notifications.ToastNotificationManagerForUser(inspectable.ObjRef);
    }
}

/*
 * Provides a factory attribute that turns an incoming IInspectable into the projected
 * ToastNotifier class.
 */
namespace ABI.Windows.UI.Notifications
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class ToastNotifierRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        /// <summary>
        /// The object reference held by the inspectable is handed straight to the projected
        /// constructor.
        /// </summary>
        public override object CreateInstance(global::WinRT.IInspectable inspectable) => new global::Windows.UI.Notifications.ToastNotifier(inspectable.ObjRef);
    }
}

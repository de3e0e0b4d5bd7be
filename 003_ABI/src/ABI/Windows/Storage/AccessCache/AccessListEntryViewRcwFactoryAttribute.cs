/*
 * Lets the WinRT runtime wrap a native object as an AccessListEntryView by passing the
 * inspectable's object reference to the projected class's constructor.
 */
using WinRT;

namespace ABI.Windows.Storage.AccessCache
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class AccessListEntryViewRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Storage.AccessCache.AccessListEntryView(inspectable.ObjRef);
        }
    }
}

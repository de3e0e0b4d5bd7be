/*
 * Converts CharacterGrouping objects between their managed form and native interface pointers for
 * WinRT calls, and wraps native instances as managed objects. Single values go out through
 * CreateMarshaler or CreateMarshaler2, become raw pointers through GetAbi or FromManaged, and come
 * back through FromAbi. The array methods repeat these steps per element through
 * MarshalInterfaceHelper. Each marshaler or pointer that is produced has a matching Dispose method
 * that should follow once the native call is done. The attribute class builds a new
 * CharacterGrouping around an incoming inspectable's object reference.
 */
#pragma warning disable CS0169, CS0649, CS1573, CS0105, CA1416, CS8981, IDE0008
namespace ABI.Windows.Globalization.Collation
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal struct CharacterGrouping
    {
        /// <summary>
        /// A null obj returns null without calling into MarshalInspectable; otherwise the reference
        /// is made for the interface whose IID ICharacterGroupingMethods supplies.
        /// </summary>
        public static global::WinRT.IObjectReference CreateMarshaler(global::Windows.Globalization.Collation.CharacterGrouping obj) => obj is null ? null : global::WinRT.MarshalInspectable<global::Windows.Globalization.Collation.CharacterGrouping>.CreateMarshaler<global::WinRT.Interop.IUnknownVftbl>(obj, global::ABI.Windows.Globalization.Collation.ICharacterGroupingMethods.IID, true);
        /// <summary>
        /// Unlike CreateMarshaler there is no null check here, so a null obj goes straight to
        /// MarshalInspectable; FromManaged tests for null before calling this.
        /// </summary>
        public static global::WinRT.ObjectReferenceValue CreateMarshaler2(global::Windows.Globalization.Collation.CharacterGrouping obj) => global::WinRT.MarshalInspectable<object>.CreateMarshaler2(obj, global::ABI.Windows.Globalization.Collation.ICharacterGroupingMethods.IID, true);

        /// <summary>
        /// A null reference maps to IntPtr.Zero, which keeps null round-tripping as a zero pointer.
        /// </summary>
        public static nint GetAbi(global::WinRT.IObjectReference value) => value != null ? global::WinRT.MarshalInterfaceHelper<object>.GetAbi(value) : global::System.IntPtr.Zero;

        public static global::Windows.Globalization.Collation.CharacterGrouping FromAbi(nint thisPtr) => global::Windows.Globalization.Collation.CharacterGrouping.FromAbi(thisPtr);
        /// <summary>
        /// Detach takes the pointer out of the ObjectReferenceValue, so the caller then owns it and
        /// should release it with DisposeAbi.
        /// </summary>
        public static nint FromManaged(global::Windows.Globalization.Collation.CharacterGrouping obj) => obj is not null ? CreateMarshaler2(obj).Detach() : global::System.IntPtr.Zero;

        /// <summary>
        /// Each element gets its marshaler from CreateMarshaler2; the resulting MarshalerArray
        /// should be released with DisposeMarshalerArray.
        /// </summary>
        public static global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Collation.CharacterGrouping>.MarshalerArray CreateMarshalerArray(global::Windows.Globalization.Collation.CharacterGrouping[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Collation.CharacterGrouping>.CreateMarshalerArray2(array, (o) => CreateMarshaler2(o));
        public static (int length, nint data) GetAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Collation.CharacterGrouping>.GetAbiArray(box);
        /// <summary>
        /// FromAbiArray returns a new array and CopyAbiArray fills the caller's array; both convert
        /// every element with FromAbi.
        /// </summary>
        public static global::Windows.Globalization.Collation.CharacterGrouping[] FromAbiArray(object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Collation.CharacterGrouping>.FromAbiArray(box, FromAbi);
        public static void CopyAbiArray(global::Windows.Globalization.Collation.CharacterGrouping[] array, object box) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Collation.CharacterGrouping>.CopyAbiArray(array, box, FromAbi);
        public static (int length, nint data) FromManagedArray(global::Windows.Globalization.Collation.CharacterGrouping[] array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Collation.CharacterGrouping>.FromManagedArray(array, (o) => FromManaged(o));

        /// <summary>
        /// Pair each release with its source: DisposeMarshaler with CreateMarshaler, DisposeAbi
        /// with FromManaged, DisposeAbiArray with FromManagedArray.
        /// </summary>
        public static void DisposeMarshaler(global::WinRT.IObjectReference value) => global::WinRT.MarshalInspectable<object>.DisposeMarshaler(value);
        public static void DisposeMarshalerArray(global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Collation.CharacterGrouping>.MarshalerArray array) => global::WinRT.MarshalInterfaceHelper<global::Windows.Globalization.Collation.CharacterGrouping>.DisposeMarshalerArray(array);
        public static void DisposeAbi(nint abi) => global::WinRT.MarshalInspectable<object>.DisposeAbi(abi);
        public static void DisposeAbiArray(object box) => global::WinRT.MarshalInspectable<object>.DisposeAbiArray(box);
    }

    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class CharacterGroupingRcwFactoryAttribute : global::WinRT.WinRTImplementationTypeRcwFactoryAttribute
    {
        public override object CreateInstance(global::WinRT.IInspectable inspectable)
        {
            return new global::Windows.Globalization.Collation.CharacterGrouping(inspectable.ObjRef);
        }
    }
}

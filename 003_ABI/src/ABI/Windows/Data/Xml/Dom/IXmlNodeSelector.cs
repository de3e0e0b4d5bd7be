/*
 * Connects the WinRT XML node selector and node serializer interfaces to managed code in both
 * directions. Native callers reach the static Do_Abi_* entry points. Each one finds the managed
 * object behind the incoming interface pointer, converts the ABI arguments, calls the projected
 * member, writes the marshaled result into the caller's out pointer and returns an HRESULT.
 * Managed callers go the other way: the explicit interface members ask the IWinRTObject for its
 * object reference to the interface and pass it to the static *Methods helper classes. Two static
 * classes expose each interface's vtable pointer: IXmlNodeSerializerMethods is defined here, and
 * IXmlTextMethods is defined alongside IXmlText.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using WinRT;
using WinRT.Interop;

#pragma warning disable 0169 // The field 'xxx' is never used
#pragma warning disable 0414 // The field 'xxx' is assigned but its value is never used
#pragma warning disable 0649 // Field 'xxx' is never assigned to, and will always have its default value
#pragma warning disable 8019 // Unnecessary using directive
#pragma warning disable 8305 // Type is for evaluation purposes only and is subject to change or removal in future updates.
namespace ABI.Windows.Data.Xml.Dom
{
    /// <summary>
    /// The attribute lets this interface supply method bodies when a WinRT object that does not
    /// declare IXmlNodeSelector is cast to it at run time. The Guid is the interface ID that native
    /// code uses to ask for this interface.
    /// </summary>
    [global::System.Runtime.InteropServices.DynamicInterfaceCastableImplementationAttribute()]
    [Guid("63DBBA8B-D0DB-4FE1-B745-F9433AFDC25B")]
    internal unsafe interface IXmlNodeSelector : global::Windows.Data.Xml.Dom.IXmlNodeSelector
    {
        /// <summary>
        /// Static vtable pointer for exposing managed implementations of IXmlNodeSelector to native
        /// code, named for the ABI-to-projection direction.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// UnmanagedCallersOnly with stdcall means only native code can call this, through a
        /// function pointer. No exception may escape, so every failure is caught and turned into an
        /// HRESULT.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_SelectSingleNode_0(IntPtr thisPtr, IntPtr xpath, IntPtr* node)
        {
            // The out slot is cleared before any work, so if the lookup or the call throws, the
            // caller reads a null pointer rather than leftover memory.
            global::Windows.Data.Xml.Dom.IXmlNode __return_value__ = default;
            *node = default;
            try
            {
                // FindObject maps the raw interface pointer held by native code back to its
                // managed implementation. MarshalString.FromAbi turns the native xpath string into
                // a managed string before the call.
                __return_value__ = ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlNodeSelector>(thisPtr).SelectSingleNode(MarshalString.FromAbi(xpath));
                *node = MarshalInterface<global::Windows.Data.Xml.Dom.IXmlNode>.FromManaged(__return_value__);
            }
            catch (Exception __exception__)
            {
                // The exception details are stored as error info first, so native code can read
                // more than the bare HRESULT returned on the next line.
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            // Zero is S_OK, reached only when both the call and the marshaling of the result
            // succeeded.
            return 0;
        }

        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_SelectNodes_1(IntPtr thisPtr, IntPtr xpath, IntPtr* nodelist)
        {
            // XmlNodeList is a runtime class, so its result goes back through the ABI
            // XmlNodeList.FromManaged rather than MarshalInterface.
            global::Windows.Data.Xml.Dom.XmlNodeList __return_value__ = default;
            *nodelist = default;
            try
            {
                // Same lookup and string conversion as SelectSingleNode; only the member called
                // and the marshaler used for the result differ.
                __return_value__ = ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlNodeSelector>(thisPtr).SelectNodes(MarshalString.FromAbi(xpath));
                *nodelist = XmlNodeList.FromManaged(__return_value__);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// The NS variants take an extra namespaces argument that arrives as a raw IInspectable
        /// pointer.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_SelectSingleNodeNS_2(IntPtr thisPtr, IntPtr xpath, IntPtr namespaces, IntPtr* node)
        {
            global::Windows.Data.Xml.Dom.IXmlNode __return_value__ = default;
            *node = default;
            try
            {
                // MarshalInspectable<object>.FromAbi converts namespaces to a plain object,
                // matching the object parameter of the projected SelectSingleNodeNS.
                __return_value__ = ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlNodeSelector>(thisPtr).SelectSingleNodeNS(MarshalString.FromAbi(xpath), MarshalInspectable<object>.FromAbi(namespaces));
                *node = MarshalInterface<global::Windows.Data.Xml.Dom.IXmlNode>.FromManaged(__return_value__);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_SelectNodesNS_3(IntPtr thisPtr, IntPtr xpath, IntPtr namespaces, IntPtr* nodelist)
        {
            global::Windows.Data.Xml.Dom.XmlNodeList __return_value__ = default;
            *nodelist = default;
            try
            {
                // Mirrors SelectSingleNodeNS but returns a node list, so the result is marshaled
                // with XmlNodeList.FromManaged.
                __return_value__ = ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlNodeSelector>(thisPtr).SelectNodesNS(MarshalString.FromAbi(xpath), MarshalInspectable<object>.FromAbi(namespaces));
                *nodelist = XmlNodeList.FromManaged(__return_value__);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Managed-to-native path. The object reference for IXmlNodeSelector is looked up by type
        /// handle on the IWinRTObject, and the helper makes the native call through it.
        /// </summary>
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectSingleNode(string xpath)
        {
            var _obj = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlNodeSelector).TypeHandle);
            return IXmlNodeSelectorMethods.SelectSingleNode(_obj, xpath);
        }

        global::Windows.Data.Xml.Dom.XmlNodeList global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectNodes(string xpath)
        {
            var _obj = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlNodeSelector).TypeHandle);
            return IXmlNodeSelectorMethods.SelectNodes(_obj, xpath);
        }

        /// <summary>
        /// The namespaces object goes to the helper unchanged; any conversion to its ABI form is
        /// done inside IXmlNodeSelectorMethods.
        /// </summary>
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectSingleNodeNS(string xpath, object namespaces)
        {
            var _obj = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlNodeSelector).TypeHandle);
            return IXmlNodeSelectorMethods.SelectSingleNodeNS(_obj, xpath, namespaces);
        }

        global::Windows.Data.Xml.Dom.XmlNodeList global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectNodesNS(string xpath, object namespaces)
        {
            var _obj = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlNodeSelector).TypeHandle);
            return IXmlNodeSelectorMethods.SelectNodesNS(_obj, xpath, namespaces);
        }
    }

    /// <summary>
    /// Lets callers read the serializer's vtable pointer without naming the ABI interface type; it
    /// simply returns that interface's static field.
    /// </summary>
    internal static class IXmlNodeSerializerMethods
    {
        public static IntPtr AbiToProjectionVftablePtr => global::ABI.Windows.Data.Xml.Dom.IXmlNodeSerializer.AbiToProjectionVftablePtr;
    }

    /// <summary>
    /// Same dynamic-cast setup as IXmlNodeSelector, for the interface that produces XML text and
    /// reads or writes a node's inner text.
    /// </summary>
    [global::System.Runtime.InteropServices.DynamicInterfaceCastableImplementationAttribute()]
    [Guid("5CC5B382-E6DD-4991-ABEF-06D8D2E7BD0C")]
    internal unsafe interface IXmlNodeSerializer : global::Windows.Data.Xml.Dom.IXmlNodeSerializer
    {
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// Entry point for GetXml, which returns its result only through the outerXml out pointer.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_GetXml_0(IntPtr thisPtr, IntPtr* outerXml)
        {
            string __outerXml = default;
            *outerXml = default;
            try
            {
                // The managed string is read first and converted with MarshalString.FromManaged
                // only afterwards. If GetXml throws, *outerXml keeps the default set above.
                __outerXml = ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlNodeSerializer>(thisPtr).GetXml();
                *outerXml = MarshalString.FromManaged(__outerXml);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Setter entry point: it has no out parameter, so the only result native code gets is the
        /// returned HRESULT.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_put_InnerText_2(IntPtr thisPtr, IntPtr value)
        {
            try
            {
                // The incoming native string is converted before the assignment, so the property
                // setter only ever sees a managed string.
                ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlNodeSerializer>(thisPtr).InnerText = MarshalString.FromAbi(value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Getter entry point for InnerText, shaped like Do_Abi_GetXml_0 but reading a property
        /// instead of calling a method.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_get_InnerText_1(IntPtr thisPtr, IntPtr* value)
        {
            string __value = default;
            *value = default;
            try
            {
                __value = ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlNodeSerializer>(thisPtr).InnerText;
                *value = MarshalString.FromManaged(__value);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        string global::Windows.Data.Xml.Dom.IXmlNodeSerializer.GetXml()
        {
            var _obj = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlNodeSerializer).TypeHandle);
            return IXmlNodeSerializerMethods.GetXml(_obj);
        }

        /// <summary>
        /// Each accessor fetches the object reference separately and calls the matching
        /// get_InnerText or set_InnerText helper.
        /// </summary>
        string global::Windows.Data.Xml.Dom.IXmlNodeSerializer.InnerText
        {
            get
            {
                var _obj = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlNodeSerializer).TypeHandle);
                return IXmlNodeSerializerMethods.get_InnerText(_obj);
            }
            set
            {
                var _obj = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlNodeSerializer).TypeHandle);
                IXmlNodeSerializerMethods.set_InnerText(_obj, value);
            }
        }
    }
}

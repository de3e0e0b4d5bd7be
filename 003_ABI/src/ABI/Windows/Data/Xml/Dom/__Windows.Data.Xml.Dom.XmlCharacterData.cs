/*
 * Connects managed and native code for the XML character-data interface in both directions. Native
 * callers reach a managed implementation through the UnmanagedCallersOnly Do_Abi functions. Each
 * one looks up the managed object behind thisPtr, converts strings between native handles and .NET
 * strings, calls the member, and turns any exception into error info plus an HRESULT. Managed
 * callers holding a native object go through the explicit interface members, which fetch the
 * object reference for IXmlCharacterData and forward to IXmlCharacterDataMethods. The IXmlNode,
 * IXmlNodeSelector and IXmlNodeSerializer members are instead re-dispatched by casting this back
 * through IWinRTObject to the inherited interface.
 */
using WinRT;
using System.Runtime.InteropServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;

#pragma warning disable 

namespace ABI.Windows.Data.Xml.Dom
{
    using IUnknownVftbl = WinRT.Interop.IUnknownVftbl;

    /// <summary>
    /// When a WinRT object is cast dynamically to the projected IXmlCharacterData it does not
    /// implement statically, this attribute lets the runtime use this interface's member bodies.
    /// The Guid gives the identifier for the interface.
    /// </summary>
    [global::System.Runtime.InteropServices.DynamicInterfaceCastableImplementation]
    [global::System.Runtime.InteropServices.Guid("132E42AB-4E36-4DF6-B1C8-0CE62FD88B26")]
    internal interface IXmlCharacterData : global::Windows.Data.Xml.Dom.IXmlCharacterData
    {
        /// <summary>
        /// Native vtable pointer published for this interface;
        /// IXmlCharacterDataMethods.AbiToProjectionVftablePtr returns this field.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;

        /// <summary>
        /// Native entry point for SubstringData. UnmanagedCallersOnly with the stdcall convention
        /// lets native code call it directly through a function pointer, so no exception may
        /// escape, and success is reported as 0.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private unsafe static int Do_Abi_SubstringData_3(IntPtr thisPtr, uint offset, uint count, IntPtr* data)
        {
            // The out slot is cleared before anything can fail, so on an error return the caller
            // finds a default handle rather than whatever that memory held.
            string __data = default;
            *data = default;
            try
            {
                // FindObject resolves thisPtr, the native pointer the caller invoked through, to
                // the managed object implementing the interface.
                global::Windows.Data.Xml.Dom.IXmlCharacterData __this = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlCharacterData>(thisPtr);
            // The managed result is converted with MarshalString.FromManaged and written only
            // after SubstringData returns, so if the call throws, the cleared default stays in
            // place.
            __data = __this.SubstringData(offset, count); *data = MarshalString.FromManaged(__data);
            }
            catch (Exception __exception__)
            {
                // Error info is recorded before the HRESULT is computed and returned, so the
                // native caller can retrieve details of the failure instead of receiving a managed
                // exception.
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            // Zero is the success HRESULT.
            return 0;
        }
        /// <summary>
        /// AppendData entry point. The native string handle in data is converted to a managed
        /// string with MarshalString.FromAbi before the call; there is no out value to clear.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_AppendData_4(IntPtr thisPtr, IntPtr data)
        {
            // Any exception is caught here, including one thrown by FindObject or by the string
            // conversion, not just one thrown by AppendData.
            try
            {
                global::Windows.Data.Xml.Dom.IXmlCharacterData __this = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlCharacterData>(thisPtr);__this.AppendData(MarshalString.FromAbi(data));
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// InsertData entry point: passes the uint offset through unchanged and converts data the
        /// same way AppendData does.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_InsertData_5(IntPtr thisPtr, uint offset, IntPtr data)
        {
            try
            {
                global::Windows.Data.Xml.Dom.IXmlCharacterData __this = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlCharacterData>(thisPtr);__this.InsertData(offset, MarshalString.FromAbi(data));
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// DeleteData entry point: passes offset and count through unchanged, with no string
        /// conversion.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_DeleteData_6(IntPtr thisPtr, uint offset, uint count)
        {
            try
            {
                global::Windows.Data.Xml.Dom.IXmlCharacterData __this = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlCharacterData>(thisPtr);__this.DeleteData(offset, count);
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// ReplaceData entry point: combines DeleteData's offset and count with a replacement
        /// string converted by MarshalString.FromAbi.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_ReplaceData_7(IntPtr thisPtr, uint offset, uint count, IntPtr data)
        {
            try
            {
                global::Windows.Data.Xml.Dom.IXmlCharacterData __this = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlCharacterData>(thisPtr);__this.ReplaceData(offset, count, MarshalString.FromAbi(data));
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Setter for Data: converts the incoming native string with MarshalString.FromAbi and
        /// assigns it to the managed property.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private static int Do_Abi_put_Data_1(IntPtr thisPtr, IntPtr value)
        {
            try
            {
                global::Windows.Data.Xml.Dom.IXmlCharacterData __this = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlCharacterData>(thisPtr);__this.Data = MarshalString.FromAbi(value);
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Getter for Data, following the same steps as SubstringData: clear the out pointer, read
        /// the property, then convert and write the result.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private unsafe static int Do_Abi_get_Data_0(IntPtr thisPtr, IntPtr* value)
        {
            string __value = default;
            *value = default;
            try
            {
                global::Windows.Data.Xml.Dom.IXmlCharacterData __this = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlCharacterData>(thisPtr);
            __value = __this.Data; *value = MarshalString.FromManaged(__value);
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Length getter: no conversion is needed, since the uint is copied to the out pointer.
        /// Because the pointer is cleared first, it stays 0 on failure.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
        private unsafe static int Do_Abi_get_Length_2(IntPtr thisPtr, uint* value)
        {
            uint __value = default;
            *value = default;
            try
            {
                global::Windows.Data.Xml.Dom.IXmlCharacterData __this = global::WinRT.ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlCharacterData>(thisPtr);
            __value = __this.Length; *value = __value;
            }
            catch (Exception __exception__)
            {
                global::WinRT.ExceptionHelpers.SetErrorInfo(__exception__);
                return global::WinRT.ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Managed-to-native direction. GetObjectReferenceForType retrieves the object's reference
        /// for the IXmlCharacterData interface, and the call is forwarded with its offset and count
        /// to IXmlCharacterDataMethods.SubstringData.
        /// </summary>
        string global::Windows.Data.Xml.Dom.IXmlCharacterData.SubstringData(uint offset, uint count)
        {
            // The reference is looked up on every call rather than kept, because this interface
            // holds no instance state.
            var __thisRef = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlCharacterData).TypeHandle);
            return IXmlCharacterDataMethods.SubstringData(__thisRef, offset, count);
        }
        /// <summary>
        /// Same forwarding as SubstringData, with data passed unchanged to
        /// IXmlCharacterDataMethods.AppendData.
        /// </summary>
        void global::Windows.Data.Xml.Dom.IXmlCharacterData.AppendData(string data)
        {
            var __thisRef = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlCharacterData).TypeHandle);
            IXmlCharacterDataMethods.AppendData(__thisRef, data);
        }
        void global::Windows.Data.Xml.Dom.IXmlCharacterData.InsertData(uint offset, string data)
        {
            var __thisRef = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlCharacterData).TypeHandle);
            IXmlCharacterDataMethods.InsertData(__thisRef, offset, data);
        }
        void global::Windows.Data.Xml.Dom.IXmlCharacterData.DeleteData(uint offset, uint count)
        {
            var __thisRef = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlCharacterData).TypeHandle);
            IXmlCharacterDataMethods.DeleteData(__thisRef, offset, count);
        }
        void global::Windows.Data.Xml.Dom.IXmlCharacterData.ReplaceData(uint offset, uint count, string data)
        {
            var __thisRef = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlCharacterData).TypeHandle);
            IXmlCharacterDataMethods.ReplaceData(__thisRef, offset, count, data);
        }
        /// <summary>
        /// Each accessor looks up the interface reference afresh, then forwards to get_Data or
        /// set_Data.
        /// </summary>
        string global::Windows.Data.Xml.Dom.IXmlCharacterData.Data
        {
            get
            {
                var __thisRef = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlCharacterData).TypeHandle);
                return IXmlCharacterDataMethods.get_Data(__thisRef);
            }
            set
            {
                var __thisRef = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlCharacterData).TypeHandle);
                IXmlCharacterDataMethods.set_Data(__thisRef, value);
            }
        }
        /// <summary>
        /// Read-only property; forwards to get_Length.
        /// </summary>
        uint global::Windows.Data.Xml.Dom.IXmlCharacterData.Length
        {
            get
            {
                var __thisRef = ((global::WinRT.IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlCharacterData).TypeHandle);
                return IXmlCharacterDataMethods.get_Length(__thisRef);
            }
        }
        /// <summary>
        /// Inherited IXmlNode members are not forwarded to IXmlCharacterDataMethods. Casting this
        /// to IWinRTObject and then to IXmlNode dispatches the call through the object's own
        /// IXmlNode implementation instead.
        /// </summary>
        bool global::Windows.Data.Xml.Dom.IXmlNode.HasChildNodes() => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).HasChildNodes();
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.InsertBefore(global::Windows.Data.Xml.Dom.IXmlNode newChild, global::Windows.Data.Xml.Dom.IXmlNode referenceChild) => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).InsertBefore(newChild, referenceChild);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.ReplaceChild(global::Windows.Data.Xml.Dom.IXmlNode newChild, global::Windows.Data.Xml.Dom.IXmlNode referenceChild) => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).ReplaceChild(newChild, referenceChild);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.RemoveChild(global::Windows.Data.Xml.Dom.IXmlNode childNode) => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).RemoveChild(childNode);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.AppendChild(global::Windows.Data.Xml.Dom.IXmlNode newChild) => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).AppendChild(newChild);

        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.CloneNode(bool deep) => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).CloneNode(deep);
        void global::Windows.Data.Xml.Dom.IXmlNode.Normalize() => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).Normalize();
        /// <summary>
        /// Read-only IXmlNode properties follow the same route and return whatever the IXmlNode
        /// implementation produces.
        /// </summary>
        global::Windows.Data.Xml.Dom.XmlNamedNodeMap global::Windows.Data.Xml.Dom.IXmlNode.Attributes => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).Attributes;
        global::Windows.Data.Xml.Dom.XmlNodeList global::Windows.Data.Xml.Dom.IXmlNode.ChildNodes => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).ChildNodes;
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.FirstChild => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).FirstChild;
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.LastChild => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).LastChild;
        object global::Windows.Data.Xml.Dom.IXmlNode.LocalName => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).LocalName;
        object global::Windows.Data.Xml.Dom.IXmlNode.NamespaceUri => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).NamespaceUri;
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.NextSibling => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).NextSibling;
        string global::Windows.Data.Xml.Dom.IXmlNode.NodeName => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).NodeName;
        global::Windows.Data.Xml.Dom.NodeType global::Windows.Data.Xml.Dom.IXmlNode.NodeType => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).NodeType;
        /// <summary>
        /// NodeValue and Prefix forward both the getter and the setter through the same cast.
        /// </summary>
        object global::Windows.Data.Xml.Dom.IXmlNode.NodeValue { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).NodeValue; set => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).NodeValue = value; }
        global::Windows.Data.Xml.Dom.XmlDocument global::Windows.Data.Xml.Dom.IXmlNode.OwnerDocument => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).OwnerDocument;
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.ParentNode => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).ParentNode;
        object global::Windows.Data.Xml.Dom.IXmlNode.Prefix { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).Prefix; set => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).Prefix = value; }
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.PreviousSibling => ((global::Windows.Data.Xml.Dom.IXmlNode)(global::WinRT.IWinRTObject)this).PreviousSibling;
        /// <summary>
        /// IXmlNodeSelector members use the same cast pattern, passing the XPath string and the
        /// namespaces object through unchanged.
        /// </summary>
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectSingleNode(string xpath) => ((global::Windows.Data.Xml.Dom.IXmlNodeSelector)(global::WinRT.IWinRTObject)this).SelectSingleNode(xpath);
        global::Windows.Data.Xml.Dom.XmlNodeList global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectNodes(string xpath) => ((global::Windows.Data.Xml.Dom.IXmlNodeSelector)(global::WinRT.IWinRTObject)this).SelectNodes(xpath);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectSingleNodeNS(string xpath, object namespaces) => ((global::Windows.Data.Xml.Dom.IXmlNodeSelector)(global::WinRT.IWinRTObject)this).SelectSingleNodeNS(xpath, namespaces);
        global::Windows.Data.Xml.Dom.XmlNodeList global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectNodesNS(string xpath, object namespaces) => ((global::Windows.Data.Xml.Dom.IXmlNodeSelector)(global::WinRT.IWinRTObject)this).SelectNodesNS(xpath, namespaces);
        /// <summary>
        /// IXmlNodeSerializer members, GetXml and InnerText, are re-dispatched in the same way.
        /// </summary>
        string global::Windows.Data.Xml.Dom.IXmlNodeSerializer.GetXml() => ((global::Windows.Data.Xml.Dom.IXmlNodeSerializer)(global::WinRT.IWinRTObject)this).GetXml();
        string global::Windows.Data.Xml.Dom.IXmlNodeSerializer.InnerText { get => ((global::Windows.Data.Xml.Dom.IXmlNodeSerializer)(global::WinRT.IWinRTObject)this).InnerText; set => ((global::Windows.Data.Xml.Dom.IXmlNodeSerializer)(global::WinRT.IWinRTObject)this).InnerText = value; }
    }
}

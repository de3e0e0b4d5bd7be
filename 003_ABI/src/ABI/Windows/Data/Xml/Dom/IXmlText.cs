/*
 * Lets a WinRT text node be used as a projected IXmlText from managed code, and lets native code
 * call SplitText on a managed implementation. IXmlText inherits the character data, node, selector
 * and serializer interfaces, but only SplitText has its own native entry point and its own helper
 * call. Every inherited member is forwarded by casting this through IWinRTObject to the base
 * projected interface and calling the same member there. The call is then dispatched on the
 * object's run-time type, which reaches whatever implementation it resolves for that base
 * interface, such as ABI.Windows.Data.Xml.Dom.IXmlNodeSelector for the selector members.
 * IXmlTextMethods exposes this interface's vtable pointer.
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
    /// The interface list repeats every base interface, so the dynamic cast can cover all of them,
    /// and each inherited member gets an explicit forwarding body below.
    /// </summary>
    [global::System.Runtime.InteropServices.DynamicInterfaceCastableImplementationAttribute()]
    [Guid("F931A4CB-308D-4760-A1D5-43B67450AC7E")]
    internal unsafe interface IXmlText : global::Windows.Data.Xml.Dom.IXmlText, global::Windows.Data.Xml.Dom.IXmlCharacterData, global::Windows.Data.Xml.Dom.IXmlNode, global::Windows.Data.Xml.Dom.IXmlNodeSelector, global::Windows.Data.Xml.Dom.IXmlNodeSerializer
    {
        /// <summary>
        /// Native entry point for SplitText. The unsigned offset comes in by value, and the newly
        /// created text node is returned through secondPart.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe int Do_Abi_SplitText_0(IntPtr thisPtr, uint offset, IntPtr* secondPart)
        {
            // secondPart is cleared first, so a failed split leaves the caller holding a null
            // pointer.
            global::Windows.Data.Xml.Dom.IXmlText __return_value__ = default;
            *secondPart = default;
            try
            {
                // The result is typed as IXmlText, so it goes back through
                // MarshalInterface<IXmlText> as an interface pointer.
                __return_value__ = ComWrappersSupport.FindObject<global::Windows.Data.Xml.Dom.IXmlText>(thisPtr).SplitText(offset);
                *secondPart = MarshalInterface<global::Windows.Data.Xml.Dom.IXmlText>.FromManaged(__return_value__);
            }
            catch (Exception __exception__)
            {
                // As in the other entry points, any exception is recorded as error info and turned
                // into an HRESULT instead of crossing into native code.
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Managed-to-native SplitText: it gets the object reference for IXmlText itself and calls
        /// IXmlTextMethods.SplitText with the offset.
        /// </summary>
        global::Windows.Data.Xml.Dom.IXmlText global::Windows.Data.Xml.Dom.IXmlText.SplitText(uint offset)
        {
            var _obj = ((IWinRTObject)this).GetObjectReferenceForType(typeof(global::Windows.Data.Xml.Dom.IXmlText).TypeHandle);
            return IXmlTextMethods.SplitText(_obj, offset);
        }

        /// <summary>
        /// Inherited IXmlCharacterData members are not called through IXmlText's object reference.
        /// Each one casts the same object to IXmlCharacterData, so the run-time type dispatches the
        /// call to its own implementation of that interface.
        /// </summary>
        string global::Windows.Data.Xml.Dom.IXmlCharacterData.SubstringData(uint offset, uint count) => ((global::Windows.Data.Xml.Dom.IXmlCharacterData)(IWinRTObject)this).SubstringData(offset, count);
        void global::Windows.Data.Xml.Dom.IXmlCharacterData.AppendData(string data) => ((global::Windows.Data.Xml.Dom.IXmlCharacterData)(IWinRTObject)this).AppendData(data);
        void global::Windows.Data.Xml.Dom.IXmlCharacterData.InsertData(uint offset, string data) => ((global::Windows.Data.Xml.Dom.IXmlCharacterData)(IWinRTObject)this).InsertData(offset, data);
        void global::Windows.Data.Xml.Dom.IXmlCharacterData.DeleteData(uint offset, uint count) => ((global::Windows.Data.Xml.Dom.IXmlCharacterData)(IWinRTObject)this).DeleteData(offset, count);
        void global::Windows.Data.Xml.Dom.IXmlCharacterData.ReplaceData(uint offset, uint count, string data) => ((global::Windows.Data.Xml.Dom.IXmlCharacterData)(IWinRTObject)this).ReplaceData(offset, count, data);
        /// <summary>
        /// Properties forward their getters and, where present, their setters by the same cast.
        /// </summary>
        string global::Windows.Data.Xml.Dom.IXmlCharacterData.Data { get => ((global::Windows.Data.Xml.Dom.IXmlCharacterData)(IWinRTObject)this).Data; set => ((global::Windows.Data.Xml.Dom.IXmlCharacterData)(IWinRTObject)this).Data = value; }
        /// <summary>
        /// Length is read-only in the projection, so only a getter is forwarded.
        /// </summary>
        uint global::Windows.Data.Xml.Dom.IXmlCharacterData.Length { get => ((global::Windows.Data.Xml.Dom.IXmlCharacterData)(IWinRTObject)this).Length; }
        /// <summary>
        /// IXmlNode members forward the same way, to the object's implementation of IXmlNode.
        /// </summary>
        bool global::Windows.Data.Xml.Dom.IXmlNode.HasChildNodes() => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).HasChildNodes();
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.InsertBefore(global::Windows.Data.Xml.Dom.IXmlNode newChild, global::Windows.Data.Xml.Dom.IXmlNode referenceChild) => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).InsertBefore(newChild, referenceChild);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.ReplaceChild(global::Windows.Data.Xml.Dom.IXmlNode newChild, global::Windows.Data.Xml.Dom.IXmlNode referenceChild) => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).ReplaceChild(newChild, referenceChild);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.RemoveChild(global::Windows.Data.Xml.Dom.IXmlNode childNode) => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).RemoveChild(childNode);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.AppendChild(global::Windows.Data.Xml.Dom.IXmlNode newChild) => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).AppendChild(newChild);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.CloneNode(bool deep) => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).CloneNode(deep);
        void global::Windows.Data.Xml.Dom.IXmlNode.Normalize() => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).Normalize();
        global::Windows.Data.Xml.Dom.XmlNamedNodeMap global::Windows.Data.Xml.Dom.IXmlNode.Attributes { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).Attributes; }
        global::Windows.Data.Xml.Dom.XmlNodeList global::Windows.Data.Xml.Dom.IXmlNode.ChildNodes { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).ChildNodes; }
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.FirstChild { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).FirstChild; }
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.LastChild { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).LastChild; }
        /// <summary>
        /// LocalName, NamespaceUri, NodeValue and Prefix are typed object in the projected
        /// IXmlNode, and the forwarding keeps that type.
        /// </summary>
        object global::Windows.Data.Xml.Dom.IXmlNode.LocalName { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).LocalName; }
        object global::Windows.Data.Xml.Dom.IXmlNode.NamespaceUri { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).NamespaceUri; }
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.NextSibling { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).NextSibling; }
        string global::Windows.Data.Xml.Dom.IXmlNode.NodeName { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).NodeName; }
        global::Windows.Data.Xml.Dom.NodeType global::Windows.Data.Xml.Dom.IXmlNode.NodeType { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).NodeType; }
        /// <summary>
        /// NodeValue and Prefix are the only IXmlNode properties here with setters, and both
        /// setters forward the assigned value unchanged.
        /// </summary>
        object global::Windows.Data.Xml.Dom.IXmlNode.NodeValue { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).NodeValue; set => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).NodeValue = value; }
        global::Windows.Data.Xml.Dom.XmlDocument global::Windows.Data.Xml.Dom.IXmlNode.OwnerDocument { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).OwnerDocument; }
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.ParentNode { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).ParentNode; }
        object global::Windows.Data.Xml.Dom.IXmlNode.Prefix { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).Prefix; set => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).Prefix = value; }
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNode.PreviousSibling { get => ((global::Windows.Data.Xml.Dom.IXmlNode)(IWinRTObject)this).PreviousSibling; }
        /// <summary>
        /// The four selector members go to the object's IXmlNodeSelector implementation, so for a
        /// WinRT object they end up in the forwarding bodies of
        /// ABI.Windows.Data.Xml.Dom.IXmlNodeSelector.
        /// </summary>
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectSingleNode(string xpath) => ((global::Windows.Data.Xml.Dom.IXmlNodeSelector)(IWinRTObject)this).SelectSingleNode(xpath);
        global::Windows.Data.Xml.Dom.XmlNodeList global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectNodes(string xpath) => ((global::Windows.Data.Xml.Dom.IXmlNodeSelector)(IWinRTObject)this).SelectNodes(xpath);
        global::Windows.Data.Xml.Dom.IXmlNode global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectSingleNodeNS(string xpath, object namespaces) => ((global::Windows.Data.Xml.Dom.IXmlNodeSelector)(IWinRTObject)this).SelectSingleNodeNS(xpath, namespaces);
        global::Windows.Data.Xml.Dom.XmlNodeList global::Windows.Data.Xml.Dom.IXmlNodeSelector.SelectNodesNS(string xpath, object namespaces) => ((global::Windows.Data.Xml.Dom.IXmlNodeSelector)(IWinRTObject)this).SelectNodesNS(xpath, namespaces);
        /// <summary>
        /// Serializer members forward to the object's IXmlNodeSerializer implementation, including
        /// both InnerText accessors.
        /// </summary>
        string global::Windows.Data.Xml.Dom.IXmlNodeSerializer.GetXml() => ((global::Windows.Data.Xml.Dom.IXmlNodeSerializer)(IWinRTObject)this).GetXml();
        string global::Windows.Data.Xml.Dom.IXmlNodeSerializer.InnerText { get => ((global::Windows.Data.Xml.Dom.IXmlNodeSerializer)(IWinRTObject)this).InnerText; set => ((global::Windows.Data.Xml.Dom.IXmlNodeSerializer)(IWinRTObject)this).InnerText = value; }
        /// <summary>
        /// Static vtable pointer for exposing managed IXmlText implementations to native code, read
        /// through IXmlTextMethods.
        /// </summary>
        public static readonly IntPtr AbiToProjectionVftablePtr;
    }

    /// <summary>
    /// Static access point for IXmlText's vtable pointer, returning the interface's static field.
    /// </summary>
    internal static class IXmlTextMethods
    {
        public static IntPtr AbiToProjectionVftablePtr => global::ABI.Windows.Data.Xml.Dom.IXmlText.AbiToProjectionVftablePtr;
    }
}

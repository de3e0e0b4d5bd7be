using System.Xml;

namespace Intel.DSA.Common.Controllers
{
    /// <summary>
    /// Writes values as XML elements and reads optional attributes.
    /// </summary>
    public class XmlController
    {
        /// <summary>
        /// An element <paramref name="name"/> holding <paramref name="value"/>; empty for null.
        /// </summary>
        public XmlNode StringValueAsXmlNode(XmlDocument document, string name, string value)
        {
            XmlElement element = document.CreateElement(name);
            element.InnerText = value ?? string.Empty;
            return element;
        }

        /// <inheritdoc cref="StringValueAsXmlNode"/>
        public XmlNode UintValueAsXmlNode(XmlDocument document, string name, uint value)
        {
            return StringValueAsXmlNode(document, name, XmlConvert.ToString(value));
        }

        /// <summary>
        /// An element <paramref name="name"/> holding "true" or "false"; empty for null (not
        /// known).
        /// </summary>
        public XmlNode BoolValueAsXmlNode(XmlDocument document, string name, bool? value)
        {
            return StringValueAsXmlNode(document, name, value.HasValue ? XmlConvert.ToString(value.Value) : null);
        }

        /// <summary>
        /// Reads the attribute <paramref name="name"/> of <paramref name="node"/> into
        /// <paramref name="field"/>; false, with the field unchanged, when it has none.
        /// </summary>
        public bool ReadStringAttribute(XmlNode node, string name, ref string field)
        {
            XmlAttribute attribute = node.Attributes?[name];
            if (attribute == null)
            {
                return false;
            }

            field = attribute.Value;
            return true;
        }

        /// <summary>
        /// Reads the attribute <paramref name="name"/> of <paramref name="node"/> ("true" or
        /// "false", in any case) into <paramref name="field"/>; false, with the field unchanged,
        /// when it has none or it holds something else.
        /// </summary>
        public bool ReadBoolAttribute(XmlNode node, string name, ref bool field)
        {
            string value = null;
            if (!ReadStringAttribute(node, name, ref value) || !bool.TryParse(value, out bool parsed))
            {
                return false;
            }

            field = parsed;
            return true;
        }
    }
}

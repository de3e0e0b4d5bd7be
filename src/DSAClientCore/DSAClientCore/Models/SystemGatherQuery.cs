using Intel.DSA.CommonCore.Enums;

namespace DSAClientCore.Models
{
    /// <summary>
    /// A query of a system gather node (its &lt;NameQuery&gt; or &lt;ValueQuery&gt;): where the node's name
    /// or value comes from (a translated resource, a WMI property, the registry, a Thunderbolt
    /// controller or device) and how the text is converted and formatted. The fields are set from
    /// the query's XML attributes of the same names.
    /// </summary>
    public class SystemGatherQuery
    {
        /// <summary>
        /// Where the query's text comes from.
        /// </summary>
        public SystemGatherQueryType Type = SystemGatherQueryType.Unknown;

        /// <summary>
        /// The translation key of a Resource query; for a name query also the key that names the
        /// property in the system inventory.
        /// </summary>
        public string ResourceKey = null;

        /// <summary>
        /// The comma-separated WMI properties of a WmiPropertyMultiple query, put into
        /// <see cref="Format"/> in that order.
        /// </summary>
        public string WmiProperties = null;

        /// <summary>
        /// The WMI property of the node's instance that the query reads.
        /// </summary>
        public string WmiProperty = null;

        /// <summary>
        /// The driver property a WmiPropertyDriverProperty query reads for the device whose id
        /// <see cref="WmiProperty"/> holds.
        /// </summary>
        public WmiDriverProperty WmiDriverProperty = default(WmiDriverProperty);

        /// <summary>
        /// The key, under HKEY_LOCAL_MACHINE, of a RegistryValue query.
        /// </summary>
        public string RegistryKey = null;

        /// <summary>
        /// The value name of a RegistryValue query.
        /// </summary>
        public string RegistryValue = null;

        /// <summary>
        /// The composite format the text (or the texts of a multiple query) is put into, e.g.
        /// "{0} {1}" or "{0:0.0} GB".
        /// </summary>
        public string Format = null;

        /// <summary>
        /// How the text is converted before it is shown.
        /// </summary>
        public SystemGatherQueryValueConversionType Conversion = SystemGatherQueryValueConversionType.None;

        /// <summary>
        /// The translation key whose text is shown when the query gives no text.
        /// </summary>
        public string DefaultResourceKey = null;

        /// <summary>
        /// The property of the Thunderbolt host controller that the query reads.
        /// </summary>
        public string ThunderboltControllerProperty = null;

        /// <summary>
        /// The comma-separated properties of the Thunderbolt device, put into
        /// <see cref="Format"/> in that order.
        /// </summary>
        public string ThunderboltDeviceProperties = null;

        /// <summary>
        /// Copies every field of this query into <paramref name="target"/>.
        /// </summary>
        public void CopyTo(SystemGatherQuery target)
        {
            target.Type = Type;
            target.ResourceKey = ResourceKey;
            target.WmiProperties = WmiProperties;
            target.WmiProperty = WmiProperty;
            target.WmiDriverProperty = WmiDriverProperty;
            target.RegistryKey = RegistryKey;
            target.RegistryValue = RegistryValue;
            target.Format = Format;
            target.Conversion = Conversion;
            target.DefaultResourceKey = DefaultResourceKey;
            target.ThunderboltControllerProperty = ThunderboltControllerProperty;
            target.ThunderboltDeviceProperties = ThunderboltDeviceProperties;
        }
    }
}

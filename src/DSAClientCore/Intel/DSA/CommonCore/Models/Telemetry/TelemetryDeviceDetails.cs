/*
 * Describes one device for XML telemetry. String setters strip new lines and cap lengths before
 * storing. The hardware, compatible and child id lists are private and filled only through the Add
 * methods, which apply the same cleaning. The constructor creates every list, and Drivers and
 * Properties hold nested details for the same device.
 */
using System.Xml.Serialization;

using Intel.DSA.CommonCore.Helpers;

namespace Intel.DSA.CommonCore.Models.Telemetry
{
    public class TelemetryDeviceDetails
    {
        private string _deviceIdNamespace;
        private string _deviceIdPart1;
        private string _deviceIdPart2;
        private string _deviceIdPart3;
        private string _deviceIdPart4;
        private string _name;
        private string _description;
        private string _parentDeviceId;
        private string _manufacturer;
        private string _classGuid;

        [XmlElement(IsNullable = true)]
        public string Key { get; set; }

        /// <summary>
        /// The namespace and the four id parts share a cap of 20.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string DeviceIdNamespace
        {
            get => _deviceIdNamespace;
            set => _deviceIdNamespace = value?.RemoveNewLines().Truncate(20);
        }

        [XmlElement(IsNullable = true)]
        public string DeviceIdPart1
        {
            get => _deviceIdPart1;
            set => _deviceIdPart1 = value?.RemoveNewLines().Truncate(20);
        }

        [XmlElement(IsNullable = true)]
        public string DeviceIdPart2
        {
            get => _deviceIdPart2;
            set => _deviceIdPart2 = value?.RemoveNewLines().Truncate(20);
        }

        [XmlElement(IsNullable = true)]
        public string DeviceIdPart3
        {
            get => _deviceIdPart3;
            set => _deviceIdPart3 = value?.RemoveNewLines().Truncate(20);
        }

        [XmlElement(IsNullable = true)]
        public string DeviceIdPart4
        {
            get => _deviceIdPart4;
            set => _deviceIdPart4 = value?.RemoveNewLines().Truncate(20);
        }

        [XmlElement(IsNullable = true)]
        public string Name
        {
            get => _name;
            set => _name = value?.RemoveNewLines().Truncate(100);
        }

        [XmlElement(IsNullable = true)]
        public string Description
        {
            get => _description;
            set => _description = value?.RemoveNewLines().Truncate(100);
        }

        /// <summary>
        /// Being private, these lists are reachable only inside this class. XmlSerializer writes
        /// only public members, so they are not part of the serialized element.
        /// </summary>
        private List<string> HardwareIds { get; set; }
        private List<string> CompatibleIds { get; set; }

        [XmlElement(IsNullable = true)]
        public string ParentDeviceId
        {
            get => _parentDeviceId;
            // Capped at 75, the same limit AddChildDeviceId applies to child ids.
            set => _parentDeviceId = value?.RemoveNewLines().Truncate(75);
        }

        private List<string> ChildrenDeviceIds { get; set; }

        [XmlElement(IsNullable = true)]
        public string Manufacturer
        {
            get => _manufacturer;
            set => _manufacturer = value?.RemoveNewLines().Truncate(40);
        }

        [XmlElement(IsNullable = true)]
        public string ClassGUID
        {
            get => _classGuid;
            set => _classGuid = value?.RemoveNewLines().Truncate(38);
        }

        public uint DeviceType { get; set; }
        public uint DeviceStatus { get; set; }
        public List<TelemetryProperty> Properties { get; set; }
        public List<TelemetryDriverDetails> Drivers { get; set; }

        public TelemetryDeviceDetails()
        {
            // Creating all five lists here keeps the Add methods and callers from hitting null on
            // a new instance.
            Properties = new List<TelemetryProperty>();
            Drivers = new List<TelemetryDriverDetails>();
            HardwareIds = new List<string>();
            CompatibleIds = new List<string>();
            ChildrenDeviceIds = new List<string>();
        }

        public void AddHardwareId(string hardwareId)
        {
            // A null id still adds a null entry, since the null-conditional yields null and
            // List.Add accepts it. Non-null ids are capped at 80.
            HardwareIds.Add(hardwareId?.RemoveNewLines().Truncate(80));
        }

        public void AddCompatibleId(string compatibleId)
        {
            CompatibleIds.Add(compatibleId?.RemoveNewLines().Truncate(80));
        }

        public void AddChildDeviceId(string childDeviceId)
        {
            ChildrenDeviceIds.Add(childDeviceId?.RemoveNewLines().Truncate(75));
        }
    }
}

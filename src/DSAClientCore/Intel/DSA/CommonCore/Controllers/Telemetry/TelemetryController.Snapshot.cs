using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Models.Telemetry;

namespace Intel.DSA.CommonCore.Controllers.Telemetry
{
    public partial class TelemetryController
    {
        private const string SNAPSHOT_FILE_NAME = "TelemetrySnapshot.xml";

        /// <summary>
        /// The root is the one TelemetryBase declares for every event; a derived class does not
        /// inherit it.
        /// </summary>
        private static readonly XmlSerializer _snapshotSerializer = new XmlSerializer(typeof(TelemetrySnapshot), typeof(TelemetryBase).GetCustomAttribute<XmlRootAttribute>());

        /// <summary>
        /// Records a snapshot as an event: its XML (root DSAEvent) with the version and the
        /// operating system filled in. With <paramref name="saveToLog"/> the XML is also saved
        /// beside the log as TelemetrySnapshot.xml.
        /// </summary>
        public void RecordSnapshot(TelemetrySnapshot snapshot, bool saveToLog)
        {
            snapshot.DSAVersion = _version;
            snapshot.OS = new TelemetryOSDetails();

            // Without the declaration, which would name the string's UTF-16 whatever the XML is
            // saved as.
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true }))
            {
                _snapshotSerializer.Serialize(writer, snapshot);
            }
            string xml = builder.ToString();

            Global.Logging?.TraceInformation($"Telemetry event {TelemetryEventIds.Snapshot}: {snapshot.Devices.Count} devices, {snapshot.Applications.Count} applications", GetType());
            if (saveToLog)
            {
                Global.Logging?.SaveLogFile(xml, SNAPSHOT_FILE_NAME);
            }
            _dcaTelemetry.WriteEvent(xml, TelemetryEventIds.Snapshot);
        }
    }
}

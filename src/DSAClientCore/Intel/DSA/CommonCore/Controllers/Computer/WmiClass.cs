using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// A WMI class with its instances.
    /// </summary>
    public class WmiClass
    {
        /// <summary>
        /// Reads the instances of <paramref name="name"/> in <paramref name="wmiNamespace"/>. When
        /// they can't be read, the failure is logged and the class has no instances.
        /// </summary>
        public WmiClass(WmiNamespace wmiNamespace, string name, ILogging logging)
        {
            Namespace = wmiNamespace;
            Name = name;
            Instances = new Dictionary<string, WmiInstance>();
            try
            {
                foreach (WmiInstance instance in WmiInstance.Query(wmiNamespace.Name, $"SELECT * FROM {name}", null))
                {
                    Instances[instance.Name] = instance;
                }
            }
            catch (Exception e)
            {
                logging.TraceError($"Failed to read the instances of {wmiNamespace.Name}\\{name}", e, GetType());
            }
        }

        /// <summary>
        /// The namespace of the class.
        /// </summary>
        public WmiNamespace Namespace { get; }

        /// <summary>
        /// The class's name, e.g. Win32_OperatingSystem.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The instances by their relative path, in the order WMI returned them.
        /// </summary>
        public Dictionary<string, WmiInstance> Instances { get; }
    }
}

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// A WMI namespace, e.g. root\CIMV2.
    /// </summary>
    public class WmiNamespace
    {
        /// <summary>
        /// Names the namespace.
        /// </summary>
        public WmiNamespace(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The namespace's path.
        /// </summary>
        public string Name { get; }
    }
}

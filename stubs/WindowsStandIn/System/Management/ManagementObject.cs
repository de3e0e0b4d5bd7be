// Stand-in for System.Management.ManagementObject off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// A WMI instance, either a query's result or bound to a path and read by <see cref="Get"/>.
    /// </summary>
    public class ManagementObject : ManagementBaseObject
    {
        private readonly ManagementScope _scope;
        private readonly ManagementPath _path;

        /// <summary>
        /// Binds to the instance at <paramref name="path"/> in <paramref name="scope"/>; it is
        /// read by <see cref="Get"/>.
        /// </summary>
        public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
        {
            _scope = scope;
            _path = path;
        }

        internal ManagementObject(WmiInstanceData instance, string[] selectedProperties)
            : base(instance.ClassName, selectedProperties == null ? instance.RelativePath : null, instance.GetProperties(selectedProperties))
        {
        }

        /// <summary>
        /// Reads the bound instance.
        /// </summary>
        /// <exception cref="ManagementException">The namespace is not described or the instance does not exist.</exception>
        public void Get()
        {
            WmiInstanceData instance = WmiRepository.GetInstance(_scope.Path, _path.Path);
            Set(instance.ClassName, instance.RelativePath, instance.GetProperties(null));
        }
    }
}

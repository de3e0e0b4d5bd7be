// Stand-in for System.Management.ManagementObjectCollection off Windows (README, "Stand-ins").
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// The objects a query returned.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        private readonly List<ManagementBaseObject> _objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            _objects = objects;
        }

        /// <summary>
        /// How many objects the query returned.
        /// </summary>
        public int Count => _objects.Count;

        /// <summary>
        /// Enumerates the objects (each a <see cref="ManagementObject"/>).
        /// </summary>
        public IEnumerator<ManagementBaseObject> GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Holds no handle here: nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

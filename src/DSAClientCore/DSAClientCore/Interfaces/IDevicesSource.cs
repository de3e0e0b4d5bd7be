using System;
using System.Collections.Generic;
using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
    /// <summary>
    /// Lists every device of the computer, unfiltered (DevicesSource).
    /// </summary>
    public interface IDevicesSource
    {
        /// <summary>
        /// The devices; failures to read one are added to <paramref name="exceptions"/> rather
        /// than thrown.
        /// </summary>
        List<MutableDevice> EnumerateDevices(List<Exception> exceptions);
    }
}

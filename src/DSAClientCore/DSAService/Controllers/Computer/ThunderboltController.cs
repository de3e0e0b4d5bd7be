/*
 * Builds a list of host controller entries once, when constructed, from the shared driver adapter
 * instance. Each proxy yields one HostControllerInfo, numbered from 1 in enumeration order,
 * together with its reported driver version and the resources controller passed in. Later changes
 * to the adapters do not appear in this list.
 */
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Models.Thunderbolt;
using System.Collections.Generic;

namespace DSAService.Controllers.Computer
{
    class ThunderboltController
    {
        internal IList<HostControllerInfo> HostControllerInfoList { get; } = new List<HostControllerInfo>();

        public ThunderboltController(SystemGatherResourcesController systemGatherResourcesController)
        {
            HostControllerInfoList.Clear();
            var driverAdapters = DSAClientCore.Models.Thunderbolt.DriverAdapters.Instance;
            int hostControllerIndex = 1;
            var proxies = driverAdapters.Proxies;
            foreach (var proxy in proxies)
            {
                var thunderboltControllerInfo = proxy.GetHostControllerInfo();

                HostControllerInfoList.Add(new HostControllerInfo(proxy, hostControllerIndex++, thunderboltControllerInfo.driverVersion.Value, systemGatherResourcesController));
            }
        }
    }
}

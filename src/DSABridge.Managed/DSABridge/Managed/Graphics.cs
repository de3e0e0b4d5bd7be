using System.Collections.Generic;
using System.Linq;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Rules.Enums;
using Result = DSABridge.Managed.Models.Result;

namespace DSABridge.Managed
{
    /// <summary>
    /// Finds the graphics updates in a scan's results.
    /// </summary>
    public class Graphics
    {
        /// <summary>
        /// The update of the graphics command center (IGCC), if the scan found one. Error when the
        /// results hold no update list.
        /// </summary>
        public Result IsIgccUpdateAvailable(out bool updateAvailable, out AvailableUpdate update, ScanResults scanResults)
        {
            updateAvailable = false;
            update = null;

            if (scanResults?.AvailableUpdates == null)
            {
                return Result.Error;
            }

            update = scanResults.AvailableUpdates.FirstOrDefault(u => u.IsIgccUpdate);
            updateAvailable = update != null;
            return Result.Success;
        }

        /// <summary>
        /// Adds to <paramref name="updates"/> the updates matched to the graphics devices. Error
        /// when the results hold no update list or no device list.
        /// </summary>
        public Result IsGraphicsDriverUpdateAvailable(out bool updateAvailable, List<AvailableUpdate> updates, ScanResults scanResults)
        {
            updateAvailable = false;

            if ((scanResults?.AvailableUpdates == null) || (scanResults.DevicesAndDrivers?.Categories == null))
            {
                return Result.Error;
            }

            if (!scanResults.DevicesAndDrivers.Categories.TryGetValue(ComponentCategory.Graphics.ToString(), out Category category))
            {
                return Result.Success;
            }

            HashSet<int> updateIds = category.Devices.SelectMany(d => d.UpdateIds).ToHashSet();
            List<AvailableUpdate> graphicsUpdates = scanResults.AvailableUpdates.Where(u => updateIds.Contains(u.Id)).ToList();
            updates.AddRange(graphicsUpdates);
            updateAvailable = graphicsUpdates.Count > 0;
            return Result.Success;
        }
    }
}

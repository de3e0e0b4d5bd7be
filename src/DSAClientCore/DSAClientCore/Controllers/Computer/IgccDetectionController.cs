using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers.Computer;
using Microsoft.Win32;

namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// Tells the graphics command center (IGCC) apart from other programs, by the name Windows
    /// Installer registers it under.
    /// </summary>
    public class IgccDetectionController
    {
        private const string IGCC_DISPLAY_NAME = "Graphics Command Center";
        private const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

        /// <summary>
        /// Whether the installed program with the installer GUID <paramref name="guid"/> (a
        /// product code, or an upgrade code of its products) is the graphics command center, so
        /// its update is an IGCC update.
        /// </summary>
        public bool IsIgccUpdate(string guid)
        {
            Guid installerGuid = new Guid(guid);
            var productCodes = new List<Guid> { installerGuid };
            productCodes.AddRange(new MsiController(Global.Logging).GetProductCodesFromUpgradeCode(installerGuid, Global.Registry));

            return productCodes.Any(productCode =>
                Global.Registry.GetStringValue(RegistryHive.LocalMachine, UNINSTALL_KEY + productCode.ToString("B"), "DisplayName")?
                    .Contains(IGCC_DISPLAY_NAME, StringComparison.OrdinalIgnoreCase) == true);
        }
    }
}

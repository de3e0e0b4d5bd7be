/*
 * Whether an update targets a driver or a firmware.
 */
namespace DSAClientCore.Models
{
    public enum UpdateType
    {
        Driver,
        Firmware
    }
}

/*
 * Contract for system details: operating system, BIOS version by three routes, disk drive caption
 * and firmware, motherboard maker and model, LTSC and DCH checks.
 */
using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
	public interface ISystemInformation
	{
		DetectedOperatingSystem GetOperatingSystem();
		string GetIntelSystemBiosVersion();
		string GetBiosVersionWmi();
		string GetBiosVersionRegistry();
		bool IsOsLtsc();
		string GetDiskDriveCaption(string diskDriveDeviceId);
		string GetDiskDriveFirmwareVersion(string diskDriveDeviceId);
		string GetMotherboardManufacturer();
		string GetMotherboardModel();
		bool IsGraphicsDch();
    }
}

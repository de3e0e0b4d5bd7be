/*
 * Write side of the settings: extends ISettingsRead with fifteen setters covering language, source
 * environment, detection override, refresh count and ticks, update count and IDs, notification
 * frequency, download and directory options, beta opt-in and graphics flags.
 */
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Interfaces
{
	public interface ISettings : ISettingsRead
	{
		void SetLanguageSetting(LanguageSetting value);
		void SetSourceEnvironment(SourceEnvironment value);
		void SetOverrideIntelDetection(bool value);
		void SetResultsRefreshCount(int value);
		void SetResultsRefreshTicks(long value);
		void SetNumberUpdatesAvailable(int value);
		void SetAvailableUpdateIds(string value);
		void SetNotificationFrequency(NotificationFrequencyEnum value);
		void SetAutoDownload(bool value);
		void SetDsaDirectoryFallback(bool value);
		void SetDownloadsDirectoryBase(string value);
		void SetDownloadsDirectoryFallback(bool value);
		void SetBetaOptIn(bool value);
		void SetSelectableGraphicsFlag(bool value);
		void SetGraphicsDriverType(GraphicsDriverType value);
	}
}

using System;
using System.Globalization;
using DSAClientCore.Controllers.Configuration;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Helpers
{
    /// <summary>
    /// Conversions of WMI property texts for the system gather.
    /// </summary>
    public static class SystemGatherHelper
    {
        private const string WMI_DATE_FORMAT = "yyyyMMdd";

        /// <summary>
        /// Availability codes of CIM_LogicalDevice that have a resource key
        /// ("DeviceAvailability1" … "DeviceAvailability21").
        /// </summary>
        private const int MAX_DEVICE_AVAILABILITY = 21;

        /// <summary>
        /// The date of a WMI datetime (CIM_DATETIME, e.g. "20230310000000.000000+000") as the
        /// current culture's short date; null when the text is not such a date.
        /// </summary>
        public static string FormatWmiDatePropertyValue(string value, ILogging logging)
        {
            if (value != null && value.Length >= WMI_DATE_FORMAT.Length &&
                DateTime.TryParseExact(value.Substring(0, WMI_DATE_FORMAT.Length), WMI_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                return date.ToString("d", CultureInfo.CurrentCulture);
            }

            logging.TraceWarning($"Not a WMI date: {value}", typeof(SystemGatherHelper), nameof(FormatWmiDatePropertyValue));
            return null;
        }

        /// <summary>
        /// The translated text of a device's Availability code (e.g. 3, running or full power),
        /// from the resource key "DeviceAvailability" + code, or "DeviceAvailabilityUnknown" for a
        /// code without one; the key itself when it has no translation.
        /// </summary>
        public static string FormatWmiDeviceAvailabilityPropertyValue(string value, SystemGatherResourcesController systemGatherResourcesController, ILogging logging)
        {
            string resourceKey = int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out int availability) &&
                availability >= 1 && availability <= MAX_DEVICE_AVAILABILITY
                ? "DeviceAvailability" + availability
                : "DeviceAvailabilityUnknown";

            try
            {
                return systemGatherResourcesController.GetTranslationValue(resourceKey);
            }
            catch (Exception e)
            {
                logging.TraceError(e, typeof(SystemGatherHelper), nameof(FormatWmiDeviceAvailabilityPropertyValue));
                return resourceKey;
            }
        }
    }
}

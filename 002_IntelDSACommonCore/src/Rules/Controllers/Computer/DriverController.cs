/*
 * Inspects a device's drivers. One method reads a driver's INF file and flags the driver as OEM
 * customized when any line with a VEN_/DEV_ hardware id also contains &SUBSYS, caching the answer
 * on the driver. Another walks a device's drivers and returns the installed, non-Microsoft one
 * with the highest version. A static helper joins driver fields into an identity string. The flag
 * written by the first method doubles as its guard, so each driver's file is read once unless
 * reading fails.
 */
using System.Globalization;
using System.Text.RegularExpressions;

using DSAClientCore.Models;

using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;

namespace Intel.DSA.CommonCore.Rules.Controllers.Computer
{
    public class DriverController
    {
        /// <summary>
        /// Multiline makes ^ and $ match at each line break, so each match is one whole INF line
        /// containing VEN_ and DEV_ (case-sensitive) followed by alphanumerics. For example, the
        /// line Inst = Sec, PCI\VEN_ABCD&amp;DEV_0001&amp;SUBSYS_00010002 matches.
        /// </summary>
        private static readonly Regex _infHardwareIdPattern = new(@"^.*VEN_[0-9a-zA-Z]+&DEV_[0-9a-zA-Z]+.*$", RegexOptions.Multiline);

        /// <summary>
        /// Sets an OEM customized driver flag if they found a subsystem portion of the
        /// hardware ID in the matching device driver's inf file
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="logging"></param>
        public void SetDriverOemCustomized(Driver driver, ILogging logging)
        {
            // A non-null flag means an earlier call already decided, so the file is not read
            // again.
            if (driver.IsOemCustomizedNoDetect != null)
            {
                return;
            }

            logging.TraceInformation($"driver: {driver.Description} ({driver.InfFile})", GetType());

            var isCustomized = false;

            try
            {
                var infPath = driver.InfFile;
                using var reader = new StreamReader(infPath);
                var file = reader.ReadToEnd();

                if (infPath == driver.InfFile)
                {
                    logging.SaveLogFileNoBackup(file, Path.GetFileName(driver.InfFile)!);
                }

                var devices = _infHardwareIdPattern.Matches(file);
                logging.TraceInformation($"Found {devices.Count} lines with hardware ids in {driver.InfFile} for {driver.Description}", GetType());
                if (devices.Count > 0)
                {
                    for (var i = 0; i < devices.Count; i++)
                    {
                        // TrimEnd drops the trailing carriage return that . can capture before $
                        // in files with CRLF line endings.
                        logging.TraceInformation("Device ID match: " + devices[i].Value.TrimEnd(), GetType());
                        // The search ignores case, so &subsys also counts. The first hit ends the
                        // loop.
                        var j = devices[i].Value.IndexOf("&SUBSYS", StringComparison.OrdinalIgnoreCase);
                        if (j > -1)
                        {
                            logging.TraceInformation("Found a '&SUBSYS'. Driver " + driver.Description + " is OEM customized", GetType());
                            isCustomized = true;
                            break;
                        }
                    }
                }

                // Reached only when reading succeeds, so a failed read leaves the flag null and a
                // later call retries.
                driver.IsOemCustomizedNoDetect = isCustomized;
            }
            catch (Exception ex)
            {
                logging.TraceError(ex, GetType());
            }

            // Logs False when the read failed, even though the flag was not set.
            logging.TraceInformation($"{isCustomized}", GetType());
        }

        /// <summary>
        /// Returns non-discrete set of most recent driver available for a given device.
        /// Filters out Microsoft drivers, and returns the highest version.
        /// </summary>
        /// <param name="device">Device of interest.</param>
        /// <param name="logging">Logging.</param>
        /// <param name="telemetry">Telemetry.</param>
        public Driver? GetMostRecentNonMicrosoftDriver(Device device, ILogging logging, ITelemetry telemetry)
        {
            Driver? recentDriver = null;

            // get most recent driver
            foreach (var driver in device.Drivers)
            {
                if (!driver.IsInstalled)
                {
                    logging.TraceInformation($"Skipping not-installed driver for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType());
                    continue;
                }

                // Don't need to include Microsoft driver updates in available updates.
                if (driver.Manufacturer == "Microsoft")
                {
                    logging.TraceInformation($"Skipping Microsoft driver for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType());
                    continue;
                }

                // A missing version is reported to telemetry, but the driver stays a candidate.
                if (driver.Version == null)
                {
                    logging.TraceInformation($"Null driver version while picking driver for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType());
                    telemetry.RecordException(new GetMostRecentDriverNullVersionException($"{driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)})"), GetType());
                }

                // The first candidate is taken as-is. A later one replaces it only with a strictly
                // higher version, or with any version when the current pick has none, so ties keep
                // the earlier driver. Example: versions null, 1.0, 2.0 pick null, then 1.0, then
                // 2.0.
                if (recentDriver == null)
                {
                    logging.TraceInformation($"Picked driver for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType());
                    recentDriver = driver;
                }
                else if (driver.Version != null && recentDriver.Version != null && driver.Version > recentDriver.Version)
                {
                    logging.TraceInformation($"Newer driver picked for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType());
                    recentDriver = driver;
                }
                else if (recentDriver.Version == null && driver.Version != null)
                {
                    recentDriver = driver;
                    logging.TraceInformation($"Driver picked for comparison because current matched driver version is null and this driver version is not: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType());
                }
            }

            // Can't find anything installed by a non-Microsoft party.
            if (recentDriver == null)
            {
                logging.TraceInformation("No non-Microsoft driver available", GetType());
            }

            return recentDriver;
        }

        public static string DriverUniqueId(Driver driver)
        {
            // The fields are joined with no separator. ReleaseDate and IsInstalled use default
            // formatting under the current culture, so two ids only compare equal when they were
            // built the same way.
            return $"{driver.Description}{driver.Manufacturer}{driver.Version}{driver.ReleaseDate}{driver.InfFile}{driver.IsInstalled}";
        }
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using DSAClientCore.Models;

using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Models.Telemetry;

namespace Intel.DSA.CommonCore.Rules.Controllers.Computer {
    public class DriverController {
        #region Private Fields

        /// <summary>
        /// Multiline lets ^ and $ match at each line, so every INF line containing both VEN_ and
        /// DEV_ is a separate match.
        /// </summary>
        private static readonly Regex _infHardwareIdPattern = new Regex("^.*VEN_[0-9a-zA-Z]+&DEV_[0-9a-zA-Z]+.*$", RegexOptions.Multiline);
        #endregion

        #region Public Methods

        /// <summary>
        /// This method determines if the passed device driver has the system Customer OEM string in the driver files.
        /// </summary>
        /// <param name="driver">The driver to check</param>
        /// <param name="logging">Logging interface to write to log file</param>
        public void SetDriverOemCustomized(Driver driver, ILogging logging) {
            // The result is cached on the driver, so the INF file is read at most once per driver
            // while that value is non-null.
            if (driver.IsOemCustomizedNoDetect != null) {
                // OEM status has already been determined
                return;
            }
            // open driver file and read all, see if it contains Customer OEM specific hardware IDs
            logging.TraceInformation($"driver: {driver.Description} ({driver.InfFile})", GetType(), "SetDriverOemCustomized");
            bool isOemCustomized = false;
            // On a read failure the flag stays null, so a later call tries again.
            try {       
                string infFile = driver.InfFile;

                using (StreamReader reader = new StreamReader(infFile)) {
                    string infContents = reader.ReadToEnd();
                    // infFile was just copied from driver.InfFile, so this comparison is always
                    // true and the contents are always saved.
                    if (infFile == driver.InfFile) {
                        logging.SaveLogFileNoBackup(infContents, Path.GetFileName(driver.InfFile));
                    }
                    MatchCollection matches = _infHardwareIdPattern.Matches(infContents);
                    logging.TraceInformation($"Found {matches.Count} lines with hardware ids in {driver.InfFile} for {driver.Description}", GetType(), "SetDriverOemCustomized");
                    if (matches.Count > 0) {
                        for(int i = 0; i < matches.Count; i++) {
                            logging.TraceInformation("Device ID match: " + matches[i].Value.TrimEnd(), GetType(), "SetDriverOemCustomized");
                            // Any line with a SUBSYS qualifier marks the driver as OEM customized,
                            // and the scan stops at the first one.
                            int index = matches[i].Value.IndexOf("&SUBSYS", StringComparison.OrdinalIgnoreCase);
                            if (index > -1) {
                                logging.TraceInformation("Found a '&SUBSYS'. Driver " + driver.Description + " is OEM customized", GetType(), "SetDriverOemCustomized");
                                isOemCustomized = true;
                                break;
                            }
                        }            
                    }
                    driver.IsOemCustomizedNoDetect = isOemCustomized;
                }  
            } catch (Exception e) {
                logging.TraceError(e, GetType(), "SetDriverOemCustomized");
            }
            logging.TraceInformation($"{isOemCustomized}", GetType(), "SetDriverOemCustomized");
        }

        /// <summary>
        /// Picks the highest versioned driver out of all the drivers associated with a device.
        ///
        /// Sample logic:
        ///     +-- driver 1; value A1, B1, C1
        ///     |    +-- driver 2; value A2, B2, C2
        ///     |    |    +-- driver 3; value A3, B3, C3
        ///
        ///     driver 1 value A1 != null && driver 2 value A2 != null && driver 1 value A1 > driver 2 value A2
        ///     driver 2 value A2 != null && driver 3 value A3 != null && driver 2 value A2 > driver 3 value A3
        ///
        /// This logic selects the highest versioned installed non-Microsoft driver, and if versions are equal, keeps the first driver.
        /// </summary>
        /// <param name="device">The Device from which to pick the driver</param>
        /// <param name="logging">Logging interface to write to log file</param>
        /// <param name="telemetry">Telemetry interface to record exceptions</param>
        /// <returns>The highest versioned driver</returns>
        public Driver GetMostRecentNonMicrosoftDriver(Device device, ILogging logging, ITelemetry telemetry) {

            Driver mostRecentDriver = null;
            foreach (Driver driver in device.Drivers) {
                // Only installed drivers are compared.
                if (!driver.IsInstalled) {
                    logging.TraceInformation($"Skipping not-installed driver for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType(), "GetMostRecentNonMicrosoftDriver");
                } else if (driver.Manufacturer == "Microsoft") {
                    logging.TraceInformation($"Skipping Microsoft driver for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType(), "GetMostRecentNonMicrosoftDriver");
                } else {
                    // A null version is recorded to telemetry, but the driver can still be picked,
                    // as the next branches show.
                    if (driver.Version == null) {
                        logging.TraceInformation($"Null driver version while picking driver for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType(), "GetMostRecentNonMicrosoftDriver");
                        telemetry.RecordException(new GetMostRecentDriverNullVersionException($"{driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)})"), GetType(), false, "GetMostRecentNonMicrosoftDriver");
                    }
                    if (mostRecentDriver == null) {
                        logging.TraceInformation($"Picked driver for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType(), "GetMostRecentNonMicrosoftDriver");
                        mostRecentDriver = driver;
                    } else if (driver.Version != null && mostRecentDriver.Version != null && driver.Version > mostRecentDriver.Version) {
                        logging.TraceInformation($"Newer driver picked for comparison: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType(), "GetMostRecentNonMicrosoftDriver");
                        mostRecentDriver = driver;
                    } else if (mostRecentDriver.Version == null && driver.Version != null) {
                        mostRecentDriver = driver;
                        logging.TraceInformation($"Driver picked for comparison because current matched driver version is null and this driver version is not: {driver.Description} ({driver.Manufacturer}, {driver.ReleaseDate:d}, {driver.Version}, {driver.InfFile})", GetType(), "GetMostRecentNonMicrosoftDriver");
                    }
                }
            }
            if (mostRecentDriver == null) {
                logging.TraceInformation("No non-Microsoft driver available", GetType(), "GetMostRecentNonMicrosoftDriver");
            }
            return mostRecentDriver;
        }

        /// <summary>
        /// Returns a string representing all the runtime values populated in a Driver
        /// </summary>
        public static string DriverUniqueId(Driver driver) {
            // The fields are joined with no separator, so different field values can produce the
            // same string.
            return $"{driver.Description}{driver.Manufacturer}{driver.Version}{driver.ReleaseDate}{driver.InfFile}{driver.IsInstalled}";
        }
        #endregion
    }
}

/*
 * Builds a tree of system report nodes from an XML description, then answers per-node queries
 * against WMI, the registry, Thunderbolt controller data and localized resources. Initialize
 * parses the top-level Node elements into SystemGather.RootNode. Normalize then expands template
 * nodes into one copy per WMI instance, Thunderbolt host controller or Thunderbolt device, and
 * copies class, instance and category values down the tree. ExecuteQuery is called per node with
 * its name or value query: it fetches a raw value by query type, applies the query's conversion or
 * format, falls back to a default resource key and adjusts symbols. Expansion failures are
 * gathered into an AggregateException tagged with CanContinue at the root, and Initialize uses
 * that tag to either return a partial tree or rethrow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using DSAClientCore.Controllers.Configuration;
using DSAClientCore.Helpers;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using DSAClientCore.Models.Thunderbolt;
using DSAService.Controllers.Computer;
using Intel.DSA.Common.Controllers;
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Microsoft.Win32;

namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// Class declaration of SystemGatherController.
    /// The SystemGatherController is used to populate the System Gather tree based on
    /// a system gather XML document. The module requires these dependency injections:
    /// 1. The ISystemInformation object, used to collect functional information about the
    ///    system and to expose methods for certain queries (such as the BIOS version).
    /// 2. The SystemGatherResourcesController, used to obtain the localized resource strings
    /// 3. The ILogging object, used for tracing
    /// </summary>
    public class SystemGatherController
    {
        #region Private Member Variables

        /// <summary>
        /// Injected system information source; within this class it is consulted only by the
        /// IntelBiosFamilyVersion conversion, which replaces the raw value with the BIOS version it
        /// returns.
        /// </summary>
        private readonly ISystemInformation _systemInformation;

        /// <summary>
        /// Set once at construction; when false, the IntelBiosFamilyVersion conversion always
        /// yields null, so only the query's default resource key can fill that value.
        /// </summary>
        private readonly bool _isIntelSystem;

        // Declaration of XmlController (used to parse attributes on the order and NodeElement classes)
        private readonly XmlController _xmlController;

        // Declaration of WMI Search controller to be used to get data from WMI Services
        private readonly WmiSearchController _wmiSearch;

        // Declaration of Controller that contains all System Gather Resources
        private readonly SystemGatherResourcesController _systemGatherResourcesController;

        /// <summary>
        /// Shared trace sink that is also handed to the WMI search controller, the WMI class
        /// lookups and the date and availability helpers, so every log line from a gather goes to
        /// one place.
        /// </summary>
        private readonly ILogging _logging;

        #endregion

        #region Public Properties

        // Declaration of the public SystemGather property getter
        public SystemGather SystemGather { get; private set; }

        #endregion
        
        #region Constructors

        /// <summary>
        /// Constructor to create a configured System Gather tree based 
        /// </summary>
        /// <param name="systemInformation"></param>
        /// <param name="systemGatherResourcesController"> </param>
        /// <param name="isIntelSystem"></param>
        /// <param name="logging"></param>
        public SystemGatherController(
            ISystemInformation systemInformation,
            SystemGatherResourcesController systemGatherResourcesController,
            bool isIntelSystem,
            ILogging logging)
        {
            // Assigned before the WMI search controller is built, because that controller receives
            // the same logging object.
            _logging = logging;

            // Reads optional attributes from Node and query elements straight into the node and
            // query fields passed by reference.
            _xmlController = new XmlController();
            _systemInformation = systemInformation;
            // Performs every WMI class, instance, property and association lookup made here;
            // Normalize turns its logging off for the duration of expansion.
            _wmiSearch = new WmiSearchController(_logging);
            _isIntelSystem = isIntelSystem;
            _systemGatherResourcesController = systemGatherResourcesController;
            // Starts as an empty tree that Initialize fills under SystemGather.RootNode, so
            // queries made before a successful Initialize see no nodes.
            SystemGather = new SystemGather();
        }

        /// <summary>
        /// Leaves every field and SystemGather null; Initialize and ExecuteQuery rely on the
        /// members that the four-argument constructor sets.
        /// </summary>
        public SystemGatherController()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialization method for this module that takes a system gather XML document and configures the system gather tree
        /// </summary>
        /// <param name="systemGatherXml">The system gather XML document object to use for configuration</param>
        /// <param name="exceptions">List of exceptions that occured during the normalization while the system report is partially built</param>
        /// <returns>True if the module initialized successfully</returns>
        public bool Initialize(XmlDocument systemGatherXml, out List<Exception> exceptions)
        {
            // Assigned first so the caller always receives a list. It is empty unless
            // normalization failed for part of the tree and the partial tree was still accepted.
            exceptions = new List<Exception>();


            // Errors inside node and query parsing are caught there and become a false result.
            // Normalization failures reach this method as the AggregateException that ExpandNodes
            // builds at the root.
            try
            {
                // Parse the system gather XML document into our System Gather tree
                if (ParseXmlDocument(systemGatherXml))
                {
                    // Perform parsed document normalization to fill out the fields that aren't initially or otherwise explicitly set
                    Normalize();

                    // Normalize finished without failure, so the tree is fully expanded and its
                    // properties are propagated.
                    return true;
                }
            }
            catch (AggregateException ex)
            {
                // ExpandNodes unwraps each child's aggregate into its own list, so these are the
                // underlying failures rather than aggregates nested from deeper levels.
                foreach (var exception in ex.InnerExceptions)
                {
                    _logging.TraceError(exception, GetType(), "Initialize");
                    // The flag belongs to the aggregate as a whole, so the caller receives either
                    // every inner exception or none of them. The cast expects the key that
                    // ExpandNodes adds only in its root call, the call made by Normalize.
                    if ((bool)ex.Data["CanContinue"])
                        exceptions.Add(exception);
                }
                
                // When the root-level check reports no usable children, the aggregate propagates
                // to the caller after each part has been logged.
                if (!(bool)ex.Data["CanContinue"])
                    throw;

                // Partial success: the nodes that did expand stay in the tree, and
                // PropagateNodeProperties has already run in Normalize's finally block.
                return true;
            }
            catch (Exception e)
            {
                // Any other failure, such as a null document reaching ParseXmlDocument, is logged
                // and rethrown unchanged.
                _logging.TraceError(e, GetType(), "Initialize");
                throw;
            }

            // Reached when ParseXmlDocument found no top-level Node that parsed without error;
            // Normalize does not run in that case.
            return false;
        }

        #region Query Execution

        /// <summary>
        /// Executes the specified query against the supplied node instance
        /// </summary>
        /// <param name="node">The node whose instance should be queried</param>
        /// <param name="query">The query to execute</param>
        /// <returns>The result of the query</returns>
        internal string ExecuteQuery(SystemGatherNode node, SystemGatherQuery query)
        {
            // Stays null for query types with no case here and for WMI or Thunderbolt types whose
            // node has no instance, which lets the default resource key apply later.
            string value = null;

            // Resource, .NET version and installed-browser queries return directly and skip
            // conversion, the default resource key and symbol adjustment. Every other type falls
            // through to those steps.
            switch (query.Type)
            {
                case SystemGatherQueryType.Resource:
                    return ExecuteResourcesQuery(query.ResourceKey);

                case SystemGatherQueryType.WmiPropertyValue:
                    // A node without an instance name, for example a WmiForceSingleNode whose
                    // filtered search matched nothing and that inherited no instance, gets no WMI
                    // lookup.
                    if (node.WmiInstance != null)
                        value = ExecuteWmiPropertyQuery(node.WmiNamespace, node.WmiClass, node.WmiInstance, query.WmiProperty);
                    break;

                case SystemGatherQueryType.WmiPropertyDriverProperty:
                    if (node.WmiInstance != null)
                    {
                        // The named WMI property is used as a device identifier, and the WMI
                        // search controller then resolves the requested driver property for that
                        // device.
                        string deviceId = ExecuteWmiPropertyQuery(node.WmiNamespace, node.WmiClass, node.WmiInstance, query.WmiProperty);
                        value = _wmiSearch.GetDriverProperty(deviceId, query.WmiDriverProperty);
                    }
                    break;

                case SystemGatherQueryType.WmiPropertyMultiple:
                    if (node.WmiInstance != null && !String.IsNullOrWhiteSpace(query.WmiProperties))
                    {
                        // Property names are split on commas without trimming, so "A,B" queries A
                        // and B, while "A, B" queries a property named " B".
                        string[] wmiProperties = query.WmiProperties.Split(',');
                        var wmiPropValues = new object[wmiProperties.Length];
                        var atLeastOnePropValueIsEmpty = false;
                        for (var i = 0; i < wmiProperties.Length; i++)
                        {
                            wmiPropValues[i] = ExecuteWmiPropertyQuery(node.WmiNamespace, node.WmiClass, node.WmiInstance, wmiProperties[i]);
                            // A single blank or non-string value marks the whole combination as
                            // missing, so partially filled text is never formatted.
                            atLeastOnePropValueIsEmpty = atLeastOnePropValueIsEmpty || String.IsNullOrWhiteSpace(wmiPropValues[i] as string);
                        }

                        // Example: WmiProperties "A,B" with values "x" and "y" and Format "{0}
                        // ({1})" give "x (y)"; if B is blank the value stays null.
                        value = atLeastOnePropValueIsEmpty ? null : String.Format(query.Format, wmiPropValues);
                    }
                    break;

                case SystemGatherQueryType.ThunderboltControllerProperty:
                    if (node.TbtInstance != null)
                    {
                        // Reflection looks for a companion property with a "Valid" suffix: for
                        // ThunderboltControllerProperty "X" it reads "XValid" from the host
                        // controller info object.
                        bool? propertyIsValid = GetOptionalBool(node.TbtInstance, query.ThunderboltControllerProperty + "Valid");
                        // A missing or non-bool companion counts as valid; only an explicit false
                        // suppresses the value.
                        if (propertyIsValid == null || (propertyIsValid.HasValue && propertyIsValid.Value))
                        {
                            // Non-string property values become text through ToString; a missing
                            // property gives null.
                            value = GetPropValue(node.TbtInstance, query.ThunderboltControllerProperty)?.ToString();
                        }
                    }
                    break;

                case SystemGatherQueryType.ThunderboltDeviceMultiple:
                    if (node.TbtDevice != null && !String.IsNullOrWhiteSpace(query.ThunderboltDeviceProperties))
                    {
                        // Follows the same comma-split rule as WmiPropertyMultiple, but the names
                        // are read by reflection as public properties of the Thunderbolt device
                        // object.
                        string[] properties = query.ThunderboltDeviceProperties.Split(',');
                        var propValues = new object[properties.Length];
                        var atLeastOnePropValueIsEmpty = false;
                        for (var i = 0; i < properties.Length; i++)
                        {
                            propValues[i] = GetPropValue(node.TbtDevice, properties[i]);
                            // Only string values count as present; a property of any other type
                            // makes the as cast null and so blanks the whole result.
                            atLeastOnePropValueIsEmpty = atLeastOnePropValueIsEmpty || String.IsNullOrWhiteSpace(propValues[i] as string);
                        }

                        value = atLeastOnePropValueIsEmpty ? null : String.Format(query.Format, propValues);
                    }
                    break;

                // Builds a display name from the first Win32_ComputerSystem instance and the first
                // Win32_BaseBoard instance, independent of the node's own WMI data.
                case SystemGatherQueryType.InstanceManufacturerAndModel:
                    var wmiNamespace = new WmiNamespace("root\\CIMV2");
                    var wmiComputerSystemClass = new WmiClass(wmiNamespace,  "Win32_ComputerSystem", _logging);
                    var wmiBaseBoardClass = new WmiClass(wmiNamespace,  "Win32_BaseBoard", _logging);

                    // FirstOrDefault on the instance collection gives the first entry's key, or
                    // the default key when the class has no instances.
                    var computerSystemInstanceName = wmiComputerSystemClass.Instances.FirstOrDefault().Key;
                    var baseBoardInstanceName = wmiBaseBoardClass.Instances.FirstOrDefault().Key;

                    var computerSystemManufacturer = ExecuteWmiPropertyQuery(
                        wmiNamespace.Name,
                        wmiComputerSystemClass.Name,
                        computerSystemInstanceName,
                        "Manufacturer");
                    var computerSystemModel = ExecuteWmiPropertyQuery(
                        wmiNamespace.Name,
                        wmiComputerSystemClass.Name,
                        computerSystemInstanceName,
                        "Model");

                    var baseBoardManufacturer = ExecuteWmiPropertyQuery(
                        wmiNamespace.Name,
                        wmiBaseBoardClass.Name,
                        baseBoardInstanceName,
                        "Manufacturer");
                    var baseBoardModel = ExecuteWmiPropertyQuery(
                        wmiNamespace.Name,
                        wmiBaseBoardClass.Name,
                        baseBoardInstanceName,
                        "Product");

                    // All four raw strings pass through FixComputerSystemValue before the fallback
                    // checks, so those checks see the adjusted text.
                    computerSystemManufacturer = _wmiSearch.FixComputerSystemValue(computerSystemManufacturer);
                    computerSystemModel = _wmiSearch.FixComputerSystemValue(computerSystemModel);
                    baseBoardManufacturer = _wmiSearch.FixComputerSystemValue(baseBoardManufacturer);
                    baseBoardModel = _wmiSearch.FixComputerSystemValue(baseBoardModel);

                    // Board values fill in only for blank computer-system values; a non-blank
                    // manufacturer is kept even when the board reports another one.
                    if (string.IsNullOrWhiteSpace(computerSystemManufacturer))
                        computerSystemManufacturer = baseBoardManufacturer;
                    if (string.IsNullOrWhiteSpace(computerSystemModel))
                        computerSystemModel = baseBoardModel;
                    // Drops the manufacturer when the model already contains it, so manufacturer
                    // "Maker" with model "Maker X1" gives "Maker X1" rather than "Maker Maker X1".
                    // String.Contains compares ordinally and case-sensitively.
                    if (computerSystemModel.Contains(computerSystemManufacturer))
                        computerSystemManufacturer = string.Empty;

                    // Trim removes the separating space when the manufacturer was cleared, so ""
                    // and "X1" give "X1".
                    value = (computerSystemManufacturer + " " + computerSystemModel).Trim();
                    break;

                case SystemGatherQueryType.RegistryDotNetFrameworkVersions:
                    return GetRegistryDotNetFrameworkVersions();

                case SystemGatherQueryType.RegistryInstalledInternetBrowsers:
                    return GetRegistryInstalledInternetBrowsers();

                case SystemGatherQueryType.RegistryValue:
                    // Reads a value under HKEY_LOCAL_MACHINE; a missing key or value gives null,
                    // which then falls to the default resource key.
                    value = ExecuteRegistryValueQuery(query.RegistryKey, query.RegistryValue);
                    break;
            }

            // Apply any of the query's specified data conversions to the query's value
            if (!string.IsNullOrWhiteSpace(value))
            {
                // Conversions run only on non-blank values, so an empty WMI result goes straight
                // to the default resource key check.
                switch (query.Conversion)
                {
                    case SystemGatherQueryValueConversionType.CultureFromHexLcid: //1
                        // For example, "0409" is read as hexadecimal 1033 and replaced by that
                        // culture's display name; text that cannot be parsed yields null from the
                        // helper.
                        value = FormatWmiPropertyValueAsCulture(value);
                        break;

                    case SystemGatherQueryValueConversionType.MegabytesRoundupFromBytes: //3
                        // Calls the bytes helper with rounding off, so the number is gigabytes
                        // with no offset. String.Format throws on a null format, so this
                        // conversion and the three below need a Format attribute.
                        value = String.Format(query.Format, FormatWmiPropertyValueAsGigabytesFromBytes(value, false));
                        break;

                    case SystemGatherQueryValueConversionType.GigabytesRoundupFromBytes: //2
                        // With rounding on, the helper adds 0.5 after dividing by 1024^3; Format
                        // then decides how many digits are shown.
                        value = String.Format(query.Format, FormatWmiPropertyValueAsGigabytesFromBytes(value));
                        break;

                    case SystemGatherQueryValueConversionType.GigabytesRoundupFromKilobytes: //4
                        // Kilobytes are divided by 1024^2 and 0.05 is added before Format is
                        // applied.
                        value = String.Format(query.Format, FormatWmiPropertyValueAsGigabytesFromKilobytes(value));
                        break;

                    case SystemGatherQueryValueConversionType.GigabytesRoundupFromMegabytes: //5
                        // Megabytes are divided by 1024 with no offset before Format is applied.
                        value = String.Format(query.Format, FormatWmiPropertyValueAsGigabytesFromMegabytes(value));
                        break;

                    case SystemGatherQueryValueConversionType.DateTime: //6
                        // WMI date text is reformatted by the shared helper, which also receives
                        // the logger.
                        value = SystemGatherHelper.FormatWmiDatePropertyValue(value, _logging);
                        break;

                    case SystemGatherQueryValueConversionType.OnOffBoolean: //7
                        // Only the exact strings "0" and "1" map to the localized Off and On
                        // texts; any other value passes through unchanged.
                        switch (value)
                        {
                            case "0":
                                value = ExecuteResourcesQuery("Off");
                                break;

                            case "1":
                                value = ExecuteResourcesQuery("On");
                                break;
                        }

                        break;

                    case SystemGatherQueryValueConversionType.DeviceAvailability: //8
                        // Availability codes are translated by the shared helper using the same
                        // resources controller.
                        value = SystemGatherHelper.FormatWmiDeviceAvailabilityPropertyValue(value, _systemGatherResourcesController,_logging);
                        break;

                    case SystemGatherQueryValueConversionType.DeviceProblems: //9
                        // Codes "0" to "31" map to a resource key built by appending the code, so
                        // "22" looks up "ConfigManagerErrorCode22". Anything else, including
                        // padded text such as "022", uses the unknown-code key.
                        switch (value)
                        {
                            case "0":
                            case "1":
                            case "2":
                            case "3":
                            case "4":
                            case "5":
                            case "6":
                            case "7":
                            case "8":
                            case "9":
                            case "10":
                            case "11":
                            case "12":
                            case "13":
                            case "14":
                            case "15":
                            case "16":
                            case "17":
                            case "18":
                            case "19":
                            case "20":
                            case "21":
                            case "22":
                            case "23":
                            case "24":
                            case "25":
                            case "26":
                            case "27":
                            case "28":
                            case "29":
                            case "30":
                            case "31":
                                value = ExecuteResourcesQuery("ConfigManagerErrorCode" + value);
                                break;

                            default:
                                value = ExecuteResourcesQuery("ConfigManagerErrorCodeUnknown");
                                break;
                        }
                        break;

                    case SystemGatherQueryValueConversionType.ProcessorArchitecture: //10
                        // Only the listed architecture codes get their own key
                        // ("ProcessorArchitecture" plus the code); every other value, numeric or
                        // not, uses the unknown key.
                        switch (value)
                        {
                            case "0":
                            case "1":
                            case "2":
                            case "3":
                            case "6":
                            case "9":
                                value = ExecuteResourcesQuery("ProcessorArchitecture" + value);
                                break;

                            default:
                                value = ExecuteResourcesQuery("ProcessorArchitectureUnknown");
                                break;
                        }
                        break;

                    case SystemGatherQueryValueConversionType.DeviceId: //11
                        ulong hardwareKeyUlong;
                        // The value is parsed as hexadecimal; text that does not parse is left as
                        // it was.
                        if (ulong.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                            out hardwareKeyUlong))
                        {
                            // GetBytes on a ulong returns eight bytes in the machine's byte order,
                            // so on a little-endian host bytes[0] is the lowest byte of the parsed
                            // number.
                            var bytes = BitConverter.GetBytes(hardwareKeyUlong);

                            if (bytes.Length == 8)
                            {
                                // Inserts a dot after the first digit of that byte's decimal text:
                                // "1A" parses to 26 and gives "2.6", while a one-digit byte such
                                // as 5 gives "5.".
                                value = bytes[0].ToString().Insert(1, ".");
                            }
                        }
                        break;

                    case SystemGatherQueryValueConversionType.Revision: //16
                        // Values of any other length are kept as they are.
                        if (value.Length == 16) // bios serial number is 16 characters, f/w revision is the last 5
                        {
                            // Keeps the characters from index 11 through 15, so a 16-character
                            // value ending in "ABCDE" becomes "0xABCDE".
                            value = "0x" + value.Substring(11);
                        }
                        break;

                    case SystemGatherQueryValueConversionType.SystemType: //12
                        // Codes "1" to "8" map to "SystemType" plus the code; anything else uses
                        // the unspecified key.
                        switch (value)
                        {
                            case "1":
                            case "2":
                            case "3":
                            case "4":
                            case "5":
                            case "6":
                            case "7":
                            case "8":
                                value = ExecuteResourcesQuery("SystemType" + value);
                                break;

                            default:
                                value = ExecuteResourcesQuery("SystemTypeUnspecified");
                                break;
                        }
                        break;

                    case SystemGatherQueryValueConversionType.ChipsetString: //13
                        var smBusIndex = value.IndexOf("SMBus", StringComparison.OrdinalIgnoreCase);
                        // No match, or a match at index 0, leaves the value unchanged. Otherwise
                        // the character just before "SMBus" is dropped as well and the rest is
                        // trimmed, so "Foo Chipset SMBus Controller" becomes "Foo Chipset".
                        if (smBusIndex > 0)
                        {
                            value = value.Substring(0, smBusIndex - 1);
                            value = value.Trim();
                        }
                        break;

                    case SystemGatherQueryValueConversionType.IntelBiosFamilyVersion: //14
                        // Only apply if we're on an Intel system
                        if (_isIntelSystem)
                        {
                            // The raw WMI value is discarded and the result comes only from the
                            // system information object; an empty result or "UNKNOWN" counts as
                            // failure and gives null.
                            string parsedValue = _systemInformation.GetIntelSystemBiosVersion();
                            if (!String.IsNullOrEmpty(parsedValue) &&
                                parsedValue != "UNKNOWN")
                            {
                                _logging.TraceInformation($"Intel BIOS version: converted {value} to {parsedValue}", GetType(), "ExecuteQuery");
                                value = parsedValue;
                            }
                            else
                            {
                                _logging.TraceInformation($"Intel BIOS version conversion failed for {value}", GetType(), "ExecuteQuery");
                                value = null;
                            }
                        }
                        else
                        {
                            // Non-Intel systems always blank this value, leaving the default
                            // resource key as the only filler.
                            value = null;
                        }

                        break;

                    case SystemGatherQueryValueConversionType.AudioRevision: //15
                        // Example: HDAUDIO\FUNC_01&VEN_10EC&DEV_0298&SUBSYS_103C2201&REV_1000\5&38865F5F&0&0001 
                        var revLoc = value.IndexOf("REV_", StringComparison.OrdinalIgnoreCase);
                        // The backslash search starts at REV_, so the revision ends at the next
                        // path separator; revEnd is -1 when REV_ was not found.
                        var revEnd = revLoc > 0 ? value.IndexOf("\\", revLoc, StringComparison.Ordinal) : -1;
                        // REV_ at index 0 is treated like no match, which makes the value null.
                        // For the example above, the slice between REV_ and the next backslash is
                        // "1000".
                        if (revLoc > 0)
                        {
                            if (revEnd > 0)
                                value = value.Substring(revLoc + "REV_".Length, revEnd - revLoc - "REV_".Length);
                            else // brute force (should never hit this)
                                value = value.Substring(revLoc + "REV_".Length);
                            value = value.Trim();
                        }
                        else
                            value = null;

                        break;

                    // Format is applied here only when no conversion case matched. The
                    // multi-property types are excluded because their text was already built with
                    // Format, and a second pass would treat that result as argument {0}.
                    default:
                        // Simple string value to be formated, do so if a conversion has not been specified
                        if (!string.IsNullOrWhiteSpace(query.Format)
                            && query.Type != SystemGatherQueryType.WmiPropertyMultiple
                            && query.Type != SystemGatherQueryType.ThunderboltDeviceMultiple)
                            value = String.Format(query.Format, value);
                        break;
                }
            }

            // If the query's resulting value is empty/whitespace, use the query's default resource value, if specified
            if (string.IsNullOrWhiteSpace(value) && !string.IsNullOrWhiteSpace(query.DefaultResourceKey))
            {
                // The default key goes through the same resource lookup, so a missing translation
                // falls back to the key text itself.
                value = ExecuteResourcesQuery(query.DefaultResourceKey);
            }

            // Update the following symbols as per the required UI format
            value = CrossSolutionCommon.FixSymbols(value);
            // Every path that reaches the conversion stage ends here after symbol adjustment; only
            // the three early-return query types skip it.
            return value;
        }

        /// <summary>
        /// Executes a System Gather raw query against the localized resources enumeration
        /// </summary>
        /// <param name="resourceKey">Resource key to query for</param>
        /// <returns>Localized string of the supplied resource key</returns>
        private string ExecuteResourcesQuery(string resourceKey)
        {
            string value = resourceKey; // Default to the resource key if it fails to locate the resource key value
            try
            {
                // If this call throws, the key itself is returned; if it returns null, null is
                // returned and logged as "null".
                value = _systemGatherResourcesController.GetTranslationValue(resourceKey);
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), "ExecuteResourcesQuery");
            }

            _logging.TraceInformation($"{resourceKey} --> {value ?? "null"}", GetType(), "ExecuteResourcesQuery");

            return value;
        }
        #endregion

        #region XML Parsing

        /// <summary>
        /// Parses the the specified XML document into the applications System Gather tree
        /// </summary>
        /// <param name="xmlDocument">System Gather XML document to parse</param>
        /// <returns>True if parsed successfully</returns>
        private bool ParseXmlDocument(XmlDocument xmlDocument)
        {
            var returnCode = false;
            // The gather element is taken as the first child of the document element, so whatever
            // node comes first there, such as a comment, is the one searched.
            var systemGatherNode = xmlDocument.DocumentElement?.FirstChild; // <SystemGather>

            // SystemGatherTree is missing required nodes
            if (systemGatherNode?.ChildNodes == null)
                return false;

            // Iterate through the System Gather tree nodes
            foreach (XmlNode node in systemGatherNode.ChildNodes)
            {
                // Only traverse the node and children is this is a node type
                if (node.Name == "Node")
                {
                    // Each top-level Node is attached under the tree root. The method succeeds if
                    // at least one of them parsed with no error anywhere in its subtree, and nodes
                    // that failed stay attached with whatever was read before the failure.
                    if (ParseNodeXml(node, SystemGather.RootNode))
                        returnCode = true;
                }
            }
            return returnCode;
        }

        /// <summary>
        /// Parses a Node tag
        /// </summary>
        /// <param name="xmlNode"> The xml Node element</param>
        /// <param name="parentSystemGatherNode"> parent SystemGatherNode to which the queries are populated from node </param>
        /// <returns>
        /// A bool indicating if the "Node" tag successfully execute or not
        /// </returns>
        private bool ParseNodeXml(XmlNode xmlNode, SystemGatherNode parentSystemGatherNode)
        {
            // Starts true and turns false when any query or descendant fails; the node is still
            // built and attached in that case.
            bool returnCode = true;
            // Null entries and entries not named Node, such as whitespace, comments or other
            // elements inside Children, count as success, so they never fail the parent.
            if (xmlNode == null)
                return true;

            if (xmlNode.Name != "Node")
                return true;

            try
            {
                // The child is attached before its attributes are read, so an exception below
                // leaves a partly filled node in the tree.
                var newSystemGatherNode = parentSystemGatherNode.AddNewChildNode();

                newSystemGatherNode.Category = SystemReportHelper.CategoryFromString(xmlNode.Attributes?["Category"]?.Value);
                newSystemGatherNode.Type = SystemReportHelper.SystemGatherNodeTypeFromString(xmlNode.Attributes?["Type"]?.Value);

                // These three types are templates: ExpandNodes later adds one copy per WMI
                // instance, Thunderbolt controller or Thunderbolt device, and marks the template
                // itself as expanded.
                if (newSystemGatherNode.Type == SystemGatherNodeType.WmiChildSameClass ||
                    newSystemGatherNode.Type == SystemGatherNodeType.ThunderboltParent ||
                    newSystemGatherNode.Type == SystemGatherNodeType.ThunderboltChild)
                {
                    newSystemGatherNode.Placeholder = true;
                }

                // A false result from the attribute readers is ignored here and below, which makes
                // every attribute optional.
                if (!_xmlController.ReadStringAttribute(xmlNode, "WmiClass", ref newSystemGatherNode.WmiClass))
                { /* This is OK. */ }

                if (!_xmlController.ReadBoolAttribute(xmlNode, "Virtual", ref newSystemGatherNode.Virtual))
                { /* This is OK. */ }

                if (!_xmlController.ReadBoolAttribute(xmlNode, "NameOnly", ref newSystemGatherNode.NameOnly))
                { /* This is OK. */ }

                // Enumerated attributes are converted by SystemReportHelper, which receives null
                // when the attribute is absent.
                newSystemGatherNode.WmiFilterType = SystemReportHelper.SystemGatherNodeWmiFilterTypeFromString(xmlNode.Attributes?["WmiFilterType"]?.Value);
                if (!_xmlController.ReadStringAttribute(xmlNode, "FilterProperty", ref newSystemGatherNode.FilterProperty))
                { /* This is OK. */ }
     
                if (!_xmlController.ReadStringAttribute(xmlNode, "FilterValue", ref newSystemGatherNode.FilterValue))
                { /* This is OK. */ }

                newSystemGatherNode.FilterMatch = SystemReportHelper.SystemGatherNodeFilterMatchFromString(xmlNode.Attributes?["FilterMatch"]?.Value);
                if (!_xmlController.ReadBoolAttribute(xmlNode, "VariableValue", ref newSystemGatherNode.VariableValue))
                { /* This is OK. */ }

                if (!_xmlController.ReadBoolAttribute(xmlNode, "ExcludeFromReport", ref newSystemGatherNode.ExcludeFromReport))
                { /* This is OK. */ }


                // Do a recursive walk on all the child nodes in this <Node>
                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    // Child elements other than NameQuery, ValueQuery and Children are ignored.
                    switch (childNode.Name)
                    {
                        case "NameQuery":
                            // Parse the <NameQuery> tag
                            if (!ParseQueryXml(childNode, newSystemGatherNode.NameQuery))
                                returnCode = false;
                            break;

                        case "ValueQuery":
                            // Parse the <ValueQuery> tag
                            if (!ParseQueryXml(childNode, newSystemGatherNode.ValueQuery))
                                returnCode = false;
                            break;

                        case "Children":
                            // Recursive call to parse <Children> child nodes
                            foreach (XmlNode grandChildNode in childNode.ChildNodes)
                            {
                                // Recursion depth follows the XML nesting, one level for each
                                // Children element.
                                if (!ParseNodeXml(grandChildNode, newSystemGatherNode))
                                    returnCode = false;
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is logged and reported to the caller, which goes on parsing sibling
                // nodes.
                _logging.TraceError(e, GetType(), "ParseNodeXml");
                return false;
            }

            return returnCode;
        }

        /// <summary>
        /// Parses a query XML tag and updates the supplied System Gather query tree member
        /// </summary>
        /// <param name="queryXmlNode">Query tag that should be parsed</param>
        /// <param name="systemGatherQuery">SystemGatherTree member with the <NameQuery> and/or <ValueQuery> tags</param>
        /// <returns>True if parsed successfully</returns>
        private bool ParseQueryXml(XmlNode queryXmlNode, SystemGatherQuery systemGatherQuery)
        {
            // A missing element or a null query object counts as success, so the node stays usable
            // without that query.
            if (queryXmlNode == null || systemGatherQuery == null)
                return true;

            try
            {
                // Parse the query type
                systemGatherQuery.Type = SystemReportHelper.SystemGatherQueryTypeFromString(queryXmlNode.Attributes?["Type"]?.Value);
                // Every attribute is read regardless of Type; ExecuteQuery later uses only the
                // ones its query type needs.
                if (!_xmlController.ReadStringAttribute(queryXmlNode, "ResourceKey", ref systemGatherQuery.ResourceKey))
                { /* This is OK. */ }

                if (!_xmlController.ReadStringAttribute(queryXmlNode, "WmiProperties", ref systemGatherQuery.WmiProperties))
                { /* This is OK. */ }
                if (!_xmlController.ReadStringAttribute(queryXmlNode, "WmiProperty", ref systemGatherQuery.WmiProperty))
                { /* This is OK. */ }
                systemGatherQuery.WmiDriverProperty = SystemReportHelper.WmiDriverPropertyFromString(queryXmlNode.Attributes?["WmiDriverProperty"]?.Value);

                if (!_xmlController.ReadStringAttribute(queryXmlNode, "RegistryKey", ref systemGatherQuery.RegistryKey))
                { /* This is OK. */ }
                if (!_xmlController.ReadStringAttribute(queryXmlNode, "RegistryValue", ref systemGatherQuery.RegistryValue))
                { /* This is OK. */ }

                if (!_xmlController.ReadStringAttribute(queryXmlNode, "Format", ref systemGatherQuery.Format))
                { /* This is OK. */ }
                systemGatherQuery.Conversion = SystemReportHelper.SystemGatherQueryValueConversionTypeFromString(queryXmlNode.Attributes?["Conversion"]?.Value);

                if (!_xmlController.ReadStringAttribute(queryXmlNode, "DefaultResourceKey", ref systemGatherQuery.DefaultResourceKey))
                { /* This is OK. */ }

                if (!_xmlController.ReadStringAttribute(queryXmlNode, "ThunderboltControllerProperty", ref systemGatherQuery.ThunderboltControllerProperty))
                { /* This is OK. */ }
                if (!_xmlController.ReadStringAttribute(queryXmlNode, "ThunderboltDeviceProperties", ref systemGatherQuery.ThunderboltDeviceProperties))
                { /* This is OK. */ }
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), "ParseQueryXml");
                // Any failure here fails the enclosing node's parse, while the query keeps the
                // fields already set.
                return false;
            }

            return true;
        }

        #endregion

        #region Normalization

        /// <summary>
        /// Normalizes the node's data by filling in WMI and  query elements based on the node type
        /// </summary>
        private void Normalize()
        {
            // Suppress logging service logging during node normalization
            _wmiSearch.SuppressLogging = true;

            // The try/finally makes property propagation and the logging restore run even when
            // expansion throws the aggregate that Initialize inspects.
            try
            {
                // Iteratively and recursively expand the nodes that can have more than one instance
                ExpandNodes(null, SystemGather.RootNode);
            }
            finally
            {
                // Normalize the node's values if they wasn't specified by inheritance or specified
                PropagateNodeProperties(SystemGather.RootNode);

                // Restore WmiControllerService logging service logging after node normalization
                _wmiSearch.SuppressLogging = false;
            }

            // Reached only when expansion threw nothing.
            _logging.TraceInformation($"System Gather tree normalized", GetType(), "Normalize");
        }

        /// <summary>
        /// Iterates through all the nodes and configures child nodes according to their node type.
        /// </summary>
        /// <param name="parentNode">The parent of the node to expand</param>
        /// <param name="node">The node to expand</param>
        private void ExpandNodes(SystemGatherNode parentNode, SystemGatherNode node)
        {
            WmiClass wmiClass;

            // Only node types that need instance data act here. Copies made from templates are
            // retyped to RootNode, so later visits to them only walk their children.
            switch (node.Type)
            {
                case SystemGatherNodeType.RootNode:
                    break;

                case SystemGatherNodeType.WmiForceSingleNode: // NI node type
                    // Filter settings come straight from the node's XML attributes. WmiClass must
                    // be set on the node itself, because PropagateNodeProperties runs only after
                    // expansion.
                    wmiClass = _wmiSearch.SearchClassWithInstanceFilter(
                        node.WmiNamespace,
                        node.WmiClass,
                        node.FilterProperty,
                        node.FilterValue,
                        node.FilterMatch);

                    // With no match, no instance name is assigned here.
                    if (wmiClass.Instances.Count < 1)
                    {
                        _logging.TraceWarning($"Failed to find WMI class {node.WmiClass} ({node.Type}) with an instance after filter (property={node.FilterProperty}, value={node.FilterValue}, match={node.FilterMatch})",
                            GetType(), "ExpandNodes");
                        // This is okay. Not all systems have every expected node.
                    }
                    else
                    {
                        if (wmiClass.Instances.Count != 1)
                        {
                            _logging.TraceWarning($"Expected one instance of WMI class {node.WmiClass}, but found {wmiClass.Instances.Count} instances",
                                GetType(), "ExpandNodes");
                            // This isn't great, but it's also isn't unrecoverable.
                        }

                        // With several matches, the first key of the instance collection wins.
                        var instance = wmiClass.Instances[wmiClass.Instances.Keys.First()];
                        node.WmiInstance = instance.Name;
                    }

                    break;

                case SystemGatherNodeType.WmiChildSameClass: // NA node type
                    // Expands only an unexpanded template whose parent is not a template itself. A
                    // template nested inside another template waits until its parent is copied;
                    // the copy's children are then visited with the copy as their parent. Expanded
                    // marks the template as done.
                    if (node.Placeholder && !node.Expanded && !parentNode.Placeholder)
                    {
                        wmiClass = _wmiSearch.SearchClassWithInstanceFilter(
                            node.WmiNamespace,
                            node.WmiClass,
                            node.FilterProperty,
                            node.FilterValue,
                            node.FilterMatch);

                        if (wmiClass.Instances.Count < 1)
                        {
                            _logging.TraceWarning($"Failed to find WMI class {node.WmiClass} ({node.Type}) with an instance after filter (property={node.FilterProperty}, value={node.FilterValue}, match={node.FilterMatch})",
                                GetType(), "ExpandNodes");
                            // This is okay. Not all systems have every expected note.
                        }
                        else
                        {
                            // Each matching instance becomes a copy of the template, given that
                            // instance name and added as a sibling of the template under the same
                            // parent.
                            foreach (var instanceName in wmiClass.Instances.Keys)
                            {
                                var addInstanceNode = true;
                                switch (node.WmiFilterType)
                                {
                                    // Keeps an instance only if it is one of the logical disks
                                    // reached from the parent node's WMI instance:
                                    // disk-to-partition associations first, then
                                    // partition-to-logical-disk associations.
                                    case SystemGatherNodeWmiFilterType.GrandparentLogicalDisk:
                                        // Starts false, so the instance is dropped when the parent
                                        // instance is not found or the association queries return
                                        // nothing. The association queries run again for every
                                        // candidate instance.
                                        addInstanceNode = false;
                                        var parentInstance = _wmiSearch.SearchInstance(
                                            parentNode.WmiNamespace, 
                                            parentNode.WmiClass,
                                            parentNode.WmiInstance);

                                        if (parentInstance != null)
                                        {
                                            // The triple braces produce one literal brace on each
                                            // side of the parent's WMI object name, giving
                                            // ASSOCIATORS OF {name} WHERE AssocClass =
                                            // Win32_DiskDriveToDiskPartition.
                                            var parentQuery = $"ASSOCIATORS OF {{{parentInstance.Name}}} WHERE AssocClass = Win32_DiskDriveToDiskPartition";
                                            var parentWmiInstances = _wmiSearch.ExecuteWmiQuery(node.WmiNamespace, parentQuery, null);
                                            if (parentWmiInstances != null && parentWmiInstances.Count > 0)
                                            {
                                                foreach (var parentWmiInstance in parentWmiInstances)
                                                {
                                                    var grandparentQuery = $"ASSOCIATORS OF {{{parentWmiInstance.Name}}} WHERE AssocClass = Win32_LogicalDiskToPartition";
                                                    var grandparentWmiInstances =_wmiSearch.ExecuteWmiQuery( node.WmiNamespace, grandparentQuery, null);
                                                    if (grandparentWmiInstances != null &&
                                                        grandparentWmiInstances.Count > 0)
                                                    {
                                                        foreach (var grandparentWmiInstance in grandparentWmiInstances)
                                                        {
                                                            // The == operator compares ordinally and
                                                            // case-sensitively, so the logical disk name must
                                                            // match the instance key exactly.
                                                            if (grandparentWmiInstance.Name == instanceName)
                                                            {
                                                                addInstanceNode = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        break;

                                    default:
                                        break;
                                }

                                if (addInstanceNode)
                                {
                                    var instanceChildNode = node.DeepCopy();
                                    // Retyping to RootNode means later visits to the copy skip
                                    // this switch and only expand its children.
                                    instanceChildNode.Type = SystemGatherNodeType.RootNode;
                                    instanceChildNode.WmiInstance = instanceName;
                                    instanceChildNode.Placeholder = false;
                                    // The copy joins the template's parent. That parent's loop
                                    // iterates a snapshot taken before this point, so the copy is
                                    // expanded by the recursive call that follows rather than by
                                    // that loop.
                                    parentNode.Children.Add(instanceChildNode);

                                    // Recursively call for the new child node.
                                    ExpandNodes(parentNode, instanceChildNode);
                                }
                            }
                        }

                        // Set even when nothing matched, so an empty search is not repeated for
                        // this template.
                        node.Expanded = true;
                    }

                    break;

                case SystemGatherNodeType.ThunderboltParent:
                    if (node.Placeholder && !node.Expanded && !parentNode.Placeholder)
                    {
                        try
                        {
                            // A Thunderbolt controller object is created for each Thunderbolt
                            // template and given the resources controller; any failure during
                            // detection is logged and leaves the template without copies.
                            var tbtController = new ThunderboltController(_systemGatherResourcesController);
                            if (tbtController.HostControllerInfoList.Any())
                            {
                                foreach (var hostControllerInfo in tbtController.HostControllerInfoList)
                                {
                                    var instanceChildNode = node.DeepCopy();
                                    instanceChildNode.Type = SystemGatherNodeType.RootNode;
                                    // Each copy carries one host controller info object.
                                    // ThunderboltControllerProperty queries read it by reflection,
                                    // and ThunderboltChild templates beneath the copy take their
                                    // device list from it.
                                    instanceChildNode.TbtInstance = hostControllerInfo;
                                    instanceChildNode.Placeholder = false;
                                    parentNode.Children.Add(instanceChildNode);
                        
                                    // Recursively call for the new child node.
                                    ExpandNodes(parentNode, instanceChildNode);
                                }
                            }
                            else
                            {
                                _logging.TraceInformation("No Thunderbolt controllers found", GetType(), "ExpandNodes");
                            }
                        }
                        catch (Exception ex)
                        {
                            _logging.TraceError("Thunderbolt controller detection failed", ex, GetType(), "ExpandNodes");
                            // This is okay.
                        }

                        // The template is marked expanded after success, after finding no
                        // controllers and after a caught failure alike.
                        node.Expanded = true;
                    }
                    break;

                case SystemGatherNodeType.ThunderboltChild:
                    if (node.Placeholder && !node.Expanded && !parentNode.Placeholder)
                    {
                        // The device list comes from the parent passed in, which is a Thunderbolt
                        // controller copy when this template sits under one. A parent without
                        // TbtInstance produces no copies.
                        if (parentNode.TbtInstance != null)
                        {
                            if (parentNode.TbtInstance.DeviceInfoList.Any())
                            {
                                foreach (var deviceInfo in parentNode.TbtInstance.DeviceInfoList)
                                {
                                    var childNode = node.DeepCopy();
                                    childNode.Type = SystemGatherNodeType.RootNode;
                                    // Each copy carries one device info object, which
                                    // ThunderboltDeviceMultiple queries read by reflection.
                                    childNode.TbtDevice = deviceInfo;
                                    childNode.Placeholder = false;
                                    parentNode.Children.Add(childNode);

                                    // Recursively call for the new child node.
                                    ExpandNodes(parentNode, childNode);
                                }
                            }
                            else
                            {
                                _logging.TraceInformation("No devices found for Thunderbolt controller", GetType(), "ExpandNodes");
                            }
                        }

                        node.Expanded = true;
                    }
                    break;
            }

            // Recursively and depth-first expand all existing children of this node
            var childrenCopy = new List<SystemGatherNode>();
            // The children are snapshotted first, because expanding a template child adds copies
            // to this node's Children list, and changing a List while enumerating it throws.
            foreach (var childNode in node.Children)
                childrenCopy.Add(childNode);

            // Failures are collected per child, so one failing subtree does not stop its siblings
            // from expanding.
            var exceptions = new List<Exception>();
            var failedChildrenCount = 0;
            foreach (var childNodecopy in childrenCopy)
            {
                try
                {
                    ExpandNodes(node, childNodecopy);
                }
                catch (AggregateException ex)
                {
                    // A child's aggregate is unwrapped, so each level passes one flat list of
                    // underlying exceptions upward.
                    exceptions.AddRange(ex.InnerExceptions);
                    failedChildrenCount++;
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                    failedChildrenCount++;
                }
            }

            // Any failure below this node is rethrown upward only after every child has been
            // tried.
            if (exceptions.Count > 0)
            {
                var ex = new AggregateException(exceptions);
                // The failure count covers only the snapshot children, while node.Children.Count
                // is read after the loop and so also counts copies added to this node during it.
                if (parentNode == null)
                {
                    // CanContinue is true only while at least one child of the root finished
                    // without an exception. Only the root call (parentNode null) tags the
                    // aggregate, so deeper levels pass theirs up untagged.
                    ex.Data.Add("CanContinue", failedChildrenCount != node.Children.Count);
                }
                // Thrown after the loop, so the successful siblings stay expanded in the tree even
                // when the call fails.
                throw ex;
            }
        }

        /// <summary>
        /// Updates a node's properties (Class, Category, etc) based on the node's type, after the XML document and WMI instances have been parsed
        /// </summary>
        /// <param name="node">The node in which we should inherit the parent's properties</param>
        private void PropagateNodeProperties(SystemGatherNode node)
        {
            // Parent values are written to each child before recursing. A value set high in the
            // tree reaches every descendant that leaves it blank, and a child's own value is never
            // overwritten.
            foreach (var childNode in node.Children)
            {
                // A child whose category is Unknown takes its parent's category; a child with its
                // own category keeps it and passes it on.
                if (childNode.Category == SystemReportCategory.Unknown)
                    childNode.Category = node.Category;

                if (!String.IsNullOrWhiteSpace(node.WmiClass) && String.IsNullOrWhiteSpace(childNode.WmiClass))
                    childNode.WmiClass = node.WmiClass;

                // This is how plain children of an instance copy find their WMI instance: the
                // copy's instance name flows down from here. WmiNamespace is not copied by this
                // method.
                if (!String.IsNullOrWhiteSpace(node.WmiInstance) && String.IsNullOrWhiteSpace(childNode.WmiInstance))
                    childNode.WmiInstance = node.WmiInstance;

                // Thunderbolt objects are shared by reference between a copy and its descendants.
                if (node.TbtInstance != null && childNode.TbtInstance == null)
                    childNode.TbtInstance = node.TbtInstance;

                if (node.TbtDevice != null && childNode.TbtDevice == null)
                    childNode.TbtDevice = node.TbtDevice;

                PropagateNodeProperties(childNode);
            }
        }

        #endregion

        #region Query Execution

        /// <summary>
        /// Executes the WmiProperty query command
        /// </summary>
        /// <param name="wmiNamespace">The WMI Namespace of the node</param>
        /// <param name="wmiClass">The WMI Class of the node</param>
        /// <param name="wmiInstance">The WMI Instance of the node</param>
        /// <param name="wmiProperty">The WMI Property of the ValueQuery</param>
        /// <returns>The query WMI property if it exists</returns>
        private string ExecuteWmiPropertyQuery(string wmiNamespace, string wmiClass, string wmiInstance, string wmiProperty)
        {
            string value = null;

            var id = wmiInstance;
            // For Win32_ComputerSystem, the quoted part of the instance path is masked in log
            // lines only; the lookup still uses the real instance.
            if (wmiClass == "Win32_ComputerSystem")
            {
                // The pattern is greedy, so everything from the first double quote to the last is
                // replaced: Name="ABC" becomes Name="XXXX".
                Regex regex = new Regex("\".*\"", RegexOptions.IgnoreCase);
                id = regex.Replace(wmiInstance, "\"XXXX\"");
            }

            // Search for WMI Property value
            try
            {
                // Failures are logged and give null, so a failed WMI lookup looks like a missing
                // value to ExecuteQuery.
                var wmiProp = _wmiSearch.SearchProperty(wmiNamespace, wmiClass, wmiInstance, wmiProperty);
                // Non-string WMI values such as numbers become text here, and that text is what
                // the numeric conversions later parse.
                value = wmiProp?.Value?.ToString();
            }
            catch (Exception ex)
            {
                _logging.TraceError($"Error finding WMI property at {wmiNamespace}\\{wmiClass}\\{id}\\{wmiProperty}", ex, GetType(), "ExecuteWmiPropertyQuery");
            }


            _logging.TraceInformation($"{wmiNamespace}.{wmiClass}.{id}.{wmiProperty} --> {value ?? "null"}",
                GetType(), "ExecuteWmiPropertyQuery");
            return value;
        }
        /// <summary>
        /// Formats a Wmi property value by treating its value as a hex representation of a culture LCID
        /// </summary>
        /// <param name="value">The value that should be formatted</param>
        /// <returns>The culture's display name</returns>
        private string FormatWmiPropertyValueAsCulture(string value)
        {
            string returnValue = null;

            try
            {
                // Base-16 parsing turns "0409" into 1033. Text that does not parse, or a number
                // CultureInfo rejects, throws; the error is logged and the method returns null.
                var cultureInfo = new CultureInfo(Convert.ToInt32(value, 16));
                returnValue = cultureInfo.DisplayName;
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), "FormatWmiPropertyValueAsCulture");
            }


            // Logged even on failure, with "null" shown as the result.
            _logging.TraceInformation($"{value} --> {returnValue ?? "null"}", GetType(), "FormatWmiPropertyValueAsCulture");

            return returnValue;
        }

        /// <summary>
        /// Formats a Wmi property value by treating its value as a value (in bytes) to be outputted as gigabytes
        /// </summary>
        /// <param name="value">The value that should be formatted</param>
        /// <param name="round">Indicates if the output should be rounded to the nearest gigabyte or to a reported 1 decimal place</param>
        /// <returns>Output a rounded value in gigabytes</returns>
        private double FormatWmiPropertyValueAsGigabytesFromBytes(string value, bool round = true)
        {
            var returnValue = 0.0;

            try
            {
                // long.Parse rejects decimals, blank text and values outside the long range; a
                // failure is logged and yields 0.0, which the caller still formats.
                var bytes = long.Parse(value);

                // With round set, 0.5 is added after dividing by 1024^3, so 8589934592 bytes gives
                // 8.5 and 1610612736 bytes gives 2.0; without it they give 8 and 1.5.
                returnValue = bytes / Math.Pow(1024, 3) + (round ? .5 : 0.0);
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), "FormatWmiPropertyValueAsGigabytesFromBytes");
            }

            _logging.TraceInformation($"round? {(round ? "yes" : "no")} {value} --> {returnValue}",
                GetType(), "FormatWmiPropertyValueAsGigabytesFromBytes");

            return returnValue;
        }

        /// <summary>
        /// Formats a Wmi property value by treating its value as a value (in kilobytes) to be outputted as gigabytes
        /// </summary>
        /// <param name="value">The value that should be formatted</param>
        /// <param name="round">Indicates if the output should be rounded to the nearest gigabyte or to a reported 1 decimal place</param>
        /// <returns>Output a rounded value in gigabytes</returns>
        private double FormatWmiPropertyValueAsGigabytesFromKilobytes(string value, bool round = true)
        {
            var returnValue = 0.0;

            try
            {
                var kilobytes = long.Parse(value);

                // Adds 0.05 rather than 0.5: 16777216 kilobytes gives 16.05 with round set and 16
                // without it.
                returnValue = kilobytes / Math.Pow(1024, 2) + (round ? .05 : 0.0);
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), "FormatWmiPropertyValueAsGigabytesFromKilobytes");
            }

            _logging.TraceInformation($"round? {(round ? "yes" : "no")} {value} --> {returnValue}",
                GetType(), "FormatWmiPropertyValueAsGigabytesFromKilobytes");

            return returnValue;
        }

        /// <summary>
        /// Formats a Wmi property value by treating its value as a value (in megabytes) to be outputted as gigabytes
        /// </summary>
        /// <param name="value">The value that should be formatted</param>
        /// <returns>Output a rounded value in gigabytes</returns>
        private double FormatWmiPropertyValueAsGigabytesFromMegabytes(string value)
        {
            var returnValue = 0.0;

            try
            {
                var megabytes = long.Parse(value);

                // No offset is added: 3072 megabytes gives 3 and 1536 gives 1.5; parse failures
                // give 0.
                returnValue = megabytes / Math.Pow(1024, 1);
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), "FormatWmiPropertyValueAsGigabytesFromMegabytes");
            }


            _logging.TraceInformation($"{value} --> {returnValue}", GetType(), "FormatWmiPropertyValueAsGigabytesFromMegabytes");

            return returnValue;
        }

        /// <summary>
        /// Executes a registry key value query
        /// </summary>
        /// <param name="registryKey">A registry key path relative to HKEY_LOCAL_MACHINE</param>
        /// <param name="registryValueName">A name/value pair within a registry key</param>
        /// <returns>Value of the name/value pair within a registry key</returns>
        private string ExecuteRegistryValueQuery(string registryKey, string registryValueName)
        {
            string returnValue = null;

            try
            {
                // Keys are opened under HKEY_LOCAL_MACHINE through the shared Global.Registry
                // helper, and the using block disposes the key whether or not a value is found.
                using (var key = Global.Registry.GetRegistryKey(RegistryHive.LocalMachine, registryKey))
                {
                    if (key != null)
                    {
                        var subKeyValue = key.GetValue(registryValueName);
                        if (subKeyValue != null)
                        {
                            // Non-string registry values come back through ToString, so a number
                            // appears as its decimal text.
                            returnValue = subKeyValue.ToString();
                        }
                        else
                        {
                            _logging.TraceWarning("Name/value pair does not exist: " + registryValueName, GetType(), "ExecuteRegistryValueQuery");
                        }
                    }
                    else
                    {
                        _logging.TraceWarning("Could not open key: " + registryKey, GetType(), "ExecuteRegistryValueQuery");
                    }
                }
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), "ExecuteRegistryValueQuery");
            }

            // Logged with the HKLM path even on failure, when the result is null.
            _logging.TraceInformation($@"HKLM\{registryKey}\{registryValueName} --> {returnValue}", GetType(), "ExecuteRegistryValueQuery");
            return returnValue;
        }

        /// <summary>
        /// Collects the Version value of each NDP subkey whose name starts with "v" and of that
        /// subkey's direct children, removes duplicates, and returns the versions sorted and
        /// comma-separated.
        /// </summary>
        private string GetRegistryDotNetFrameworkVersions()
        {
            List<string> result = new List<string>();
            string returnValue;

            try
            {
                // A missing key gives null, which the null-conditional below turns into an empty
                // result string.
                using (RegistryKey ndpKey = Global.Registry.GetRegistryKeyNo32BitOn64Bit(RegistryHive.LocalMachine,
                    "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\"))
                {
                    var versionsKeys = ndpKey?.GetSubKeyNames();
                    if (versionsKeys != null)
                    {
                        foreach (string versionKeyName in versionsKeys)
                        {
                            // The "v" test is case-sensitive and skips every other subkey under
                            // NDP.
                            if (versionKeyName.StartsWith("v"))
                            {
                                RegistryKey versionKey = ndpKey.OpenSubKey(versionKeyName);
                                if (versionKey != null)
                                {
                                    // Version is read with an empty-string default, and the as
                                    // cast turns non-string values into null, so both cases are
                                    // skipped.
                                    var value = (versionKey.GetValue("Version", "") as string)?.Trim();
                                    if (!string.IsNullOrWhiteSpace(value))
                                    {
                                        // Duplicates are detected by exact string match, so a
                                        // version reported both under a version key and under its
                                        // subkey appears once.
                                        if (!result.Contains(value))
                                        {
                                            result.Add(value);
                                        }
                                    }

                                    // Only one level of subkeys below each version key is
                                    // searched.
                                    string[] subVersionsKeys = versionKey.GetSubKeyNames();
                                    foreach (string subVersionsKeyName in subVersionsKeys)
                                    {
                                        RegistryKey subVersionsKey = versionKey.OpenSubKey(subVersionsKeyName);
                                        value = (subVersionsKey?.GetValue("Version", "") as string)?.Trim();
                                        if (!string.IsNullOrWhiteSpace(value))
                                        {
                                            if (!result.Contains(value))
                                            {
                                                result.Add(value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Versions found before a failure are kept and still returned.
                _logging.TraceError(e, GetType(), "GetRegistryDotNetFrameworkVersions");
            }

            // Sort uses the default string comparison, so versions are ordered as text:
            // "2.0.50727" comes before "4.8.0".
            result.Sort();
            returnValue = string.Join(", ", result.ToArray());

            _logging.TraceInformation(returnValue, GetType(), "GetRegistryDotNetFrameworkVersions");
            return returnValue;
        }

        /// <summary>
        /// Compared exactly against each browser's default value; only a matching entry gets a
        /// version appended.
        /// </summary>
        private const string INTERNET_EXPLORER_VALUE = "Internet Explorer";
        /// <summary>
        /// Lists the default value of each subkey under StartMenuInternet, comma-separated, with a
        /// version appended to the Internet Explorer entry. Returns empty text when the key is
        /// missing or anything throws.
        /// </summary>
        private string GetRegistryInstalledInternetBrowsers()
        {
            try
            {
                using (RegistryKey startMenuInternetKey = Global.Registry.GetRegistryKeyNo32BitOn64Bit(RegistryHive.LocalMachine,
                    "SOFTWARE\\Clients\\StartMenuInternet\\"))
                {
                    var browserKeys = startMenuInternetKey?.GetSubKeyNames();
                    if (browserKeys != null)
                    {
                        var browsers = new List<string>();
                        foreach (string browserKeyName in browserKeys)
                        {
                            RegistryKey browserKey = startMenuInternetKey.OpenSubKey(browserKeyName);
                            // GetValue("") reads the key's unnamed default value; subkeys without
                            // one, or with a non-string one, are skipped.
                            var browser = (browserKey?.GetValue("") as string)?.Trim();
                            if (!string.IsNullOrWhiteSpace(browser))
                            {
                                if (browser == INTERNET_EXPLORER_VALUE)
                                {
                                    browser = browser + " " + GetRegistryInternetExplorerVersion();
                                }
                                browsers.Add(browser);
                            }
                        }

                        // Browsers keep the registry subkey order and are neither sorted nor
                        // deduplicated.
                        return string.Join(", ", browsers);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure part way through discards the browsers already found and yields empty
                // text.
                _logging.TraceError(e, GetType(), "GetRegistryInstalledInternetBrowsers");
            }

            return string.Empty;
        }

        private string GetRegistryInternetExplorerVersion()
        {
            var returnValue = string.Empty;

            try
            {
                using (RegistryKey ieKey = Global.Registry.GetRegistryKeyNo32BitOn64Bit(RegistryHive.LocalMachine, "SOFTWARE\\Microsoft\\Internet Explorer"))
                {
                    // svcVersion is preferred; Version is read only when svcVersion is missing or
                    // blank.
                    returnValue = ieKey?.GetValue("svcVersion") as string;
                    if (string.IsNullOrWhiteSpace(returnValue))
                    {
                        // The direct cast expects a string. A value of another type throws, is
                        // logged, and leaves the blank svcVersion result in place.
                        returnValue = (string)ieKey?.GetValue("Version");
                    }
                }
            }
            catch (Exception e)
            {
                _logging.TraceError(e, GetType(), "GetRegistryInternetExplorerVersion");
            }

            _logging.TraceInformation(returnValue, GetType(), "GetRegistryInternetExplorerVersion");

            return returnValue;
        }

        /// <summary>
        /// Reads a public instance property by its exact, case-sensitive name through reflection; a
        /// null name, an unknown property or a throwing getter gives null with a warning.
        /// </summary>
        private object GetPropValue(object src, string propName)
        {
            try
            {
                if (propName == null)
                {
                    _logging.TraceWarning("propName is null", GetType(), "GetPropValue");
                    return null;
                }

                // A null source or more than one property with this name throws here, and the
                // catch below turns that into null.
                var srcProp = src.GetType().GetProperty(propName);

                if (srcProp == null)
                {
                    _logging.TraceWarning($"{propName} does not exist in {src.GetType()}", GetType(), "GetPropValue");
                    return null;
                }
                return srcProp.GetValue(src, null);
            }
            catch (Exception e)
            {
                _logging.TraceWarning("Exception getting " + propName, e, GetType(), "GetPropValue");
                return null;
            }
        }

        /// <summary>
        /// Returns the property's bool value, or null when the property is missing, is not a bool,
        /// or throws.
        /// </summary>
        private static bool? GetOptionalBool(object src, string propName)
        {
            try
            {
                var srcProp = src.GetType().GetProperty(propName);
                if (srcProp == null)
                {
                    return null;
                }

                var value = srcProp.GetValue(src, null);
                // A nullable bool with a value unboxes as bool here, while one without a value
                // boxes to null and also yields null, which ExecuteQuery treats as valid.
                if (value is bool)
                {
                    return (bool)value;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #endregion
    }
}

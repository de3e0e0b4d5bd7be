/*
 * Turns text and component kinds into report-related enum values, for callers that hold these
 * settings as strings. Each FromString method checks every defined member of its enum and returns
 * the one whose name equals the input exactly, with case and whitespace significant, so "audio" or
 * " Audio" does not match. Input that matches no name, including null or an empty string, returns
 * a fixed fallback instead of throwing. CategoryFromComponentType is a separate fixed mapping that
 * uses Other as its catch-all.
 */
using System;
using System.Security.Authentication;
using System.Text.Json;
using System.Text.Json.Serialization;

using DSAClientCore.Models;

using Intel.DSA.CommonCore.Rules.Enums;

namespace DSAClientCore.Helpers
{
    public static class SystemReportHelper
    {
        public static SystemReportCategory CategoryFromString(string sectionString)
        {
            // Enum.GetValues yields only defined members, and each one's ToString is its name, so
            // a numeric string such as "2" never matches, unlike with Enum.Parse.
            foreach (SystemReportCategory category in Enum.GetValues(typeof(SystemReportCategory)))
            {
                if(category.ToString() == sectionString)
                    return category;
            }

            // Unmatched text gives Unknown, so callers test for that value rather than catching an
            // exception.
            return SystemReportCategory.Unknown;
        }

        public static SystemGatherNodeType SystemGatherNodeTypeFromString(string typeString)
        {
            foreach (SystemGatherNodeType type in Enum.GetValues(typeof(SystemGatherNodeType)))
            {
                if (type.ToString() == typeString)
                    return type;
            }

            return SystemGatherNodeType.Default;
        }

        public static SystemGatherQueryType SystemGatherQueryTypeFromString(string typeString)
        {
            foreach (SystemGatherQueryType type in Enum.GetValues(typeof(SystemGatherQueryType)))
            {
                if (type.ToString() == typeString)
                    return type;
            }

            return SystemGatherQueryType.Unknown;
        }

        public static SystemGatherQueryValueConversionType SystemGatherQueryValueConversionTypeFromString(string typeString)
        {
            foreach (SystemGatherQueryValueConversionType type in Enum.GetValues(typeof(SystemGatherQueryValueConversionType)))
            {
                if (type.ToString() == typeString)
                    return type;
            }

            return SystemGatherQueryValueConversionType.None;
        }

        public static Intel.DSA.CommonCore.Enums.WmiDriverProperty WmiDriverPropertyFromString(string typeString)
        {
            foreach (Intel.DSA.CommonCore.Enums.WmiDriverProperty type in Enum.GetValues(typeof(Intel.DSA.CommonCore.Enums.WmiDriverProperty)))
            {
                if (type.ToString() == typeString)
                    return type;
            }

            // default is the enum's zero value; if a member has value zero, an unmatched string
            // returns that same member, so a failed lookup cannot be told apart from a real match.
            return default(Intel.DSA.CommonCore.Enums.WmiDriverProperty);
        }

        public static Intel.DSA.CommonCore.Enums.SystemGatherNodeFilterMatch SystemGatherNodeFilterMatchFromString(string typeString)
        {
            foreach (Intel.DSA.CommonCore.Enums.SystemGatherNodeFilterMatch type in Enum.GetValues(typeof(Intel.DSA.CommonCore.Enums.SystemGatherNodeFilterMatch)))
            {
                if (type.ToString() == typeString)
                    return type;
            }

            // Same zero-value fallback as WmiDriverPropertyFromString, with the same ambiguity
            // when a member equals zero.
            return default(Intel.DSA.CommonCore.Enums.SystemGatherNodeFilterMatch);
        }

        public static SystemGatherNodeWmiFilterType SystemGatherNodeWmiFilterTypeFromString(string typeString)
        {
            foreach (SystemGatherNodeWmiFilterType type in Enum.GetValues(typeof(SystemGatherNodeWmiFilterType)))
            {
                if (type.ToString() == typeString)
                    return type;
            }

            return SystemGatherNodeWmiFilterType.None;
        }

        /// <summary>
        /// Several component kinds share one report section: Network, PcbotherThanCpu and
        /// UsbControllerPcieBus all give NetworkingAndIo, while Memory, Security and UCM give
        /// Other.
        /// </summary>
        public static SystemReportCategory CategoryFromComponentType(ComponentCategory componentType)
        {
            switch (componentType)
            {
                case ComponentCategory.Audio:
                    return SystemReportCategory.Audio;
                case ComponentCategory.Computer:
                    return SystemReportCategory.Computer;
                case ComponentCategory.Network:
                    return SystemReportCategory.NetworkingAndIo;
                case ComponentCategory.Chipset:
                    return SystemReportCategory.Chipset;
                case ComponentCategory.Graphics:
                    return SystemReportCategory.Graphics;
                case ComponentCategory.Memory:
                    return SystemReportCategory.Other;
                case ComponentCategory.PcbotherThanCpu:
                    return SystemReportCategory.NetworkingAndIo;
                case ComponentCategory.Security:
                    return SystemReportCategory.Other;
                case ComponentCategory.Storage:
                    return SystemReportCategory.Storage;
                case ComponentCategory.UCM:
                    return SystemReportCategory.Other;
                case ComponentCategory.UsbControllerPcieBus:
                    return SystemReportCategory.NetworkingAndIo;
                // These two USB kinds and any unlisted value break out of the switch and reach the
                // Other return below, which is the same result as an explicit Other case.
                case ComponentCategory.UsbControllerPcieBusPcieSlot:
                    break;
                case ComponentCategory.UsbDevices:
                    break;
                default:
                    break;
            }

            return SystemReportCategory.Other;
        }
    }
}

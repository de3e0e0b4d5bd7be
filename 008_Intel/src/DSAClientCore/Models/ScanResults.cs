/*
 * Numeric codes for an update's kind (driver or firmware), its status from not applicable through
 * blocked, and how a device is detected; only the first two DetectionType values carry Description
 * text.
 */
using System;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using Intel.DSA.Common.Enums;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Rules.Enums;

namespace DSAClientCore.Models
{
    public enum UpdateType
    {
        Driver = 0,
        Firmware = 1,
    }

    public enum UpdateStatus
    {
        NotApplicable = 0,
        UpToDate = 1,
        NeedsUpdate = 2,
        NeedsUpdateBlocked = 3
    }

    public enum DetectionType
    {
        [Description("Default - By Hardware Id")]
        Default = 0,

        [Description("Installer GUID")]
        Guid = 1,
        Custom = 2,
    }
}

/*
 * Detection methods; Default and Guid carry display descriptions through attributes, Custom has
 * none.
 */
using System;
using System.ComponentModel;

namespace DSAClientCore.Models
{
    public enum DetectionType
    {
        [Description("Default - By Hardware Id")]
        Default,
        [Description("Installer GUID")]
        Guid,
        Custom
    }
}

/*
 * Property bag holding an array of BIOS version strings plus two single version strings.
 */
namespace DSAClientCore.Models
{
    public class Bios
    {
        public string[] BiosVersions { get; set; }
        public string Version { get; set; }
        public string IntelVersion { get; set; }
    }
}

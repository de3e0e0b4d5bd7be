/*
 * Property bag pairing an integer id with a version string.
 */
namespace DSAClientCore.Models
{
    public class DetectedProgram
    {
        public int Id { get; set; }
        public string Version { get; set; }
    }
}

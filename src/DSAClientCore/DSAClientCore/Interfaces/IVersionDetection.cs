using DSAClientCore.Models;

namespace DSAClientCore.Interfaces
{
    /// <summary>
    /// Finds the installed version of a program from its detection value.
    /// </summary>
    public interface IVersionDetection
    {
        string GetVersion(DetectionType detectionType, string detectionValue);
    }
}

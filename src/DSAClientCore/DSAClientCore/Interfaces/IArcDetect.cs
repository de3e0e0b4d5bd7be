/*
 * Contract for producing a JSON output string for a given manufacturer name.
 */
namespace DSAClientCore.Interfaces
{
    public interface IArcDetect
    {
        string GetOutputJson(string manufacturerName);
    }
}

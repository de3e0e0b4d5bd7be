// Stand-in for System.Management.EnumerationOptions off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// How a query's results are enumerated; the stand-in returns them all at once.
    /// </summary>
    public class EnumerationOptions
    {
    }
}

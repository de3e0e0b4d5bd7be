// Stand-in for System.Management.ObjectGetOptions off Windows (README, "Stand-ins").
namespace System.Management
{
    /// <summary>
    /// How an object is read; the stand-in reads it whole.
    /// </summary>
    public class ObjectGetOptions
    {
    }
}

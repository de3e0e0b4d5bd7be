namespace Intel.DSA.Common.Models
{
    /// <summary>
    /// The operating systems the configuration data knows.
    /// </summary>
    public class OsDetailsCollection : List<OsDetails>
    {
    }
}

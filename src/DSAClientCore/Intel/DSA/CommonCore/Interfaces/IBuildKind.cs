namespace Intel.DSA.CommonCore.Interfaces
{
    /// <summary>
    /// Which kind of build is running.
    /// </summary>
    public interface IBuildKind
    {
        bool IsProdBuild();
        bool IsBetaBuild();
        bool IsDevBuild();
    }
}

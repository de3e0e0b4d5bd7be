namespace Intel.DSA.CommonCore.Rules.Models
{
    /// <summary>
    /// What a registry update does: the addKey, delKey, setVal and delVal lines of a .drg file.
    /// It stands beside <see cref="RegistryChange"/>, where its user, RegistryUpdatesController,
    /// finds both.
    /// </summary>
    public enum RegistryChangeAction
    {
        AddKey,
        DeleteKey,
        SetValue,
        DeleteValue
    }
}

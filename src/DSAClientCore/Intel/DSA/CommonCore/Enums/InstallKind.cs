namespace Intel.DSA.CommonCore.Enums
{
    /// <summary>
    /// Implicit numbering starting at zero; do not reorder.
    /// </summary>
    public enum InstallKind
    {
        Driver,
        Software,
        Bios,
        Firmware,
        Reg,
        // The name an earlier caller gives programs.
        Application = Software,
    }
}

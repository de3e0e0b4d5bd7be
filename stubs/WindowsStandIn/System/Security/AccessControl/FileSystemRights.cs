// Stand-in for System.Security.AccessControl.FileSystemRights off Windows (README, "Stand-ins").
namespace System.Security.AccessControl
{
    /// <summary>
    /// The rights an access rule grants on a file or directory, with the Windows access mask bits.
    /// </summary>
    [Flags]
    public enum FileSystemRights
    {
        ReadData = 0x1,
        ListDirectory = 0x1,
        CreateFiles = 0x2,
        AppendData = 0x4,
        ReadExtendedAttributes = 0x8,
        WriteExtendedAttributes = 0x10,
        ExecuteFile = 0x20,
        DeleteSubdirectoriesAndFiles = 0x40,
        ReadAttributes = 0x80,
        WriteAttributes = 0x100,
        ReadPermissions = 0x20000,
        Read = ReadData | ReadExtendedAttributes | ReadAttributes | ReadPermissions,
        Synchronize = 0x100000,
        FullControl = 0x1F01FF
    }
}

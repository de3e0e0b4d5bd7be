namespace Intel.DSA.CommonCore.Enums
{
    // Derived from: https://cwe.mitre.org/data/definitions/378.html
    // For reference, equivalent code in Bash is https://www.gnu.org/software/mktemp/
    public enum PathSafetyEnum
    {
        /// <summary>
        /// Safe results are 1 and 5; the other values report a problem found for that path type.
        /// </summary>
        SafeDirectory = 1,
        DirectoryReparsePoint = 3,
        DirectoryIsFile = 4,
        SafeFile = 5,
        FileHardLink = 7,
        FileReparsePoint = 8,
        FileIsDirectory = 9,
        Exception = 10,
        // Names earlier callers give the safe results: Safe for a directory, the others for a
        // file (a file that does not exist yet is safe when its directory is).
        Safe = SafeDirectory,
        SAFE = SafeFile,
        SafeOrDoesNotExist = SafeFile
    }
}

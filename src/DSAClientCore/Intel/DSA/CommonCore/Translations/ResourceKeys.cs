namespace Intel.DSA.CommonCore.Translations
{
    /// <summary>
    /// Resource keys of system inventory properties that the scan reads: the key of a property
    /// node's name query in the system gather XML, which is also the key of its translated name
    /// in the system gather translations.
    /// </summary>
    public static class ResourceKeys
    {
        #region Computer (the computer's node, the first under the Computer category)

        public const string ComputerSystemManufacturer = "SystemManufacturer";
        public const string ComputerSystemModel = "SystemModel";
        public const string ComputerBiosVersion = "BiosVersion";
        public const string ComputerIntelBiosVersion = "IntelBiosVersion";
        public const string ComputerBiosReleaseDate = "BiosReleaseDate";
        public const string ComputerBaseBoardManufacturer = "BaseBoardManufacturer";
        public const string ComputerBaseBoardProduct = "BaseBoardProduct";
        public const string ComputerBaseBoardVersion = "BaseBoardVersion";

        #endregion

        #region Operating system (the system's node, the first under the OperatingSystem category)

        public const string OperatingSystemBuildNumber = "BuildNumber";
        public const string OperatingSystemReleaseId = "ReleaseId";
        public const string OperatingSystemDisplayVersion = "DisplayVersion";

        #endregion

        #region Device driver

        public const string DriverProviderName = "DriverProviderName";
        public const string DriverName = "DriverName";
        public const string DriverVersion = "DriverVersion";
        public const string DriverDate = "DriverDate";

        #endregion

        #region Storage (a disk drive and its volumes)

        public const string StorageFirmwareRevision = "FirmwareRevision";
        public const string StorageFileSystem = "FileSystem";
        public const string StorageCompressed = "Compressed";
        public const string StorageSize = "Size";
        public const string StorageFreeSpace = "FreeSpace";

        #endregion
    }
}

namespace SLMLicenseProfiler.Model
{
    /// <summary>
    /// Where a stored setting or list is read from or written to.
    /// </summary>
    public enum StorageLocation
    {
        ServerFromAppData,
        Registry,
        WindowsFile
    }

    /// <summary>
    /// Install Status of Assitant Base/SLM Centre.
    /// </summary>
    public enum AvailabilityType
    {
        NotAvailable,
        Installed,
        Uninstalled
    }
}

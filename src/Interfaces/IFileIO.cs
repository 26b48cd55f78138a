namespace SLMLicenseProfiler.Interfaces
{
    /// <summary>
    /// Resolves a tool's path reference to the folder it is installed in.
    /// </summary>
    public interface IFileIO
    {
        void GetSoftwareDirectoryLocation(string pathref);

        string InstallPath { get; set; }

        string CommandOption { get; set; }
    }
}

using SLMLicenseProfiler.Interfaces;

namespace SLMLicenseProfiler.Model
{
    /// <summary>
    /// A license server, or the local license file.
    /// </summary>
    public class Server : IModelBase
    {
        public string Address { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Where the server was found.
        /// </summary>
        public StorageLocation StorageType { get; set; }
    }
}

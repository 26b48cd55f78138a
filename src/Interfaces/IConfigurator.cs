using System.Collections.Generic;

namespace SLMLicenseProfiler.Interfaces
{
    /// <summary>
    /// Servers, tools and product names the program is configured with.
    /// </summary>
    public interface IConfigurator
    {
        List<IModelBase> ServerList { get; }

        List<IModelBase> ToolItems { get; }

        void LoadServerItems();

        void LoadToolItems();

        /// <summary>
        /// Product name of each product key.
        /// </summary>
        Dictionary<string, string> LoadProductKeyMapDetails();
    }
}

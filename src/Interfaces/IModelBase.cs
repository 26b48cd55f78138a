namespace SLMLicenseProfiler.Interfaces
{
    /// <summary>
    /// An item of the Configurator's lists: a Server or a Tool.
    /// </summary>
    public interface IModelBase
    {
    }
}

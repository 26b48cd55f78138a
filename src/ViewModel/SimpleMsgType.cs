/*
 * Message severities, with Undefined as zero, the enum's default value.
 */
namespace SLMLicenseProfiler.ViewModel
{
    public enum SimpleMsgType
    {
        Undefined = 0,
        Error = 1,
        Warning = 2,
        Info = 3,
        Success = 4
    }
}

using System.Diagnostics;
using SLMLicenseProfiler.Interfaces;

namespace SLMLicenseProfiler.Model
{
    /// <summary>
    /// A configured tool that the main window can open.
    /// </summary>
    public class Tool : IModelBase
    {
        public string Title { get; set; }

        public string PathRef { get; set; }

        public string ExecutionCommand { get; set; }

        /// <summary>
        /// True when the command is an HTML application, run under mshta.
        /// </summary>
        public bool IsHta { get; set; }

        /// <summary>
        /// Process last started for the tool.
        /// </summary>
        public Process ProcessRunning { get; set; }

        /// <summary>
        /// True while the process last started has not exited.
        /// </summary>
        public bool IsRunning
        {
            get { return ProcessRunning != null && !ProcessRunning.HasExited; }
        }
    }
}

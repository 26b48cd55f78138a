#region "Directives"

using System;
using System.Diagnostics;
using System.IO;

#endregion "Directives"

namespace SLMLicenseProfiler
{
    #region "Class"

    /// <summary>
    /// Trace listener that writes the program's trace lines to its log file.
    /// </summary>
    public class LicenseTraceListener : TextWriterTraceListener
    {
        #region "Fields"

        /// <summary>
        /// Level of the trace lines that are written. The program's config file may set it under
        /// system.diagnostics/switches with the name LicenseTraceSwitch; it is Error otherwise.
        /// </summary>
        public static readonly TraceSwitch TraceSwitch = new TraceSwitch("LicenseTraceSwitch", "SLM License Profiler trace level", "Error");

        /// <summary>
        /// Path of the log file.
        /// </summary>
        public static readonly string LogFilePath = Path.Combine(Path.GetTempPath(), "SLMLicenseProfiler.log");

        #endregion "Fields"

        #region "Constructors/Destructors"

        /// <summary>
        /// Creates a listener that appends to the log file.
        /// </summary>
        public LicenseTraceListener()
            : base(LogFilePath)
        {
        }

        #endregion "Constructors/Destructors"

        #region "Public Methods"

        /// <summary>
        /// Writes a time-stamped line and flushes it, so the log is complete when it is opened.
        /// </summary>
        /// <param name="message">message</param>
        public override void WriteLine(string message)
        {
            base.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message);
            Flush();
        }

        #endregion "Public Methods"
    }

    #endregion "Class"
}

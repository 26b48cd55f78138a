using System;
using System.Diagnostics;
using BelneLia.SLM;

namespace SLMLicenseProfiler.Service
{
    /// <summary>
    /// Summary of one licence line, decoded by the SLM license decoder. When decoding fails,
    /// ErrorMsg holds the reason and the other members stay empty.
    /// </summary>
    public class LicenseSummaryInfo : ILicenseSummaryInfo
    {
        #region Variables

        // Result of the decoder; null when decoding failed.
        private readonly object _licSummaryObj;

        #endregion

        #region Constructors

        /// <summary>
        /// Decodes the licence line.
        /// </summary>
        /// <param name="licenseLine">licence line</param>
        public LicenseSummaryInfo(string licenseLine)
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "ENTER", "VERBOSE");
            LicenseLine = licenseLine;
            ErrorMsg = string.Empty;
            try
            {
                LicenseSummary summary = LicenseSummary.Decode(licenseLine);
                _licSummaryObj = summary;
                FeatureName = summary.FeatureName;
                LockCode = summary.LockCode;
                LockCriteria = summary.LockCriteria;
                IsStandAlone = summary.IsStandAlone;
                DateBorn = summary.DateBorn;
                DateExp = summary.DateExp;
            }
            catch (FormatException e)
            {
                ErrorMsg = e.Message;
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceWarning, e, "WARNING");
            }
        }

        #endregion

        #region Properties

        public string LicenseLine { get; set; }
        public string LockCode { get; set; }
        public int LockCriteria { get; set; }
        public string FeatureName { get; set; }
        public bool IsStandAlone { get; set; }
        public DateTime DateExp { get; set; }
        public DateTime DateBorn { get; set; }
        public string ErrorMsg { get; set; }

        /// <summary>
        /// The decoder's result; null when decoding failed.
        /// </summary>
        public object LicSummaryObj
        {
            get { return _licSummaryObj; }
        }

        #endregion
    }
}

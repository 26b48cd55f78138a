/*
 * Declares settable license summary fields (line text, lock data, feature, standalone flag, dates,
 * error message) plus a read-only summary object.
 */
using System;

namespace SLMLicenseProfiler.Service
{
    public interface ILicenseSummaryInfo
    {
        string LicenseLine { get; set; }
        string LockCode { get; set; }
        int LockCriteria { get; set; }
        string FeatureName { get; set; }
        bool IsStandAlone { get; set; }
        DateTime DateExp { get; set; }
        DateTime DateBorn { get; set; }
        string ErrorMsg { get; set; }
        object LicSummaryObj { get; }
    }
}

// Stand-in for BelneLia.SLM.SLMDashboardInfo.LicenseUsageInfo of the maker's SLM library, which
// is not available here. It holds only the members the profiler's usage grid binds and sorts.
using System;

namespace BelneLia.SLM.SLMDashboardInfo
{
    /// <summary>
    /// One checkout of a license by a user on a host.
    /// </summary>
    public class LicenseUsageInfo
    {
        public string User { get; set; }
        public string HostName { get; set; }
        public string LicenseName { get; set; }
        public string ProductName { get; set; }
        public string Bucket { get; set; }
        public int LicensesInUse { get; set; }
        public int Tokens { get; set; }
        public DateTime StartTime { get; set; }
        public string Commuted { get; set; }
    }
}

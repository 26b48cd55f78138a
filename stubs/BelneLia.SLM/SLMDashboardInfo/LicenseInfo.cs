// Stand-in for BelneLia.SLM.SLMDashboardInfo.LicenseInfo of the maker's SLM library, which is
// not available here. It holds only the members the profiler sets and reads.
using System.Collections.Generic;

namespace BelneLia.SLM.SLMDashboardInfo
{
    /// <summary>
    /// Details of one license as the dashboard shows it.
    /// </summary>
    public class LicenseInfo
    {
        public string VendorInfo { get; set; }
        public string BirthDate { get; set; }
        public string Bucket { get; set; }
        public int CheckedoutLicenses { get; set; }
        public List<LicenseUsageInfo> ClientInfoList { get; set; }
        public int CommuterRemainingLicenses { get; set; }
        public string ExpiryDate { get; set; }
        public int GlobalShare { get; set; }
        public int IsCommutable { get; set; }
        public int IsRedundant { get; set; }
        public int IsStandalone { get; set; }
        public int LicenseCommuted { get; set; }
        public string LicenseName { get; set; }
        public string LockCode { get; set; }
        public string LockCriteria { get; set; }
        public int NetworkShareLimit { get; set; }
        public string ProductFamily { get; set; }
        public int RemainingLicenses { get; set; }
        public string SystemName { get; set; }
        public int TimeOutValue { get; set; }
        public int Tokens { get; set; }
        public int TokensCommuted { get; set; }
        public int TokensinUse { get; set; }
        public int TotalLicenses { get; set; }
    }
}

/*
 * Turns a LicenseInfo into a row of text for a grid: the constructor copies each field once,
 * string fields as they are and int fields through ToString. VMCompareLicenseFile builds one row
 * for each side of each paired license, and for an unpaired side it passes a blank LicenseInfo,
 * whose numbers show as "0" and whose text fields show empty.
 */
using BelneLia.SLM.SLMDashboardInfo;

namespace SLMLicenseProfiler.Model
{
    /// <summary>
    /// A LicenseInfo as the license grid shows it: one text property for each License column of
    /// SLMDataGrid that a LicenseInfo fills, numbers as text.
    /// </summary>
    public class LicenseInfoFlex
    {
        /// <summary>
        /// Creates the row from a license.
        /// </summary>
        /// <param name="info">license</param>
        public LicenseInfoFlex(LicenseInfo info)
        {
            LicenseName = info.LicenseName;
            ProductFamily = info.ProductFamily;
            Bucket = info.Bucket;
            TotalLicenses = info.TotalLicenses.ToString();
            CheckedoutLicenses = info.CheckedoutLicenses.ToString();
            TokensinUse = info.TokensinUse.ToString();
            LicenseCommuted = info.LicenseCommuted.ToString();
            // Dates arrive as text already; ToLicenseInfo writes them as yyyy-MM-dd, for example
            // 2027-06-30.
            ExpiryDate = info.ExpiryDate;
            Tokens = info.Tokens.ToString();
            GlobalShare = info.GlobalShare.ToString();
            CommuterRemainingLicenses = info.CommuterRemainingLicenses.ToString();
            // Filled from TokensCommuted, not from a field of the same name.
            CommutedTokenValue = info.TokensCommuted.ToString();
            // ToLicenseInfo leaves VendorInfo null, so this is null for the rows it builds.
            VendorInfo = info.VendorInfo;
            BirthDate = info.BirthDate;
            NetworkShareLimit = info.NetworkShareLimit.ToString();
            LockingCriteria = info.LockCriteria;
            LockCode = info.LockCode;
            // ToLicenseInfo never sets IsCommutable, so its rows show "0" here.
            Commutable = info.IsCommutable.ToString();
            // Holds the standalone flag as text: "1" for a standalone license and "0" otherwise,
            // as ToLicenseInfo sets it.
            LicenseType = info.IsStandalone.ToString();
            TimeOutValue = info.TimeOutValue.ToString();
        }

        public string LicenseName { get; set; }
        public string ProductFamily { get; set; }
        public string Bucket { get; set; }
        public string TotalLicenses { get; set; }
        public string CheckedoutLicenses { get; set; }
        public string TokensinUse { get; set; }
        public string LicenseCommuted { get; set; }
        public string ExpiryDate { get; set; }
        public string Tokens { get; set; }
        public string GlobalShare { get; set; }
        public string CommuterRemainingLicenses { get; set; }
        public string CommutedTokenValue { get; set; }
        public string VendorInfo { get; set; }
        public string BirthDate { get; set; }
        public string NetworkShareLimit { get; set; }
        public string LockingCriteria { get; set; }
        public string LockCode { get; set; }
        public string Commutable { get; set; }
        public string LicenseType { get; set; }
        public string TimeOutValue { get; set; }
    }
}

/*
 * Checks that LicenseSummaryInfo parses a pipe-separated line of feature, lock code, lock
 * criteria, standalone flag and two ISO dates, and that a malformed field is reported through
 * ErrorMsg rather than thrown.
 */
using System;
using SLMLicenseProfiler.Service;
using Xunit;

namespace SLMLicenseProfiler.Tests
{
    public class LicenseSummaryInfoTests
    {
        [Fact]
        public void GoodLineFillsTheSummary()
        {
            LicenseSummaryInfo summary = new LicenseSummaryInfo("BASE_TOKENS|4-1A2B3C|4354|1|2026-01-01|2027-06-30");

            Assert.Equal("", summary.ErrorMsg);
            Assert.Equal("BASE_TOKENS", summary.FeatureName);
            Assert.Equal("4-1A2B3C", summary.LockCode);
            Assert.Equal(4354, summary.LockCriteria);
            Assert.True(summary.IsStandAlone);
            Assert.Equal(new DateTime(2026, 1, 1), summary.DateBorn);
            Assert.Equal(new DateTime(2027, 6, 30), summary.DateExp);
            Assert.NotNull(summary.LicSummaryObj);
        }

        [Fact]
        public void BadLineSetsErrorMsg()
        {
            // Only the last field differs: a day-first expiry date must fail, leave LicSummaryObj
            // null and name the field in the message.
            LicenseSummaryInfo summary = new LicenseSummaryInfo("BASE_TOKENS|4-1A2B3C|4354|1|2026-01-01|30.06.2027");

            Assert.Contains("expiry date", summary.ErrorMsg);
            Assert.Null(summary.LicSummaryObj);
        }
    }
}

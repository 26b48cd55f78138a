/*
 * Checks the two comparers used to sort grid rows, BucketSort on LicenseInfoFlex bucket strings
 * and DateTimeCustomSort on LicenseUsageInfo start times, each passed to List.Sort as a comparison
 * method in both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BelneLia.SLM.SLMDashboardInfo;
using SLMLicenseProfiler.Core;
using SLMLicenseProfiler.Model;
using Xunit;

namespace SLMLicenseProfiler.Tests
{
    public class SortTests
    {
        [Fact]
        public void BucketSortOrdersNumbersByValueThenTheRest()
        {
            List<LicenseInfoFlex> rows = new[] { "10", "A", "2", "1" }
                .Select(bucket => new LicenseInfoFlex(new LicenseInfo() { Bucket = bucket }))
                .ToList();

            rows.Sort(new BucketSort(ListSortDirection.Ascending).Compare);
            // Numeric buckets compare by value, so 10 follows 2, and a non-numeric bucket such as
            // A comes after every number; descending reverses the whole order.
            Assert.Equal(new[] { "1", "2", "10", "A" }, rows.Select(row => row.Bucket));

            rows.Sort(new BucketSort(ListSortDirection.Descending).Compare);
            Assert.Equal(new[] { "A", "10", "2", "1" }, rows.Select(row => row.Bucket));
        }

        [Fact]
        public void DateTimeCustomSortOrdersUsageRowsByStartTime()
        {
            DateTime start = new DateTime(2026, 3, 5, 14, 7, 9);
            List<LicenseUsageInfo> rows = new[] { 2, 0, 1 }
                .Select(hours => new LicenseUsageInfo() { StartTime = start.AddHours(hours) })
                .ToList();

            rows.Sort(new DateTimeCustomSort(ListSortDirection.Ascending).Compare);
            // Each row is identified by its hour offset from start, which stays under a day, so
            // TimeSpan.Hours gives back 0, 1 and 2.
            Assert.Equal(new[] { 0, 1, 2 }, rows.Select(row => (row.StartTime - start).Hours));

            rows.Sort(new DateTimeCustomSort(ListSortDirection.Descending).Compare);
            Assert.Equal(new[] { 2, 1, 0 }, rows.Select(row => (row.StartTime - start).Hours));
        }
    }
}

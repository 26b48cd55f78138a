// Stand-in for the license decoder of the maker's SLM library, which is not available here.
// The real library decodes license strings; this one decodes a plain line
// Feature|LockCode|LockCriteria|Standalone|Born|Expires, for example
// BASE_TOKENS|4-1A2B3C|4354|1|2026-01-01|2027-06-30.
using System;
using System.Globalization;

namespace BelneLia.SLM
{
    /// <summary>
    /// What a license line holds.
    /// </summary>
    public class LicenseSummary
    {
        public string FeatureName { get; private set; }
        public string LockCode { get; private set; }
        public int LockCriteria { get; private set; }
        public bool IsStandAlone { get; private set; }
        public DateTime DateBorn { get; private set; }
        public DateTime DateExp { get; private set; }

        /// <summary>
        /// Decodes one license line. Throws FormatException, saying what is wrong, for a line
        /// that is not of the stand-in's form.
        /// </summary>
        public static LicenseSummary Decode(string licenseLine)
        {
            string[] fields = (licenseLine ?? "").Trim().Split('|');
            if (fields.Length != 6)
            {
                throw new FormatException("A license line has 6 fields separated by '|', this one has " + fields.Length + ".");
            }
            if (fields[0].Length == 0)
            {
                throw new FormatException("The feature name is empty.");
            }
            int criteria;
            if (!int.TryParse(fields[2], NumberStyles.None, CultureInfo.InvariantCulture, out criteria))
            {
                throw new FormatException("The lock criteria '" + fields[2] + "' is not a decimal number.");
            }
            if (fields[3] != "0" && fields[3] != "1")
            {
                throw new FormatException("The standalone flag '" + fields[3] + "' is not 0 or 1.");
            }
            return new LicenseSummary()
            {
                FeatureName = fields[0],
                LockCode = fields[1],
                LockCriteria = criteria,
                IsStandAlone = fields[3] == "1",
                DateBorn = ParseDate(fields[4], "birth"),
                DateExp = ParseDate(fields[5], "expiry")
            };
        }

        private static DateTime ParseDate(string text, string which)
        {
            DateTime date;
            if (!DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                throw new FormatException("The " + which + " date '" + text + "' is not of the form yyyy-MM-dd.");
            }
            return date;
        }
    }
}

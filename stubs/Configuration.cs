// Stand-in for the reporting host: its settings, read from the site's appSettings.
using System;
using System.Configuration;
using System.Globalization;

namespace IBM.TUAM.Configuration
{
    public class ConfigSettings
    {
        public DateTime LastReportingDate
        {
            get { return DateTime.Parse(ConfigurationManager.AppSettings["LastReportingDate"], CultureInfo.InvariantCulture); }
        }

        public int AccountParameterSelectionLevel
        {
            get { return int.Parse(ConfigurationManager.AppSettings["AccountParameterSelectionLevel"], CultureInfo.InvariantCulture); }
        }

        public bool WebAccountCodeListNoName
        {
            get { return bool.Parse(ConfigurationManager.AppSettings["WebAccountCodeListNoName"]); }
        }

        public bool ClientDropdownExactLen
        {
            get { return bool.Parse(ConfigurationManager.AppSettings["ClientDropdownExactLen"]); }
        }

        public bool Use13Periods
        {
            get { return bool.Parse(ConfigurationManager.AppSettings["Use13Periods"]); }
        }
    }
}

namespace IBM.TUAM.Common
{
    public class ConfigurationSettings
    {
        public static ConfigurationSettings Current
        {
            get { return new ConfigurationSettings(); }
        }

        public char LastSortedSequenceCharacter
        {
            get { return ConfigurationManager.AppSettings["LastSortedSequenceCharacter"][0]; }
        }
    }

    /// <summary>
    /// The date keywords relative to today: the current or previous month or year.
    /// </summary>
    public static class DateUtil
    {
        public static bool IsValidKeyword(string keyword)
        {
            switch (keyword)
            {
                case "CURMONTH":
                case "PREMONTH":
                case "CURYEAR":
                case "PREYEAR":
                    return true;
                default:
                    return false;
            }
        }

        public static DateTime GetDateStartFromKeyword(string keyword)
        {
            DateTime today = DateTime.Today;
            switch (keyword)
            {
                case "CURMONTH":
                    return new DateTime(today.Year, today.Month, 1);
                case "PREMONTH":
                    return new DateTime(today.Year, today.Month, 1).AddMonths(-1);
                case "CURYEAR":
                    return new DateTime(today.Year, 1, 1);
                case "PREYEAR":
                    return new DateTime(today.Year - 1, 1, 1);
                default:
                    throw new ArgumentException("Not a date keyword: " + keyword, "keyword");
            }
        }

        public static DateTime GetDateEndFromKeyword(string keyword)
        {
            if (keyword == "CURMONTH" || keyword == "PREMONTH")
                return GetDateStartFromKeyword(keyword).AddMonths(1).AddDays(-1);
            return GetDateStartFromKeyword(keyword).AddYears(1).AddDays(-1);
        }
    }
}

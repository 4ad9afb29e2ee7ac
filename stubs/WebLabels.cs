// Stand-in for the reporting host: the labels and messages of its web pages, in plain English.
namespace IBM.TUAM.Messages
{
    public static class WebLabels
    {
        public const string AccountCodeEndLabel = "Account code end";
        public const string AccountCodeLevelFormat = "{0} ({1})";
        public const string AccountCodeLevelLabel = "Account code level";
        public const string AccountCodeStartLabel = "Account code start";
        public const string AccountCodeStructure = "Account code structure";
        public const string AccountingDates = "Accounting dates";
        public const string All = "All";
        public const string BeforeMinDate = "The date must not be before {0:d}.";
        public const string CompareLabel = "Compare with";
        public const string Credit = "Credit";
        public const string Custom = "Custom";
        public const string DateRangeFromLabel = "From";
        public const string DateRangeLabel = "Date range";
        public const string DateRangeToLabel = "To";
        public const string EndValueLabel = "End value";
        public const string HighestAccount = "Highest";
        public const string Identifier = "Identifier";
        public const string IdentifierNumber = "Identifier {0}";
        public const string IdentifiersNotFound = "No identifiers were found.";
        public const string InvalidDate = "Invalid date";
        public const string InvalidDateRange = "The start date must not be after the end date.";
        public const string LastMonth = "Last month";
        public const string LastYear = "Last year";
        public const string LowestAccount = "Lowest";
        public const string Miscellaneous = "Miscellaneous";
        public const string MonthLabel = "Month";
        public const string No = "No";
        public const string NoIdentifiersMessage = "There are no identifiers for this selection.";
        public const string NotUsed = "Not used";
        public const string Optional = "Optional";
        public const string PastLastReportingDate = "The date must not be after the last reporting date, {0:d}.";
        public const string RateCode = "Rate code";
        public const string RateCodeNumber = "Rate code {0}";
        public const string RateGroup = "Rate group";
        public const string RateGroupsNotFound = "No rate groups were found.";
        public const string RatesNotFound = "No rate codes were found.";
        public const string Recurring = "Recurring";
        public const string StartValueLabel = "Start value";
        public const string TransIDEndLabel = "Transaction ID end";
        public const string TransIDStartLabel = "Transaction ID start";
        public const string TransactionType = "Transaction type";
        public const string UsageDates = "Usage dates";
        public const string YearLabel = "Year";
        public const string Yes = "Yes";
    }
}

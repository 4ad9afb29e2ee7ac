// Stand-in for the reporting host: its database queries, answered from stubs/Data.xml.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web.Hosting;
using IBM.TUAM.Data.DataSetTableAdapters;

namespace IBM.TUAM.Data.DataSetTableAdapters
{
    /// <summary>
    /// Reads the stand-in database, one DataSet with an inline schema, from the file that the
    /// appSetting DataFile names; read once, and only read from after that.
    /// </summary>
    public static class DataSetReader
    {
        private static readonly Lazy<DataSet> dataSet = new Lazy<DataSet>(delegate
        {
            DataSet data = new DataSet();
            data.ReadXml(HostingEnvironment.MapPath(ConfigurationManager.AppSettings["DataFile"]), XmlReadMode.ReadSchema);
            return data;
        });

        public static DataSet Read()
        {
            return dataSet.Value;
        }
    }
}

namespace IBM.TUAM.Data
{
    /// <summary>
    /// The queries of the parameter controls. Every call returns a new table. Users are not
    /// restricted to some clients or structures here, so userName is accepted and unused.
    /// </summary>
    public static class DataCollection
    {
        public static DataTable SelectAccountCodeStructure(string name, string userName)
        {
            return Select("AccountStructure", delegate(DataRow row) { return row["AccountStructureName"].Equals(name); }, "AccountLevel", false,
                "StartPosition", "AccountLength", "AccountDescription", "AccountLevel");
        }

        public static DataTable GetAccountCodeStructures(string userName)
        {
            return Select("AccountStructure", null, "AccountStructureName", true, "AccountStructureName");
        }

        public static DataTable GetClientListForUser(string userName, int length)
        {
            return Select("Client", delegate(DataRow row) { return row["AccountCode"].ToString().Length <= length; }, "AccountCode", false,
                "AccountCode", "AccountName");
        }

        public static DataTable SelectIdentifiers()
        {
            return Select("Identifier", null, "IdentNumber", false, "IdentNumber", "IdentDescription");
        }

        public static DataTable SelectIdentifiers(string rateCode)
        {
            return SelectIdentifiers(new List<string> { rateCode });
        }

        public static DataTable SelectIdentifiers(int rateGroupId)
        {
            List<string> rateCodes = new List<string>();
            foreach (DataRow row in SelectUsedRates(rateGroupId).Rows)
                rateCodes.Add(row["RateCode"].ToString());
            return SelectIdentifiers(rateCodes);
        }

        public static DataTable SelectRateCodesWithIdentifiers(string rateTable)
        {
            List<string> carried = Column("RateIdentifier", "RateCode");
            return Select("Rate", delegate(DataRow row) { return row["RateTable"].Equals(rateTable) && carried.Contains(row["RateCode"].ToString()); },
                "RateCode", false, "RateCode", "Description", "RateTable");
        }

        public static DataTable SelectUsedRateGroups()
        {
            List<string> used = Column("Rate", "RateGroupID");
            return Select("RateGroup", delegate(DataRow row) { return used.Contains(row["RateGroupID"].ToString()); }, "RateGroupID", false,
                "RateGroupID", "GroupTitleLong");
        }

        public static DataTable SelectUsedRates(int rateGroupId)
        {
            return Select("Rate", delegate(DataRow row) { return row["RateGroupID"].Equals(rateGroupId); }, "RateCode", false,
                "RateCode", "DecimalPlacesFlag");
        }

        public static DataTable CalendarYears()
        {
            return Select("Period", null, "Year DESC", true, "Year");
        }

        public static DataTable CurrentPeriod()
        {
            DateTime today = DateTime.Today;
            return Select("Period", delegate(DataRow row) { return (DateTime)row["PeriodBeginDate"] <= today && today <= (DateTime)row["PeriodEndDate"]; },
                "PeriodBeginDate", false, "PeriodBeginDate", "PeriodEndDate");
        }

        public static DataTable PreviousPeriod()
        {
            DataTable current = CurrentPeriod();
            DateTime before = current.Rows.Count == 1 ? (DateTime)current.Rows[0]["PeriodBeginDate"] : DateTime.Today;
            DataTable earlier = Select("Period", delegate(DataRow row) { return (DateTime)row["PeriodEndDate"] < before; },
                "PeriodEndDate DESC", false, "PeriodBeginDate", "PeriodEndDate");
            while (earlier.Rows.Count > 1)
                earlier.Rows.RemoveAt(1);
            return earlier;
        }

        public static DataTable SelectDetailLoadTracking()
        {
            return Select("LoadTracking", null, "LoadTrackingUID", false, "LoadTrackingUID", "SourceFeed", "StartDate", "EndDate");
        }

        /// <summary>
        /// The generic parameters that reports can have, one row each.
        /// </summary>
        public static DataTable SelectReportParameters()
        {
            return Select("ReportParameter", null, "Name", false, "Name", "DataType", "Prompt", "MultiValue", "DefaultValue", "ValidValues");
        }

        private static DataTable SelectIdentifiers(List<string> rateCodes)
        {
            List<string> carried = new List<string>();
            foreach (DataRow row in Table("RateIdentifier").Rows)
            {
                if (rateCodes.Contains(row["RateCode"].ToString()))
                    carried.Add(row["IdentNumber"].ToString());
            }
            return Select("Identifier", delegate(DataRow row) { return carried.Contains(row["IdentNumber"].ToString()); }, "IdentNumber", false,
                "IdentNumber", "IdentDescription");
        }

        private static DataTable Table(string tableName)
        {
            return DataSetReader.Read().Tables[tableName];
        }

        private static List<string> Column(string tableName, string columnName)
        {
            List<string> values = new List<string>();
            foreach (DataRow row in Table(tableName).Rows)
                values.Add(row[columnName].ToString());
            return values;
        }

        /// <summary>
        /// A new table of the rows that match (all when where is null), in the sort order given,
        /// with the columns given, in that order; distinct drops repeated rows.
        /// </summary>
        private static DataTable Select(string tableName, Predicate<DataRow> where, string sort, bool distinct, params string[] columns)
        {
            DataTable source = Table(tableName);
            DataTable matching = source.Clone();
            foreach (DataRow row in source.Rows)
            {
                if (where == null || where(row))
                    matching.ImportRow(row);
            }
            return new DataView(matching, string.Empty, sort, DataViewRowState.CurrentRows).ToTable(tableName, distinct, columns);
        }
    }
}

// Stand-in for the reporting host: the report parameter page and the user's profile.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Runtime.CompilerServices;
using IBM.TUAM.AccessControl;
using IBM.TUAM.Configuration;

namespace IBM.TUAM.Web
{
    /// <summary>
    /// The page that hosts a report's parameter controls. The user comes from the query value
    /// "user", else from the appSetting DefaultUser.
    /// </summary>
    public class ReportPage : System.Web.UI.Page
    {
        private User user;
        private readonly ConfigSettings configSettings = new ConfigSettings();
        private readonly List<string> reportParameters = new List<string>();

        public new User User
        {
            get
            {
                if (user == null)
                {
                    string name = Request.QueryString["user"];
                    if (string.IsNullOrEmpty(name))
                        name = ConfigurationManager.AppSettings["DefaultUser"];
                    user = new User(name);
                }
                return user;
            }
        }

        public ConfigSettings ConfigSettings
        {
            get { return configSettings; }
        }

        /// <summary>
        /// The names of all parameters the report has, whether or not a control shows them.
        /// </summary>
        public List<string> ReportParameters
        {
            get { return reportParameters; }
        }

        public bool ContainsReportParameter(string name)
        {
            return reportParameters.Contains(name);
        }
    }

    /// <summary>
    /// One request's view of a user's stored choices. The values live in one store per user name
    /// for the life of the site; the ItemChanged handlers live only as long as this object.
    /// </summary>
    public class UserProfile
    {
        public delegate void ItemChangedHandler(string key);
        public event ItemChangedHandler ItemChanged;

        private static readonly Dictionary<string, Dictionary<string, string>> stores = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<string, string> store;

        public UserProfile(string userName)
        {
            lock (stores)
            {
                if (!stores.TryGetValue(userName, out store))
                {
                    store = new Dictionary<string, string>();
                    stores.Add(userName, store);
                }
            }
        }

        public string GetItem(string name)
        {
            string value;
            lock (store)
            {
                if (!store.TryGetValue(name, out value))
                    value = string.Empty;
            }
            return value;
        }

        public void SetItem(string name, string value)
        {
            if (value == null)
                value = string.Empty;
            lock (store)
            {
                if (GetItem(name) == value)
                    return;
                store[name] = value;
            }
            if (ItemChanged != null)
                ItemChanged(name);
        }

        private string Get([CallerMemberName] string name = null)
        {
            return GetItem(name);
        }

        private void Set(string value, [CallerMemberName] string name = null)
        {
            SetItem(name, value);
        }

        private int GetInt([CallerMemberName] string name = null)
        {
            int value;
            int.TryParse(GetItem(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        private void SetInt(int value, [CallerMemberName] string name = null)
        {
            SetItem(name, value.ToString(CultureInfo.InvariantCulture));
        }

        private DateTime GetDate([CallerMemberName] string name = null)
        {
            DateTime value;
            if (!DateTime.TryParseExact(GetItem(name), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                value = DateTime.Today;
            return value;
        }

        private void SetDate(DateTime value, [CallerMemberName] string name = null)
        {
            SetItem(name, value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        public string AccountCodeStart { get { return Get(); } set { Set(value); } }
        public string AccountCodeEnd { get { return Get(); } set { Set(value); } }
        public string AccountCodeStructure { get { return Get(); } set { Set(value); } }
        public string DateKeyword { get { return Get(); } set { Set(value); } }
        public string EndValue { get { return Get(); } set { Set(value); } }
        public string Graph { get { return Get(); } set { Set(value); } }
        public string Ident1 { get { return Get(); } set { Set(value); } }
        public string Ident2 { get { return Get(); } set { Set(value); } }
        public string Ident3 { get { return Get(); } set { Set(value); } }
        public string Ident4 { get { return Get(); } set { Set(value); } }
        public string Ident5 { get { return Get(); } set { Set(value); } }
        public string IdentifierNumber { get { return Get(); } set { Set(value); } }
        public string InvoiceNumber { get { return Get(); } set { Set(value); } }
        public string RateCode1 { get { return Get(); } set { Set(value); } }
        public string RateCode2 { get { return Get(); } set { Set(value); } }
        public string RateCode3 { get { return Get(); } set { Set(value); } }
        public string RateCode4 { get { return Get(); } set { Set(value); } }
        public string RateCode5 { get { return Get(); } set { Set(value); } }
        public string StartValue { get { return Get(); } set { Set(value); } }
        public string TransIDStart { get { return Get(); } set { Set(value); } }
        public string TransIDEnd { get { return Get(); } set { Set(value); } }
        public string TransactionType { get { return Get(); } set { Set(value); } }

        public int AccountLength { get { return GetInt(); } set { SetInt(value); } }
        public int InvoiceLevel { get { return GetInt(); } set { SetInt(value); } }
        public int RateGroup { get { return GetInt(); } set { SetInt(value); } }
        public int TopN { get { return GetInt(); } set { SetInt(value); } }
        public int Year { get { return GetInt(); } set { SetInt(value); } }
        public int Month { get { return GetInt(); } set { SetInt(value); } }
        public int Period { get { return GetInt(); } set { SetInt(value); } }
        public int VarianceCompare { get { return GetInt(); } set { SetInt(value); } }

        public bool DateDrillDown
        {
            get { return GetItem("DateDrillDown") == bool.TrueString; }
            set { SetItem("DateDrillDown", value.ToString()); }
        }

        public DateTime DateStart { get { return GetDate(); } set { SetDate(value); } }
        public DateTime DateEnd { get { return GetDate(); } set { SetDate(value); } }
    }
}

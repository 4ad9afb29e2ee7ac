// Stand-in for the reporting host: the base classes of the report parameter controls.
using System;
using System.Web.UI;
using IBM.TUAM.Configuration;
using IBM.TUAM.Interface;
using IBM.TUAM.Web;

namespace IBM.TUAM.Reporting
{
    /// <summary>
    /// Marks a property whose value the report receives.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReportAttribute : Attribute
    {
    }

    public class ReportParameterControl : UserControl
    {
        public new ReportPage Page
        {
            get { return (ReportPage)base.Page; }
        }

        public ConfigSettings ConfigSettings
        {
            get { return Page.ConfigSettings; }
        }

        public bool ContainsReportParameter(string name)
        {
            return Page.ContainsReportParameter(name);
        }
    }

    /// <summary>
    /// A control for a generic report parameter, described by its ParameterInfo.
    /// </summary>
    public class ReportParameterControlDefault : ReportParameterControl
    {
        private ReportParameterInfo parameterInfo;

        public ReportParameterInfo ParameterInfo
        {
            get { return parameterInfo; }
            set { parameterInfo = value; }
        }
    }
}

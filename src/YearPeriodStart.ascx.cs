/*
 * Offers a year list and an accounting-period list for choosing a report's starting year and
 * period. On the first request both lists are filled and the profile's choices are preselected.
 * Choices are saved back on postbacks. A server validator stops users outside the Admin role from
 * picking a year and period after the last reporting date.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public partial class parameters_YearPeriodStart : ReportParameterControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            int year = Page.User.Profile.Year;

            // Combo with years from 1998 to today's year + 1
            for (int i = 1998; i <= (DateTime.Today.Year + 1); i++)
            {
                ListItem item = new ListItem(i.ToString());
                if (i == year)
                    item.Selected = true;
                
                YearList.Items.Add(item);
            }

            // The period list has 13 entries when Use13Periods is set and 12 otherwise.
            int periods = ConfigSettings.Use13Periods ? 13 : 12;
            int period = Page.User.Profile.Period;

            for (int i = 1; i <= periods; i++)
            {
                ListItem item = new ListItem(i.ToString());
                if (i == period)
                    item.Selected = true;

                PeriodList.Items.Add(item);
            }
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            Page.User.Profile.Year = this.Year;
            Page.User.Profile.Period = this.Period;
        }
    }

    protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (Page.User.IsInRole("Admin"))
        {
            args.IsValid = true;
            return;
        }

        DateTime lastReportingDate = Page.ConfigSettings.LastReportingDate;
        // The period number is compared with the month of the last reporting date. If that date
        // falls in month 6 of year Y, then Y period 6 passes, while Y period 7 and any period of
        // year Y+1 fail.
        if (this.Year > lastReportingDate.Year || (this.Year == lastReportingDate.Year && this.Period > lastReportingDate.Month))
        {
            CustomValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, Page.ConfigSettings.LastReportingDate);
            args.IsValid = false;
        }
    }

    [ReportAttribute]
    public int Year
    {
        get
        {
            int value;
            // Falls back to the current year when nothing parseable is selected.
            if (!int.TryParse(YearList.SelectedValue, out value))
                return DateTime.Today.Year;

            return value;
        }
    }

    [ReportAttribute]
    public int Period
    {
        get
        {
            int value;
            // Falls back to the current month number when no period is selected.
            if (!int.TryParse(PeriodList.SelectedValue, out value))
                return DateTime.Today.Month;

            return value;
        }
    }
}

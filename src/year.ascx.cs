/*
 * Offers a year list and turns the chosen year into start and end date strings for a report,
 * keeping the year in the user profile between requests. Users who are not in the Admin role
 * cannot choose a year later than the last reporting date's year. In that date's own year, their
 * end date stops at the last reporting date.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public partial class parameters_year : ReportParameterControl
{
    private DateTime GetLastReportingDate()
    {
        return Page.ConfigSettings.LastReportingDate;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            LoadData();
        }
    }
    
    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            Page.User.Profile.Year = int.Parse(YearList.SelectedValue);
        }
    }

    private void LoadData()
    {
        int selectedYear = Page.User.Profile.Year;
        // The years run from 1998 to one past the current year, and the profile's year is
        // preselected when it falls inside that range.
        int year = 1998;
        while (year <= DateTime.Today.Year + 1)
        {
            ListItem l = new ListItem(year.ToString());
            if (year == selectedYear)
                l.Selected = true;
            YearList.Items.Add(l);
            year++;
        }
    }

    protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (!Page.User.IsInRole("Admin"))
        {
            if (Year > Page.ConfigSettings.LastReportingDate.Year)
            {
                // Admins skip this check, which matches DateEnd, where only non-admin end dates
                // are capped.
                CustomValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, Page.ConfigSettings.LastReportingDate);
                args.IsValid = false;
            }
        }
    }
    [ReportAttribute]
    public int Year
    {
        get
        {
            return int.Parse(YearList.SelectedValue);
        }
    }
    [ReportAttribute]
    public string DateStart
    {
        get
        {
            return new DateTime(Year, 1, 1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
    [ReportAttribute]
    public string DateEnd
    {
        get
        {
            DateTime d;
            // Dates are returned as invariant yyyy-MM-dd strings. A non-admin end date is cut to
            // the last reporting date only in that date's own year, because later years are
            // rejected by CustomValidator_ServerValidate.
            if (Year == Page.ConfigSettings.LastReportingDate.Year && !Page.User.IsInRole("Admin"))
                d = Page.ConfigSettings.LastReportingDate;
            else
                d = new DateTime(Year, 12, 31);
            return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
    [ReportAttribute]
    public string YearStart
    {
        get
        {
            return DateStart;
        }
    }
    [ReportAttribute]
    public string YearEnd
    {
        get
        {
            return DateEnd;
        }
    }
}

/*
 * Lets the user pick a year, a month and a comparison period, then derives two date ranges for
 * reports: the chosen calendar month, and either the month before it or the same month a year
 * earlier. The three choices are loaded from and saved back to the user's profile. A server
 * validator stops users outside the Admin role from choosing a month after the configured last
 * reporting date. Each derived date is returned as an invariant yyyy-MM-dd string.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

public class parameters_VarDateStart : IBM.TUAM.Reporting.ReportParameterControl
{
    protected Label YearLabel;
    protected DropDownList YearList;
    protected Label MonthLabel;
    protected DropDownList MonthList;
    protected Label CompareLabel;
    protected DropDownList CompareList;
    protected CustomValidator CustomValidator;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            YearLabel.Text = IBM.TUAM.Messages.WebLabels.YearLabel;
            MonthLabel.Text = IBM.TUAM.Messages.WebLabels.MonthLabel;
            CompareLabel.Text = IBM.TUAM.Messages.WebLabels.CompareLabel;
            // In VarDateStart2 and VarDateEnd2, comparison value 1 selects the previous month and
            // 2 selects the same month one year earlier.
            CompareList.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.LastMonth, "1"));
            CompareList.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.LastYear, "2"));
            LoadData();
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            Page.User.Profile.Year = Year;
            Page.User.Profile.Month = Month;
            Page.User.Profile.VarianceCompare = Compare;
        }
    }

    private void LoadData()
    {
        int selected = Page.User.Profile.Year;
        // Years run from 1998 through the year after the current one; a saved year outside that
        // range leaves no year explicitly selected.
        for (int year = 1998; year <= DateTime.Today.Year + 1; year++)
        {
            ListItem yearItem = new ListItem(year.ToString());
            if (year == selected)
                yearItem.Selected = true;
            YearList.Items.Add(yearItem);
        }

        selected = Page.User.Profile.Month;
        string[] monthNames = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames;
        // MonthNames has 13 entries, the last one empty for 12-month calendars, so the loop stops
        // at month 12 and the item values run from 1 to 12.
        for (int month = 1; month < monthNames.Length; month++)
        {
            ListItem monthItem = new ListItem(monthNames[month - 1], month.ToString());
            if (month == selected)
                monthItem.Selected = true;
            MonthList.Items.Add(monthItem);
        }

        ListItem compareItem = CompareList.Items.FindByValue(Page.User.Profile.VarianceCompare.ToString());
        if (compareItem != null)
        {
            CompareList.SelectedIndex = -1;
            compareItem.Selected = true;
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
        // Only year and month numbers are compared: if the last reporting date falls in month 6 of
        // a year, month 6 of that year passes and month 7 fails.
        if (Year > lastReportingDate.Year || (Year == lastReportingDate.Year && Month > lastReportingDate.Month))
        {
            CustomValidator.ErrorMessage = string.Format(IBM.TUAM.Messages.WebLabels.PastLastReportingDate, Page.ConfigSettings.LastReportingDate);
            args.IsValid = false;
        }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public int Compare
    {
        get { return int.Parse(CompareList.SelectedValue); }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public int Month
    {
        get { return int.Parse(MonthList.SelectedValue); }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public int Year
    {
        get { return int.Parse(YearList.SelectedValue); }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public string VarDateStart
    {
        get
        {
            return new DateTime(Year, Month, 1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public string VarDateEnd
    {
        get
        {
            return new DateTime(Year, Month, DateTime.DaysInMonth(Year, Month)).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public string VarDateStart2
    {
        get
        {
            DateTime date = DateTime.Today;
            // Any Compare value other than 1 or 2 falls back to today's date.
            if (Compare == 1)
            {
                date = new DateTime(Year, Month, 1);
                date = date.AddMonths(-1);
            }
            else if (Compare == 2)
            {
                date = new DateTime(Year, Month, 1);
                date = date.AddYears(-1);
            }
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public string VarDateEnd2
    {
        get
        {
            DateTime date = DateTime.Today;
            if (Compare == 1)
            {
                date = new DateTime(Year, Month, DateTime.DaysInMonth(Year, Month));
                // AddMonths clamps to the shorter month, so the last day is recomputed: from the
                // 30th of month 4, subtracting a month gives the 30th of month 3, which is then
                // moved to the 31st.
                date = date.AddMonths(-1);
                date = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
            }
            else if (Compare == 2)
            {
                date = new DateTime(Year, Month, DateTime.DaysInMonth(Year, Month));
                // AddYears turns 29 February into 28 February when the year before is not a leap
                // year, and that is still the last day of the month.
                date = date.AddYears(-1);
            }
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Drives a report's date-range parameter through a keyword dropdown and two date popups whose
 * chosen dates become the DateStart and DateEnd report values. On the first request Page_Init
 * restores the range from the user's profile keyword or stored dates. On every request it rewrites
 * each dropdown item's value from a bare keyword into a "start||end||keyword" string, and
 * registers a client script that copies those dates into the popup text boxes. Editing a text box
 * in the browser, or selecting a date in a popup, switches the dropdown to its custom entry. On
 * postbacks other than month navigation, Page_Unload writes the keyword and dates back to the
 * profile, and three server validators check the order and limits of the range.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;
using IBM.TUAM.Data;
using IBM.TUAM.Common;

public partial class parameters_DateStart : ReportParameterControl
{
    #region properties
    /// <summary>
    /// Set by MonthChanged when either popup changes its displayed month; Page_Unload reads it so
    /// that a month-navigation postback saves nothing to the profile.
    /// </summary>
    bool monthChange = false;

    /// <summary>
    /// Reads straight from the start popup, so the value includes any date the user posted back.
    /// </summary>
    [ReportAttribute]
    public DateTime DateStart 
    {
        get { return DatePopupStart.Date; }
    }

    [ReportAttribute]
    public DateTime DateEnd
    {
        get { return DatePopupEnd.Date; }
    }

    #endregion


    #region methods
    protected void Page_Init(object sender, EventArgs e)
    {
        // Both popups share the same handlers, so a month change or date selection in either one
        // is treated the same way.
        this.DatePopupStart.MonthChanged += new DatePopup.MonthChangedHandler(MonthChanged);
        this.DatePopupEnd.MonthChanged += new DatePopup.MonthChangedHandler(MonthChanged);
        DatePopupStart.SelectionChanged += new DatePopup.SelectionChangedHandler(SelectionChanged);
        DatePopupEnd.SelectionChanged += new DatePopup.SelectionChangedHandler(SelectionChanged);



        // Each popup has its own server validator for the minimum-date and last-reporting-date
        // checks; the start-before-end check is in CustomValidator_ServerValidate.
        DatePopupStart.CustomServerValidator.ServerValidate += new ServerValidateEventHandler(FromValidator_ServerValidate);
        DatePopupEnd.CustomServerValidator.ServerValidate += new ServerValidateEventHandler(ToValidator_ServerValidate);

        // The profile is restored only on the first request; on postbacks the popups and dropdown
        // keep what the user posted.
        if (!Page.IsPostBack)
        {
            string keyword = Page.User.Profile.DateKeyword;
            if (keyword.Length > 0)
            {
                // This lookup runs before the loop at the end of Page_Init rewrites item values,
                // so it still matches the bare keyword stored in the profile.
                ListItem item = RangeDropdown.Items.FindByValue(keyword);
                if (item != null)
                {
                    // Clearing the selection first leaves only one item selected, because a
                    // DropDownList throws when it renders with several selected items.
                    RangeDropdown.SelectedIndex = -1;
                    item.Selected = true;
                }

                // Keywords that DateUtil recognises get both ends from it; ALL, CURPERIOD and
                // PREPERIOD are handled here with data lookups, and any other keyword falls back
                // to the stored custom dates.
                if (DateUtil.IsValidKeyword(keyword))
                {
                    DatePopupStart.Date = DateUtil.GetDateStartFromKeyword(keyword);
                    DatePopupEnd.Date = DateUtil.GetDateEndFromKeyword(keyword);
                }
                else if (keyword.Equals("ALL", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The start year defaults to 1998 and is replaced by the first column of the
                    // last row from CalendarYears when that table has rows.
                    int year = 1998;
                    DataTable years = DataCollection.CalendarYears();                    
                    if (years != null && years.Rows.Count > 0)
                    {                       
                      year = Convert.ToInt32(years.Rows[years.Rows.Count - 1][0]);
                    }

                    DatePopupStart.Date = new DateTime(year, 1, 1);
                    // The end of an ALL range is the end date DateUtil gives for CURYEAR.
                    DatePopupEnd.Date = DateUtil.GetDateEndFromKeyword("CURYEAR");
                }
                else if (keyword.Equals("CURPERIOD", StringComparison.InvariantCultureIgnoreCase))
                {
                    DataTable period = DataCollection.CurrentPeriod();

                    // Dates are set only when exactly one period row comes back; otherwise the
                    // popups keep whatever dates they already had.
                    if (period.Rows.Count == 1)
                    {
                        DatePopupStart.Date = (DateTime)period.Rows[0]["PeriodBeginDate"];
                        DatePopupEnd.Date = (DateTime)period.Rows[0]["PeriodEndDate"];
                    }
                }
                else if (keyword.Equals("PREPERIOD", StringComparison.InvariantCultureIgnoreCase)) 
                {
                    DataTable prePeriod = DataCollection.PreviousPeriod();

                    if (prePeriod.Rows.Count == 1)
                    {
                        DatePopupStart.Date = (DateTime)prePeriod.Rows[0]["PeriodBeginDate"];
                        DatePopupEnd.Date = (DateTime)prePeriod.Rows[0]["PeriodEndDate"];
                    }
                }
                else
                {
                    // custom
                    DatePopupStart.Date = Page.User.Profile.DateStart;
                    // An unknown keyword loads the dates last saved to the profile, the same as
                    // when no keyword is stored.
                    DatePopupEnd.Date = Page.User.Profile.DateEnd;
                }
            }
            else
            {
                // custom
                DatePopupStart.Date = Page.User.Profile.DateStart;
                // An empty keyword also means a custom range built from the stored dates.
                DatePopupEnd.Date = Page.User.Profile.DateEnd;
            }
        }
        
        #region Add Java scripts
        // OnDateKeywordSelect splits the selected item value on "||" with a limit of two, so
        // "start||end||KEY" puts start in the start box and end in the end box and drops the
        // keyword.
        StringBuilder value = new StringBuilder();
        value.Append("\r\nfunction OnDateKeywordSelect(element, startId, endId) \r\n");
        value.Append("{\r\n");
        value.Append("    var dateArray = element.value.split('||', 2);\r\n");
        value.Append("    var startItem = document.getElementById(startId);\r\n");
        value.Append("    var endItem = document.getElementById(endId);\r\n");
        value.Append("    \r\n");
        value.Append("    startItem.value = dateArray[0];\r\n");
        value.Append("    endItem.value = dateArray[1];     \r\n");
        value.Append("\r\n");
        value.Append("}\r\n");
        value.Append("function OnTextChanged(rangeId)\r\n");
        value.Append("{\r\n");
        value.Append("    var rangeItem = document.getElementById(rangeId);\r\n");
        // Selecting the last option assumes the custom entry is the dropdown's final item.
        value.Append("    rangeItem.selectedIndex = rangeItem.options.length-1;\r\n");
        value.Append("}\r\n");

        // add java script into page
        Page.ClientScript.RegisterClientScriptBlock(base.GetType(), "OnDateKeywordSelect", value.ToString(), true);

        // dateKeywordDropdown
        string onchange = string.Format("OnDateKeywordSelect(this,'{0}','{1}')", this.DatePopupStart.TextBox.ClientID, this.DatePopupEnd.TextBox.ClientID);
        // The client ids are baked into the handler strings, so the script finds the popup text
        // boxes even though their ids are generated by the naming container.
        RangeDropdown.Attributes.Add("onchange", onchange);

        // textchanged
        onchange = string.Format("OnTextChanged('{0}')", this.RangeDropdown.ClientID);
        // Typing a date by hand in either box moves the dropdown off any keyword range.
        DatePopupStart.TextBox.Attributes.Add("onchange", onchange);
        DatePopupEnd.TextBox.Attributes.Add("onchange", onchange);
        #endregion

        // Per DCR 3233, if the range is not valid, do not display.
        // Disable them and keep track of which one is disabled.
        foreach (ListItem item in RangeDropdown.Items)
        {
            // Each value becomes "start||end||keyword", or an empty string when a period keyword
            // finds no single period row; items with an empty value are disabled so they can't be
            // chosen.
            item.Value = GetDateValueFromKeyword(item.Value);
            item.Enabled = !String.IsNullOrEmpty(item.Value);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            DateRangeLabel.Text = WebLabels.DateRangeLabel;
            FromLabel.Text = WebLabels.DateRangeFromLabel;
            ToLabel.Text = WebLabels.DateRangeToLabel;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // Skipped on the first request and after month navigation, so only a real submission of
        // the control updates the profile.
        if (Page.IsPostBack && !IsMonthChange)
        {
            // A value such as "start||end||CURPERIOD" splits into three parts, and the third part
            // becomes the stored keyword; any other shape leaves the stored keyword as it was.
            string[] strArray = System.Text.RegularExpressions.Regex.Split(RangeDropdown.SelectedValue, "\\|\\|");
            if (strArray.Length == 3)
                Page.User.Profile.DateKeyword = strArray[2];

            // The dates are saved whether or not the keyword was updated, so a custom range still
            // comes back on the next first request.
            Page.User.Profile.DateStart = this.DateStart;
            Page.User.Profile.DateEnd = this.DateEnd;
        }
    }

    private void SelectionChanged(object sender, EventArgs e)
    {
        // Finds the custom entry by its display text rather than its value, because item values
        // are rewritten into date strings.
        ListItem item = RangeDropdown.Items.FindByText(WebLabels.Custom);
        if (item != null)
        {
            RangeDropdown.SelectedIndex = -1;
            item.Selected = true;
        }
    }

    /// <summary>
    /// Builds the dropdown value for one keyword. Both dates start at today, so a keyword that
    /// matches none of the branches yields "today||today||keyword". CURPERIOD and PREPERIOD return
    /// an empty string unless exactly one period row is found.
    /// </summary>
    private string GetDateValueFromKeyword(string keyword)
    {
        DateTime startDate = DateTime.Today;
        DateTime endDate = DateTime.Today;

        if (DateUtil.IsValidKeyword(keyword))
        {
            startDate = DateUtil.GetDateStartFromKeyword(keyword);
            endDate = DateUtil.GetDateEndFromKeyword(keyword);
        }
        else if (keyword.Equals("ALL", StringComparison.InvariantCultureIgnoreCase))
        {
            // Uses the same 1998 default and last-row year rule as the ALL branch of Page_Init.
            int year = 1998;
            DataTable years = DataCollection.CalendarYears();
            if (years.Rows.Count > 0)
            {
                year = Convert.ToInt32(years.Rows[years.Rows.Count - 1][0]);
            }

            startDate = new DateTime(year, 1, 1);
            endDate = DateUtil.GetDateEndFromKeyword("CURYEAR");
        }        
        else if (keyword.Equals("CURPERIOD", StringComparison.InvariantCultureIgnoreCase))
        {
            DataTable period = DataCollection.CurrentPeriod();

            // When no single current period row exists, the empty result makes the loop in
            // Page_Init disable the item.
            if (period.Rows.Count == 1)
            {
                startDate = (DateTime)period.Rows[0]["PeriodBeginDate"];
                endDate = (DateTime)period.Rows[0]["PeriodEndDate"];
            }
            else
            {
                return "";
            }
        }
        else if (keyword.Equals("PREPERIOD", StringComparison.InvariantCultureIgnoreCase)) 
        {
            DataTable prePeriod = DataCollection.PreviousPeriod();

            if (prePeriod.Rows.Count == 1)
            {
                startDate = (DateTime)prePeriod.Rows[0]["PeriodBeginDate"];
                endDate = (DateTime)prePeriod.Rows[0]["PeriodEndDate"];
            }
            else
            {
                return "";
            }
        }

        // Uses the current culture's short date pattern. For example, CURPERIOD with one period
        // row becomes "begin||end||CURPERIOD" with both dates in short form.
        return String.Format("{0:d}||{1:d}||{2}", startDate, endDate, keyword);
    }

    private void MonthChanged(object sender, MonthChangedEventArgs e)
    {
        // Only raises the flag; nothing clears it, because the control is recreated on each
        // request.
        this.monthChange = true;
    }

    private bool IsMonthChange
    {
        get
        {
            return this.monthChange;
        }
    }

    protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Equal start and end dates pass; only a start after the end is rejected.
        if (this.DatePopupStart.Date > this.DatePopupEnd.Date)
        {
            CustomValidator.ErrorMessage = WebLabels.InvalidDateRange;
            CustomValidator.Text = string.Empty;
            args.IsValid = false;
        }

        // All three labels are recoloured on every check, so a corrected range turns them back
        // from red to the default colour.
        if (args.IsValid)
        {
            DateRangeLabel.ForeColor = System.Drawing.Color.Empty;
            FromLabel.ForeColor = System.Drawing.Color.Empty;
            ToLabel.ForeColor = System.Drawing.Color.Empty;
        }
        else
        {
            DateRangeLabel.ForeColor = System.Drawing.Color.Red;
            FromLabel.ForeColor = System.Drawing.Color.Red;
            ToLabel.ForeColor = System.Drawing.Color.Red;
        }
    }

    protected void FromValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // When this handler is called after a failure or after the range check has failed, it
        // returns at once, so the field gets no extra message and its label colour is left as it
        // was.
        if (!args.IsValid || !this.CustomValidator.IsValid)
            return;

        // verify if the date less than minimum date
        DateTime minDate = new DateTime(1900, 1, 1);
        if (DatePopupStart.Date < minDate)
        {
            DatePopupStart.CustomServerValidator.ErrorMessage = string.Format(WebLabels.BeforeMinDate, minDate);
            DatePopupStart.CustomServerValidator.Text = WebLabels.InvalidDate;
            args.IsValid = false;
        }

        // verify if the selected date is after latest reporting date.
        DateTime lastReportingDate = ConfigSettings.LastReportingDate;
        // Users in the Admin role may pick a start date after the last reporting date. When both
        // checks fail, this message replaces the minimum-date message.
        if (!Page.User.IsInRole("Admin") && DatePopupStart.Date > lastReportingDate)
        {
            DatePopupStart.CustomServerValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, lastReportingDate);
            DatePopupStart.CustomServerValidator.Text = WebLabels.InvalidDate;
            args.IsValid = false;
        }

        if (args.IsValid)
            FromLabel.ForeColor = System.Drawing.Color.Empty;
        else
            FromLabel.ForeColor = System.Drawing.Color.Red;
    }

    protected void ToValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Mirrors the start-date validator for the end popup, and skips its own checks in the same
        // cases.
        if (!args.IsValid || !this.CustomValidator.IsValid)
            return;

        // verify if the date less than minimum date
        DateTime minDate = new DateTime(1900, 1, 1);
        if (DatePopupEnd.Date < minDate)
        {
            DatePopupEnd.CustomServerValidator.ErrorMessage = string.Format(WebLabels.BeforeMinDate, minDate);
            DatePopupEnd.CustomServerValidator.Text = WebLabels.InvalidDate;
            args.IsValid = false;
        }

        // verify if the selected date is after latest reporting date.
        DateTime lastReportingDate = ConfigSettings.LastReportingDate;
        // Users in the Admin role may also pick an end date after the last reporting date.
        if (!Page.User.IsInRole("Admin") && DatePopupEnd.Date > lastReportingDate)
        {
            DatePopupEnd.CustomServerValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, lastReportingDate);
            DatePopupEnd.CustomServerValidator.Text = WebLabels.InvalidDate;
            args.IsValid = false;
        }

        if (args.IsValid)
            ToLabel.ForeColor = System.Drawing.Color.Empty;
        else
            ToLabel.ForeColor = System.Drawing.Color.Red;
    }

    #endregion
}

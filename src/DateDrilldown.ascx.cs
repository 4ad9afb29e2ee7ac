/*
 * Shows one check box for the date drill-down report option. It is filled from the user's profile
 * on the first request and written back to the profile at the end of each postback, and
 * DateDrillDown gives reports its checked state.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

public class parameters_DateDrilldown : IBM.TUAM.Reporting.ReportParameterControl
{
    protected Label DateDrillDownLabel;
    protected CheckBox DateDrillDownCheckBox;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            DateDrillDownCheckBox.Checked = Page.User.Profile.DateDrillDown;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            Page.User.Profile.DateDrillDown = DateDrillDown;
        }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public bool DateDrillDown
    {
        get { return DateDrillDownCheckBox.Checked; }
    }
}

/*
 * Holds the N for a top-N report as a text box value that is always read as a whole number from 1
 * to 10. A positive profile value is restored on the first request, and the value is saved back to
 * the profile on postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Reporting;

public partial class parameters_TopN : ReportParameterControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Get positive N user profile value.
            if (Page.User.Profile.TopN > 0)
                this.TopN = Page.User.Profile.TopN;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            Page.User.Profile.TopN = this.TopN;
        }
    }

    [ReportAttribute]
    public int TopN
    {
        get
        {
            int value;
            // Text that can't be parsed counts as 10.
            if (!int.TryParse(this.TextBoxTopN.Text, out value))
                value = 10;

            // TopN min and max
            if (value <= 0 || value > 10)
                return 10;

            return value;
        }
        set
        {
            this.TextBoxTopN.Text= value.ToString();
        }
    }



}

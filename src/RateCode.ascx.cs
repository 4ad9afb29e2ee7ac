/*
 * Fills a dropdown with the rate codes returned for "STANDARD" and exposes the chosen code as the
 * RateCode report value. On the first request it binds the list and restores the profile's
 * RateCode1 selection. On postbacks it saves the selection back to the profile when an item is
 * selected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Reporting;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;

public partial class parameters_RateCode : ReportParameterControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            RateCodeLabel.Text = WebLabels.RateCode;
            RateCodeListRequired.ErrorMessage = WebLabels.RatesNotFound;

            DataTable data = DataCollection.SelectRateCodesWithIdentifiers("STANDARD");

            // Make rate code and description fit in a smaller width dropdown list.
            DataColumn column = new DataColumn("Display", Type.GetType("System.String"), "IIF(RateCode='0', Description, RateCode+' - '+Description)");
            data.Columns.Add(column);

            RateCodeList.DataValueField = "RateCode";
            RateCodeList.DataTextField = "Display";
            RateCodeList.DataSource = data;
            RateCodeList.DataBind();

            // An empty stored code leaves the list's default selection in place, as does a stored
            // code that is no longer in the list.
            if (Page.User.Profile.RateCode1 != string.Empty)
            {
                ListItem item = RateCodeList.Items.FindByValue(Page.User.Profile.RateCode1);
                if (item != null)
                {
                    RateCodeList.SelectedIndex = -1;
                    item.Selected = true;
                }
            }
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // Save if there is a valid item.
        if (Page.IsPostBack && this.RateCodeList.SelectedItem != null)
            Page.User.Profile.RateCode1 = this.RateCode;
    }

    [ReportAttribute]
    public string RateCode
    {
        get
        {
            return RateCodeList.SelectedItem.Value;
        }
    }

}

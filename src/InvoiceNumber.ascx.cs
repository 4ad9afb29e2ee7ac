/*
 * Shows the profile's saved invoice number in a text box on first load, exposes the box's text to
 * the report as InvoiceNumber, and saves it back to the profile on each postback.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Data.DataSetTableAdapters;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public partial class parameters_InvoiceNumber : ReportParameterControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            InvoiceNumberTextBox.Text = Page.User.Profile.InvoiceNumber;
        }
    }
    
    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            Page.User.Profile.InvoiceNumber = this.InvoiceNumber;
        }
    }

    
    [ReportAttribute]
    public string InvoiceNumber
    {
        get
        {
            return InvoiceNumberTextBox.Text;
        }
    }
}

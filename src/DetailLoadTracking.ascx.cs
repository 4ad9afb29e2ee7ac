/*
 * Fills a list with detail load tracking records on first load, showing each one as its UID,
 * source feed and date range, and preselects the record saved in the profile's Graph entry. On
 * postback the selected UID is written back to that same entry, and the report reads it as
 * DetailLoadTracking.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using IBM.TUAM.Data;
using IBM.TUAM.Data.DataSetTableAdapters;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public partial class parameters_DetailLoadTracking : ReportParameterControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            DataTable dt = DataCollection.SelectDetailLoadTracking();
            // A computed DataColumn builds each display string from the row's own fields, so no
            // per-row loop is needed.
            DataColumn displayColumn = new DataColumn("Display", System.Type.GetType("System.String"), "LoadTrackingUID + ' ' + SourceFeed + ' ' + StartDate + ' - ' + EndDate");
            dt.Columns.Add(displayColumn);
            DetailLoadTrackingList.DataValueField = "LoadTrackingUID";
            DetailLoadTrackingList.DataTextField = "Display";
            DetailLoadTrackingList.DataSource = dt;
            DetailLoadTrackingList.DataBind();
            ListItem item = DetailLoadTrackingList.Items.FindByValue(Page.User.Profile.Graph);
            if (item != null)
            {
                // The selection is cleared first so that the stored item ends up as the only one
                // selected.
                DetailLoadTrackingList.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }
    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            Page.User.Profile.Graph = DetailLoadTracking;
        }
    }
    [ReportAttribute]
    public string DetailLoadTracking
    {
        get
        {
            return DetailLoadTrackingList.SelectedValue;
        }
    }
}

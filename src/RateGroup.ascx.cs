/*
 * Fills a drop-down with the rate groups that the data layer reports as used and preselects the
 * rate group saved in the user's profile. The selection is saved back to the profile at the end of
 * each postback, and RateGroup gives reports the chosen ID as an integer.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;

public class parameters_RateGroup : IBM.TUAM.Reporting.ReportParameterControl
{
    protected Label RateGroupLabel;
    protected DropDownList RateGroupList;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            RateGroupLabel.Text = IBM.TUAM.Messages.WebLabels.RateGroup;
            DataTable rateGroups = DataCollection.SelectUsedRateGroups();
            RateGroupList.DataValueField = "RateGroupID";
            RateGroupList.DataTextField = "GroupTitleLong";
            RateGroupList.DataSource = rateGroups;
            RateGroupList.DataBind();
            // Only a positive saved ID is looked up; zero or less leaves the list's first item
            // selected.
            if (Page.User.Profile.RateGroup > 0)
            {
                ListItem item = RateGroupList.Items.FindByValue(Page.User.Profile.RateGroup.ToString());
                if (item != null)
                {
                    RateGroupList.SelectedIndex = -1;
                    item.Selected = true;
                }
            }
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack && RateGroupList.SelectedItem != null)
        {
            Page.User.Profile.RateGroup = RateGroup;
        }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public int RateGroup
    {
        get
        {
            int rateGroup;
            // A selected value that is not an integer is reported as 0.
            if (!int.TryParse(RateGroupList.SelectedItem.Value, out rateGroup))
                return 0;
            return rateGroup;
        }
    }
}

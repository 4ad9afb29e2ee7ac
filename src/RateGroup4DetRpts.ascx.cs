/*
 * Lets the user pick a rate group and, when the report asks for one, an identifier within that
 * group. It exposes the group's used rates as eight fixed rate-code and decimal-place report
 * values. On the first request LoadData binds the groups and restores the profile choices. On each
 * postback Page_Load reloads the used rates for the posted group into the shared data field that
 * the RateCodeN and DecimalPlaceN properties read. Page_Unload saves the group, and the identifier
 * only while its row is shown.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Reporting;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;

public partial class parameters_RateGroup4DetRpts : ReportParameterControl
{
    /// <summary>
    /// Starts empty and is filled only on postbacks. On the first request every RateCodeN property
    /// returns " " and every DecimalPlaceN returns "0".
    /// </summary>
    DataTable data = new DataTable();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            RateGroupLabel.Text = WebLabels.RateGroup;
            IdentifierLabel.Text = WebLabels.Identifier;
            RateGroupListRequired.ErrorMessage = WebLabels.RateGroupsNotFound;
            IdentifierListRequired.ErrorMessage = WebLabels.IdentifiersNotFound;

            LoadData();
        }
        else
        {
            // Get data for displaying the rate columns.
            if (RateGroupList.SelectedValue != null && RateGroupList.SelectedValue.Trim().Length != 0)
            {
                // Posted values are already loaded by Page_Load, so this reads the group the user
                // has just submitted.
                data = DataCollection.SelectUsedRates(Convert.ToInt32(RateGroupList.SelectedValue));
            }
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            if (this.RateGroupList.SelectedItem != null)
                Page.User.Profile.RateGroup = this.RateGroup;

            // The identifier is saved only while its row is visible, so reports without an
            // Identifier parameter leave the stored identifier unchanged.
            if (this.IdentifierRow.Visible && IdentifierList.SelectedItem != null)
                Page.User.Profile.IdentifierNumber = this.Identifier;
        }
    }

    private void LoadData()
    {
        DataTable groups = DataCollection.SelectUsedRateGroups();

        this.RateGroupList.DataValueField = "RateGroupID";
        this.RateGroupList.DataTextField = "GroupTitleLong";
        this.RateGroupList.DataSource = groups;
        this.RateGroupList.DataBind();

        // Group ids of zero or less are not looked up, and a stored id missing from the list
        // leaves the default selection.
        if (Page.User.Profile.RateGroup > 0)
        {
            ListItem item = RateGroupList.Items.FindByValue(Page.User.Profile.RateGroup.ToString());
            if (item != null)
            {
                RateGroupList.SelectedIndex = -1;
                item.Selected = true;
            }
        }

        // If identifier wants to be displayed, make it visible
        if (ContainsReportParameter("Identifier"))
        {
            // This row shows only when the report asks for an Identifier parameter. AutoPostBack
            // is turned on so that changing the group posts back and
            // RateGroupList_SelectedIndexChanged can rebind the identifiers.
            this.IdentifierRow.Visible = true;
            RateGroupList.AutoPostBack = true;
            // Must come after the group selection is restored, because LoadIdentifiers reads the
            // RateGroup property from the list's current selection.
            LoadIdentifiers();

            if (Page.User.Profile.IdentifierNumber != string.Empty)
            {
                ListItem item = IdentifierList.Items.FindByValue(Page.User.Profile.IdentifierNumber);
                if (item != null)
                {
                    IdentifierList.SelectedIndex = -1;
                    item.Selected = true;
                }
            }
        }
    }

    private void LoadIdentifiers()
    {
        // Uses the currently selected group id, or 0 when the list has no parseable selection.
        DataTable identifiers = DataCollection.SelectIdentifiers(this.RateGroup);

        IdentifierList.DataValueField = "IdentNumber";
        IdentifierList.DataTextField = "IdentDescription";
        IdentifierList.DataSource = identifiers;
        IdentifierList.DataBind();
    }

    protected void RateGroupList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Change Identifier when Rate Group drop down is changed.
        LoadIdentifiers();
    }

    /// <summary>
    /// Returns 0 when the selected value is empty or not an integer.
    /// </summary>
    public int RateGroup
    {
        get
        {
            int value;
            if (!int.TryParse(RateGroupList.SelectedValue, out value))
                return 0;

            return value;
        }
    }

    [ReportAttribute]
    public string Identifier
    {
        get
        {
            return IdentifierList.SelectedItem.Value;
        }
    }

    [ReportAttribute]
    public string GroupTitle
    {
        get
        {
            return RateGroupList.SelectedItem.Text;
        }
    }

    /// <summary>
    /// The eight RateCodeN properties read row N-1 of the used-rate table. When the group has fewer
    /// than N rates they return a single space, so a group with three rates gives codes for
    /// RateCode1 to RateCode3 and " " for RateCode4 to RateCode8.
    /// </summary>
    [ReportAttribute]
    public string RateCode1
    {
        get
        {
            if (data.Rows.Count < 1)
                return " ";

            return data.Rows[0]["RateCode"].ToString();
        }
    }
    [ReportAttribute]
    public string RateCode2
    {
        get
        {
            if (data.Rows.Count < 2)
                return " ";

            return data.Rows[1]["RateCode"].ToString();
        }
    }
    [ReportAttribute]
    public string RateCode3
    {
        get
        {
            if (data.Rows.Count < 3)
                return " ";

            return data.Rows[2]["RateCode"].ToString();
        }
    }
    [ReportAttribute]
    public string RateCode4
    {
        get
        {
            if (data.Rows.Count < 4)
                return " ";

            return data.Rows[3]["RateCode"].ToString();
        }
    }
    [ReportAttribute]
    public string RateCode5
    {
        get
        {
            if (data.Rows.Count < 5)
                return " ";

            return data.Rows[4]["RateCode"].ToString();
        }
    }
    [ReportAttribute]
    public string RateCode6
    {
        get
        {
            if (data.Rows.Count < 6)
                return " ";

            return data.Rows[5]["RateCode"].ToString();
        }
    }
    [ReportAttribute]
    public string RateCode7
    {
        get
        {
            if (data.Rows.Count < 7)
                return " ";

            return data.Rows[6]["RateCode"].ToString();
        }
    }
    [ReportAttribute]
    public string RateCode8
    {
        get
        {
            if (data.Rows.Count < 8)
                return " ";

            return data.Rows[7]["RateCode"].ToString();
        }
    }

    /// <summary>
    /// The DecimalPlaceN properties follow the same row numbering as RateCodeN but read
    /// DecimalPlacesFlag and return "0" when row N-1 does not exist.
    /// </summary>
    [ReportAttribute]
    public string DecimalPlace1
    {
        get
        {
            if (data.Rows.Count < 1)
                return "0";

            return data.Rows[0]["DecimalPlacesFlag"].ToString();
        }
    }
    [ReportAttribute]
    public string DecimalPlace2
    {
        get
        {
            if (data.Rows.Count < 2)
                return "0";

            return data.Rows[1]["DecimalPlacesFlag"].ToString();
        }
    }
    [ReportAttribute]
    public string DecimalPlace3
    {
        get
        {
            if (data.Rows.Count < 3)
                return "0";

            return data.Rows[2]["DecimalPlacesFlag"].ToString();
        }
    }
    [ReportAttribute]
    public string DecimalPlace4
    {
        get
        {
            if (data.Rows.Count < 4)
                return "0";

            return data.Rows[3]["DecimalPlacesFlag"].ToString();
        }
    }
    [ReportAttribute]
    public string DecimalPlace5
    {
        get
        {
            if (data.Rows.Count < 5)
                return "0";

            return data.Rows[4]["DecimalPlacesFlag"].ToString();
        }
    }
    [ReportAttribute]
    public string DecimalPlace6
    {
        get
        {
            if (data.Rows.Count < 6)
                return "0";

            return data.Rows[5]["DecimalPlacesFlag"].ToString();
        }
    }
    [ReportAttribute]
    public string DecimalPlace7
    {
        get
        {
            if (data.Rows.Count < 7)
                return "0";

            return data.Rows[6]["DecimalPlacesFlag"].ToString();
        }
    }
    [ReportAttribute]
    public string DecimalPlace8
    {
        get
        {
            if (data.Rows.Count < 8)
                return "0";

            return data.Rows[7]["DecimalPlacesFlag"].ToString();
        }
    }
}

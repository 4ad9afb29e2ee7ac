/*
 * Lists the levels of the user's account code structure and turns the chosen level into the start,
 * length, subtotal, drill and level numbers a report uses. LoadData packs each level's numbers
 * into a comma-separated item value, and the properties split the selected value back apart. The
 * list is rebuilt when the profile reports an ACCOUNTCODESTRUCTURE change. Every load writes the
 * chosen level's length to the profile's AccountLength, while a selection change stores the level
 * as InvoiceLevel.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using IBM.TUAM.Data;
using IBM.TUAM.Data.DataSetTableAdapters;
using System.Data.SqlClient;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public partial class parameters_InvoiceLevel : ReportParameterControl
{
    protected void Page_Init(object sender, EventArgs e)
    {
        Page.User.Profile.ItemChanged += new IBM.TUAM.Web.UserProfile.ItemChangedHandler(Profile_ItemChanged);
    }

    private void Profile_ItemChanged(string key)
    {
        if (key.Equals("ACCOUNTCODESTRUCTURE", StringComparison.InvariantCultureIgnoreCase))
        {
            LoadData();
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            AccountLevelLabel.Text = WebLabels.AccountCodeLevelLabel;
            LoadData();
        }
        else
        {
            SaveData();
        }
    }
    protected void AccountLevelList_SelectedIndexChanged(object sender, EventArgs e)
    {
        Page.User.Profile.InvoiceLevel = InvoiceLevel;
    }

    private void SaveData()
    {
        Page.User.Profile.AccountLength = AccountLength;
    }

    private void LoadData()
    {
        AccountLevelList.Items.Clear();
        // Each item holds seven fields in this order: start position, length, the previous level's
        // length (the row's own length on the first row), the next three levels' lengths (0 past
        // the end), and the level number.
        string[] intlist = new string[7];

        DataTable dt = DataCollection.SelectAccountCodeStructure(Page.User.Profile.AccountCodeStructure, Page.User.Name);
        // An empty structure resets the profile to the user's own structure and leaves the list
        // empty.
        if (dt.Rows.Count == 0)
        {
            Page.User.Profile.AccountCodeStructure = Page.User.AccountStructure;
            return;
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow dr = dt.Rows[i];
            intlist[0] = dr["StartPosition"].ToString();
            intlist[1] = dr["AccountLength"].ToString();
            // For example, with lengths 2, 5 and 8, the first row gets previous 2 (its own) and
            // next 5, 8, 0. The middle row gets previous 2 and next 8, 0, 0.
            intlist[2] = (i == 0 ? dr["AccountLength"].ToString() : dt.Rows[i - 1]["AccountLength"].ToString());
            intlist[3] = (i + 1 < dt.Rows.Count ? dt.Rows[i + 1]["AccountLength"].ToString() : "0");
            intlist[4] = (i + 2 < dt.Rows.Count ? dt.Rows[i + 2]["AccountLength"].ToString() : "0");
            intlist[5] = (i + 3 < dt.Rows.Count ? dt.Rows[i + 3]["AccountLength"].ToString() : "0");
            intlist[6] = dr["AccountLevel"].ToString();
            ListItem lt = new ListItem();
            lt.Text = string.Format(WebLabels.AccountCodeLevelFormat, dr["AccountDescription"], dr["AccountLength"]);
            lt.Value = string.Join(",", intlist);
            AccountLevelList.Items.Add(lt);
        }
        // InvoiceLevel is 1-based, and the saved level is applied only when the list has at least
        // that many items.
        if (AccountLevelList.Items.Count >= Page.User.Profile.InvoiceLevel)
            AccountLevelList.SelectedIndex = Page.User.Profile.InvoiceLevel - 1;

        SaveData();
    }

    private string[] SelectedData
    {
        get
        {
            return AccountLevelList.SelectedValue.Split(',');
        }
    }


    [ReportAttribute]
    public int AccountStart
    {
        get
        {
            // Any count other than seven parts, as when nothing is selected and the value is
            // empty, gives the fallback. It is 1 here and for length, subtotal and level, and 0
            // for the three drill lengths.
            if (SelectedData.Length != 7)
                return 1;
            return int.Parse(SelectedData[0]);
        }
    }
    [ReportAttribute]
    public int AccountLength
    {
        get
        {
            if (SelectedData.Length != 7)
                return 1;
            return int.Parse(SelectedData[1]);
        }
    }
    [ReportAttribute]
    public int SubTotalLength
    {
        get
        {
            if (SelectedData.Length != 7)
                return 1;
            return int.Parse(SelectedData[2]);
        }
    }
    [ReportAttribute]
    public int AccountDrill1Length
    {
        get
        {
            if (SelectedData.Length != 7)
                return 0;
            return int.Parse(SelectedData[3]);
        }
    }
    [ReportAttribute]
    public int AccountDrill2Length
    {
        get
        {
            if (SelectedData.Length != 7)
                return 0;
            return int.Parse(SelectedData[4]);
        }
    }
    [ReportAttribute]
    public int AccountDrill3Length
    {
        get
        {
            if (SelectedData.Length != 7)
                return 0;
            return int.Parse(SelectedData[5]);
        }
    }
    [ReportAttribute]
    public int InvoiceLevel
    {
        get
        {
            if (SelectedData.Length != 7)
                return 1;
            return int.Parse(SelectedData[6]);
        }
    }
}

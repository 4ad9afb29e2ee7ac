/*
 * Offers up to five identifier choices for the rate code given in the query string. When that rate
 * code has no identifiers, the choice panel is hidden behind a message instead. The identifier
 * table gets two extra rows at the top before the first list is bound, and an Optional row is then
 * added before lists two to five are bound, so only those four can be left unset. Each list is
 * preselected from its profile entry on first load and saved back on postback, and the report
 * reads both the value and the display text of each pick.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Data.DataSetTableAdapters;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public partial class parameters_Ident1 : ReportParameterControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            NoIdentifiersLabel.Text = WebLabels.NoIdentifiersMessage;
            IdentifierLabel1.Text = string.Format(WebLabels.IdentifierNumber, 1);
            IdentifierLabel2.Text = string.Format(WebLabels.IdentifierNumber, 2);
            IdentifierLabel3.Text = string.Format(WebLabels.IdentifierNumber, 3);
            IdentifierLabel4.Text = string.Format(WebLabels.IdentifierNumber, 4);
            IdentifierLabel5.Text = string.Format(WebLabels.IdentifierNumber, 5);
            // With no RateCode, or a blank one, nothing is bound, so the lists stay empty and
            // their SelectedItem is null.
            string ratecode = Request.QueryString["RateCode"];
            if (ratecode != null && ratecode.Trim().Length > 0)
            {
                System.Data.DataTable dt = DataCollection.SelectIdentifiers(ratecode);
                // An empty result shows the no-identifiers message and returns before any list is
                // bound.
                if (dt.Rows.Count == 0)
                {
                    IdentifierPlaceHolder.Visible = false;
                    NoIdentifierPlaceHolder.Visible = true;
                    return;
                }
                // The new rows set only the first two columns, by index. Each row is inserted at
                // position 0, so the later row, 998, ends up above 999, and both come before the
                // fetched identifiers.
                System.Data.DataRow rw = dt.NewRow();
                rw[0] = 999;
                rw[1] = WebLabels.UsageDates;
                dt.Rows.InsertAt(rw, 0);
                rw = dt.NewRow();
                rw[0] = 998;
                rw[1] = WebLabels.AccountingDates;
                dt.Rows.InsertAt(rw, 0);
                Ident1List.DataValueField = "IdentNumber";
                Ident1List.DataTextField = "IdentDescription";
                Ident1List.DataSource = dt;
                Ident1List.DataBind();
                // This row is added after Ident1List is bound, so the Optional entry valued 0
                // heads lists two to five only.
                rw = dt.NewRow();
                rw[0] = 0;
                rw[1] = WebLabels.Optional;
                dt.Rows.InsertAt(rw, 0);
                Ident2List.DataValueField = "IdentNumber";
                Ident2List.DataTextField = "IdentDescription";
                Ident2List.DataSource = dt;
                Ident2List.DataBind();
                Ident3List.DataValueField = "IdentNumber";
                Ident3List.DataTextField = "IdentDescription";
                Ident3List.DataSource = dt;
                Ident3List.DataBind();
                Ident4List.DataValueField = "IdentNumber";
                Ident4List.DataTextField = "IdentDescription";
                Ident4List.DataSource = dt;
                Ident4List.DataBind();
                Ident5List.DataValueField = "IdentNumber";
                Ident5List.DataTextField = "IdentDescription";
                Ident5List.DataSource = dt;
                Ident5List.DataBind();

                // A stored value that is no longer in the list is ignored, and the list keeps its
                // default selection.
                if (Page.User.Profile.Ident1 != string.Empty)
                {
                    ListItem item = Ident1List.Items.FindByValue(Page.User.Profile.Ident1);
                    if (item != null)
                    {
                        // The selection is cleared first so that the stored item is the only one
                        // selected.
                        Ident1List.SelectedIndex = -1;
                        item.Selected = true;
                    }
                }
                if (Page.User.Profile.Ident2 != string.Empty)
                {
                    ListItem item = Ident2List.Items.FindByValue(Page.User.Profile.Ident2);
                    if (item != null)
                    {
                        Ident2List.SelectedIndex = -1;
                        item.Selected = true;
                    }
                }
                if (Page.User.Profile.Ident3 != string.Empty)
                {
                    ListItem item = Ident3List.Items.FindByValue(Page.User.Profile.Ident3);
                    if (item != null)
                    {
                        Ident3List.SelectedIndex = -1;
                        item.Selected = true;
                    }
                }
                if (Page.User.Profile.Ident4 != string.Empty)
                {
                    ListItem item = Ident4List.Items.FindByValue(Page.User.Profile.Ident4);
                    if (item != null)
                    {
                        Ident4List.SelectedIndex = -1;
                        item.Selected = true;
                    }
                }
                if (Page.User.Profile.Ident5 != string.Empty)
                {
                    ListItem item = Ident5List.Items.FindByValue(Page.User.Profile.Ident5);
                    if (item != null)
                    {
                        Ident5List.SelectedIndex = -1;
                        item.Selected = true;
                    }
                }
            }
        }
    }
    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            // Each list is saved only when it has a selection. When nothing was bound (no rate
            // code, or no identifiers), SelectedItem is null and the existing profile entry is
            // kept.
            if (Ident1List.SelectedItem != null)
            {
                Page.User.Profile.Ident1 = this.Ident1;
            }
            if (Ident2List.SelectedItem != null)
            {
                Page.User.Profile.Ident2 = this.Ident2;
            }
            if (Ident3List.SelectedItem != null)
            {
                Page.User.Profile.Ident3 = this.Ident3;
            }
            if (Ident4List.SelectedItem != null)
            {
                Page.User.Profile.Ident4 = this.Ident4;
            }
            if (Ident5List.SelectedItem != null)
            {
                Page.User.Profile.Ident5 = this.Ident5;
            }
        }
    }

    /// <summary>
    /// These value and name properties read SelectedItem directly, so they need a bound list with a
    /// selection. Page_Unload checks for that before it reads them.
    /// </summary>
    [ReportAttribute]
    public string Ident1
    {
        get
        {
            return Ident1List.SelectedItem.Value;
        }
    }
    [ReportAttribute]
    public string IdentName1
    {
        get
        {
            return Ident1List.SelectedItem.Text;
        }
    }
    [ReportAttribute]
    public string Ident2
    {
        get
        {
            return Ident2List.SelectedItem.Value;
        }
    }
    [ReportAttribute]
    public string IdentName2
    {
        get
        {
            return Ident2List.SelectedItem.Text;
        }
    }
    [ReportAttribute]
    public string Ident3
    {
        get
        {
            return Ident3List.SelectedItem.Value;
        }
    }
    [ReportAttribute]
    public string IdentName3
    {
        get
        {
            return Ident3List.SelectedItem.Text;
        }
    }
    [ReportAttribute]
    public string Ident4
    {
        get
        {
            return Ident4List.SelectedItem.Value;
        }
    }
    [ReportAttribute]
    public string IdentName4
    {
        get
        {
            return Ident4List.SelectedItem.Text;
        }
    }
    [ReportAttribute]
    public string Ident5
    {
        get
        {
            return Ident5List.SelectedItem.Value;
        }
    }
    [ReportAttribute]
    public string IdentName5
    {
        get
        {
            return Ident5List.SelectedItem.Text;
        }
    }
}

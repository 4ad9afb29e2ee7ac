/*
 * Fills a drop-down of identifiers from the data layer, filtered by a numeric RateGroupNumber
 * query-string value when one is given, and preselects the identifier saved in the user's profile.
 * On each postback the chosen value is written back to the profile as the page unloads, and
 * IdentNumber gives reports the selected value.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;

public class parameters_IdentNumber : IBM.TUAM.Reporting.ReportParameterControl
{
    protected Label IdentifierLabel;
    protected DropDownList IdentifierList;
    protected RequiredFieldValidator IdentifierListRequired;
    protected PlaceHolder IdentifierPlaceHolder;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            IdentifierLabel.Text = IBM.TUAM.Messages.WebLabels.Identifier;
            IdentifierListRequired.ErrorMessage = IBM.TUAM.Messages.WebLabels.NoIdentifiersMessage;
            int rateGroupNumber;
            string rateGroupParam = Request.QueryString["RateGroupNumber"];
            DataTable identifiers;
            // A missing or non-numeric RateGroupNumber, such as "abc", falls back to the
            // unfiltered identifier list.
            if (rateGroupParam != null && int.TryParse(rateGroupParam, out rateGroupNumber))
                identifiers = DataCollection.SelectIdentifiers(rateGroupNumber);
            else
                identifiers = DataCollection.SelectIdentifiers();
            IdentifierList.DataValueField = "IdentNumber";
            IdentifierList.DataTextField = "IdentDescription";
            IdentifierList.DataSource = identifiers;
            IdentifierList.DataBind();
            if (Page.User.Profile.IdentifierNumber != string.Empty)
            {
                ListItem item = IdentifierList.Items.FindByValue(Page.User.Profile.IdentifierNumber);
                if (item != null)
                {
                    // Clearing the current selection first keeps the drop-down from holding two
                    // selected items once the saved one is marked.
                    IdentifierList.SelectedIndex = -1;
                    item.Selected = true;
                }
            }
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // An empty list has no selected item, and IdentNumber would then dereference null, so
        // nothing is saved.
        if (Page.IsPostBack && IdentifierList.SelectedItem != null)
        {
            Page.User.Profile.IdentifierNumber = IdentNumber;
        }
    }

    [IBM.TUAM.Reporting.ReportAttribute]
    public string IdentNumber
    {
        get { return IdentifierList.SelectedItem.Value; }
    }
}

/*
 * Offers five identifier drop-downs for a report and remembers the choices in the user's profile.
 * On the first load every list is filled from the same identifier table, the first without and the
 * other four with a leading "not used" entry of value 0, and each list is set to the value last
 * saved in the profile. On each postback Page_Unload copies the current selections back to the
 * profile, and the AllIdent properties return the selected values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IBM.TUAM.AccessControl;
using IBM.TUAM.Configuration;
using IBM.TUAM.Data;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public class parameters_AllIdent1 : ReportParameterControl
{
	#region	Control Variables
	protected System.Web.UI.WebControls.Label IdentifierLabel1;
	protected System.Web.UI.WebControls.DropDownList AllIdent1List;
	protected System.Web.UI.WebControls.RequiredFieldValidator AllIdent1ListRequired;
	protected System.Web.UI.WebControls.Label IdentifierLabel2;
	protected System.Web.UI.WebControls.DropDownList AllIdent2List;
	protected System.Web.UI.WebControls.Label IdentifierLabel3;
	protected System.Web.UI.WebControls.DropDownList AllIdent3List;
	protected System.Web.UI.WebControls.Label IdentifierLabel4;
	protected System.Web.UI.WebControls.DropDownList AllIdent4List;
	protected System.Web.UI.WebControls.Label IdentifierLabel5;
	protected System.Web.UI.WebControls.DropDownList AllIdent5List;
	#endregion Control Variables
	#region Properties
	
	[ReportAttribute] 
	public string AllIdent1
	{
		// SelectedItem is read without a check, so the list must hold at least one item when this
		// is called.
		get {return AllIdent1List.SelectedItem.Value;}
	}
	
	[ReportAttribute] 
	public string AllIdent2
	{
		get {return AllIdent2List.SelectedItem.Value;}
	}
	
	[ReportAttribute] 
	public string AllIdent3
	{
		get {return AllIdent3List.SelectedItem.Value;}
	}
	
	[ReportAttribute] 
	public string AllIdent4
	{
		get {return AllIdent4List.SelectedItem.Value;}
	}
	
	[ReportAttribute] 
	public string AllIdent5
	{
		get {return AllIdent5List.SelectedItem.Value;}
	}
	#endregion Properties

	#region Page Events
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			IdentifierLabel1.Text = String.Format(WebLabels.IdentifierNumber, 1);
			IdentifierLabel2.Text = String.Format(WebLabels.IdentifierNumber, 2);
			IdentifierLabel3.Text = String.Format(WebLabels.IdentifierNumber, 3);
			IdentifierLabel4.Text = String.Format(WebLabels.IdentifierNumber, 4);
			IdentifierLabel5.Text = String.Format(WebLabels.IdentifierNumber, 5);
			
			// Setup error messages for missing fields
			AllIdent1ListRequired.ErrorMessage = WebLabels.IdentifiersNotFound;
			
			// Get AllIdents DataList
			DataTable dt = DataCollection.SelectIdentifiers();
			// List 1 is bound before the "not used" row is inserted, so it offers only real
			// identifiers.
			AllIdent1List.DataValueField = "IdentNumber";
			AllIdent1List.DataTextField = "IdentDescription";
			AllIdent1List.DataSource = dt;
			AllIdent1List.DataBind();
			
			// The placeholder is filled by column position, so the table's first two columns must
			// be IdentNumber and IdentDescription; its value 0 is what lists 2 to 5 return when a
			// slot is left unused.
			DataRow dr = dt.NewRow();
			dr[0] = 0;
			dr[1] = WebLabels.NotUsed;
			dt.Rows.InsertAt(dr, 0);
			
			// DataBind copies the rows into list items at call time, so the inserted row appears
			// at the top of lists 2 to 5 but not in list 1, which was bound earlier.
			AllIdent2List.DataValueField = "IdentNumber";
			AllIdent2List.DataTextField = "IdentDescription";
			AllIdent2List.DataSource = dt;
			AllIdent2List.DataBind();
			
			AllIdent3List.DataValueField = "IdentNumber";
			AllIdent3List.DataTextField = "IdentDescription";
			AllIdent3List.DataSource = dt;
			AllIdent3List.DataBind();
			
			AllIdent4List.DataValueField = "IdentNumber";
			AllIdent4List.DataTextField = "IdentDescription";
			AllIdent4List.DataSource = dt;
			AllIdent4List.DataBind();
			
			AllIdent5List.DataValueField = "IdentNumber";
			AllIdent5List.DataTextField = "IdentDescription";
			AllIdent5List.DataSource = dt;
			AllIdent5List.DataBind();
			
			// Each list is restored only when the profile holds a non-empty value that is also
			// among its items; otherwise the first item stays selected, which for lists 2 to 5 is
			// the "not used" entry.
			if (Page.User.Profile.Ident1 != string.Empty)
			{
				ListItem li = AllIdent1List.Items.FindByValue(Page.User.Profile.Ident1);
				if (li != null)
				{
					// Clearing first keeps a single selected item, as a DropDownList requires.
					AllIdent1List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
			if (Page.User.Profile.Ident2 != string.Empty)
			{
				ListItem li = AllIdent2List.Items.FindByValue(Page.User.Profile.Ident2);
				if (li != null)
				{
					AllIdent2List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
			if (Page.User.Profile.Ident3 != string.Empty)
			{
				ListItem li = AllIdent3List.Items.FindByValue(Page.User.Profile.Ident3);
				if (li != null)
				{
					AllIdent3List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
			if (Page.User.Profile.Ident4 != string.Empty)
			{
				ListItem li = AllIdent4List.Items.FindByValue(Page.User.Profile.Ident4);
				if (li != null)
				{
					AllIdent4List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
			if (Page.User.Profile.Ident5 != string.Empty)
			{
				ListItem li = AllIdent5List.Items.FindByValue(Page.User.Profile.Ident5);
				if (li != null)
				{
					AllIdent5List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
		}
	}
	
	protected void Page_Unload(object sender, EventArgs e)
	{
		// Unload runs on every request; saving only on postbacks stores choices the user actually
		// submitted, and the null checks skip lists that have no items.
		if (IsPostBack)
		{
			if (AllIdent1List.SelectedItem != null)
				Page.User.Profile.Ident1 = AllIdent1;
			
			if (AllIdent2List.SelectedItem != null)
				Page.User.Profile.Ident2 = AllIdent2;
			
			if (AllIdent3List.SelectedItem != null)
				Page.User.Profile.Ident3 = AllIdent3;
			
			if (AllIdent4List.SelectedItem != null)
				Page.User.Profile.Ident4 = AllIdent4;
			
			if (AllIdent5List.SelectedItem != null)
				Page.User.Profile.Ident5 = AllIdent5;
		}
	}
	#endregion Page Events
}

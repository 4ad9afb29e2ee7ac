/*
 * Offers five rate code drop-downs for a report and remembers the choices in the user's profile.
 * On the first load it fetches the rate code table, adds a computed Display column, and binds the
 * first list to the real codes and the other four to the same table after a leading "not used" row
 * with code 0. Each list is then set to the value saved in the profile, and on every postback
 * Page_Unload writes the selections back; the RateCodeS properties return the selected codes.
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

public class parameters_RateCodeS1 : ReportParameterControl
{
	#region	Control Variables
	protected System.Web.UI.WebControls.Label RateCodeLabel1;
	protected System.Web.UI.WebControls.DropDownList RateCode1List;
	protected System.Web.UI.WebControls.RequiredFieldValidator RateCodeListRequired;
	protected System.Web.UI.WebControls.Label RateCodeLabel2;
	protected System.Web.UI.WebControls.DropDownList RateCode2List;
	protected System.Web.UI.WebControls.Label RateCodeLabel3;
	protected System.Web.UI.WebControls.DropDownList RateCode3List;
	protected System.Web.UI.WebControls.Label RateCodeLabel4;
	protected System.Web.UI.WebControls.DropDownList RateCode4List;
	protected System.Web.UI.WebControls.Label RateCodeLabel5;
	protected System.Web.UI.WebControls.DropDownList RateCode5List;
	#endregion Control Variables
	#region Properties
	[ReportAttribute] 
	public string RateCodeS1
	{
		// SelectedItem is read without a check, so the list must hold at least one item when this
		// is called.
		get {return RateCode1List.SelectedItem.Value;}
	}
	
	[ReportAttribute] 
	public string RateCodeS2
	{
		get {return RateCode2List.SelectedItem.Value;}
	}
	
	[ReportAttribute] 
	public string RateCodeS3
	{
		get {return RateCode3List.SelectedItem.Value;}
	}
	
	[ReportAttribute] 
	public string RateCodeS4
	{
		get {return RateCode4List.SelectedItem.Value;}
	}
	
	[ReportAttribute] 
	public string RateCodeS5
	{
		get {return RateCode5List.SelectedItem.Value;}
	}
	#endregion Properties

	#region Page Events
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			RateCodeLabel1.Text = String.Format(WebLabels.RateCodeNumber, 1);
			RateCodeLabel2.Text = String.Format(WebLabels.RateCodeNumber, 2);
			RateCodeLabel3.Text = String.Format(WebLabels.RateCodeNumber, 3);
			RateCodeLabel4.Text = String.Format(WebLabels.RateCodeNumber, 4);
			RateCodeLabel5.Text = String.Format(WebLabels.RateCodeNumber, 5);
			
			// Setup error messages for missing fields
			RateCodeListRequired.ErrorMessage = WebLabels.RatesNotFound;
			
			// Get RateCodes DataList
			DataTable dt = DataCollection.SelectRateCodesWithIdentifiers("STANDARD");
			// Display is a computed column: a code "X1" described as "Disk" shows as "X1 - Disk",
			// while code "0" shows only its description, which is how the placeholder row shows
			// just the "not used" label.
			DataColumn dc = new DataColumn("Display", System.Type.GetType("System.String"), "IIF(RateCode='0', Description, RateCode+' - '+Description)");
			dt.Columns.Add(dc);
			// List 1 is bound before the placeholder row exists, so it lists only real codes.
			RateCode1List.DataValueField = "RateCode";
			RateCode1List.DataTextField = "Display";
			RateCode1List.DataSource = dt;
			RateCode1List.DataBind();
			
			// Columns are set by position, so RateCode and Description must be the first two
			// columns, and the third is set to 0 as well; the Display expression is evaluated for
			// the new row once it is in the table.
			DataRow dr = dt.NewRow();
			dr[0] = 0;
			dr[1] = WebLabels.NotUsed;
			dr[2] = 0;
			dt.Rows.InsertAt(dr, 0);
			
			// DataBind copies the rows at call time, so lists 2 to 5 gain the placeholder at their
			// top while list 1 does not.
			RateCode2List.DataValueField = "RateCode";
			RateCode2List.DataTextField = "Display";
			RateCode2List.DataSource = dt;
			RateCode2List.DataBind();
			
			RateCode3List.DataValueField = "RateCode";
			RateCode3List.DataTextField = "Display";
			RateCode3List.DataSource = dt;
			RateCode3List.DataBind();
			
			RateCode4List.DataValueField = "RateCode";
			RateCode4List.DataTextField = "Display";
			RateCode4List.DataSource = dt;
			RateCode4List.DataBind();
			
			RateCode5List.DataValueField = "RateCode";
			RateCode5List.DataTextField = "Display";
			RateCode5List.DataSource = dt;
			RateCode5List.DataBind();

			// A saved code is restored only if it is non-empty and present in that list; otherwise
			// the first item stays selected.
			if (Page.User.Profile.RateCode1 != string.Empty)
			{
				ListItem li = RateCode1List.Items.FindByValue(Page.User.Profile.RateCode1);
				if (li != null)
				{
					// Clear the default selection so only one item is selected.
					RateCode1List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
			if (Page.User.Profile.RateCode2 != string.Empty)
			{
				ListItem li = RateCode2List.Items.FindByValue(Page.User.Profile.RateCode2);
				if (li != null)
				{
					RateCode2List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
			if (Page.User.Profile.RateCode3 != string.Empty)
			{
				ListItem li = RateCode3List.Items.FindByValue(Page.User.Profile.RateCode3);
				if (li != null)
				{
					RateCode3List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
			if (Page.User.Profile.RateCode4 != string.Empty)
			{
				ListItem li = RateCode4List.Items.FindByValue(Page.User.Profile.RateCode4);
				if (li != null)
				{
					RateCode4List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
			if (Page.User.Profile.RateCode5 != string.Empty)
			{
				ListItem li = RateCode5List.Items.FindByValue(Page.User.Profile.RateCode5);
				if (li != null)
				{
					RateCode5List.SelectedIndex = -1;
					li.Selected = true;
				}
			}
		}
	}
	
	protected void Page_Unload(object sender, EventArgs e)
	{
		// Save only on postbacks, when the lists carry submitted choices; a list with no items has
		// no SelectedItem and is skipped.
		if (IsPostBack)
		{
			if (RateCode1List.SelectedItem != null)
				Page.User.Profile.RateCode1 = RateCodeS1;
			
			if (RateCode2List.SelectedItem != null)
				Page.User.Profile.RateCode2 = RateCodeS2;
			
			if (RateCode3List.SelectedItem != null)
				Page.User.Profile.RateCode3 = RateCodeS3;
			
			if (RateCode4List.SelectedItem != null)
				Page.User.Profile.RateCode4 = RateCodeS4;
			
			if (RateCode5List.SelectedItem != null)
				Page.User.Profile.RateCode5 = RateCodeS5;
		}
	}
	#endregion Page Events
}

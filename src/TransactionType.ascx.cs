/*
 * Offers a transaction-type choice of all, miscellaneous, recurring or credit, coded A, M, R and
 * C, preselects the profile's saved type on first load and saves the selection on each postback.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IBM.TUAM.AccessControl;
using IBM.TUAM.Configuration;
using IBM.TUAM.Data;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public class parameters_TransactionType : ReportParameterControl
{
	protected System.Web.UI.WebControls.Label TransTypeLabel;
	protected System.Web.UI.WebControls.DropDownList TransactionTypeList;
	#region Properties
	
	[ReportAttribute] 
	public string TransactionType
	{
		get {return TransactionTypeList.SelectedValue;}
	}
	#endregion Properties

	#region Page Events
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
			LoadData();
	}
	
	protected void Page_Unload(object sender, EventArgs e)
	{
		if (IsPostBack)
		{
			Page.User.Profile.TransactionType = TransactionType;
		}
	}
	#endregion Page Events
	
	#region Private Methods
	private void LoadData()
	{
		TransTypeLabel.Text = WebLabels.TransactionType;
		// The codes A, M, R and C are the values that reach the profile and the report; a saved
		// value outside these leaves All, the first item, selected.
		TransactionTypeList.Items.Add(new ListItem(WebLabels.All, "A"));
		TransactionTypeList.Items.Add(new ListItem(WebLabels.Miscellaneous, "M"));
		TransactionTypeList.Items.Add(new ListItem(WebLabels.Recurring, "R"));
		TransactionTypeList.Items.Add(new ListItem(WebLabels.Credit, "C"));
		
		// Items are added only on the first load, so this lookup runs once, right after the four
		// items exist.
		ListItem li = TransactionTypeList.Items.FindByValue(Page.User.Profile.TransactionType);
		if (li != null)
		{
			TransactionTypeList.SelectedIndex = -1;
			li.Selected = true;
		}
	}
	#endregion Private Methods
}

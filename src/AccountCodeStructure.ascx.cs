/*
 * Lets the user choose an account code structure and exposes that structure's levels as report
 * values. Page_Load picks the structure, from a drop-down when the user has more than one or from
 * the profile otherwise, and on every request loads its level rows into accountCodeStructure. The
 * Account* properties all read that table by row position, so they give sensible values only after
 * Page_Load has filled it. Changing the drop-down reloads the table and writes the new name back
 * to the user's profile.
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

public class parameters_AccountCodeStructure : ReportParameterControl
{
	#region variables
	
	/// <summary>
	/// Level rows of the chosen structure, read by index so row 0 is level 1, with the
	/// StartPosition, AccountLength and AccountDescription columns used below; it stays null until
	/// Page_Load sets it.
	/// </summary>
	private DataTable accountCodeStructure;
	protected System.Web.UI.WebControls.Label AccountCodeStructureLabel;
	protected System.Web.UI.WebControls.DropDownList AccountCodeStructureList;
	protected System.Web.UI.HtmlControls.HtmlTableRow AccountCodeStructureRow;
	#endregion variables
	
	#region Properties
	[ReportAttribute] 
	private string AccountCodeStructureName
	{
		get
		{
			// The row is hidden when the user has at most one structure, so the profile's saved
			// name is used instead of the list.
			if (AccountCodeStructureRow.Visible == false)
				return Page.User.Profile.AccountCodeStructure;
			else
				return AccountCodeStructureList.SelectedValue;
		}
	}
	
	[ReportAttribute] 
	public string AccountCodeStructure
	{
		get
		{
			// Joins every level's length in row order, e.g. lengths 4, 3 and 5 give "4,3,5"; an
			// empty table gives an empty string.
			System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
			foreach (DataRow dr in accountCodeStructure.Rows)
			{
				result.Add(dr["AccountLength"].ToString());
			}
			return string.Join(",", result.ToArray());
		}
	}
	
	[ReportAttribute] 
	public int AccountStart
	{
		get
		{
			// Only the first level's StartPosition is used, and it must parse as an integer; with
			// no rows the start defaults to 1.
			if (accountCodeStructure.Rows.Count >= 1)
				return int.Parse(accountCodeStructure.Rows[0]["StartPosition"].ToString());
			else
				return 1;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength1
	{
		get
		{
			// AccountLength1 to AccountLength9 each map level N to row N-1 and return 0 when the
			// structure has fewer than N levels, e.g. a three-level structure gives 0 for
			// AccountLength4 to 9; levels past nine appear only in AccountCodeStructure.
			if (accountCodeStructure.Rows.Count >= 1)
				return int.Parse(accountCodeStructure.Rows[0]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength2
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 2)
				return int.Parse(accountCodeStructure.Rows[1]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength3
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 3)
				return int.Parse(accountCodeStructure.Rows[2]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength4
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 4)
				return int.Parse(accountCodeStructure.Rows[3]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength5
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 5)
				return int.Parse(accountCodeStructure.Rows[4]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength6
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 6)
				return int.Parse(accountCodeStructure.Rows[5]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength7
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 7)
				return int.Parse(accountCodeStructure.Rows[6]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength8
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 8)
				return int.Parse(accountCodeStructure.Rows[7]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	
	[ReportAttribute] 
	public int AccountLength9
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 9)
				return int.Parse(accountCodeStructure.Rows[8]["AccountLength"].ToString());
			else
				return 0;
		}
	}
	[ReportAttribute] 
	public string AccountName1
	{
		get
		{
			// AccountName1 to AccountName9 follow the same row mapping, returning the level's
			// AccountDescription or an empty string for a missing level.
			if (accountCodeStructure.Rows.Count >= 1)
				return accountCodeStructure.Rows[0]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	
	[ReportAttribute] 
	public string AccountName2
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 2)
				return accountCodeStructure.Rows[1]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	
	[ReportAttribute] 
	public string AccountName3
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 3)
				return accountCodeStructure.Rows[2]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	
	[ReportAttribute] 
	public string AccountName4
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 4)
				return accountCodeStructure.Rows[3]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	
	[ReportAttribute] 
	public string AccountName5
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 5)
				return accountCodeStructure.Rows[4]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	
	[ReportAttribute] 
	public string AccountName6
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 6)
				return accountCodeStructure.Rows[5]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	
	[ReportAttribute] 
	public string AccountName7
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 7)
				return accountCodeStructure.Rows[6]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	
	[ReportAttribute] 
	public string AccountName8
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 8)
				return accountCodeStructure.Rows[7]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	
	[ReportAttribute] 
	public string AccountName9
	{
		get
		{
			if (accountCodeStructure.Rows.Count >= 9)
				return accountCodeStructure.Rows[8]["AccountDescription"].ToString();
			else
				return string.Empty;
		}
	}
	#endregion Properties

	#region Page Events
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			// Label, list items and selection are set only on the first load; on postbacks the
			// list keeps its items through view state and its selection from the posted data.
			AccountCodeStructureLabel.Text = WebLabels.AccountCodeStructure;
			DataTable dtAccounts = DataCollection.GetAccountCodeStructures(Page.User.Name);
			// The chooser appears only when there is more than one structure to choose from; with
			// zero or one, the profile's name is used.
			AccountCodeStructureRow.Visible = (dtAccounts.Rows.Count > 1);
			if (AccountCodeStructureRow.Visible == true)
			{
				// With no DataValueField set, each item's value equals its AccountStructureName
				// text, which is what FindByValue and SelectedValue rely on.
				AccountCodeStructureList.DataTextField = "AccountStructureName";
				AccountCodeStructureList.DataSource = dtAccounts;
				AccountCodeStructureList.DataBind();
				
				// Preselect the profile's last choice, falling back to the user's AccountStructure
				// when that name is not in the list; if neither matches, the list keeps its
				// default first item.
				ListItem li = AccountCodeStructureList.Items.FindByValue(Page.User.Profile.AccountCodeStructure);
				if (li == null)
				{
					li = AccountCodeStructureList.Items.FindByValue(Page.User.AccountStructure);
				}
				if (li != null)
				{
					// Clear any selection first, since a DropDownList may have only one selected
					// item.
					AccountCodeStructureList.SelectedIndex = -1;
					li.Selected = true;
				}
			}
		}
		// Runs on every request, including postbacks, so the properties read the table for the
		// current choice; on a postback SelectedValue already holds the posted value.
		if (AccountCodeStructureRow.Visible == true)
			accountCodeStructure = DataCollection.SelectAccountCodeStructure(AccountCodeStructureList.SelectedValue, Page.User.Name);
		else
			accountCodeStructure = DataCollection.SelectAccountCodeStructure(Page.User.Profile.AccountCodeStructure, Page.User.Name);
	}
	
	protected void AccountCodeStructureList_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Load runs before change events, so this loads the newly chosen structure again and saves
		// its name so later visits preselect it.
		accountCodeStructure = DataCollection.SelectAccountCodeStructure(AccountCodeStructureList.SelectedValue, Page.User.Name);
		Page.User.Profile.AccountCodeStructure = AccountCodeStructureName;
	}
	#endregion Page Events
}

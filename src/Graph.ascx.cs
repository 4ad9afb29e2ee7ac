/*
 * Keeps a graph choice in step with the user's profile: the first load selects the profile's saved
 * value if the list contains it, and each postback writes the current selection back.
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

public class parameters_Graph : ReportParameterControl
{
	protected System.Web.UI.WebControls.Label GraphLabel;
	protected System.Web.UI.WebControls.DropDownList GraphList;
	#region Properties
	
	[ReportAttribute] 
	public string Graph
	{
		get {return GraphList.SelectedValue;}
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
			Page.User.Profile.Graph = Graph;
		}
	}
	#endregion Page Events
	
	#region Private Methods
	private void LoadData()
	{
		// Only selects among items already in the list; a saved value that is not among them
		// leaves the default selection in place.
		ListItem li = GraphList.Items.FindByValue(Page.User.Profile.Graph);
		if (li != null)
		{
			GraphList.SelectedIndex = -1;
			li.Selected = true;
		}
	}
	#endregion Private Methods
}

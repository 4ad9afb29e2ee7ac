/*
 * Lets the user pick a start and an end account code for a report. Each pick comes from a
 * drop-down of the user's client codes, placed between lowest and highest entries and followed by
 * a Custom entry that is backed by a free-text box. LoadData fills both lists from the account
 * structure and the client list, then restores the saved range from the profile. It runs on first
 * load and again whenever the profile reports an INVOICELEVEL change, the event Page_Init
 * subscribes to. Client-side script keeps each list and its text box in step, and on postback
 * Page_Unload writes the range back to the profile with its padding stripped.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public partial class parameters_AccountCodeStart : ReportParameterControl
{
    /// <summary>
    /// Padding character for end codes: AccountCodeEnd pads with it and Page_Unload strips it off
    /// again before saving.
    /// </summary>
    private char maxChar = IBM.TUAM.Common.ConfigurationSettings.Current.LastSortedSequenceCharacter;
    /// <summary>
    /// Padding character for start codes: the lowest-account entry is built from it, and
    /// Page_Unload strips it from the start code.
    /// </summary>
    private char minChar = ' ';

    protected void Page_Init(object sender, EventArgs e)
    {
        // The subscription is made in Page_Init so that a profile change raised later in this
        // request can rebuild the lists.
        Page.User.Profile.ItemChanged += new IBM.TUAM.Web.UserProfile.ItemChangedHandler(Profile_ItemChanged);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            StartLabel.Text = WebLabels.AccountCodeStartLabel;
            EndLabel.Text = WebLabels.AccountCodeEndLabel;
            LoadData();
        }
        // Add Client Side script to keep list and text controls in sync.
        string script = @"
function OnClientTextChanged(clientId)
{
    var clientItem = document.getElementById(clientId);
    clientItem.selectedIndex = clientItem.options.length-1;
}
function OnClientTextBlur(srcId, clientId)
{
    var srcItem = document.getElementById(srcId);
    if (srcItem.value.length > 0)
        OnClientTextChanged(clientId)
}
function OnClientListChanged(srcId, textId)
{
    var srcItem = document.getElementById(srcId);
    if (srcItem.selectedIndex != srcItem.options.length-1)
    {
        var textItem = document.getElementById(textId);
        textItem.value = '';
    }
}
";
        // Registered once under a single key, so both the start pair and the end pair of controls
        // call the same script functions.
        Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "OnClientSelect", script, true);
        
        // Typing in the start box selects the list's last option, which LoadData makes the Custom
        // entry. Leaving the box with text in it selects Custom again, and choosing any other list
        // entry clears the text.
        string onchange = string.Format("OnClientTextChanged('{0}')", AccountStartList.ClientID);
        AccountStartText.Attributes.Add("onchange", onchange);
        onchange = string.Format("OnClientTextBlur('{0}','{1}')", AccountStartText.ClientID, AccountStartList.ClientID);
        AccountStartText.Attributes.Add("onblur", onchange);
        onchange = string.Format("OnClientListChanged('{0}','{1}')", AccountStartList.ClientID, AccountStartText.ClientID);
        AccountStartList.Attributes.Add("onchange", onchange);
        
        // Same wiring for the end list and its text box.
        onchange = string.Format("OnClientTextChanged('{0}')", AccountEndList.ClientID);
        AccountEndText.Attributes.Add("onchange", onchange);
        onchange = string.Format("OnClientTextBlur('{0}','{1}')", AccountEndText.ClientID, AccountEndList.ClientID);
        AccountEndText.Attributes.Add("onblur", onchange);
        onchange = string.Format("OnClientListChanged('{0}','{1}')", AccountEndList.ClientID, AccountEndText.ClientID);
        AccountEndList.Attributes.Add("onchange", onchange);

        
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            // The padding is stripped before saving, so an all-space lowest start is stored as an
            // empty string, which LoadData treats as no saved start.
            Page.User.Profile.AccountCodeStart = RemoveTrailingCharacters(this.AccountCodeStart, minChar);
            Page.User.Profile.AccountCodeEnd = RemoveTrailingCharacters(this.AccountCodeEnd, maxChar);
        }
    }

    private void Profile_ItemChanged(string key)
    {
        if (key.Equals("INVOICELEVEL", StringComparison.InvariantCultureIgnoreCase))
        {
            LoadData();
        }
    }

    /// <summary>
    /// Cuts every trailing match character from value, or returns an empty string when all
    /// characters match. For example, "AB  " with a space gives "AB" and "   " gives "". An empty
    /// input skips the loop and is returned unchanged.
    /// </summary>
    private string RemoveTrailingCharacters(string value, char match)
    {
        char[] chars = value.ToCharArray();
        for (int j = chars.Length - 1; j > -1; j--)
        {
            if (chars[j] != match)
            {
                value = value.Substring(0, j + 1);
                break;
            }
            else
            {
                if (j == 0)
                    value = "";
            }
        }
        return value;
    }

    private void LoadData()
    {
        // The profile values are only a fallback. When the lists are already filled, as on a
        // reload after an INVOICELEVEL change, the current selections are used instead, so the
        // user's pick survives the rebuild.
        string accountCodeStart = Page.User.Profile.AccountCodeStart;
        string accountCodeEnd = Page.User.Profile.AccountCodeEnd;
        int clientLevel = Page.User.Profile.AccountLength;

        if (this.AccountStartList.Items.Count > 0)
        {
            accountCodeStart = this.AccountStartList.SelectedValue;
            this.AccountStartList.Items.Clear();
        }
        if (this.AccountEndList.Items.Count > 0)
        {
            accountCodeEnd = this.AccountEndList.SelectedValue;
            this.AccountEndList.Items.Clear();
        }

        System.Data.DataTable accountStructure = DataCollection.SelectAccountCodeStructure(Page.User.Profile.AccountCodeStructure, Page.User.Name);
        // maxDropdown caps the length of the codes listed. It defaults to the user's account
        // length. When the structure has at least AccountParameterSelectionLevel rows, it takes
        // the AccountLength of that level's row instead (level 2 reads row index 1).
        int maxDropdown = clientLevel;
        if (accountStructure.Rows.Count >= ConfigSettings.AccountParameterSelectionLevel)
        {
            maxDropdown = Convert.ToInt32(accountStructure.Rows[ConfigSettings.AccountParameterSelectionLevel - 1]["AccountLength"]);
        }

        // The lowest-account entry is valued as AccountLength copies of minChar, for example 4
        // spaces for a length of 4.
        AccountStartList.Items.Add(new ListItem(WebLabels.LowestAccount, "".PadRight(Page.User.Profile.AccountLength, minChar)));
        System.Data.DataTable clientCodes = DataCollection.GetClientListForUser(Page.User.Name, clientLevel);
        foreach (System.Data.DataRow dr in clientCodes.Rows)
        {
            ListItem l = new ListItem();
            l.Text = ConfigSettings.WebAccountCodeListNoName ? dr["AccountCode"].ToString() : string.Format("{0} - {1}", dr["AccountCode"].ToString().Trim(), dr["AccountName"]);
            l.Value = dr["AccountCode"].ToString().Trim();
            // A code is listed only if it fits within maxDropdown and, when ClientDropdownExactLen
            // is set, only if its length equals the client level exactly. The end list gets its
            // own ListItem copy of each code.
            if (l.Value.Length <= maxDropdown)
            {
                if (!ConfigSettings.ClientDropdownExactLen || l.Value.Length == clientLevel)
                {
                    AccountStartList.Items.Add(l);
                    AccountEndList.Items.Add(new ListItem(l.Text, l.Value));
                }
            }
        }
        // Custom is the last item in both lists, which the client script relies on. It is built
        // from text only, so its value equals its text, and that is what the
        // Equals(WebLabels.Custom) checks compare against.
        AccountStartList.Items.Add(new ListItem(WebLabels.Custom));
        // The highest entry is one character longer than the account length (length 4 gives 5
        // copies of maxChar), the same length AccountCodeEnd pads to.
        AccountEndList.Items.Add(new ListItem(WebLabels.HighestAccount, "".PadRight(Page.User.Profile.AccountLength + 1, maxChar)));
        AccountEndList.Items.Add(new ListItem(WebLabels.Custom));

        //Initialize List and Text with existing Values
        if (!string.IsNullOrEmpty(RemoveTrailingCharacters(accountCodeStart, minChar)))
        {
            // A saved start that is not among the listed values is shown as Custom, with the code
            // put in the text box. A blank or all-space start falls back to index 0, the lowest
            // entry.
            ListItem cstStart = AccountStartList.Items.FindByValue(WebLabels.Custom);
            ListItem found = AccountStartList.Items.FindByValue(accountCodeStart);
            if (found != null)
            {
                AccountStartList.SelectedIndex = AccountStartList.Items.IndexOf(found);
            }
            else if (cstStart != null)
            {
                AccountStartList.SelectedIndex = AccountStartList.Items.IndexOf(cstStart);
                AccountStartText.Text = accountCodeStart;
            }
            else
            {
                AccountStartList.SelectedIndex = 0;
                AccountStartText.Text = "";
            }
        }
        else
        {
            AccountStartList.SelectedIndex = 0;
            AccountStartText.Text = "";
        }
        // The saved end is tested after its maxChar padding is stripped, so a saved highest value
        // counts as blank.
        if (!string.IsNullOrEmpty(RemoveTrailingCharacters(accountCodeEnd, maxChar)))
        {
            ListItem cstEnd = AccountEndList.Items.FindByValue(WebLabels.Custom);
            ListItem found = AccountEndList.Items.FindByValue(accountCodeEnd);
            if (found != null)
            {
                AccountEndList.SelectedIndex = AccountEndList.Items.IndexOf(found);
            }
            else if (cstEnd != null)
            {
                AccountEndList.SelectedIndex = AccountEndList.Items.IndexOf(cstEnd);
                AccountEndText.Text = accountCodeEnd;
            }
            else
            {
                AccountEndList.SelectedIndex = AccountEndList.Items.Count - 2;
                AccountEndText.Text = "";
            }
        }
        else
        {
            // Count - 2 is the highest-account entry, because Custom sits after it as the last
            // item.
            AccountEndList.SelectedIndex = AccountEndList.Items.Count - 2;
            AccountEndText.Text = "";
        }
    }
    [ReportAttribute]
    public string ACRangeDisplay
    {
        get
        {
            string startText;
            string endText;
            // The custom text is shown only when Custom is selected and the box is not empty.
            // Otherwise the selected item's text is used, which for Custom with an empty box is
            // the Custom label itself.
            if (AccountStartText.Text.Length > 0 && AccountStartList.SelectedValue.Equals(WebLabels.Custom))
            {
                startText = AccountStartText.Text;
            }
            else
            {
                startText = AccountStartList.SelectedItem.Text;
            }
            if (AccountEndText.Text.Length > 0 && AccountEndList.SelectedValue.Equals(WebLabels.Custom))
            {
                endText = AccountEndText.Text;
            }
            else
            {
                endText = AccountEndList.SelectedItem.Text;
            }
            return string.Format("{0} - {1}", startText, endText);
        }
    }

    [ReportAttribute]
    public string AccountCodeStart
    {
        get
        {
            // Custom selected with an empty box gives an empty start code.
            if (AccountStartText.Text.Length > 0 && AccountStartList.SelectedValue.Equals(WebLabels.Custom))
                return AccountStartText.Text;
            if (!AccountStartList.SelectedValue.Equals(WebLabels.Custom))
                return AccountStartList.SelectedValue;
            return "";
        }
    }
    [ReportAttribute]
    public string AccountCodeEnd
    {
        get
        {
            // Both a typed and a listed end code are right-padded with maxChar to AccountLength +
            // 1. For example, "AB" at length 4 gets three maxChar added, and a value already that
            // long is returned unchanged.
            if (AccountEndText.Text.Length > 0 && AccountEndList.SelectedValue.Equals(WebLabels.Custom))
                return AccountEndText.Text.PadRight(Page.User.Profile.AccountLength + 1, maxChar);
            if (!AccountEndList.SelectedValue.Equals(WebLabels.Custom))
                return AccountEndList.SelectedValue.PadRight(Page.User.Profile.AccountLength + 1, maxChar);
            return "";
        }
    }
}

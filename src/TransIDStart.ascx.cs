/*
 * Collects a start and end transaction id that bound a report range. The end id is padded with the
 * configured last sort character to one more than the start id's length. Values are restored from
 * the profile on the first request and saved on postbacks.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;
using IBM.TUAM.Common;

public partial class parameters_TransIDStart : ReportParameterControl
{
    // maximum character, i.e Z for asccessing starting from AA ... ZZ
    char maxChar = IBM.TUAM.Common.ConfigurationSettings.Current.LastSortedSequenceCharacter;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            StartLabel.Text = WebLabels.TransIDStartLabel;
            EndLabel.Text = WebLabels.TransIDEndLabel;
            this.TransIDStart = Page.User.Profile.TransIDStart;
            this.TransIDEnd = Page.User.Profile.TransIDEnd;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            Page.User.Profile.TransIDStart = this.TransIDStart;
            // Every maxChar is stripped before saving, so the padding from the TransIDEnd getter
            // is not stored; the start id is saved exactly as typed.
            Page.User.Profile.TransIDEnd = this.TransIDEnd.Replace(maxChar.ToString(), string.Empty);
        }
    }

    [ReportAttribute]
    public string TransIDStart
    {
        get
        {
            // The start id is not padded, so an empty box gives an empty string.
            return StartValueTextBox.Text;
        }
        set
        {
            StartValueTextBox.Text = value;
        }
    }

    [ReportAttribute]
    public string TransIDEnd
    {
        get
        {
            // For example, start "AB" with end "C" gives "C" followed by two maxChar characters;
            // an empty start and empty end give a single maxChar.
            return EndValueTextBox.Text.PadRight(TransIDStart.Length + 1, maxChar);
        }
        set
        {
            EndValueTextBox.Text = value;
        }
    }
}

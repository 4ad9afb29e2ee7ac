/*
 * Collects a start and end text value that bound a report range. The end value is padded with the
 * configured last sort character so that it sorts after any value that begins with what the user
 * typed. The profile is restored on the first request and saved on postbacks, with the padding and
 * trailing spaces removed.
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

public partial class parameters_StartValue : ReportParameterControl
{
    // maximum character, i.e Z for asccessing starting from AA ... ZZ
    char maxChar = IBM.TUAM.Common.ConfigurationSettings.Current.LastSortedSequenceCharacter;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            StartLabel.Text = WebLabels.StartValueLabel;
            EndLabel.Text = WebLabels.EndValueLabel;
            this.StartValue = Page.User.Profile.StartValue;
            this.EndValue = Page.User.Profile.EndValue;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            // Trailing spaces are trimmed because the StartValue getter pads an empty box to a
            // single space.
            Page.User.Profile.StartValue = this.StartValue.TrimEnd();
            // Removes every maxChar from the end value so the padding added by the EndValue getter
            // is not stored.
            Page.User.Profile.EndValue = this.EndValue.Replace(maxChar.ToString(), string.Empty);
        }
    }

    [ReportAttribute]
    public string StartValue
    {
        get
        {
            // An empty box becomes " ", so StartValue always has at least one character.
            return StartValueTextBox.Text.PadRight(1, ' ');
        }
        set
        {
            StartValueTextBox.Text = value;
        }
    }

    [ReportAttribute]
    public string EndValue
    {
        get
        {
            // The end value is padded to one more than the start length. For example, start "AB"
            // with end "C" gives "C" followed by two maxChar characters, and an empty start pads
            // the end to two characters.
            return EndValueTextBox.Text.PadRight(StartValue.Length + 1, maxChar);
        }
        set
        {
            EndValueTextBox.Text = value;
        }
    }
}

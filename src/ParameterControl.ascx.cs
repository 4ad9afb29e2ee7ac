/*
 * Shows one generic report parameter as a date picker, a yes/no drop-down, a single-choice
 * drop-down, a multi-select list box or a free text box, chosen on the first request from the
 * parameter's data type and valid values. Values, Value and StringValue read or write whichever
 * editor is visible. Defaults are applied first, and a value saved in the user's profile then
 * overrides them. On postbacks the current entry is saved to the profile as one string when the
 * page unloads.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Interface;

public class parameters_ParameterControl : IBM.TUAM.Reporting.ReportParameterControlDefault
{
    protected Label ParameterLabel;
    protected TextBox ParameterTextBox;
    protected DropDownList ParameterDropDown;
    protected ListBox ParameterListBox;
    protected DatePopup ParameterDatePopup;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The editor is chosen in priority order: DateTime, then Boolean, then any parameter with
        // valid values, and otherwise a text box.
        if (!Page.IsPostBack && ParameterInfo != null)
        {
            if (ParameterInfo.DataType.Equals(TypeCode.DateTime))
            {
                ParameterDatePopup.Visible = true;
                ParameterTextBox.Visible = false;
                ParameterListBox.Visible = false;
                ParameterDropDown.Visible = false;
            }
            else if (ParameterInfo.DataType.Equals(TypeCode.Boolean))
            {
                ParameterDatePopup.Visible = false;
                ParameterTextBox.Visible = false;
                ParameterListBox.Visible = false;
                ParameterDropDown.Visible = true;
                // Item values are bool.TrueString and bool.FalseString ("True" and "False"), so a
                // stored or default value must use that spelling for FindByValue to match it.
                ParameterDropDown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.Yes, bool.TrueString));
                ParameterDropDown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.No, bool.FalseString));
            }
            else if (ParameterInfo.ParamValidValues.Count > 0)
            {
                ParameterDatePopup.Visible = false;
                ParameterTextBox.Visible = false;
                // MultiValue picks the list box so several items can be selected; otherwise the
                // single-choice drop-down is shown.
                ParameterListBox.Visible = ParameterInfo.MultiValue;
                ParameterDropDown.Visible = !ParameterInfo.MultiValue;
                if (ParameterInfo.MultiValue)
                {
                    // Lists of more than 20 choices get a fixed height of 10 rows; shorter lists
                    // keep the control's default row count.
                    if (ParameterInfo.ParamValidValues.Count > 20)
                        ParameterListBox.Rows = 10;
                    // Each item shows the dictionary key and carries the value's string form, so
                    // defaults and saved choices are matched against the values, not the keys.
                    foreach (string key in ParameterInfo.ParamValidValues.Keys)
                        ParameterListBox.Items.Add(new ListItem(key, ParameterInfo.ParamValidValues[key].ToString()));
                }
                else
                {
                    foreach (string key in ParameterInfo.ParamValidValues.Keys)
                        ParameterDropDown.Items.Add(new ListItem(key, ParameterInfo.ParamValidValues[key].ToString()));
                }
                // Defaults are applied here; a value stored in the profile, assigned below,
                // replaces this selection.
                if (ParameterInfo.HasDefault)
                {
                    if (ParameterInfo.MultiValue)
                    {
                        foreach (string value in ParameterInfo.DefaultValues)
                        {
                            ListItem item = ParameterListBox.Items.FindByValue(value);
                            if (item != null)
                                item.Selected = true;
                        }
                    }
                    else
                    {
                        ListItem item = ParameterDropDown.Items.FindByValue(ParameterInfo.Default);
                        if (item != null)
                            item.Selected = true;
                    }
                }
            }
            else
            {
                ParameterDatePopup.Visible = false;
                ParameterTextBox.Visible = true;
                ParameterListBox.Visible = false;
                ParameterDropDown.Visible = false;
            }
            Prompt = ParameterInfo.Prompt;
            // Nothing stored for the parameter keeps the defaults.
            if (Page.User.Profile.GetItem(ParameterInfo.Name).Length == 0)
                return;
            if (ParameterInfo.MultiValue)
            {
                // The profile stores multi-value choices as one comma-joined string, so a value
                // that itself contains a comma does not round-trip. Empty entries are dropped, and
                // a value of commas alone keeps the defaults.
                string userValue = Page.User.Profile.GetItem(ParameterInfo.Name);
                // For example, a stored "A,,B," splits into ["A", "B"].
                string[] userValues = userValue.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (userValues.Length > 0)
                    Values = userValues;
            }
            else
            {
                // A single-value parameter passes the raw stored string to the Value setter, which
                // wraps it in a one-element array for the Values setter.
                Value = Page.User.Profile.GetItem(ParameterInfo.Name);
            }
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // Saving only on postbacks keeps the first display of the page from writing back the
        // values it has just loaded.
        if (Page.IsPostBack && ParameterInfo != null)
        {
            Page.User.Profile.SetItem(ParameterInfo.Name, StringValue());
        }
    }

    public string Prompt
    {
        get { return ParameterLabel.Text; }
        set { ParameterLabel.Text = value; }
    }

    public string[] Values
    {
        get
        {
            List<string> parameters = new List<string>();
            // Only the visible editor is read. The list box yields every selected value in item
            // order, each other editor yields one element, and with no editor visible the array is
            // empty.
            if (ParameterListBox.Visible)
            {
                foreach (ListItem item in ParameterListBox.Items)
                    if (item.Selected)
                        parameters.Add(item.Value);
            }
            else if (ParameterDatePopup.Visible)
            {
                // The date is formatted by DateTime.ToString() in the current culture, unlike the
                // invariant yyyy-MM-dd form that StringValue saves.
                parameters.Add(ParameterDatePopup.Date.ToString());
            }
            else if (ParameterDropDown.Visible)
            {
                parameters.Add(ParameterDropDown.SelectedValue);
            }
            else if (ParameterTextBox.Visible)
            {
                parameters.Add(ParameterTextBox.Text);
            }
            return parameters.ToArray();
        }
        set
        {
            // Only the visible editor is written. The list box uses every element of the array;
            // each other editor uses only value[0].
            if (ParameterDatePopup.Visible)
            {
                DateTime tmpDate;
                if (DateTime.TryParse(value[0], out tmpDate))
                    ParameterDatePopup.Date = tmpDate;
            }
            else if (ParameterListBox.Visible)
            {
                // Clearing first makes saved choices replace the defaults rather than add to them:
                // defaults A and B with saved values C and D end with only C and D selected.
                ParameterListBox.ClearSelection();
                ListItem item;
                foreach (string param in value)
                {
                    item = ParameterListBox.Items.FindByValue(param);
                    if (item != null)
                        item.Selected = true;
                }
            }
            else if (ParameterDropDown.Visible)
            {
                ParameterDropDown.ClearSelection();
                ListItem item = ParameterDropDown.Items.FindByValue(value[0]);
                if (item != null) item.Selected = true;
            }
            else if (ParameterTextBox.Visible)
            {
                // Double and Int32 parameters accept only text that parses as that type: "12.5" is
                // kept for Double but ignored for Int32, which leaves the box as it was.
                if (ParameterInfo.DataType.Equals(TypeCode.Double))
                {
                    double valueDouble;
                    if (double.TryParse(value[0], out valueDouble))
                        ParameterTextBox.Text = value[0];
                }
                else if (ParameterInfo.DataType.Equals(TypeCode.Int32))
                {
                    int valueInt;
                    if (int.TryParse(value[0], out valueInt))
                        ParameterTextBox.Text = value[0];
                }
                else
                    ParameterTextBox.Text = value[0];
            }
        }
    }

    public string Value
    {
        get
        {
            // Unlike Values, this checks the date picker before the list box, and for the list box
            // it returns only the first selected value.
            if (ParameterDatePopup.Visible)
            {
                return ParameterDatePopup.Date.ToString();
            }
            else if (ParameterDropDown.Visible)
            {
                return ParameterDropDown.SelectedValue;
            }
            else if (ParameterTextBox.Visible)
            {
                return ParameterTextBox.Text;
            }
            else if (ParameterListBox.Visible)
            {
                return ParameterListBox.SelectedValue;
            }
            return string.Empty;
        }
        set { Values = new string[] { value }; }
    }


    /// <summary>
    /// Builds the string kept in the profile for this parameter, which Page_Load reads back on a
    /// later first request.
    /// </summary>
    private string StringValue()
    {
        if (ParameterDatePopup.Visible)
        {
            // Dates are saved in the invariant yyyy-MM-dd form, which DateTime.TryParse in the
            // Values setter reads back when the page is next loaded.
            return ParameterDatePopup.Date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (ParameterDropDown.Visible)
        {
            return ParameterDropDown.SelectedValue;
        }
        else if (ParameterListBox.Visible)
        {
            List<string> pl = new List<string>();
            foreach (ListItem item in ParameterListBox.Items)
            {
                // Duplicate values are saved once: selected items with values 1, 2 and 1 give
                // "1,2".
                if (item.Selected && !pl.Contains(item.Value))
                    pl.Add(item.Value);
            }
            return String.Join(",", pl.ToArray());
        }
        else if (ParameterTextBox.Visible)
        {
            return ParameterTextBox.Text;
        }
        return string.Empty;
    }
}

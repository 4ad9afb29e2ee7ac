using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Messages;

/// <summary>
/// A date text box with a calendar that a button shows or hides. Picking a day fills the box and
/// hides the calendar; the validator fails an empty or unparsable date.
/// </summary>
public class DatePopup : UserControl
{
    public delegate void MonthChangedHandler(object sender, MonthChangedEventArgs e);
    public delegate void SelectionChangedHandler(object sender, EventArgs e);

    public event MonthChangedHandler MonthChanged;
    public event SelectionChangedHandler SelectionChanged;

    protected TextBox DateTextBox;
    protected Button CalendarButton;
    protected CustomValidator DateValidator;
    protected Calendar DateCalendar;

    /// <summary>
    /// The text in the current culture; DateTime.MinValue when it does not parse.
    /// </summary>
    public DateTime Date
    {
        get
        {
            DateTime date;
            if (!DateTime.TryParse(DateTextBox.Text, out date))
                return DateTime.MinValue;
            return date;
        }
        set { DateTextBox.Text = value.ToString("d"); }
    }

    public TextBox TextBox
    {
        get { return DateTextBox; }
    }

    public CustomValidator CustomServerValidator
    {
        get { return DateValidator; }
    }

    protected void CalendarButton_Click(object sender, EventArgs e)
    {
        DateCalendar.Visible = !DateCalendar.Visible;
        if (DateCalendar.Visible && Date != DateTime.MinValue)
        {
            DateCalendar.SelectedDate = Date;
            DateCalendar.VisibleDate = Date;
        }
    }

    protected void DateCalendar_VisibleMonthChanged(object sender, MonthChangedEventArgs e)
    {
        if (MonthChanged != null)
            MonthChanged(this, e);
    }

    protected void DateCalendar_SelectionChanged(object sender, EventArgs e)
    {
        Date = DateCalendar.SelectedDate;
        DateCalendar.Visible = false;
        if (SelectionChanged != null)
            SelectionChanged(this, e);
    }

    protected void DateValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        DateTime date;
        args.IsValid = DateTime.TryParse(args.Value, out date);
        if (!args.IsValid)
            DateValidator.ErrorMessage = WebLabels.InvalidDate;
    }
}

using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Interface;
using IBM.TUAM.Reporting;

/// <summary>
/// The example: the host's parameter page for a report whose parameters the query value
/// "parameters" names. Run lists what the report would receive.
/// </summary>
public class _Default : IBM.TUAM.Web.ReportPage
{
    protected PlaceHolder ParameterPlaceHolder;
    protected Button RunButton;
    protected BulletedList ReportValues;
    protected BulletedList ReportLinks;

    protected void Page_Init(object sender, EventArgs e)
    {
        DataTable reportParameters = DataCollection.SelectReportParameters();
        string parameters = Request.QueryString["parameters"];
        if (string.IsNullOrEmpty(parameters))
        {
            ListLinks(reportParameters);
            return;
        }
        ReportParameters.AddRange(parameters.Split(','));
        foreach (string name in ReportParameters)
        {
            // A control of that name, else the generic control for a ReportParameter row of that
            // name, else nothing: the report has the parameter but no control shows it.
            string path = "~/src/" + name + ".ascx";
            Control control = null;
            if (File.Exists(Server.MapPath(path)))
                control = LoadControl(path);
            foreach (DataRow row in reportParameters.Rows)
            {
                if (control == null && row["Name"].Equals(name))
                {
                    ReportParameterControlDefault generic = (ReportParameterControlDefault)LoadControl("~/src/ParameterControl.ascx");
                    generic.ParameterInfo = new ReportParameterInfo(row);
                    control = generic;
                }
            }
            if (control != null)
            {
                control.ID = name;
                ParameterPlaceHolder.Controls.Add(control);
            }
        }
    }

    /// <summary>
    /// A link for each parameter control and each generic report parameter.
    /// </summary>
    private void ListLinks(DataTable reportParameters)
    {
        RunButton.Visible = false;
        string[] files = Directory.GetFiles(Server.MapPath("~/src"), "*.ascx");
        Array.Sort(files);
        foreach (string file in files)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (name != "DatePopup" && name != "ParameterControl")
                ReportLinks.Items.Add(new ListItem(name, "Default.aspx?parameters=" + name));
        }
        foreach (DataRow row in reportParameters.Rows)
            ReportLinks.Items.Add(new ListItem(row["Name"].ToString(), "Default.aspx?parameters=" + row["Name"]));
    }

    protected void RunButton_Click(object sender, EventArgs e)
    {
        if (!IsValid)
            return;
        foreach (Control control in ParameterPlaceHolder.Controls)
        {
            parameters_ParameterControl generic = control as parameters_ParameterControl;
            if (generic != null)
                ReportValues.Items.Add(generic.ParameterInfo.Name + " = " + string.Join(",", generic.Values));
            for (Type type = control.GetType(); type != null; type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (property.IsDefined(typeof(ReportAttribute), false))
                        ReportValues.Items.Add(property.Name + " = " + ReportValue(property, control));
                }
            }
        }
    }

    /// <summary>
    /// The property's value as text; empty when its getter throws, as Ident1's do with no
    /// identifiers.
    /// </summary>
    private static string ReportValue(PropertyInfo property, Control control)
    {
        try
        {
            return Convert.ToString(property.GetValue(control, null));
        }
        catch (TargetInvocationException)
        {
            return string.Empty;
        }
    }
}

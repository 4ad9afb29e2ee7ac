// Stand-in for the reporting host: a report parameter's definition, from table ReportParameter.
using System;
using System.Collections.Specialized;
using System.Data;

namespace IBM.TUAM.Interface
{
    /// <summary>
    /// Read from a row of table ReportParameter. DefaultValue holds the default values joined with
    /// commas; ValidValues holds "label=value" pairs joined with semicolons, in their order.
    /// </summary>
    public class ReportParameterInfo
    {
        private readonly string name;
        private readonly string prompt;
        private readonly TypeCode dataType;
        private readonly bool multiValue;
        private readonly string[] defaultValues;
        private readonly OrderedDictionary paramValidValues = new OrderedDictionary();

        public ReportParameterInfo(DataRow row)
        {
            name = row["Name"].ToString();
            prompt = row["Prompt"].ToString();
            dataType = (TypeCode)Enum.Parse(typeof(TypeCode), row["DataType"].ToString());
            multiValue = (bool)row["MultiValue"];
            defaultValues = row["DefaultValue"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string pair in row["ValidValues"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] labelValue = pair.Split('=');
                paramValidValues.Add(labelValue[0], labelValue[1]);
            }
        }

        public string Name
        {
            get { return name; }
        }

        public string Prompt
        {
            get { return prompt; }
        }

        public TypeCode DataType
        {
            get { return dataType; }
        }

        public bool MultiValue
        {
            get { return multiValue; }
        }

        public bool HasDefault
        {
            get { return defaultValues.Length > 0; }
        }

        public string Default
        {
            get { return HasDefault ? defaultValues[0] : string.Empty; }
        }

        public string[] DefaultValues
        {
            get { return defaultValues; }
        }

        /// <summary>
        /// Label to value, in the order the parameter lists them.
        /// </summary>
        public OrderedDictionary ParamValidValues
        {
            get { return paramValidValues; }
        }
    }
}

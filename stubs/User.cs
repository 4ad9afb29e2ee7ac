// Stand-in for the reporting host: the signed-in user, looked up in table User of stubs/Data.xml.
using System;
using System.Data;
using IBM.TUAM.Data.DataSetTableAdapters;
using IBM.TUAM.Web;

namespace IBM.TUAM.AccessControl
{
    /// <summary>
    /// A user of the data, or, for a name the data lacks, a user of that name with no role and no
    /// account structure.
    /// </summary>
    public class User
    {
        private readonly string name;
        private readonly string accountStructure = string.Empty;
        private readonly bool admin;
        private readonly UserProfile profile;

        public User(string name)
        {
            this.name = name ?? string.Empty;
            foreach (DataRow row in DataSetReader.Read().Tables["User"].Rows)
            {
                if (row["Name"].Equals(this.name))
                {
                    accountStructure = row["AccountStructure"].ToString();
                    admin = (bool)row["Admin"];
                }
            }
            profile = new UserProfile(this.name);
        }

        public string Name
        {
            get { return name; }
        }

        public string AccountStructure
        {
            get { return accountStructure; }
        }

        public UserProfile Profile
        {
            get { return profile; }
        }

        public bool IsInRole(string role)
        {
            return admin && role == "Admin";
        }
    }
}

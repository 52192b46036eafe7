// Stand-in for System.Data.OleDb (Mono's OleDb classes are not implemented): compiled as linked source
// into the projects that name these types, where it takes the place of System.Data's own (CS0436).
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>Builds an OLE DB connection string ("Provider=…;Data Source=…").</summary>
    public class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OleDbConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DataSource
        {
            get { return TryGetValue("Data Source", out object value) ? value as string : ""; }
            set { this["Data Source"] = value; }
        }
    }
}

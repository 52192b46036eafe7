// Stand-in for System.Data.OleDb (Mono's OleDb classes are not implemented): compiled as linked source
// into the projects that name these types, where it takes the place of System.Data's own (CS0436).
namespace System.Data.OleDb
{
    /// <summary>A connection to a data file through the Access engine stand-in (stubs/AccessEngine).</summary>
    public class OleDbConnection : AccessEngine.AccessConnection
    {
        public OleDbConnection(string connectionString) : base(connectionString)
        {
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand { Connection = this };
        }
    }
}

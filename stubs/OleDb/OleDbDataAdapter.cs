// Stand-in for System.Data.OleDb (Mono's OleDb classes are not implemented): compiled as linked source
// into the projects that name these types, where it takes the place of System.Data's own (CS0436).
namespace System.Data.OleDb
{
    /// <summary>Fills DataSets through the Access engine stand-in.</summary>
    public class OleDbDataAdapter : AccessEngine.AccessDataAdapter
    {
    }
}

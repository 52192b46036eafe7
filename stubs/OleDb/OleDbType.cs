// Stand-in for System.Data.OleDb (Mono's OleDb classes are not implemented): compiled as linked source
// into the projects that name these types, where it takes the place of System.Data's own (CS0436).
namespace System.Data.OleDb
{
    /// <summary>The OLE DB parameter types the data layer uses.</summary>
    public enum OleDbType
    {
        BigInt = 20,
        Boolean = 11,
        Date = 7,
        Double = 5,
        Integer = 3,
        SmallInt = 2,
        WChar = 130
    }
}

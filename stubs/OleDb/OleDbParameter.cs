// Stand-in for System.Data.OleDb (Mono's OleDb classes are not implemented): compiled as linked source
// into the projects that name these types, where it takes the place of System.Data's own (CS0436).
namespace System.Data.OleDb
{
    /// <summary>A command parameter of the Access engine stand-in, typed by OleDbType; the engine binds
    /// parameters by position, as OLE DB does.</summary>
    public class OleDbParameter : AccessEngine.AccessParameter
    {
        private OleDbType _oleDbType = OleDbType.WChar;

        public OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
            Size = size;
        }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
            // Values of any other type, decimal among them, keep WChar, where System.Data.OleDb
            // infers a matching type from the value.
            if (value is int) OleDbType = OleDbType.Integer;
            else if (value is short) OleDbType = OleDbType.SmallInt;
            else if (value is long) OleDbType = OleDbType.BigInt;
            else if (value is bool) OleDbType = OleDbType.Boolean;
            else if (value is double) OleDbType = OleDbType.Double;
            else if (value is DateTime) OleDbType = OleDbType.Date;
        }

        public OleDbType OleDbType
        {
            get { return _oleDbType; }
            set { _oleDbType = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (_oleDbType)
                {
                    case OleDbType.BigInt: return DbType.Int64;
                    case OleDbType.Boolean: return DbType.Boolean;
                    case OleDbType.Date: return DbType.DateTime;
                    case OleDbType.Double: return DbType.Double;
                    case OleDbType.Integer: return DbType.Int32;
                    case OleDbType.SmallInt: return DbType.Int16;
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int64: _oleDbType = OleDbType.BigInt; break;
                    case DbType.Boolean: _oleDbType = OleDbType.Boolean; break;
                    case DbType.Date: case DbType.DateTime: _oleDbType = OleDbType.Date; break;
                    case DbType.Double: _oleDbType = OleDbType.Double; break;
                    case DbType.Int32: _oleDbType = OleDbType.Integer; break;
                    case DbType.Int16: _oleDbType = OleDbType.SmallInt; break;
                    // Any other DbType, Decimal or Guid among them, becomes WChar, where
                    // System.Data.OleDb maps it to its own matching OleDbType.
                    default: _oleDbType = OleDbType.WChar; break;
                }
            }
        }

        public override void ResetDbType()
        {
            _oleDbType = OleDbType.WChar;
        }
    }
}

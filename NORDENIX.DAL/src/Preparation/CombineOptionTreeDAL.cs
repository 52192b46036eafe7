using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Preparation;

namespace NORDENIX.DAL.Preparation
{
    /// <summary>
    /// Data access for combine option tree rows; reads go through stored procedures, while the
    /// insert builds its own SQL text on the transaction's connection.
    /// </summary>
    public class CombineOptionTreeDAL : BaseDAL
    {
        private const string _SPGetCombineOptionTrees = "AccessControl_GetCombineOptionTreesByCombineOptionCodes";
        private const string _SPGetCombineOptionTreesByCombineOptionCode = "AccessControl_GetCombineOptionTreesByCombineOptionCode";
        private const string _SPUpdateCombineOptionTree = "AccessControl_UpdateCombineOptionTree";
        private const string _SPDeleteCombineOptionTree = "AccessControl_DeleteCombineOptionTree";

        /// <summary>
        /// Each call returns the database from the shared base helper; callers pass it back into
        /// the methods below.
        /// </summary>
        public Database CreateDB()
        {
            return CreateMainDB();
        }

        /// <summary>
        /// The value is passed through untrimmed, so callers that want trimming must trim before
        /// calling, as the public methods here do.
        /// </summary>
        public static OleDbParameter CreateCombineOptionCodeDbParameter(string combineOptionCode)
        {
            return new OleDbParameter("@Combine_Option_Code", OleDbType.WChar, 20)
            {
                Value = combineOptionCode
            };
        }

        /// <summary>
        /// Unlike the public overloads, this path does not trim the code, so the update matches on
        /// the value exactly as the object holds it.
        /// </summary>
        private OleDbParameter CreateCombineOptionCodeDbParameter(CombineOptionTree combineOptionTree)
        {
            return CreateCombineOptionCodeDbParameter(combineOptionTree.CombineOptionCode);
        }

        /// <summary>
        /// The value is not trimmed or null-checked; a code longer than 10 characters does not fit
        /// the declared parameter size.
        /// </summary>
        private OleDbParameter CreateElectiveSubjectCodeDbParameter(CombineOptionTree combineOptionTree)
        {
            return new OleDbParameter("@Elective_Subject_Code", OleDbType.WChar, 10)
            {
                Value = combineOptionTree.ElectiveSubjectCode
            };
        }

        /// <summary>
        /// Adds an unnamed parameter; with OleDb the "?" placeholders are bound by position, so the
        /// order of these calls must match the column list.
        /// </summary>
        private static void AddValueParameter(DbCommand command, object value)
        {
            var parameter = command.CreateParameter();
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// Get combine option tree.
        /// </summary>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>A DataTable containing all combine option tree in database.</returns>
        public DataTable GetCombineOptionTrees(Database database)
        {
            // The procedure takes no parameters; only the first result table is returned.
            var dbCommand = database.GetStoredProcCommand(_SPGetCombineOptionTrees);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// The code is trimmed before binding, so a null code throws before any database call.
        /// </summary>
        public DataTable GetCombineOptionTreesByCombineOptionCode(string combineOptionCode, Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetCombineOptionTreesByCombineOptionCode);
            dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(combineOptionCode.Trim()));

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Get combineOptionTree by combine option code.
        /// </summary>
        /// <param name="combineOptionCode">Contains the combine option code.</param>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <returns>A CombineOptionTree containing the first row from database whose code is the same as parameter combineOptionCode.</returns>
        public CombineOptionTree GetCombineOptionTreeByCombineOptionCode(string combineOptionCode, Database database)
        {
            var dbCommand = database.GetStoredProcCommand(_SPGetCombineOptionTreesByCombineOptionCode);
            dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(combineOptionCode.Trim()));

            var dt = database.ExecuteDataSet(dbCommand).Tables[0];

            // When several rows match, only the first one is used and the rest are ignored.
            if (dt.Rows.Count > 0)
            {
                // assign the found CombineOptionTree information to the return object.
                return new CombineOptionTree(dt.Rows[0]["Combine_Option_Code"].ToString(),
                                             dt.Rows[0]["Elective_Subject_Code"].ToString());
            }
            else
            {
                // the specified CombineOptionTree is not found then return null object.
                return null;
            }
        }

        /// <summary>
        /// Needs an open transaction; the command is created on its connection, so a null
        /// transaction throws before anything is written.
        /// </summary>
        public bool InsertCombineOptionTree(CombineOptionTree combineOptionTree, Database database, DbTransaction dbTransaction)
        {
            var insertSQL = new StringBuilder();
            insertSQL.Append("INSERT INTO Combine_Option_Tree");
            insertSQL.Append("(");
            insertSQL.Append("   Combine_Option_Code,");
            insertSQL.Append("   Elective_Subject_Code, ");
            insertSQL.Append("   CreatedBy,");
            insertSQL.Append("   CreatedDate,");
            insertSQL.Append("   LastUpdatedBy,");
            insertSQL.Append("   LastUpdatedDate");
            insertSQL.Append(")");
            // The fragments have no separating whitespace, so the closing parenthesis runs
            // straight into VALUES; keep any edits consistent with that text.
            insertSQL.Append("VALUES");
            insertSQL.Append("(");
            insertSQL.Append("   ?,");
            insertSQL.Append("   ?, ");
            insertSQL.Append("   ?, ");
            insertSQL.Append("   ?, ");
            insertSQL.Append("   ?, ");
            insertSQL.Append("   ? ");
            insertSQL.Append(")");

            var cmd = dbTransaction.Connection.CreateCommand();
            cmd.CommandText = insertSQL.ToString();
            cmd.Transaction = dbTransaction;
            // Null codes are stored as empty strings rather than database nulls.
            AddValueParameter(cmd, combineOptionTree.CombineOptionCode ?? string.Empty);
            AddValueParameter(cmd, combineOptionTree.ElectiveSubjectCode ?? string.Empty);
            // The creator and last updater are both the operating system user running this
            // process, not an application login.
            AddValueParameter(cmd, Environment.UserName ?? string.Empty);
            // Dates are sent as text in yyyy-MM-dd HH:mm:ss form, for example 2000-01-31 08:05:09;
            // the two calls to DateTime.Now can differ if a second passes between them.
            AddValueParameter(cmd, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            AddValueParameter(cmd, Environment.UserName ?? string.Empty);
            AddValueParameter(cmd, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            // if the data inserted into database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(cmd, dbTransaction) == 1;
        }
        /// <summary>
        /// Update a specified combineOptionTree in the database.
        /// </summary>
        /// <param name="combineOptionTree">Contains the information of combineOptionTree which needs to update.</param>
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool UpdateCombineOptionTree(CombineOptionTree combineOptionTree, Database database, DbTransaction dbTransaction)
        {
            var dbCommand = database.GetStoredProcCommand(_SPUpdateCombineOptionTree);
            // The audit fields come from the base helper, so the procedure must accept them after
            // the two code parameters.
            dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(combineOptionTree));
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(combineOptionTree));
            AddCommonField(dbCommand);

            // if the data updated to database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }
        /// <summary>
        /// delete a specified combineOptionTree in the database.
        /// </summary>
        /// <param name="combineOptionCode">Contains the CombineOptionTree code.</param>     
        /// <param name="database">Contains a reference to my database connection.</param>
        /// <param name="dbTransaction">Contains the DbTransaction for the database.</param>        
        public bool DeleteCombineOptionTree(string combineOptionCode, Database database, DbTransaction dbTransaction)
        {
            var dbCommand = database.GetStoredProcCommand(_SPDeleteCombineOptionTree);
            // Returns false when nothing matched.
            dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(combineOptionCode.Trim()));

            // if the data deleted to database successfully then returns true;
            // otherwise return false.           
            return database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1;
        }
    }
}

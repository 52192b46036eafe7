/*
 * Stores and reads combine option records and their option tree rows. The reads, the update and
 * the delete each run a named stored procedure on the caller's Database. Reads return the first
 * table of ExecuteDataSet, and writes compare the ExecuteNonQuery count to 1. Insert works
 * differently: it builds an INSERT text command on the transaction's own connection and binds the
 * codes, description and user name as positional OLE DB parameters. The subject count and both
 * timestamps are written into the SQL text instead. The parameter factories are public and static
 * and, unlike those in the other DAL classes shown, do not trim.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Preparation;

namespace NORDENIX.DAL.Preparation
{
    public class CombineOptionDAL : BaseDAL
    {
        #region Stored Procedure

        private const string _SPGetCombineOptions = "AccessControl_GetCombineOptions";
        private const string _SPGetCombineOptionByCombineOptionCode = "AccessControl_GetCombineOptionByCombineOptionCode";
        private const string _SPGetCombineOptionTreesByCombineOptionCode = "AccessControl_GetCombineOptionTreesByCombineOptionCode";
        private const string _SPGetCombineOptionTreesByCombineOptionCodes = "AccessControl_GetCombineOptionTreesByCombineOptionCodes";
        private const string _SPUpdateCombineOption = "AccessControl_UpdateCombineOption";
        private const string _SPDeleteCombineOption = "AccessControl_DeleteCombineOption";

        #endregion

        /// <summary>
        /// Hides the inherited CreateDB with new; a call through a BaseDAL-typed reference still
        /// reaches the base member.
        /// </summary>
        public new Database CreateDB()
        {
            return BaseDAL.CreateMainDB();
        }
        #region "OleDbParameter"

        /// <summary>
        /// Size 20 for the code. The value is passed exactly as given, so trimming is up to the
        /// caller, as GetCombineOptionByCombineOptionCode and DeleteCombineOption do before
        /// calling.
        /// </summary>
        public static OleDbParameter CreateCombineOptionCodeDbParameter(string combineOptionCode)
        {
            return new OleDbParameter("@Combine_Option_Code", OleDbType.WChar, 20)
            {
                Value = combineOptionCode
            };
        }
        public static OleDbParameter CreateCombineOptionCodeDbParameter(CombineOption combineOption)
        {
            return CreateCombineOptionCodeDbParameter(combineOption.CombineOptionCode);
        }
        /// <summary>
        /// Option code as given, with a 10-character Size; no trimming.
        /// </summary>
        public static OleDbParameter CreateOptionCodeDbParameter(CombineOption combineOption)
        {
            return new OleDbParameter("@Option_Code", OleDbType.WChar, 10)
            {
                Value = combineOption.OptionCode
            };
        }
        /// <summary>
        /// Description is capped by Size at 255 characters.
        /// </summary>
        public static OleDbParameter CreateDescriptionDbParameter(CombineOption combineOption)
        {
            return new OleDbParameter("@Description", OleDbType.WChar, 255)
            {
                Value = combineOption.Description
            };
        }
        public static OleDbParameter CreateSubjectCountDbParameter(CombineOption combineOption)
        {
            return new OleDbParameter("@Subject_Count", OleDbType.Integer, 20)
            {
                Value = combineOption.SubjectCount
            };
        }

        #endregion

        /// <summary>
        /// Return the data table of CombineOption from CombineOption table
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public DataTable GetCombineOptions(Database database)
        {
            // No parameters; returns the first table of the result only.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetCombineOptions);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }
		
		/// <summary>
        /// Return a CombineOption object from CombineOption table
        /// </summary>
        /// <param name="combineOptionCode"></param>
        /// <param name="database"></param>
        /// <returns></returns>
        public CombineOption GetCombineOptionByCombineOptionCode(string combineOptionCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetCombineOptionByCombineOptionCode);
            // The code is trimmed here because the factory does not trim; a null argument throws
            // at Trim.
            dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(combineOptionCode.Trim()));

            DataTable dt = database.ExecuteDataSet(dbCommand).Tables[0];
            // Only the first row is used, and no rows yields null. Text columns become empty
            // strings on DBNull through ToString, but Convert.ToInt32 throws InvalidCastException
            // if Subject_Count is DBNull.
            if (dt.Rows.Count > 0)
		    {
			    return new CombineOption(dt.Rows[0]["Combine_Option"].ToString(),
                                            dt.Rows[0]["Option_Code"].ToString(),
                                            dt.Rows[0]["Description"].ToString(),
                                            Convert.ToInt32(dt.Rows[0]["Subject_Count"]));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Return the data table of CombineOptionTree from CombineOptionTree table
        /// </summary>
        /// <param name="combineOptionCode"></param>
        /// <param name="database"></param>
        /// <returns></returns>
        public DataTable GetCombineOptionTreesByCombineOptionCode(string combineOptionCode, Database database)
        {
            // Returns every tree row the procedure yields for one trimmed code, with no filtering
            // in code.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetCombineOptionTreesByCombineOptionCode);
            dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(combineOptionCode.Trim()));

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Return the data table of CombineOptionTree from CombineOptionTree table
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public DataTable GetCombineOptionTreesByCombineOptionCodes(Database database)
        {
            // Takes no code at all; all tree rows come back in the first table.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetCombineOptionTreesByCombineOptionCodes);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Insert the CombineOption record to CombineOption table
        /// </summary>
        /// <param name="combineOption"></param>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        public bool InsertCombineOption(CombineOption combineOption, Database database, DbTransaction dbTransaction)
        {
            // Builds a positional INSERT in which the ? markers are bound in the order the
            // parameters are added below, not by name. The five Add calls must therefore stay in
            // the order Combine_Option_Code, Description, Option_Code, CreatedBy, LastUpdatedBy.
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("INSERT INTO Combine_Option");
            sbSql.Append("(");
            sbSql.Append("   Combine_Option_Code,");
            sbSql.Append("   Description,");
            sbSql.Append("   Option_Code,");
            sbSql.Append("   Subject_Count,");
            sbSql.Append("   CreatedBy,");
            sbSql.Append("   CreatedDate,");
            sbSql.Append("   LastUpdatedBy,");
            sbSql.Append("   LastUpdatedDate");
            sbSql.Append(")");
            sbSql.Append("VALUES");
            sbSql.Append("(");
            sbSql.Append("   ?,");
            sbSql.Append("   ?,");
            sbSql.Append("   ?,");
            // The subject count goes into the SQL text as a literal rather than a parameter; for
            // example, a count of 4 puts "4, " between the Option_Code marker and the CreatedBy
            // marker.
            sbSql.Append("    " + combineOption.SubjectCount.ToString() + ", ");
            
            sbSql.Append("   ?, ");
            // CreatedDate is the local clock formatted as a quoted yyyy-MM-dd HH:mm:ss literal;
            // LastUpdatedDate reads the clock again two lines below.
            sbSql.Append("   '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "', ");
            sbSql.Append("   ?, ");
            sbSql.Append("   '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' ");
            sbSql.Append(")");
            
            // The command comes from the transaction's connection and is enlisted in it, so
            // dbTransaction must not be null and its connection must be open; database is used
            // only to execute.
            DbCommand dbCommand = dbTransaction.Connection.CreateCommand();
            dbCommand.CommandText = sbSql.ToString();
            dbCommand.Transaction = dbTransaction;
            // ?? string.Empty turns null text into an empty string, so each marker always gets a
            // value.
            dbCommand.Parameters.Add(new OleDbParameter("@Combine_Option_Code", OleDbType.WChar) { Value = combineOption.CombineOptionCode ?? string.Empty });
            dbCommand.Parameters.Add(new OleDbParameter("@Description", OleDbType.WChar) { Value = combineOption.Description ?? string.Empty });
            dbCommand.Parameters.Add(new OleDbParameter("@Option_Code", OleDbType.WChar) { Value = combineOption.OptionCode ?? string.Empty });
            // The audit user is the OS account running the process, and it is set here in the text
            // command rather than through AddCommonField.
            dbCommand.Parameters.Add(new OleDbParameter("@CreatedBy", OleDbType.WChar) { Value = System.Environment.UserName ?? string.Empty });
            dbCommand.Parameters.Add(new OleDbParameter("@LastUpdatedBy", OleDbType.WChar) { Value = System.Environment.UserName ?? string.Empty });

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // One inserted row is success; any other count gives false.
            return (result == 1);
        }

        /// <summary>
        /// Update the CombineOption record to CombineOption table
        /// </summary>
        /// <param name="combineOption"></param>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        public bool UpdateCombineOption(CombineOption combineOption, Database database, DbTransaction dbTransaction)
        {
            // Parameters go in the order combine code, option code, description, subject count,
            // then AddCommonField's fields. Because none are trimmed, stored values keep any
            // padding the entity carries.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateCombineOption);
            dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(combineOption));
            dbCommand.Parameters.Add(CreateOptionCodeDbParameter(combineOption));
            dbCommand.Parameters.Add(CreateDescriptionDbParameter(combineOption));
            dbCommand.Parameters.Add(CreateSubjectCountDbParameter(combineOption));
            AddCommonField(dbCommand);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            return (result == 1);
        }

        /// <summary>
        /// Delete the CombineOption record to CombineOption table
        /// </summary>
        /// <param name="combineOptionCode"></param>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
		public bool DeleteCombineOption(string combineOptionCode, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteCombineOption);
            // Trimmed before use; exactly one deleted row is required, so a code that matches
            // nothing returns false.
            dbCommand.Parameters.Add(CreateCombineOptionCodeDbParameter(combineOptionCode.Trim()));

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            return (result == 1);
        }
    }
}

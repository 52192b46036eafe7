/*
 * Saves and reloads time block results and the assignments of subject groups to blocks within
 * them. Every method runs one stored procedure on the caller's Database. Reads return the first
 * table, inserts and the update succeed on exactly one affected row, and the deletes succeed on
 * any count of zero or more. Parameters come from four generic static factories that take the
 * parameter name, so each call site names its own field. Results and assignments are both keyed on
 * Block_Result_ID, and each has a delete-all and a delete-by-ID call.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Timeblock;

namespace NORDENIX.DAL.Timeblock
{
    public class TimeBlockResultDAL : BaseDAL
    {
        #region Stored Procedure

        private const string _SPCreateBlockResult = "AccessControl_InsertBlockResult";
        private const string _SPCreateBlockAssignment = "AccessControl_InsertBlockAssignment";      
        private const string _SPGetBlockResult = "AccessControl_GetBlockResults";
        private const string _SPGetBlockAssignment = "AccessControl_GetBlockAssignments";
        private const string _SPUpdateBlockResult = "AccessControl_UpdateBlockResult";
        private const string _SPDeleteAllBlockResult = "AccessControl_DeleteAllBlockResults";
        private const string _SPDeleteAllBlockAssignment = "AccessControl_DeleteAllBlockAssignments";
        private const string _SPDeleteBlockResult = "AccessControl_DeleteBlockResult";
        private const string _SPDeleteBlockAssignment = "AccessControl_DeleteBlockAssignment";

        #endregion

        #region "OleDbParameter"

        /// <summary>
        /// Hides the inherited CreateDB with new; a BaseDAL-typed reference still reaches the base
        /// member.
        /// </summary>
        public new Database CreateDB()
        {
            return BaseDAL.CreateMainDB();
        }

        /// <summary>
        /// Generic factories: the caller supplies the parameter name, and values are sent
        /// untrimmed.
        /// </summary>
        public static OleDbParameter CreateIntDbParameter(string paraName, int value)
        {
            return new OleDbParameter(paraName, OleDbType.Integer)
            {
                Value = value
            };
        }

        /// <summary>
        /// maxLen becomes the parameter Size, which limits the characters sent.
        /// </summary>
        public static OleDbParameter CreateStringDbParameter(string paraName, string value, int maxLen)
        {
            return new OleDbParameter(paraName, OleDbType.WChar, maxLen)
            {
                Value = value
            };
        }

        /// <summary>
        /// A null double becomes DBNull.Value so the column is written as SQL NULL. The cast to
        /// object lets both branches of ?: share one type: Rating null sends DBNull, and 3.5 sends
        /// 3.5.
        /// </summary>
        public static OleDbParameter CreateDoubleDbParameter(string paraName, double? value)
        {
            return new OleDbParameter(paraName, OleDbType.Double)
            {
                Value = value == null ? (object)DBNull.Value : value
            };
        }

        public static OleDbParameter CreateBooleanDbParameter(string paraName, bool value)
        {
            return new OleDbParameter(paraName, OleDbType.Boolean)
            {
                Value = value
            };
        }

        #endregion

        /// <summary>
        /// Return the data table of TimeBlockResult from TimeBlockResult table
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public DataTable GetBlockResults(Database database)
        {
            // Returns all block results in the first table; no filter is applied.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetBlockResult);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Return the data table of TimeBlockAssignment from TimeBlockAssignment table
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>

        public DataTable GetBlockAssignments(Database database)
        {
            // Returns all assignments in the first table; no filter is applied.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetBlockAssignment);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Insert the TimeBlockResult record to TimeBlockResult table
        /// </summary>
        /// <param name="tbResult"></param>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        public bool InsertBlockResult(TimeBlockResult tbResult, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPCreateBlockResult);
            // The ID comes from the entity rather than from the database. InsertBlockAssignment
            // sends BlockResultID under the same parameter name, which is how an assignment refers
            // to its result.
            dbCommand.Parameters.Add(CreateIntDbParameter("@Block_Result_ID", tbResult.Id));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Block_Result_Name", tbResult.Name, 255));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Algorithm_Choice", tbResult.AlgorithmChoice, 1));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Subject_Group_Distribution", tbResult.SubjectGroupDistribution, 1));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Compulsory_Block", tbResult.CompulsoryBlock, 100));
            dbCommand.Parameters.Add(CreateDoubleDbParameter("@Satisfaction_Rate", tbResult.SatisfactionRate));
            dbCommand.Parameters.Add(CreateDoubleDbParameter("@Rating", tbResult.Rating));
            // The Status enum is sent as its integer text in a one-character string; for example,
            // a member with value 2 goes as "2".
            dbCommand.Parameters.Add(CreateStringDbParameter("@Status", ((int)tbResult.Status).ToString(), 1));
            AddCommonField(dbCommand);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            return (result == 1);
        }

        /// <summary>
        /// Insert the TimeBlockAssignment record to TimeBlockAssignment table
        /// </summary>
        /// <param name="tbAssignment"></param>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        public bool InsertBlockAssignment(TimeBlockAssignment tbAssignment, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPCreateBlockAssignment);
            dbCommand.Parameters.Add(CreateIntDbParameter("@Block_Result_ID", tbAssignment.BlockResultID));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Subject_Group_Code", tbAssignment.SubjectGroupCode, 10));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Block_Code", tbAssignment.BlockCode, 10));
            // Pinned is sent as an OLE DB Boolean after the group and block codes, then
            // AddCommonField appends its fields.
            dbCommand.Parameters.Add(CreateBooleanDbParameter("@Pinned", tbAssignment.Pinned));
            AddCommonField(dbCommand);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // Exactly one inserted assignment row is success.
            return (result == 1);
        }

        public bool UpdateBlockResult(TimeBlockResult tbResult, Database database, DbTransaction dbTransaction)
        {
            // Sends the same eight parameters in the same order as InsertBlockResult, ID first, so
            // the procedure can locate the row by Block_Result_ID.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateBlockResult);
            dbCommand.Parameters.Add(CreateIntDbParameter("@Block_Result_ID", tbResult.Id));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Block_Result_Name", tbResult.Name, 255));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Algorithm_Choice", tbResult.AlgorithmChoice, 1));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Subject_Group_Distribution", tbResult.SubjectGroupDistribution, 1));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Compulsory_Block", tbResult.CompulsoryBlock, 100));
            dbCommand.Parameters.Add(CreateDoubleDbParameter("@Satisfaction_Rate", tbResult.SatisfactionRate));
            dbCommand.Parameters.Add(CreateDoubleDbParameter("@Rating", tbResult.Rating));
            dbCommand.Parameters.Add(CreateStringDbParameter("@Status", ((int)tbResult.Status).ToString(), 1));
            AddCommonField(dbCommand);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // An ID that matches no row returns 0 and false.
            return (result == 1);
        }

        public bool DeleteAllTimeBlockResult(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllBlockResult);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // Uses >= 0, so emptying an already empty table still returns true, while -1 gives
            // false.
            return (result >= 0);
        }

        public bool DeleteAllTimeBlockAssignment(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllBlockAssignment);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // Same rule as the result delete-all: 0 rows removed is still true.
            return (result >= 0);
        }

        /// <summary>
        /// Takes the whole result but sends only its Id; deleting 0 rows still counts as success.
        /// </summary>
        public bool DeleteTimeBlockResult(TimeBlockResult tbResult, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteBlockResult);
            dbCommand.Parameters.Add(CreateIntDbParameter("@Block_Result_ID", tbResult.Id));

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            return (result >= 0);
        }

        public bool DeleteTimeBlockAssignment(TimeBlockResult tbResult, Database database, DbTransaction dbTransaction)
        {
            // Removes assignments by the result's Id under @Block_Result_ID; a result with no
            // assignments returns 0 and true.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteBlockAssignment);
            dbCommand.Parameters.Add(CreateIntDbParameter("@Block_Result_ID", tbResult.Id));

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            return (result >= 0);
        }
    }
}

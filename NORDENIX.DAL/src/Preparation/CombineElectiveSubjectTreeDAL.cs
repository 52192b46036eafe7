/*
 * Reads and writes rows that link a parent elective subject code to a child elective subject code.
 * Each operation runs one named stored procedure on a Database the caller passes in. Lookups run
 * the command with ExecuteDataSet and read the first table. Writes run with ExecuteNonQuery inside
 * the caller's transaction and turn the affected-row count into a bool. Code parameters come from
 * small factories that trim the value and send it as a 10-character WChar. Insert and update add
 * both code parameters before AddCommonField, while delete matches on the parent code alone.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Preparation;

namespace NORDENIX.DAL.Preparation
{
    public class CombineElectiveSubjectTreeDAL : BaseDAL
    {
        #region Stored Procedure

        /// <summary>
        /// Stored procedure names; each public data method below runs exactly one of these.
        /// </summary>
        private const string _SPGetCombineElectiveSubjectTrees = "AccessControl_GetCombineElectiveSubjectTrees";
        private const string _SPGetCombineElectiveSubjectTreeByElectiveSubjectCode = "AccessControl_GetCombineElectiveSubjectTreeByElectiveSubjectCode";
        private const string _SPGetSubjectTreeByParentCode = "AccessControl_GetSubjectTreeByParentCode";
        private const string _SPInsertCombineElectiveSubjectTree = "AccessControl_InsertCombineElectiveSubjectTree";
        private const string _SPUpdateCombineElectiveSubjectTree = "AccessControl_UpdateCombineElectiveSubjectTree";
        private const string _SPDeleteCombineElectiveSubjectTree = "AccessControl_DeleteCombineElectiveSubjectTree";

        #endregion

        /// <summary>
        /// The new modifier hides the inherited CreateDB, so only callers holding a
        /// CombineElectiveSubjectTreeDAL reference reach this version; a call through a
        /// BaseDAL-typed reference still runs the base member.
        /// </summary>
        public new Database CreateDB()
        {
            return BaseDAL.CreateMainDB();
        }

        #region "OleDbParameter"

        /// <summary>
        /// Public and static so other classes can build the same parameter. A null code throws
        /// NullReferenceException at Trim, and Size limits the text sent to 10 characters.
        /// </summary>
        public static OleDbParameter CreateParentElectiveSubjectCodeDbParameter(string parentElectiveSubjectCode)
        {
            return new OleDbParameter("@Parent_Elective_Subject_Code", OleDbType.WChar, 10)
            {
                Value = parentElectiveSubjectCode.Trim()
            };
        }
        /// <summary>
        /// Entity overload used by insert and update. The string overload trims again, so this Trim
        /// changes nothing further, but a null ParentElectiveSubjectCode still throws here.
        /// </summary>
        private OleDbParameter CreateParentElectiveSubjectCodeDbParameter(CombineElectiveSubjectTree combineElectiveSubjectTree)
        {
            return CreateParentElectiveSubjectCodeDbParameter(combineElectiveSubjectTree.ParentElectiveSubjectCode.Trim());
        }
        private OleDbParameter CreateElectiveSubjectCodeDbParameter(string electiveSubjectCode)
        {
            return new OleDbParameter("@Elective_Subject_Code", OleDbType.WChar, 10)
            {
                Value = electiveSubjectCode.Trim()
            };
        }
        private OleDbParameter CreateElectiveSubjectCodeDbParameter(CombineElectiveSubjectTree combineElectiveSubjectTree)
        {
            return CreateElectiveSubjectCodeDbParameter(combineElectiveSubjectTree.ElectiveSubjectCode.Trim());
        }

        #endregion

        /// <summary>
        /// Return the data table of CombineElectiveSubjectTree from CombineElectiveSubjectTree table
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public DataTable GetCombineElectiveSubjectTrees(Database database)
        {
            // No parameters; only the first table of the returned DataSet is handed back, and any
            // further tables are dropped.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetCombineElectiveSubjectTrees);

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Return a CombineElectiveSubjectTree object from CombineElectiveSubjectTree table
        /// </summary>
        /// <param name="electiveSubjectCode"></param>
        /// <param name="database"></param>
        /// <returns></returns>
        public CombineElectiveSubjectTree GetCombineElectiveSubjectTreeByElectiveSubjectCode(string electiveSubjectCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetCombineElectiveSubjectTreeByElectiveSubjectCode);
            // The argument is trimmed before the factory trims again, so padded input such as "
            // E01 " is looked up as "E01".
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(electiveSubjectCode.Trim()));

            DataTable dt = database.ExecuteDataSet(dbCommand).Tables[0];
            // Only the first row is read, and zero rows gives null rather than an exception, so
            // callers must check for null. Both columns go through ToString, so a DBNull value
            // becomes an empty string.
            if (dt.Rows.Count > 0)
            {
                return new CombineElectiveSubjectTree(dt.Rows[0]["Parent_Elective_Subject_Code"].ToString(),
                                                                dt.Rows[0]["Elective_Subject_Code"].ToString());
            }
            else
            {
                return null;
            }
        }

        public DataTable GetSubjectTreeByParentCode(string parentCode, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetSubjectTreeByParentCode);
            // The trimmed parent code is wrapped by ElectiveSubjectDAL's parameter factory rather
            // than this class's, so its parameter name and size come from that class.
            dbCommand.Parameters.Add(ElectiveSubjectDAL.CreateElectiveSubjectCodeDbParameter(parentCode.Trim()));

            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Insert the CombineElectiveSubjectTree record to CombineElectiveSubjectTree table
        /// </summary>
        /// <param name="combineElectiveSubjectTree"></param>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        public bool InsertCombineElectiveSubjectTree(CombineElectiveSubjectTree combineElectiveSubjectTree, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertCombineElectiveSubjectTree);
            // this. picks the entity overload. The parent code is added before the child code, and
            // AddCommonField appends its fields last, so this order has to stay in step with the
            // procedure's parameter list.
            dbCommand.Parameters.Add(this.CreateParentElectiveSubjectCodeDbParameter(combineElectiveSubjectTree));
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(combineElectiveSubjectTree));
            AddCommonField(dbCommand);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // Exactly one affected row is success; 0, or -1 from a procedure that does not report
            // row counts, gives false.
            return (result == 1);
        }

        /// <summary>
        /// Update the CombineElectiveSubjectTree record to CombineElectiveSubjectTree table
        /// </summary>
        /// <param name="combineElectiveSubjectTree"></param>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        public bool UpdateCombineElectiveSubjectTree(CombineElectiveSubjectTree combineElectiveSubjectTree, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateCombineElectiveSubjectTree);
            // Same parameters in the same order as the insert, so the procedure receives an
            // identical shape.
            dbCommand.Parameters.Add(this.CreateParentElectiveSubjectCodeDbParameter(combineElectiveSubjectTree));
            dbCommand.Parameters.Add(CreateElectiveSubjectCodeDbParameter(combineElectiveSubjectTree));
            AddCommonField(dbCommand);

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            return (result == 1);
        }

        /// <summary>
        /// Delete the CombineElectiveSubjectTree record to CombineElectiveSubjectTree table
        /// </summary>
        /// <param name="parentElectiveSubjectCode"></param>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        public bool DeleteCombineElectiveSubjectTree(string parentElectiveSubjectCode, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteCombineElectiveSubjectTree);
            // Resolves to the public static string overload; only the parent code selects rows, so
            // every child linked to that parent is removed in one call.
            dbCommand.Parameters.Add(CreateParentElectiveSubjectCodeDbParameter(parentElectiveSubjectCode));

            int result = database.ExecuteNonQuery(dbCommand, dbTransaction);

            // Uses >= 1 because one parent can own several child rows: removing 3 links returns 3
            // and true, while a parent with no links returns 0 and false.
            return (result >= 1);
        }
    }
}

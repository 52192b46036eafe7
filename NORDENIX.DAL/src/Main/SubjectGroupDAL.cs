using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Main;

namespace NORDENIX.DAL.Main
{
    /// <summary>
    /// Subject Group Tables
    /// </summary>
    public class SubjectGroupDAL : BaseDAL
    {
        #region Stored Procedures
        private const string _SPGetSubjectGroups = "AccessControl_GetSubjectGroups";
        private const string _SPGetSubjectGroupCrossTab = "AccessControl_GetSubjectGroupCrossTab";
        private const string _SPGetSubjectGroupsForExport = "AccessControl_GetSubjectGroupsForExport";
        private const string _SPGetSubjectGroupsForAllocationExport = "AccessControl_GetSubjectGroupsForAllocationExport";
        private const string _SPStudentCountOfSubjectGroup = "AccessControl_GetStudentCountOfSubjectGroup";
        private const string _SPGetSubjectGroupBySubjectGroupCode = "AccessControl_GetSubjectGroupBySubjectGroupCode";
        private const string _SPGetSubjectGroupsByBlockCode = "AccessControl_GetSubjectGroupsByBlockCode";
        private const string _SPGetSubjectGroupsByElectiveSubjectCode = "AccessControl_GetSubjectGroupsByElectiveSubjectCode";
        private const string _SPGetSubjectGroupSetup = "AccessControl_GetSubjectGroupSetup";
        private const string _SPGetMaxPrioritize = "AccessControl_GetMaxPrioritize";
        private const string _SPGetSumOfPrioritizes = "AccessControl_GetSumOfPrioritizes";
        private const string _SPGetNOR = "AccessControl_GetNOR";
        private const string _SPInsertSubjectGroup = "AccessControl_InsertSubjectGroup";
        private const string _SPUpdateSubjectGroupBlockCode = "AccessControl_UpdateSubjectGroupBlockCode";
        private const string _SPUpdateSubjectGroupCapacity = "AccessControl_UpdateSubjectGroupCapacity";
        private const string _SPDeleteAllSubjectGroups = "AccessControl_DeleteAllSubjectGroups";
        private const string _SPUpdateAllSubjectGroupResetBlockCode = "AccessControl_UpdateAllSubjectGroupResetBlockCode";
        #endregion
        #region Public methods
        /// <summary>
        /// Create enterprise library database
        /// </summary>
        /// <returns></returns>
        public Database CreateDB()
        {
            return BaseDAL.CreateMainDB();
        }
        /// <summary>
        /// Create a parameter using a subject group code
        /// </summary>
        /// <param name="subjectGroupCode"></param>
        /// <returns></returns>
        public static OleDbParameter CreateSubjectGroupCodeDbParameter(string subjectGroupCode)
        {
            // Code values are trimmed and sent as WChar of size 10, matching the Text(10) code
            // columns in the stored queries. A null code throws here before any query runs.
            return new OleDbParameter("@Subject_Group_Code", OleDbType.WChar, 10) { Value = subjectGroupCode.Trim() };
        }
        /// <summary>
        /// Create a parameter using the SubjectGroupCode property of a subjectGroup
        /// </summary>
        /// <param name="subjectGroup">SubjectGroup</param>
        /// <returns></returns>
        public static OleDbParameter CreateSubjectGroupCodeDbParameter(SubjectGroup subjectGroup)
        {
            // The code is trimmed here and trimmed again by the string overload, which is harmless
            // because trimming is idempotent.
            return CreateSubjectGroupCodeDbParameter(subjectGroup.SubjectGroupCode.Trim());
        }
        /// <summary>
        /// Create a parameter using an elective subject code
        /// </summary>
        /// <param name="electiveSubjectCode"></param>
        /// <returns></returns>
        public static OleDbParameter CreateElectiveSubjectCodeDbParameter(string electiveSubjectCode)
        {
            return new OleDbParameter("@Elective_Subject_Code", OleDbType.WChar, 10) { Value = electiveSubjectCode.Trim() };
        }
        /// <summary>
        /// Create a parameter using the ElectiveSubjectCode property of a subjectGroup
        /// </summary>
        /// <param name="subjectGroup">SubjectGroup</param>
        /// <returns></returns>
        public static OleDbParameter CreateElectiveSubjectCodeDbParameter(SubjectGroup subjectGroup)
        {
            return CreateElectiveSubjectCodeDbParameter(subjectGroup.ElectiveSubjectCode.Trim());
        }
        /// <summary>
        /// Create a parameter using a block code
        /// </summary>
        /// <param name="blockCode"></param>
        /// <returns></returns>
        public static OleDbParameter CreateBlockCodeDbParameter(string blockCode)
        {
            return new OleDbParameter("@Block_Code", OleDbType.WChar, 10) { Value = blockCode.Trim() };
        }
        /// <summary>
        /// Create a parameter using the BlockCode property of a subjectGroup
        /// </summary>
        /// <param name="subjectGroup">SubjectGroup</param>
        /// <returns></returns>
        public static OleDbParameter CreateBlockCodeDbParameter(SubjectGroup subjectGroup)
        {
            return CreateBlockCodeDbParameter(subjectGroup.BlockCode.Trim());
        }
        /// <summary>
        /// Create a parameter using the Description property of a subjectGroup
        /// </summary>
        /// <param name="subjectGroup">SubjectGroup</param>
        /// <returns>OleDbParameter</returns>
        public static OleDbParameter CreateDescriptionDbParameter(SubjectGroup subjectGroup)
        {
            // Description is passed untrimmed, unlike the code parameters. A null Description sets
            // a null Value rather than DBNull.
            return new OleDbParameter("@Description", OleDbType.WChar, 255) { Value = subjectGroup.Description };
        }
        /// <summary>
        /// Create a parameter using the ClassCapacity property of a subjectGroup
        /// </summary>
        /// <param name="subjectGroup"></param>
        /// <returns></returns>
        public static OleDbParameter CreateClassCapacityDbParameter(SubjectGroup subjectGroup)
        {
            // Class capacity travels as a 32-bit OleDbType.Integer whatever the property's own
            // type.
            return new OleDbParameter("@Class_Capacity", OleDbType.Integer) { Value = subjectGroup.ClassCapacity };
        }
        /// <summary>
        /// Create a parameter using a class capacity
        /// </summary>
        /// <param name="capacity">double</param>
        /// <returns>OleDbParameter</returns>
        public static OleDbParameter CreateClassCapacityDbParameter(double capacity)
        {
            // The double is stored unconverted in Value with type Integer, so the provider coerces
            // it when the command runs. UpdateSubjectGroupCapacity reaches this overload by
            // widening its int argument.
            return new OleDbParameter("@Class_Capacity", OleDbType.Integer) { Value = capacity };
        }
        /// <summary>
        /// Query all subject groups.
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>DataTable of SubjectGroup records.</returns>
        public DataTable GetSubjectGroups(Database database)
        {
            // Every reader takes only the first table of the returned DataSet, so each stored
            // query must yield exactly one result set.
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSubjectGroups);
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// GetSubjectGroupCrossTab
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>DataTable of SubjectGroupCrossTab records.</returns>
        public DataTable GetSubjectGroupCrossTab(Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSubjectGroupCrossTab);
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// Querys the subject groups for export
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>DataTable of SubjectGroup records.</returns>
        public DataTable GetSubjectGroupsForExport(Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSubjectGroupsForExport);
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// Querys the subject groups for the allocation export
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>DataTable of SubjectGroup records.</returns>
        public DataTable GetSubjectGroupsForAllocationExport(Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSubjectGroupsForAllocationExport);
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// GetStudentCountOfSubjectGroup
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>DataTable of Subject Group records.</returns>
        public DataTable GetStudentCountOfSubjectGroup(Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPStudentCountOfSubjectGroup);
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// Querys the SubjectGroup by SubjectGroupCode
        /// </summary>
        /// <param name="subjectGroupCode">subjectGroupCode</param>
        /// <param name="database">Database</param>
        /// <returns>SubjectGroup found, or null.</returns>
        public SubjectGroup GetSubjectGroupBySubjectGroupCode(string subjectGroupCode, Database database)
        {
            // The code is trimmed by the caller and again by the parameter factory. Either way,
            // padded input still matches the stored code.
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSubjectGroupBySubjectGroupCode);
            sqlText.Parameters.Add(SubjectGroupDAL.CreateSubjectGroupCodeDbParameter(subjectGroupCode.Trim()));
            DataTable ds = database.ExecuteDataSet(sqlText).Tables[0];
            // An empty result gives null, not an exception, so callers must check the return
            // value. Only the first row is used if several match.
            if (ds.Rows.Count > 0)
            {
                return new SubjectGroup(ds.Rows[0]);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Querys the SubjectGroups by BlockCode
        /// </summary>
        /// <param name="blockCode">blockCode</param>
        /// <param name="database">Database</param>
        /// <returns>DataTable of SubjectGroup record.</returns>
        public DataTable GetSubjectGroupsByBlockCode(string blockCode, Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSubjectGroupsByBlockCode);
            sqlText.Parameters.Add(SubjectGroupDAL.CreateBlockCodeDbParameter(blockCode.Trim()));
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// Querys the SubjectGroups by ElectiveSubjectCode
        /// </summary>
        /// <param name="electiveSubjectCode">electiveSubjectCode</param>
        /// <param name="database">Database</param>
        /// <returns>DataTable of SubjectGroup record.</returns>
        public DataTable GetSubjectGroupsByElectiveSubjectCode(string electiveSubjectCode, Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSubjectGroupsByElectiveSubjectCode);
            sqlText.Parameters.Add(SubjectGroupDAL.CreateElectiveSubjectCodeDbParameter(electiveSubjectCode.Trim()));
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// Querys the subject group setup
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>DataTable of subject group setup records.</returns>
        public DataTable GetSubjectGroupSetup(Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSubjectGroupSetup);
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// GetMaxPrioritize
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>int.</returns>
        public int GetMaxPrioritize(Database database)
        {
            // Max_Prioritize is expected as a single column in the first row.
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetMaxPrioritize);
            DataTable dt = database.ExecuteDataSet(sqlText).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // An aggregate over no rows returns DBNull, so an empty table reads as 0, the same
                // as a missing row.
                if (dt.Rows[0]["Max_Prioritize"] is System.DBNull)
                    return 0;
                else
                    return System.Convert.ToInt16(dt.Rows[0]["Max_Prioritize"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Querys the sums of prioritizes
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>DataTable of sum records.</returns>
        public DataTable GetSumOfPrioritizes(Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetSumOfPrioritizes);
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// GetNOR
        /// </summary>
        /// <param name="database">Database</param>
        /// <returns>DataTable of Subject Group records.</returns>
        public DataTable GetNOR(Database database)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPGetNOR);
            return database.ExecuteDataSet(sqlText).Tables[0];
        }
        /// <summary>
        /// Inserts the SubjectGroup.
        /// </summary>
        /// <param name="subjectGroup">SubjectGroup</param>
        /// <returns>True if insertion succeeded.</returns>
        public bool InsertSubjectGroup(SubjectGroup subjectGroup, Database database, DbTransaction dbTransaction)
        {
            // OLE DB binds parameters by position, not by name, so this Add order must match the
            // declared parameter order of the stored insert query.
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPInsertSubjectGroup);
            sqlText.Parameters.Add(CreateSubjectGroupCodeDbParameter(subjectGroup));
            sqlText.Parameters.Add(CreateElectiveSubjectCodeDbParameter(subjectGroup));
            sqlText.Parameters.Add(CreateBlockCodeDbParameter(subjectGroup));
            sqlText.Parameters.Add(CreateDescriptionDbParameter(subjectGroup));
            sqlText.Parameters.Add(CreateClassCapacityDbParameter(subjectGroup));
            // AddCommonField appends the audit fields last, so the query's parameter list must end
            // with them.
            AddCommonField(sqlText);
            // Success means exactly one row affected. Passing the transaction lets callers roll
            // the insert back with related writes.
            return database.ExecuteNonQuery(sqlText,dbTransaction) == 1;
        }
        /// <summary>
        /// Updates the BlockCode of a SubjectGroup given its SubjectGroupCode
        /// </summary>
        /// <param name="subjectGroupCode">subjectGroupCode</param>
        /// <param name="blockCode">blockCode</param>
        /// <returns>True if the update succeeded.</returns>
        public bool UpdateSubjectGroup(string subjectGroupCode, string blockCode, Database database, DbTransaction dbTransaction)
        {
            // The subject group code must be added before the block code to match the query's
            // positional parameters.
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPUpdateSubjectGroupBlockCode);
            sqlText.Parameters.Add(CreateSubjectGroupCodeDbParameter(subjectGroupCode.Trim()));
            // The block code is trimmed only inside the parameter factory. A null blockCode throws
            // there.
            sqlText.Parameters.Add(CreateBlockCodeDbParameter(blockCode));
            AddCommonField(sqlText);
            return database.ExecuteNonQuery(sqlText, dbTransaction) == 1;
        }
        /// <summary>
        /// Updates the class capacity of a SubjectGroup given its SubjectGroupCode
        /// </summary>
        /// <param name="subjectGroupCode"></param>
        /// <param name="capacity"></param>
        /// <returns>True if the update succeeded.</returns>
        public bool UpdateSubjectGroupCapacity(string subjectGroupCode, int capacity, Database database, DbTransaction dbTransaction)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPUpdateSubjectGroupCapacity);
            sqlText.Parameters.Add(CreateSubjectGroupCodeDbParameter(subjectGroupCode.Trim()));
            sqlText.Parameters.Add(CreateClassCapacityDbParameter(capacity));
            AddCommonField(sqlText);
            // A false result means no row, or more than one row, had this code. The method does
            // not throw in that case.
            return database.ExecuteNonQuery(sqlText, dbTransaction) == 1;
        }
        /// <summary>
        /// DeleteAllSubjectGroups
        /// </summary>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public bool DeleteAllSubjectGroups(Database database, DbTransaction dbTransaction)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPDeleteAllSubjectGroups);
            // This returns true whenever the statement completes, whether zero, one or several
            // groups were deleted.
            return database.ExecuteNonQuery(sqlText, dbTransaction) >= 0;
        }
        /// <summary>
        /// UpdateSubjectGroupResetBlockCode
        /// </summary>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        /// <returns></returns>
        public bool UpdateSubjectGroupResetBlockCode(Database database, DbTransaction dbTransaction)
        {
            DbCommand sqlText = database.GetStoredProcCommand(SubjectGroupDAL._SPUpdateAllSubjectGroupResetBlockCode);
            AddCommonField(sqlText);
            // As with the delete, the result is true whenever the statement completes, however
            // many groups' block codes were reset.
            return database.ExecuteNonQuery(sqlText, dbTransaction) >= 0;
        }
        #endregion
    }
}

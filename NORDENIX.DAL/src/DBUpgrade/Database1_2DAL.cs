/*
 * Upgrades an existing database file to the 1.2 layout and manages the version number stored in
 * it. AddTable creates the System_Log table, AlterTable adds the Manual_Assignment and Subject_Seq
 * columns to Student_Allocation_Result, AddQuery creates the stored queries that read and write
 * both, and AddParameters seeds missing Application_Setting keys. Every method runs against the
 * Database passed in, normally from CreateDB, and none of them wraps its steps in a transaction.
 * The version methods all read the single Application_Setting row whose Setting_Key is DBVersion,
 * taking its Val column as a decimal.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.MODEL.Main;

namespace NORDENIX.DAL.DBUpgrade
{
    /// <summary>
    /// Represents NORDENIX.DAL.DBUpgrade
    /// </summary>
    public class Database1_2DAL : BaseDAL
    {
        #region Stored Procedures
        /// <summary>
        /// These names match the procedures that AddQuery creates or recreates.
        /// </summary>
        private const string _SPDeleteAllSystemLog = "AccessControl_DeleteAllSystemLog";
        private const string _SPDeleteSystemLog = "AccessControl_DeleteSystemLog";
        private const string _SPGetLatestSystemLog = "AccessControl_GetLatestSystemLog";
        private const string _SPGetSystemLog = "AccessControl_GetSystemLog";
        private const string _SPGetSystemLogByID = "AccessControl_GetSystemLogByID";
        private const string _SPInsertSystemLog = "AccessControl_InsertSystemLog";
        private const string _SPUpdateSystemLogByLogID = "AccessControl_UpdateSystemLogByLogID";
        private const string _SPGetStudentAllocationResultsByManualAssignment = "AccessControl_GetStudentAllocationResultsByManualAssignment";
        private const string _SPGetStudentAllocationResults = "AccessControl_GetStudentAllocationResults";
        private const string _SPInsertStudentAllocationResult = "AccessControl_InsertStudentAllocationResult";
        #endregion
        /// <summary>
        /// An empty string, the constructor default, selects the main database; any other value is
        /// handed to BaseDAL.CreateDB as the file to open.
        /// </summary>
        private string filename;
        #region Public methods
        /// <summary>
        /// Create enterprise library database
        /// </summary>
        /// <returns></returns>
        public Database CreateDB()
        {
            // The comparison is with the empty string only, so a null filename takes the
            // CreateDB(filename) branch.
            if (filename == "")
                return BaseDAL.CreateMainDB();
            else
                return BaseDAL.CreateDB(filename);
        }
        /// <summary>
        /// Database1_2DAL
        /// </summary>
        /// <param name="filename"></param>
        public Database1_2DAL(string filename = "")
        {
            this.filename = filename;
        }
        /// <summary>
        /// Creates System_Log with an auto-increment LogID key and returns true when the statement
        /// reports zero affected rows. Unlike AlterTable and AddQuery, this method has no catch, so
        /// a failure such as an existing table reaches the caller as an exception.
        /// </summary>
        public bool AddTable(Database database)
        {
            string sqlText = "CREATE TABLE System_Log (LogID AUTOINCREMENT PRIMARY KEY, LogTime DATETIME, StepName CHAR(50), Parameter CHAR(255), AllocationCycle INTEGER, StudentNumber CHAR(10), SubjectGroupCode CHAR(10), SubjectOption INTEGER, SubjectSeq INTEGER, Result CHAR(255), CreatedBy CHAR(25), CreatedDate DATETIME, LastUpdatedBy CHAR(25), LastUPdatedDate DATETIME, CONSTRAINT SystemLogConstraint UNIQUE (LogID))";
            DbCommand query = database.GetSqlStringCommand(sqlText);
            // A CREATE TABLE statement touches no rows, so a successful run returns 0 here.
            if (database.ExecuteNonQuery(query) == 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Adds Manual_Assignment (yes/no) and Subject_Seq (integer) to Student_Allocation_Result,
        /// then fills them in for the rows already there. Any exception returns false. If the
        /// second statement fails, the columns stay added.
        /// </summary>
        public bool AlterTable(Database database)
        {
            try
            {
                string sqlText = "ALTER TABLE Student_Allocation_Result ADD COLUMN Manual_Assignment YESNO, Subject_Seq INTEGER";
                DbCommand query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);
                // Existing allocations are all marked not manually assigned (0), with Subject_Seq
                // set to -1.
                sqlText = "UPDATE Student_Allocation_Result SET Manual_Assignment = 0, Subject_Seq = -1";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);
                return true;
            }catch (System.Exception){ return false; }
        }
        /// <summary>
        /// Creates the System_Log queries and the manual-assignment query, then replaces two
        /// Student_Allocation_Result queries so they carry the new columns. The statements run in
        /// order, and the first failure returns false, leaving every earlier procedure in place.
        /// </summary>
        public bool AddQuery(Database database)
        {
            try
            {
                string sqlText = "CREATE PROCEDURE AccessControl_DeleteAllSystemLog  AS DELETE * FROM System_Log;";
                DbCommand query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_DeleteSystemLog ([@LogID] Long) AS DELETE * FROM System_Log WHERE LogID = [@LogID];";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_GetLatestSystemLog AS SELECT System_Log.LogID, System_Log.LogTime, System_Log.StepName, System_Log.Parameter, System_Log.AllocationCycle, System_Log.StudentNumber, System_Log.SubjectGroupCode, System_Log.SubjectOption, System_Log.SubjectSeq, System_Log.Result, System_Log.CreatedBy, System_Log.CreatedDate, System_Log.LastUpdatedBy, System_Log.LastUpdatedDate FROM System_Log WHERE (((System_Log.LogID)=(SELECT Max(System_Log.LogID) FROM System_Log)));";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_GetSystemLog AS SELECT System_Log.[LogID], System_Log.[LogTime], System_Log.[StepName], System_Log.[Parameter], System_Log.[AllocationCycle], System_Log.[StudentNumber], System_Log.[SubjectGroupCode], System_Log.[SubjectOption], System_Log.[SubjectSeq], System_Log.[Result], System_Log.CreatedBy, System_Log.CreatedDate, System_Log.LastUpdatedBy, System_Log.LastUpdatedDate FROM System_Log ORDER BY System_Log.[LogID];";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_GetSystemLogByID ([@LogID] Long) AS SELECT System_Log.[LogID], System_Log.[LogTime], System_Log.[StepName], System_Log.[Parameter], System_Log.[AllocationCycle], System_Log.[StudentNumber], System_Log.[SubjectGroupCode], System_Log.[SubjectOption], System_Log.[SubjectSeq], System_Log.[Result], System_Log.[CreatedBy], System_Log.[CreatedDate], System_Log.[LastUpdatedBy], System_Log.[LastUpdatedDate] FROM System_Log WHERE System_Log.LogID = [@LogID];";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_InsertSystemLog ([@LogTime] DateTime, [@StepName] Text(50), [@Parameter] Text(255), [@AllocationCycle] Short, [@StudentNumber] Text(10), [@SubjectGroupCode] Text(10), [@SubjectOption] Short, [@SubjectSeq] Short, [@Result] Text(255), [@CreatedBy] Text(255), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(255), [@LastUpdatedDate] DateTime) AS INSERT INTO System_Log ( LogTime, StepName, Parameter, AllocationCycle, StudentNumber, SubjectGroupCode, SubjectOption, SubjectSeq, Result, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate ) VALUES ([@LogTime], [@StepName], [@Parameter], [@AllocationCycle], [@StudentNumber], [@SubjectGroupCode], [@SubjectOption], [@SubjectSeq], [@Result], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_UpdateSystemLogByLogID ([@LogID] Long, [@LogTime] DateTime, [@StepName] Text(50), [@Parameter] Text(255), [@AllocationCycle] Short, [@StudentNumber] Text(10), [@SubjectGroupCode] Text(10), [@SubjectOption] Short, [@SubjectSeq] Short, [@Result] Text(255), [@LastUpdatedBy] Text(255), [@LastUpdatedDate] DateTime) AS UPDATE System_Log SET System_Log.LogTime = [@LogTime], System_Log.StepName = [@StepName], System_Log.Parameter = [@Parameter], System_Log.AllocationCycle = [@AllocationCycle], System_Log.StudentNumber = [@StudentNumber], System_Log.SubjectGroupCode = [@SubjectGroupCode], System_Log.SubjectOption = [@SubjectOption], System_Log.SubjectSeq = [@SubjectSeq], System_Log.Result = [@Result], System_Log.LastUpdatedBy = [@LastUpdatedBy], System_Log.LastUpdatedDate = [@LastUpdatedDate] WHERE System_Log.LogID = [@LogID];";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_GetStudentAllocationResultsByManualAssignment ([@Manual_Assignment] Bit) AS SELECT Student_Allocation_Result.Student_Number, Student_Allocation_Result.Subject_Group_Code, Student_Allocation_Result.Manual_Assignment, Student_Allocation_Result.Subject_Seq FROM Student_Allocation_Result WHERE (((Student_Allocation_Result.Manual_Assignment)=[@Manual_Assignment])) ORDER BY Student_Allocation_Result.Student_Number, Student_Allocation_Result.Subject_Group_Code;";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                // The old procedure is dropped before a new one is created under the same name. If
                // the drop fails, as it would when the procedure is absent, AddQuery stops here
                // and returns false.
                sqlText = "DROP PROCEDURE AccessControl_GetStudentAllocationResults;";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_GetStudentAllocationResults AS SELECT Student_Allocation_Result.Student_Number, Student_Allocation_Result.Subject_Group_Code, Student_Allocation_Result.Manual_Assignment, Student_Allocation_Result.Subject_Seq FROM Student_Allocation_Result ORDER BY Student_Allocation_Result.Student_Number, Student_Allocation_Result.Subject_Group_Code;";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "DROP PROCEDURE AccessControl_InsertStudentAllocationResult;";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                sqlText = "CREATE PROCEDURE AccessControl_InsertStudentAllocationResult ([@Student_Number] Text(10), [@Subject_Group_Code] Text(10), [@CreatedBy] Text(255), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(255), [@LastUpdatedDate] DateTime, [@Manual_Assignment] Bit, [@Subject_Seq] Short) AS INSERT INTO Student_Allocation_Result ( Student_Number, Subject_Group_Code, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, Manual_Assignment, Subject_Seq ) VALUES ([@Student_Number], [@Subject_Group_Code], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate], [@Manual_Assignment], [@Subject_Seq]);";
                query = database.GetSqlStringCommand(sqlText);
                database.ExecuteNonQuery(query);

                // True only once all eleven statements have run without an exception.
                return true;
            }
            catch (System.Exception) { return false; }
        }
        /// <summary>
        /// Returns the stored DBVersion, or 0 when the row is missing or anything throws, such as a
        /// missing Application_Setting table or a Val that cannot be read as a decimal. A return of
        /// 0 therefore cannot tell a missing version apart from a failed read.
        /// </summary>
        public decimal GetDBVersion(Database database)
        {
            try
            {
                string sqlText = "SELECT * FROM Application_Setting WHERE Setting_Key = \"DBVersion\"";
                DbCommand query = database.GetSqlStringCommand(sqlText);
                DataTable dt = database.ExecuteDataSet(query).Tables[0];
                // Only the first matching row is read, even if more than one DBVersion row exists.
                if (dt.Rows.Count == 0)
                    return (decimal)0.0;
                else
                    return System.Convert.ToDecimal(dt.Rows[0]["Val"]);
            }
            catch (System.Exception) { return (decimal)0.0; }
        }
        /// <summary>
        /// True when the stored version lies in the inclusive range minVerNo..maxVerNo. For
        /// example, with stored 1.1, min 1.0 and max 1.1 it returns true, while a stored 1.2
        /// returns false. A missing row or an exception also returns false.
        /// </summary>
        public bool CheckDBVersion(Database database, decimal minVerNo, decimal maxVerNo)
        {
            try
            {
                string sqlText = "SELECT * FROM Application_Setting WHERE Setting_Key = \"DBVersion\"";
                DbCommand query = database.GetSqlStringCommand(sqlText);
                DataTable dt = database.ExecuteDataSet(query).Tables[0];
                // Val is converted twice, once for each bound, and the whole condition
                // short-circuits on a missing row.
                if (dt.Rows.Count == 0 || System.Convert.ToDecimal(dt.Rows[0]["Val"])< minVerNo || System.Convert.ToDecimal(dt.Rows[0]["Val"])>maxVerNo)
                    return false;
                else
                    return true;
            }
            catch (System.Exception) { return false; }
        }
        /// <summary>
        /// UpdateDBVersion
        /// </summary>
        /// <param name="database"></param>
        public bool UpdateDBVersion(Database database, decimal verNo)
        {
            string sqlText;
            // Builds the same DBVersion setting whichever branch runs. The existing-row check
            // below only chooses between ApplicationSettingDAL.Insert and Update. Exceptions are
            // not caught here.
            ApplicationSetting dbVerSetting = new ApplicationSetting();
            NORDENIX.DAL.Main.ApplicationSettingDAL ApplicationSettingDAL = new Main.ApplicationSettingDAL();
            sqlText = "SELECT * FROM Application_Setting WHERE Setting_Key = \"DBVersion\"";
            DbCommand query = database.GetSqlStringCommand(sqlText);
            DataTable dt = database.ExecuteDataSet(query).Tables[0];
            if(dt.Rows.Count == 0)
            {
                dbVerSetting.SettingKey = "DBVersion";
                // The value is stored as verNo.ToString(), and GetDBVersion reads it back with
                // Convert.ToDecimal.
                dbVerSetting.Value = verNo.ToString();
                dbVerSetting.Description = "Database Version";
                return ApplicationSettingDAL.Insert(dbVerSetting, database);
            }
            else
            {
                dbVerSetting.SettingKey = "DBVersion";
                dbVerSetting.Value = verNo.ToString();
                dbVerSetting.Description = "Database Version";
                return ApplicationSettingDAL.Update(dbVerSetting, database);
            }
        }
        /// <summary>
        /// Seeds each listed setting only where its key is absent. The &amp;&amp; chain stops at
        /// the first failed insert, so keys added before it stay and later ones are skipped. True
        /// means every key now exists or was inserted.
        /// </summary>
        public bool AddParameters(Database database)
        {
            return AddSingleParameter(database, "1000000004", "0", "Subject Allocation Method(0: by overall ranking, 1: by subject queue)") &&
                AddSingleParameter(database, "LastModify", System.Environment.UserName, "Username of last modified") &&
                AddSingleParameter(database, "AlgOption", "-1", "Allocation Algorithm Option") &&
                AddSingleParameter(database, "DisOption", "-1", "Allocation Distribution Option") &&
                AddSingleParameter(database, "CurState", "10", "10:backtracking not ready; 11:ready to run backtracking; 12:backtracking complete; 13:backtracking complete but no satisfaction rate improvement") &&
                AddSingleParameter(database, "CurSatRate", "", "Current Satisfaction Rate (Top Priorities)") &&
                AddSingleParameter(database, "CurRating", "", "Current Satisfaction Rate (All Options)");
        }
        /// <summary>
        /// Inserts key with defaultVal and description only when no row with that key exists, so
        /// values a user has already changed are left as they are.
        /// </summary>
        private bool AddSingleParameter(Database database, string key, string defaultVal, string description)
        {
            // The OLE DB "?" placeholder is filled by position, from the single parameter added
            // below.
            string sqlText2 = "SELECT * FROM Application_Setting WHERE Setting_Key = ?";
            DbCommand query2 = database.GetSqlStringCommand(sqlText2);
            database.AddInParameter(query2, "@Setting_Key", DbType.String, key);
            if (database.ExecuteDataSet(query2).Tables[0].Rows.Count == 0)
            {
                ApplicationSetting applicationSetting = new ApplicationSetting();
                NORDENIX.DAL.Main.ApplicationSettingDAL applicationSettingDAL = new Main.ApplicationSettingDAL();
                applicationSetting.SettingKey = key;
                applicationSetting.Value = defaultVal;
                applicationSetting.Description = description;
                return applicationSettingDAL.Insert(applicationSetting, database);
            }
            // An existing key counts as success.
            return true;
        }
        #endregion
    }
}

/*
 * Stores and reads system log records through stored procedures, using the Enterprise Library
 * Database object that CreateDB hands out. Private helpers turn each SystemLog field into a typed
 * OleDbParameter, and the write methods add those parameters in a fixed order. Reads take the
 * first row of the first result table and map it into a SystemLog, or return null when there is no
 * row. Writes run in a DbTransaction that the caller supplies and owns, and they report success by
 * checking the affected row count.
 */
using NORDENIX.MODEL.Common;
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace NORDENIX.DAL.Common {
    /// <summary>
    /// Holds no instance state, so one instance can serve any number of calls as long as each call
    /// gets its own Database and, for writes, its own transaction.
    /// </summary>
    public class SystemLogDAL : BaseDAL {

        #region 常量

        /// <summary>
        /// 取得系統日誌資料
        /// </summary>
        private const string _SPGetSystemLog = "AccessControl_GetSystemLog";

        /// <summary>
         /// 根據流水號取得系統日誌資料
         /// </summary>
        private const string _SPGetSystemLogByLogID = "AccessControl_GetSystemLogByLogID";

        /// <summary>
        /// 新增系統日誌
        /// </summary>
        private const string _SPInsertSystemLog = "AccessControl_InsertSystemLog";

        /// <summary>
        /// 根據流水號更新系統日誌
        /// </summary>
        private const string _SPUpdateSystemLogByLogID = "AccessControl_UpdateSystemLogByLogID";

        /// <summary>
        /// 根據流水號刪除系統日誌
        /// </summary>
        private const string _SPDeleteSystemLog = "AccessControl_DeleteSystemLog";

        /// <summary>
        /// 刪除目前系統日誌資料表的所有資料
        /// </summary>
        private const string _SPDeleteAllSystemLog = "AccessControl_DeleteAllSystemLog";

        /// <summary>
        /// 取得最近一筆系統日誌資料
        /// </summary>
        private const string _SPGetLatestSystemLog = "AccessControl_GetLatestSystemLog";

        #endregion


        #region CreateDB

        /// <summary>
        /// Callers pass the Database returned here into every other public method, so they all work
        /// against the same main database.
        /// </summary>
        public Database CreateDB() {
            return BaseDAL.CreateMainDB();
        }

        #endregion


        #region 查詢用型別安全參數集合方法

        /// <summary>
        /// 查詢用「系統日誌流水號」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateLogIDDbParameter(long logID)
        {
            // BigInt matches the 64-bit long that holds LogID.
            return new OleDbParameter("@LogID", OleDbType.BigInt) { Value = logID };
        }

        /// <summary>
        /// 查詢用「系統日誌流水號」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateLogIDDbParameter(SystemLog systemLog)
        {
            // Each SystemLog overload only forwards one property to the value overload, so typing,
            // size and trimming are set in a single place per field.
            return CreateLogIDDbParameter(systemLog.LogID);
        }


        /// <summary>
        /// 查詢用「系統日誌記錄時間」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateLogTimeDbParameter(DateTime logTime)
        {
            return new OleDbParameter("@LogTime", OleDbType.Date) { Value = logTime };
        }

        /// <summary>
        /// 查詢用「系統日誌記錄時間」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateLogTimeDbParameter(SystemLog systemLog)
        {
            return CreateLogTimeDbParameter(systemLog.LogTime);
        }


        /// <summary>
        /// 查詢用「系統日誌步驟名稱」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateStepNameDbParameter(string stepName)
        {
            // Trim() runs before the command is sent, so a null StepName throws
            // NullReferenceException here instead of reaching the database; the declared size is
            // 50 characters.
            return new OleDbParameter("@StepName", OleDbType.WChar, 50) { Value = stepName.Trim() };
        }

        /// <summary>
        /// 查詢用「系統日誌步驟名稱」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateStepNameDbParameter(SystemLog systemLog)
        {
            return CreateStepNameDbParameter(systemLog.StepName);
        }


        /// <summary>
        /// 查詢用「系統日誌步驟參數集合」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateParameterDbParameter(string Parameter)
        {
            // Same trimming rule as StepName, with a declared size of 255 characters; a null
            // Parameter throws at Trim().
            return new OleDbParameter("@Parameter", OleDbType.WChar, 255) { Value = Parameter.Trim() };
        }

        /// <summary>
        /// 查詢用「系統日誌步驟參數集合」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateParameterDbParameter(SystemLog systemLog)
        {
            return CreateParameterDbParameter(systemLog.Parameter);
        }


        /// <summary>
        /// 查詢用「當前分配批次」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateAllocationCycleDbParameter(int allocationCycle)
        {
            // Passed as a 32-bit integer, the same type the readers use when they convert the
            // AllocationCycle column back.
            return new OleDbParameter("@AllocationCycle", OleDbType.Integer) { Value = allocationCycle };
        }

        /// <summary>
        /// 查詢用「當前分配批次」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateAllocationCycleDbParameter(SystemLog systemLog)
        {
            return CreateAllocationCycleDbParameter(systemLog.AllocationCycle);
        }


        /// <summary>
        /// 查詢用「考生學號」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateStudentNumberDbParameter(string studentNumber)
        {
            // Declared size is 10 characters, and the value is trimmed, so a null StudentNumber
            // throws before any database call.
            return new OleDbParameter("@studentNumber", OleDbType.WChar, 10) { Value = studentNumber.Trim() };
        }

        /// <summary>
        /// 查詢用「考生學號」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateStudentNumberDbParameter(SystemLog systemLog)
        {
            return CreateStudentNumberDbParameter(systemLog.StudentNumber);
        }


        /// <summary>
        /// 查詢用「考生報考科目分組代碼」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateSubjectGroupCodeDbParameter(string subjectGroupCode)
        {
            // Also capped at 10 characters and trimmed; a null SubjectGroupCode throws at Trim().
            return new OleDbParameter("@SubjectGroupCode", OleDbType.WChar, 10) { Value = subjectGroupCode.Trim() };
        }

        /// <summary>
        /// 查詢用「考生報考科目分組代碼」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateSubjectGroupCodeDbParameter(SystemLog systemLog)
        {
            return CreateSubjectGroupCodeDbParameter(systemLog.SubjectGroupCode);
        }


        /// <summary>
        /// 查詢用「考生選擇第幾類可報考科目」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateSubjectOptionDbParameter(int subjectOption)
        {
            // Plain 32-bit integer with no range check, so any int value goes to the procedure
            // unchanged.
            return new OleDbParameter("@SubjectOption", OleDbType.Integer) { Value = subjectOption };
        }

        /// <summary>
        /// 查詢用「考生選擇第幾類可報考科目」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateSubjectOptionDbParameter(SystemLog systemLog)
        {
            return CreateSubjectOptionDbParameter(systemLog.SubjectOption);
        }


        /// <summary>
        /// 查詢用「看第幾種報考科目」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateSubjectSeqDbParameter(int subjectSeq)
        {
            // Plain 32-bit integer, read back with Convert.ToInt32 in the readers.
            return new OleDbParameter("@SubjectSeq", OleDbType.Integer) { Value = subjectSeq };
        }

        /// <summary>
        /// 查詢用「看第幾種報考科目」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateSubjectSeqDbParameter(SystemLog systemLog)
        {
            return CreateSubjectSeqDbParameter(systemLog.SubjectSeq);
        }


        /// <summary>
        /// 查詢用「系統日誌執行結果」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateResultDbParameter(string Result)
        {
            // Trimmed and declared at 255 characters, like Parameter; a null Result throws at
            // Trim().
            return new OleDbParameter("@Result", OleDbType.WChar, 255) { Value = Result.Trim() };
        }

        /// <summary>
        /// 查詢用「系統日誌執行結果」型別安全參數集合方法。
        /// </summary>
        private OleDbParameter CreateResultDbParameter(SystemLog systemLog)
        {
            return CreateResultDbParameter(systemLog.Result);
        }

        #endregion


        #region GetSystemLog()

        /// <summary>
        /// 取得系統日誌資料
        /// </summary>
        public DataTable GetSystemLog(Database database)
        {
            // The procedure takes no parameters and needs no transaction.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetSystemLog);

            DataSet dataSet = database.ExecuteDataSet(dbCommand);
            // Returns the whole first result table unchanged, so callers read the raw columns
            // rather than SystemLog objects.
            return dataSet.Tables[0];
        }

        #endregion

        #region GetLatestSystemLog()

        /// <summary>
        /// 取得最近一筆系統日誌資料
        /// </summary>
        public SystemLog GetLatestSystemLog(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetLatestSystemLog);

            // Only the first table of the returned DataSet is used.
            DataSet dataSet = database.ExecuteDataSet(dbCommand);

            DataTable table = dataSet.Tables[0];
            // Only row 0 is read, so if the procedure returns several rows the rest are ignored.
            if (table.Rows.Count > 0) {
                // The arguments must follow the SystemLog constructor's order. String columns go
                // through ToString(), so a DBNull becomes an empty string. A DBNull in LogID,
                // LogTime or any of the int columns makes Convert throw InvalidCastException.
                return new SystemLog(Convert.ToInt64(table.Rows[0]["LogID"]),
                                Convert.ToDateTime(table.Rows[0]["LogTime"]),
                                table.Rows[0]["StepName"].ToString(),
                                table.Rows[0]["Parameter"].ToString(),
                                Convert.ToInt32(table.Rows[0]["AllocationCycle"]),
                                table.Rows[0]["StudentNumber"].ToString(),
                                table.Rows[0]["SubjectGroupCode"].ToString(),
                                Convert.ToInt32(table.Rows[0]["SubjectOption"]),
                                Convert.ToInt32(table.Rows[0]["SubjectSeq"]),
                                table.Rows[0]["Result"].ToString()
                    );
            }
            // No rows gives null, so callers must check for null before using the result.
            return null;
        }

        #endregion


        #region GetSystemLogByLogID()

        /// <summary>
        /// 根據流水號取得單筆系統日誌資料
        /// </summary>
        public SystemLog GetSystemLogByLogID(long logID, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetSystemLogByLogID);

            // LogID is the only parameter this procedure gets.
            dbCommand.Parameters.Add(CreateLogIDDbParameter(logID));

            DataSet dataSet = database.ExecuteDataSet(dbCommand);

            DataTable table = dataSet.Tables[0];
            if (table.Rows.Count > 0)
            {
                // Same column mapping as in GetLatestSystemLog; a change to SystemLog's
                // constructor or to the column names has to be made in both places.
                return new SystemLog(Convert.ToInt64(table.Rows[0]["LogID"]),
                                Convert.ToDateTime(table.Rows[0]["LogTime"]),
                                table.Rows[0]["StepName"].ToString(),
                                table.Rows[0]["Parameter"].ToString(),
                                Convert.ToInt32(table.Rows[0]["AllocationCycle"]),
                                table.Rows[0]["StudentNumber"].ToString(),
                                table.Rows[0]["SubjectGroupCode"].ToString(),
                                Convert.ToInt32(table.Rows[0]["SubjectOption"]),
                                Convert.ToInt32(table.Rows[0]["SubjectSeq"]),
                                table.Rows[0]["Result"].ToString()
                    );
            }
            // Returns null when no row has that LogID.
            return null;
        }

        #endregion


        #region InsertSystemLog()

        /// <summary>
        /// 新增系統日誌
        /// </summary>
        public bool InsertSystemLog(
            SystemLog systemLog,
            Database database,
            DbTransaction dbTransaction
)
        {
            // This command is run inside the caller's transaction, so the caller decides whether
            // to commit or roll back.
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertSystemLog);

            // LogID is not sent on insert. The OLE DB provider binds parameters by position, so
            // these Add calls must stay in the order of the procedure's parameter list.
            dbCommand.Parameters.Add(CreateLogTimeDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateStepNameDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateParameterDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateAllocationCycleDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateStudentNumberDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateSubjectGroupCodeDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateSubjectOptionDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateSubjectSeqDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateResultDbParameter(systemLog));

            // Called only after all field parameters are in place, so anything it adds to the
            // command comes after them.
            BaseDAL.AddCommonField(dbCommand);

            // True only when exactly one row is affected. Zero rows, several rows or a count of -1
            // all give false, and nothing is rolled back here.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        #endregion


        #region UpdateSystemLog()

        /// <summary>
        /// 根據流水號更新系統日誌
        /// </summary>
        public bool UpdateSystemLog(
            SystemLog systemLog,
            Database database,
            DbTransaction dbTransaction
        )
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPUpdateSystemLogByLogID);

            // LogID comes first to identify the row; the fields after it follow the same order as
            // in InsertSystemLog.
            dbCommand.Parameters.Add(CreateLogIDDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateLogTimeDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateStepNameDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateParameterDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateAllocationCycleDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateStudentNumberDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateSubjectGroupCodeDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateSubjectOptionDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateSubjectSeqDbParameter(systemLog));
            dbCommand.Parameters.Add(CreateResultDbParameter(systemLog));

            // Same placement as in the insert: after every field parameter.
            BaseDAL.AddCommonField(dbCommand);

            // False when no row has this LogID, so an update of a missing record is reported and
            // not raised as an error.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        #endregion


        #region DeleteSystemLog()

        /// <summary>
        /// 根據流水號刪除系統日誌
        /// </summary>
        public bool DeleteSystemLog(
            long logID, 
            Database database,
            DbTransaction dbTransaction
        )
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteSystemLog);

            // Unlike insert and update, BaseDAL.AddCommonField is not called here, so the command
            // carries only LogID.
            dbCommand.Parameters.Add(CreateLogIDDbParameter(logID));
            // Deleting a LogID that does not exist affects zero rows and returns false.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) == 1);
        }

        #endregion

        #region DeleteAllSystemLog()

        /// <summary>
        /// 刪除目前系統日誌資料表的所有資料
        /// </summary>
        public bool DeleteAllSystemLog(
            Database database,
            DbTransaction dbTransaction
        )
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllSystemLog);

            // Uses >= 0, so an already empty table (0 rows deleted) still counts as success; only
            // a negative count, such as -1, returns false.
            return (database.ExecuteNonQuery(dbCommand, dbTransaction) >= 0);
        }

        #endregion
    }
}

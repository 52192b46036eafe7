/*
 * Business-layer wrapper around SystemLogDAL for reading and changing system log records.
 * InsertSystemLog, UpdateSystemLog, DeleteSystemLog and DeleteAllSystemLog each hand a delegate to
 * TransactionalAccessTemplateMethod from the base class. That method supplies the Database and
 * DbTransaction the DAL call runs under. Insert and Update take those two objects directly, so a
 * caller already holding a transaction can write a log inside it. GetLatestSystemLogToDisplay
 * reads the newest record and formats its filled-in fields as labelled text.
 */
using NORDENIX.DAL.Common;
using NORDENIX.MODEL.Common;
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Common
{
    public class SystemLogBLL : BaseBLL
    {

        private SystemLogDAL _systemLogDAL;

        public SystemLogBLL()
        {
            _systemLogDAL = new SystemLogDAL();
        }

        /// <summary>
        /// Asks the DAL for a Database on every call; GetLatestSystemLogToDisplay uses it for its
        /// read, which runs outside any transaction.
        /// </summary>
        protected override Database GetDataBase()
        {
            return _systemLogDAL.CreateDB();
        }

        /// <summary>
        /// Get the latest system log to display
        /// </summary>
        /// <returns>The latest system log to display</returns>
        public string GetLatestSystemLogToDisplay()
        {
            //The string to seperate the data
            return GetLatestSystemLogToDisplay("\n");
        }

        /// <summary>
        /// Get the latest system log to display
        /// </summary>
        /// <param name="sepString">string to seperate the data</param>
        /// <returns>the latest system log to display</returns>
        public string GetLatestSystemLogToDisplay(string sepString)
        {
            //Begin the record 
            string result = "# ";

            SystemLog systemLog = _systemLogDAL.GetLatestSystemLog(GetDataBase());

            // A null record means there is nothing to show, so an empty string is returned without
            // the leading marker.
            if (systemLog == null)
            {
                return "";
            }

            // An empty string, or -1 for the numeric fields, marks a value that was not recorded.
            // Every other field adds one "Name = value" entry followed by sepString.
            if (systemLog.StepName != "")
            {
                result = result + "StepName = " + systemLog.StepName + sepString;
            }

            if (systemLog.Parameter != "")
            {
                result = result + "Parameter = " + systemLog.Parameter + sepString;
            }

            if (systemLog.AllocationCycle != -1)
            {
                result = result + "AllocationCycle = " + Convert.ToInt32(systemLog.AllocationCycle).ToString() + sepString;
            }

            if (systemLog.StudentNumber != "")
            {
                result = result + "StudentNumber = " + systemLog.StudentNumber + sepString;
            }

            if (systemLog.SubjectGroupCode != "")
            {
                result = result + "SubjectGroupCode = " + systemLog.SubjectGroupCode + sepString;
            }

            if (systemLog.SubjectOption != -1)
            {
                result = result + "SubjectOption = " + Convert.ToInt32(systemLog.SubjectOption).ToString() + sepString;
            }

            if (systemLog.SubjectSeq != -1)
            {
                result = result + "SubjectSeq = " + Convert.ToInt32(systemLog.SubjectSeq).ToString() + sepString;
            }

            if (systemLog.Result != "")
            {
                result = result + "Result = " + systemLog.Result + sepString;
            }

            //Remove the last sepString
            if (result != "# ")
            {
                // Drops the trailing separator. For example, StepName Load and AllocationCycle 3
                // with sepString "\n" give "# StepName = Load\nAllocationCycle = 3". If no field
                // was added, the text is still just the prefix, and the else branch returns an
                // empty string instead.
                result = result.Substring(0, result.Length - sepString.Length);
            }
            else
            {
                result = "";
            }

            return result;
        }

        public bool InsertSystemLog(SystemLog systemLog)
        {
            // The anonymous delegate captures systemLog and is run by
            // TransactionalAccessTemplateMethod with the database and transaction it provides.
            // InsertSystemLog returns whatever that method returns.
            return TransactionalAccessTemplateMethod(delegate(Database database,
                                                                  DbTransaction dbTransaction)
            {
                return Insert(systemLog, database, dbTransaction);
            });
        }

        /// <summary>
        /// Runs under the caller's database and transaction instead of opening its own, and is also
        /// what InsertSystemLog's delegate calls.
        /// </summary>
        public bool Insert(SystemLog systemLog,
                                  Database database,
                                  DbTransaction dbTransaction)
        {
            return _systemLogDAL.InsertSystemLog(systemLog,
                                                  database,
                                                  dbTransaction);
        }

        public bool UpdateSystemLog(SystemLog systemLog)
        {
            return TransactionalAccessTemplateMethod(delegate(Database database,
                                                                  DbTransaction dbTransaction)
            {
                return _systemLogDAL.UpdateSystemLog(systemLog,
                                                      database,
                                                      dbTransaction);
            });
        }

        /// <summary>
        /// Same work as the delegate body in UpdateSystemLog, but under a transaction the caller
        /// supplies.
        /// </summary>
        public bool Update(SystemLog systemLog, Database database, DbTransaction dbTransaction)
        {
            return _systemLogDAL.UpdateSystemLog(systemLog, database, dbTransaction);
        }

        public bool DeleteSystemLog(long logID)
        {
            return TransactionalAccessTemplateMethod(delegate(Database database,
                                                                  DbTransaction dbTransaction)
            {
                // logID selects the record handed to the DAL delete, inside the transaction
                // supplied by the base class.
                return _systemLogDAL.DeleteSystemLog(logID,
                                                      database,
                                                      dbTransaction);
            });

        }

        public bool DeleteAllSystemLog()
        {
            return TransactionalAccessTemplateMethod(delegate(Database database,
                                                                  DbTransaction dbTransaction)
            {
                return _systemLogDAL.DeleteAllSystemLog(database, dbTransaction);
            });
        }
    }
}

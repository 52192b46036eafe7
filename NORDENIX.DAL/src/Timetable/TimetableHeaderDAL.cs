/*
 * Reads, inserts and clears timetable header rows through stored procedures. Each header is stored
 * as a trimmed timetable id plus the audit fields.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;

namespace NORDENIX.DAL.Timetable
{
    public class TimetableHeaderDAL : BaseDAL
    {
        #region const
        private const String _SPGetTimetableHeaders = "AccessControl_GetTimetableHeaders";
        private const String _SPInsertTimetableHeader = "AccessControl_InsertTimetableHeader";
        private const String _SPDeleteAllTimetableHeader = "AccessControl_DeleteAllTimetableHeader";
        #endregion

        #region database method

        public Database CreateDB()
        {
            return CreateMainDB();
        }

        public DataTable GetTimetableHeaders(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetTimetableHeaders);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public bool Insert(String timetableID, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertTimetableHeader);
            // Reuses the detail builder, so an empty id becomes DBNull; a null id throws on Trim
            // first.
            dbCommand.Parameters.Add(TimetableDetailDAL.CreateDbParameterTimetableID(timetableID.Trim()));

            AddCommonField(dbCommand);

            // True only when exactly one row is inserted.
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }

        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllTimetableHeader);
            // An empty header table yields false, as with the detail DeleteAll.
            return database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1;
        }

        #endregion
    }
}

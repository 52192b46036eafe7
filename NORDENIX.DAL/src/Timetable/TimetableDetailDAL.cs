/*
 * Maps a TimetableDetail model onto OLE DB parameters and runs the timetable-detail stored
 * procedures that read rows, insert rows and delete all rows. Each static CreateDbParameter
 * builder makes one named, typed parameter. Text fields become DBNull when null or empty; school
 * level, session and class level fall back to "3"; integer fields pass unchanged. Insert adds them
 * in a fixed order followed by the audit fields from AddCommonField. The data methods work on a
 * Database the caller supplies, such as the one CreateDB returns. Writes join the caller's
 * transaction, so several inserts and a DeleteAll can commit or roll back together.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using Model = NORDENIX.MODEL;
using System.Data.OleDb;

namespace NORDENIX.DAL.Timetable
{
    /// <summary>
    /// Inherits the static paths and audit helpers from BaseDAL. The instance methods keep no state
    /// of their own, so one instance can be reused.
    /// </summary>
    public class TimetableDetailDAL : BaseDAL
    {
        #region const

        /// <summary>
        /// Stored procedure names in the main database. The insert procedure must declare its
        /// parameters in the order Insert adds them.
        /// </summary>
        private const String _SPGetTimetableDetails = "AccessControl_GetTimetableDetails";
        private const String _SPGetTimetableDetailsByTimetableID = "AccessControl_GetTimetableDetailsByTimetableID";
        private const String _SPDeleteAllTimetableDetail = "AccessControl_DeleteAllTimetableDetail";
        private const String _SPInsertTimetableDetail = "AccessControl_InsertTimetableDetail";
        #endregion

        #region database method

        /// <summary>
        /// Parameterless overload beside BaseDAL's static CreateDB(string). It opens nothing and
        /// throws if no main file path is set.
        /// </summary>
        public Database CreateDB()
        {
            return CreateMainDB();
        }

        /// <summary>
        /// Trims the id and sends DBNull for null or empty input: "  T1 " becomes "T1", and ""
        /// becomes DBNull. A string of only spaces is not empty, so it is trimmed to "" rather than
        /// sent as DBNull.
        /// </summary>
        public static OleDbParameter CreateDbParameterTimetableID(string timetableID)
        {
            OleDbParameter result = new OleDbParameter("@Timetable_ID", OleDbType.WChar, 255);
            if (string.IsNullOrEmpty(timetableID))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableID.Trim();
            }
            return result;
        }

        /// <summary>
        /// Throws NullReferenceException when timetableDetail is null, as do all the model-based
        /// builders.
        /// </summary>
        public static OleDbParameter CreateDbParameterTimetableID(Model.Timetable.TimetableDetail timetableDetail)
        {
            return CreateDbParameterTimetableID(timetableDetail.TimetableID);
        }

        /// <summary>
        /// Code fields are 10 wide characters and follow the same rule as the id: null or empty
        /// becomes DBNull, otherwise the value is trimmed.
        /// </summary>
        public static OleDbParameter CreateDbParameterBlockCode(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Block_Code", OleDbType.WChar, 10);
            if (string.IsNullOrEmpty(timetableDetail.BlockCode))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.BlockCode.Trim();
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterSubjectGroupCode(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Subject_Group_Code", OleDbType.WChar, 10);
            if (string.IsNullOrEmpty(timetableDetail.SubjectGroupCode))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.SubjectGroupCode.Trim();
            }
            return result;
        }

        /// <summary>
        /// The description allows 255 characters, the same size as the timetable id.
        /// </summary>
        public static OleDbParameter CreateDbParameterSubjectDescription(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Subject_Description", OleDbType.WChar, 255);
            if (string.IsNullOrEmpty(timetableDetail.SubjectDescription))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.SubjectDescription.Trim();
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterSubjectCode(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Subject_Code", OleDbType.WChar, 10);
            if (string.IsNullOrEmpty(timetableDetail.SubjectCode))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.SubjectCode.Trim();
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterClassCode(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Class_Code", OleDbType.WChar, 10);
            if (string.IsNullOrEmpty(timetableDetail.ClassCode))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.ClassCode.Trim();
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterDayNumber(Model.Timetable.TimetableDetail timetableDetail)
        {
            // The day number is sent as text rather than as an integer, with the same DBNull and
            // trimming rule.
            OleDbParameter result = new OleDbParameter("@Day_Number", OleDbType.WChar, 10);
            if (string.IsNullOrEmpty(timetableDetail.DayNumber))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.DayNumber.Trim();
            }
            return result;
        }

        /// <summary>
        /// Integer fields such as this one pass the model value unchanged; none of them is mapped
        /// to DBNull.
        /// </summary>
        public static OleDbParameter CreateDbParameterDayOrder(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Day_Order", OleDbType.Integer);
            result.Value = timetableDetail.DayOrder;
            return result;
        }

        public static OleDbParameter CreateDbParameterClassLength(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Class_Length", OleDbType.Integer);
            result.Value = timetableDetail.ClassLength;
            return result;
        }

        public static OleDbParameter CreateDbParameterStartHour(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Start_Hour", OleDbType.Integer);
            result.Value = timetableDetail.StartHour;
            return result;
        }

        public static OleDbParameter CreateDbParameterStartMinute(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Start_Minute", OleDbType.Integer);
            result.Value = timetableDetail.StartMinute;
            return result;
        }

        public static OleDbParameter CreateDbParameterEndHour(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@End_Hour", OleDbType.Integer);
            result.Value = timetableDetail.EndHour;
            return result;
        }

        public static OleDbParameter CreateDbParameterEndMinute(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@End_Minute", OleDbType.Integer);
            result.Value = timetableDetail.EndMinute;
            return result;
        }

        /// <summary>
        /// Duration is sent as given; nothing here derives it from the start and end times.
        /// </summary>
        public static OleDbParameter CreateDbParameterDuration(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Duration", OleDbType.Integer);
            result.Value = timetableDetail.Duration;
            return result;
        }

        /// <summary>
        /// Unlike the code fields above, room code, teacher code and the alternate-week flag are
        /// not trimmed, so surrounding spaces reach the database.
        /// </summary>
        public static OleDbParameter CreateDbParameterRoomCode(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Room_Code", OleDbType.WChar, 10);
            if (string.IsNullOrEmpty(timetableDetail.RoomCode))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.RoomCode;
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterTeacherCode(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@Teacher_Code", OleDbType.WChar, 10);
            if (string.IsNullOrEmpty(timetableDetail.TeacherCode))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.TeacherCode;
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterIsAlternateWeek(Model.Timetable.TimetableDetail timetableDetail)
        {
            // The flag is one character wide and is read from the model's IsAlterateWeek property.
            OleDbParameter result = new OleDbParameter("@Is_Alternate_Week", OleDbType.WChar, 1);
            if (string.IsNullOrEmpty(timetableDetail.IsAlterateWeek))
            {
                result.Value = DBNull.Value;
            }
            else
            {
                result.Value = timetableDetail.IsAlterateWeek;
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterSchoolYear(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@School_Year", OleDbType.Integer);
            result.Value = timetableDetail.SchoolYear;
            return result;
        }

        /// <summary>
        /// Null or empty falls back to "3" rather than DBNull; a non-empty value is sent untrimmed.
        /// </summary>
        public static OleDbParameter CreateDbParameterSchoolLevel(Model.Timetable.TimetableDetail timetableDetail)
        {
            OleDbParameter result = new OleDbParameter("@School_Level", OleDbType.WChar, 1);
            if (timetableDetail.SchoolLevel != null && timetableDetail.SchoolLevel.Length > 0)
            {
                result.Value = timetableDetail.SchoolLevel;
            }
            else
            {
                result.Value = "3";
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterSchoolSession(Model.Timetable.TimetableDetail timetableDetail)
        {
            // Same "3" fallback and one-character size as the school level.
            OleDbParameter result = new OleDbParameter("@School_Session", OleDbType.WChar, 1);
            if (timetableDetail.SchoolSession != null && timetableDetail.SchoolSession.Length > 0)
            {
                result.Value = timetableDetail.SchoolSession;
            }
            else
            {
                result.Value = "3";
            }
            return result;
        }

        public static OleDbParameter CreateDbParameterClassLevel(Model.Timetable.TimetableDetail timetableDetail)
        {
            // Class level allows two characters and shares the "3" fallback.
            OleDbParameter result = new OleDbParameter("@Class_Level", OleDbType.WChar, 2);
            if (timetableDetail.ClassLevel != null && timetableDetail.ClassLevel.Length > 0)
            {
                result.Value = timetableDetail.ClassLevel;
            }
            else
            {
                result.Value = "3";
            }
            return result;
        }

        /// <summary>
        /// Returns the first table of the result. Enterprise Library runs the command outside any
        /// transaction.
        /// </summary>
        public DataTable GetTimetableDetails(Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetTimetableDetails);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetTimetableDetailsByTimetableID(string timetableID, Database database)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPGetTimetableDetailsByTimetableID);
            // Trims here as well as in the builder. A null timetableID throws on this Trim before
            // the builder's null check is reached.
            dbCommand.Parameters.Add(CreateDbParameterTimetableID(timetableID.Trim()));
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Adds the 21 detail parameters in the positional order the stored procedure takes, then
        /// the four audit fields, 25 in all.
        /// </summary>
        public bool Insert(Model.Timetable.TimetableDetail timetableDetail, Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPInsertTimetableDetail);
            dbCommand.Parameters.Add(CreateDbParameterTimetableID(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterBlockCode(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterSubjectGroupCode(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterSubjectDescription(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterSubjectCode(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterClassCode(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterDayNumber(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterDayOrder(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterClassLength(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterStartHour(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterStartMinute(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterEndHour(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterEndMinute(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterDuration(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterRoomCode(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterTeacherCode(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterIsAlternateWeek(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterSchoolYear(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterSchoolLevel(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterSchoolSession(timetableDetail));
            dbCommand.Parameters.Add(CreateDbParameterClassLevel(timetableDetail));

            AddCommonField(dbCommand);

            // True only when exactly one row is reported affected.
            return database.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
        }

        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand(_SPDeleteAllTimetableDetail);
            // True when at least one row was deleted, so an already empty table yields false even
            // though the call succeeded.
            return database.ExecuteNonQuery(dbCommand, dbTransaction) >= 1;
        }

        #endregion
    }
}

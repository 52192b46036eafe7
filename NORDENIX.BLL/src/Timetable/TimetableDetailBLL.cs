/*
 * Reads timetable detail rows as model objects and replaces the whole stored timetable from
 * imported data. The DataTable import first checks that every required column exists. It then
 * turns each row with a non-blank Timetable ID into a TimetableDetail with its numeric fields
 * parsed, throwing on the first bad value before the database is touched. The list import then
 * runs one transaction that deletes all detail and header rows, inserts every detail and one
 * header per distinct Timetable ID, and reports progress as a percentage. Any exception rolls
 * everything back and is rethrown, leaving the old data in place.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace NORDENIX.BLL.Timetable
{
    public class TimetableDetailBLL : BaseBLL
    {
        /// <summary>
        /// The one DAL instance behind every query and write here; GetDataBase also asks it for the
        /// Database through CreateDB on each call.
        /// </summary>
        private NORDENIX.DAL.Timetable.TimetableDetailDAL _timetableDetailDAL;

        public TimetableDetailBLL()
        {
            _timetableDetailDAL = new();
        }

        protected override Database GetDataBase()
        {
            return _timetableDetailDAL.CreateDB();
        }

        /// <summary>
        /// As an iterator, nothing is queried until enumeration starts, and each new enumeration
        /// queries again; a null table gives an empty sequence.
        /// </summary>
        public IEnumerable<NORDENIX.MODEL.Timetable.TimetableDetail> GetTimetableDetails()
        {
            var dt = _timetableDetailDAL.GetTimetableDetails(GetDataBase());
            if (dt is null) yield break;
            foreach (DataRow dr in dt.Rows)
            {
                yield return new NORDENIX.MODEL.Timetable.TimetableDetail(dr);
            }
        }

        /// <summary>
        /// Same lazy, re-querying behaviour as GetTimetableDetails, limited to the rows the DAL
        /// returns for timetableID.
        /// </summary>
        public IEnumerable<NORDENIX.MODEL.Timetable.TimetableDetail> GetTimetableDetailsByTimetableID(string timetableID)
        {
            var dt = _timetableDetailDAL.GetTimetableDetailsByTimetableID(timetableID, GetDataBase());
            if (dt is null) yield break;
            foreach (DataRow dr in dt.Rows)
            {
                yield return new NORDENIX.MODEL.Timetable.TimetableDetail(dr);
            }
        }

        /// <summary>
        /// 返回表: TimetableDetailID
        /// </summary>
        /// <returns></returns>
        public DataTable GetTimetableDetailsIDAsTable()
        {
            return _timetableDetailDAL.GetTimetableDetails(GetDataBase());
        }

        /// <summary>
        /// Runs inside the caller's database and transaction, so it joins a larger unit of work
        /// such as Import; nothing is committed here.
        /// </summary>
        public bool Insert(NORDENIX.MODEL.Timetable.TimetableDetail timetableDetail, Database database, DbTransaction dbTransaction)
        {
            return _timetableDetailDAL.Insert(timetableDetail, database, dbTransaction);
        }

        /// <summary>
        /// Like Insert, it uses the caller's transaction, so the deletion is undone if that
        /// transaction rolls back.
        /// </summary>
        public bool DeleteAll(Database database, DbTransaction dbTransaction)
        {
            return _timetableDetailDAL.DeleteAll(database, dbTransaction);
        }

        public void Import(DataTable datatable, Action<double> reportProgressPcnt)
        {
            const string columnTimetableID = "Timetable ID";
            const string columnBlockCode = "Block Code";
            const string columnSubjectGroupCode = "Subject Group Code";
            const string columnSubjectDescription = "Subject Description";
            const string columnSubjectCode = "Subject Code";
            const string columnClassCode = "Class Code";
            const string columnDayNumber = "Day Number";
            const string columnDayOrder = "Day Order";
            const string columnClassLength = "Class Length";
            const string columnStarHour = "Start Hour";
            const string columnStartMinute = "Start Minute";
            const string columnEndHour = "End Hour";
            const string columnEndMinute = "End Minute";
            const string columnDuration = "Duration";
            const string columnRoomCode = "Room Code";
            const string columnTeacherCode = "Teacher Code";


            // Every listed name must be present exactly, case included, because List.Contains
            // compares strings ordinally; extra columns are ignored.
            var requiredColumns = new string[] {
                columnTimetableID, columnBlockCode, columnSubjectGroupCode, columnSubjectDescription,
                columnSubjectCode, columnClassCode, columnDayNumber, columnDayOrder, columnClassLength,
                columnStarHour, columnStartMinute, columnEndHour, columnEndMinute, columnDuration,
                columnRoomCode, columnTeacherCode};

            List<string> columns = new();
            foreach (DataColumn column in datatable.Columns)
            {
                columns.Add(column.ColumnName);
            }

            foreach (string column in requiredColumns)
            {
                if (!columns.Contains(column))
                {
                    // The first missing column in the order above is named, and nothing is
                    // imported.
                    throw new Exception("Column: " + column + " is not found.");
                }
            }

            var timetableDetails = new List<NORDENIX.MODEL.Timetable.TimetableDetail>();
            foreach (DataRow dr in datatable.Rows)
            {
                // DBNull converts to an empty string, so a null or whitespace-only ID yields
                // length 0 and the row is skipped rather than rejected.
                var timetableID = dr[columnTimetableID].ToString().Trim();
                if (dr[columnTimetableID] != DBNull.Value && timetableID.Length > 0)
                {
                    NORDENIX.MODEL.Timetable.TimetableDetail data = new();
                    data.TimetableID = timetableID;
                    data.BlockCode = dr[columnBlockCode].ToString().Trim();
                    data.SubjectGroupCode = dr[columnSubjectGroupCode].ToString().Trim();
                    data.SubjectDescription = dr[columnSubjectDescription].ToString().Trim();
                    data.SubjectCode = dr[columnSubjectCode].ToString().Trim();
                    data.ClassCode = dr[columnClassCode].ToString().Trim();
                    data.DayNumber = dr[columnDayNumber].ToString().Trim();

                    // Day Order is the only optional number: an exactly empty cell, or DBNull,
                    // keeps the default, but a whitespace-only cell fails TryParse and throws.
                    if (dr[columnDayOrder].ToString() == "")
                    {
                        // An empty Day Order keeps the default value.
                    }
                    else if (int.TryParse(dr[columnDayOrder].ToString(), out int value1))
                    {
                        data.DayOrder = value1;
                    }
                    else
                    {
                        throw new Exception("Column Day Order contains invalid value: " + dr[columnDayOrder].ToString());
                    }

                    // The remaining numbers are required, so an empty cell throws. TryParse
                    // accepts surrounding spaces and a sign: " 45 " gives 45 and "-5" gives -5,
                    // while "45.0" throws.
                    if (int.TryParse(dr[columnClassLength].ToString(), out int value2))
                    {
                        data.ClassLength = value2;
                    }
                    else
                    {
                        throw new Exception("Column Class Length contains invalid value: " + dr[columnClassLength].ToString());
                    }

                    if (int.TryParse(dr[columnStarHour].ToString(), out int value3))
                    {
                        data.StartHour = value3;
                    }
                    else
                    {
                        throw new Exception("Column Start Hour contains invalid value: " + dr[columnStarHour].ToString());
                    }

                    if (int.TryParse(dr[columnStartMinute].ToString(), out int value4))
                    {
                        data.StartMinute = value4;
                    }
                    else
                    {
                        throw new Exception("Column Start Minute contains invalid value: " + dr[columnStartMinute].ToString());
                    }

                    if (int.TryParse(dr[columnEndHour].ToString(), out int value5))
                    {
                        data.EndHour = value5;
                    }
                    else
                    {
                        throw new Exception("Column End Hour contains invalid value: " + dr[columnEndHour].ToString());
                    }

                    if (int.TryParse(dr[columnEndMinute].ToString(), out int value6))
                    {
                        data.EndMinute = value6;
                    }
                    else
                    {
                        throw new Exception("Column End Minute contains invalid value: " + dr[columnEndMinute].ToString());
                    }

                    if (int.TryParse(dr[columnDuration].ToString(), out int value7))
                    {
                        data.Duration = value7;
                    }
                    else
                    {
                        throw new Exception("Column Duration contains invalid value: " + dr[columnDuration].ToString());
                    }


                    data.RoomCode = dr[columnRoomCode].ToString().Trim();
                    data.TeacherCode = dr[columnTeacherCode].ToString().Trim();


                    timetableDetails.Add(data);
                }
            }

            // Every row has been validated by this point, so a bad value anywhere stops the import
            // with the database unchanged.
            this.Import(timetableDetails, reportProgressPcnt);
        }
        public void Import(IEnumerable<NORDENIX.MODEL.Timetable.TimetableDetail> timetableDetails,
            Action<double> reportProgressPcnt)
        {
            // Copying into a list enumerates the input once, so a lazy sequence is not re-run by
            // the loops and the Count below.
            timetableDetails = new List<NORDENIX.MODEL.Timetable.TimetableDetail>(timetableDetails);
            // Used as a set of distinct Timetable IDs; the DBNull values carry no meaning.
            Dictionary<string, DBNull> timetableIDs = new();
            foreach (var timetableDetail in timetableDetails)
            {
                if (!timetableIDs.ContainsKey(timetableDetail.TimetableID))
                {
                    timetableIDs.Add(timetableDetail.TimetableID, DBNull.Value);
                }
            }

            // Header rows are written through their own DAL but inside this method's transaction.
            NORDENIX.DAL.Timetable.TimetableHeaderDAL timetableHeaderDAL = new();


            // Each detail and each distinct ID counts as one step: 10 details across 2 IDs give 12
            // steps, so 6 finished steps report 50.
            int totalCount = timetableIDs.Keys.Count + timetableDetails.Count();
            int finishedCount = 0;

            Database database = GetDataBase();
            using (var connection = database.CreateConnection())
            {
                connection.Open();
                using (var trans = connection.BeginTransaction())
                {
                    try
                    {
                        // Delete old data
                        this.DeleteAll(database, trans);
                        timetableHeaderDAL.DeleteAll(database, trans);

                        foreach (var timetableDetail in timetableDetails)
                        {
                            // The bool from Insert is not checked; only an exception stops the
                            // import and triggers rollback.
                            this.Insert(timetableDetail, database, trans);
                            finishedCount++;
                            // Capped at 99 so 100 is reported only after commit: 12 of 12 steps
                            // would give 100 but reports 99.
                            reportProgressPcnt(Math.Min(99, (double)finishedCount / totalCount * 100));
                        }
                        foreach (var timetableID in timetableIDs.Keys)
                        {
                            timetableHeaderDAL.Insert(timetableID, database, trans);
                            finishedCount++;
                            reportProgressPcnt(Math.Min(99, (double)finishedCount / totalCount * 100));
                        }


                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        // Rethrowing hands the failure to the caller; progress has not reached
                        // 100.
                        throw;
                    }
                }
            }
            // Reached only after a successful commit; with no rows at all, no division happens and
            // this is the only report.
            reportProgressPcnt(100);
        }
    }
}

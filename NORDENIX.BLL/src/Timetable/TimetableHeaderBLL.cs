/*
 * Reads every timetable header row through the header DAL and yields one TimetableHeader model per
 * row.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Data;

namespace NORDENIX.BLL.Timetable
{
    public class TimetableHeaderBLL : BaseBLL
    {



        private NORDENIX.DAL.Timetable.TimetableHeaderDAL _timetableHeaderDAL;


        public TimetableHeaderBLL()
        {
            _timetableHeaderDAL = new();
        }

        protected override Database GetDataBase()
        {
            return _timetableHeaderDAL.CreateDB();
        }

        /// <summary>
        /// Lazy iterator: the query runs when enumeration starts and again on each new enumeration;
        /// a null table yields nothing.
        /// </summary>
        public IEnumerable<NORDENIX.MODEL.Timetable.TimetableHeader> GetTimetableHeaders()
        {
            var dt = _timetableHeaderDAL.GetTimetableHeaders(GetDataBase());
            if (dt is null) yield break;
            foreach (DataRow dr in dt.Rows)
            {
                yield return new NORDENIX.MODEL.Timetable.TimetableHeader(dr);
            }
        }
    }
}

/*
 * Carries only a timetable id, either set directly or taken as text from the Timetable_ID column,
 * where a DBNull cell leaves it null.
 */
using System.Data;

namespace NORDENIX.MODEL.Timetable
{
    public class TimetableHeader : BaseModel
    {
        private string _timetableID;

        public TimetableHeader()
        {

        }
        public TimetableHeader(DataRow dataRow)
        {
            _timetableID = dataRow["Timetable_ID"] as string;
        }
        public string TimetableID
        {
            get
            {
                return _timetableID;
            }
            set
            {
                _timetableID = value;
            }
        }
    }
}

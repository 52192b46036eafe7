/*
 * Holds one timetable lesson line. It names the timetable and block the lesson belongs to, the
 * subject group, subject and class, and the day with its start and end times and lengths. It also
 * carries the room, teacher, alternate-week marker and school year, level, session and class
 * level. The record is filled either field by field through the setters or in one step from a
 * DataRow whose column names the constructor spells out. No member checks the values or relates
 * them to each other.
 */
using System.Data;

namespace NORDENIX.MODEL.Timetable
{
    public class TimetableDetail : BaseModel
    {
        private string _timetableID;
        private string _blockCode;
        private string _subjectGroupCode;
        private string _subjectDescription;
        private string _subjectCode;
        private string _classCode;
        private string _dayNumber;
        private int _dayOrder;
        private int _classLength;
        private int _startHour;
        private int _startMinute;
        private int _endHour;
        private int _endMinute;
        private int _duration;
        private string _roomCode;
        private string _teacherCode;
        private string _isAlternateWeek;
        private int _schoolYear;
        private string _schoolLevel;
        private string _schoolSession;
        private string _classLevel;

        /// <summary>
        /// Leaves every string null and every number 0 until the setters run.
        /// </summary>
        public TimetableDetail()
        {

        }
        public TimetableDetail(DataRow dataRow)
        {
            // Text columns use as string, so a DBNull or non-string cell gives null instead of an
            // exception. That includes Day_Number and Is_Alternate_Week, which are strings here
            // even though DayOrder is numeric.
            _timetableID = dataRow["Timetable_ID"] as string;
            _blockCode = dataRow["Block_Code"] as string;
            _subjectGroupCode = dataRow["Subject_Group_Code"] as string;
            _subjectDescription = dataRow["Subject_Description"] as string;
            _subjectCode = dataRow["Subject_Code"] as string;
            _classCode = dataRow["Class_Code"] as string;
            _dayNumber = dataRow["Day_Number"] as string;
            // Numeric columns go through Convert.ToInt32. A DBNull cell throws
            // InvalidCastException and a non-numeric string throws FormatException, while a
            // numeric string such as "3" converts. A fractional double is rounded to the nearest
            // integer, with .5 going to the even neighbour.
            _dayOrder = System.Convert.ToInt32(dataRow["Day_Order"]);
            _classLength = System.Convert.ToInt32(dataRow["Class_Length"]);
            // Start and end times are kept as separate hour and minute numbers, for example 8 and
            // 30; nothing checks the ranges of hours or minutes, or that the end comes after the
            // start.
            _startHour = System.Convert.ToInt32(dataRow["Start_Hour"]);
            _startMinute = System.Convert.ToInt32(dataRow["Start_Minute"]);
            _endHour = System.Convert.ToInt32(dataRow["End_Hour"]);
            _endMinute = System.Convert.ToInt32(dataRow["End_Minute"]);
            // Duration is read from its own column rather than worked out from the start and end
            // times, so it matches them only if the source row does; ClassLength is likewise
            // independent.
            _duration = System.Convert.ToInt32(dataRow["Duration"]);
            _roomCode = dataRow["Room_Code"] as string;
            _teacherCode = dataRow["Teacher_Code"] as string;
            _isAlternateWeek = dataRow["Is_Alternate_Week"] as string;
            // School year is numeric, while school level, session and class level below are text
            // read with as string.
            _schoolYear = System.Convert.ToInt32(dataRow["School_Year"]);
            _schoolLevel = dataRow["School_Level"] as string;
            _schoolSession = dataRow["School_Session"] as string;
            _classLevel = dataRow["Class_Level"] as string;
        }
        /// <summary>
        /// TimetableID is text, matching the Timetable_ID column that both this constructor and
        /// TimetableHeader read with as string.
        /// </summary>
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
        public string BlockCode
        {
            get
            {
                return _blockCode;
            }
            set
            {
                _blockCode = value;
            }
        }
        public string SubjectGroupCode
        {
            get
            {
                return _subjectGroupCode;
            }
            set
            {
                _subjectGroupCode = value;
            }
        }
        public string SubjectDescription
        {
            get
            {
                return _subjectDescription;
            }
            set
            {
                _subjectDescription = value;
            }
        }
        public string SubjectCode
        {
            get
            {
                return _subjectCode;
            }
            set
            {
                _subjectCode = value;
            }
        }
        public string ClassCode
        {
            get
            {
                return _classCode;
            }
            set
            {
                _classCode = value;
            }
        }
        public string DayNumber
        {
            get
            {
                return _dayNumber;
            }
            set
            {
                _dayNumber = value;
            }
        }
        public int DayOrder
        {
            get
            {
                return _dayOrder;
            }
            set
            {
                _dayOrder = value;
            }
        }
        public int ClassLength
        {
            get
            {
                return _classLength;
            }
            set
            {
                _classLength = value;
            }
        }
        public int StartHour
        {
            get
            {
                return _startHour;
            }
            set
            {
                _startHour = value;
            }
        }
        public int StartMinute
        {
            get
            {
                return _startMinute;
            }
            set
            {
                _startMinute = value;
            }
        }
        public int EndHour
        {
            get
            {
                return _endHour;
            }
            set
            {
                _endHour = value;
            }
        }
        public int EndMinute
        {
            get
            {
                return _endMinute;
            }
            set
            {
                _endMinute = value;
            }
        }
        public int Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                _duration = value;
            }
        }
        public string RoomCode
        {
            get
            {
                return _roomCode;
            }
            set
            {
                _roomCode = value;
            }
        }
        public string TeacherCode
        {
            get
            {
                return _teacherCode;
            }
            set
            {
                _teacherCode = value;
            }
        }
        /// <summary>
        /// This property is the accessor for the alternate-week field and returns it as raw text,
        /// not a bool.
        /// </summary>
        public string IsAlterateWeek
        {
            get
            {
                return _isAlternateWeek;
            }
            set
            {
                _isAlternateWeek = value;
            }
        }
        public int SchoolYear
        {
            get
            {
                return _schoolYear;
            }
            set
            {
                _schoolYear = value;
            }
        }
        public string SchoolLevel
        {
            get
            {
                return _schoolLevel;
            }
            set
            {
                _schoolLevel = value;
            }
        }
        public string SchoolSession
        {
            get
            {
                return _schoolSession;
            }
            set
            {
                _schoolSession = value;
            }
        }
        public string ClassLevel
        {
            get
            {
                return _classLevel;
            }
            set
            {
                _classLevel = value;
            }
        }
    }
}

/*
 * Builds a printable timetable for each student and shows it in a local report. The user picks a
 * timetable and may give class and student-number ranges. Print Preview then loads each student's
 * allocated subject groups, builds an in-memory tree of Timetable, Class, Day, Block and Lesson
 * from the timetable details, and binds a list of students to the report. For each student's
 * subreport, SubreportProcessing calls GetCells, which walks the student's next-year class and
 * picks the lesson in each block that matches the student's subject group. The fields filled by
 * CreateSubjectGroupListDictionary and CreateTimeTable hold the shared state, so both must run
 * before GetStudents or GetCells are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;

using NORDENIX.BLL.Preparation;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.Main;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Timetable;
using System.Collections.ObjectModel;
using System.Collections;
using Microsoft.Reporting.WinForms;

namespace NORDENIX.UI.Timetable
{
   public partial class PrintTimeTablePanel : UserControl
    {

        #region Data members
       /// <summary>
       /// Created in the constructor. It supplies the full student list that allocation rows are
       /// matched against.
       /// </summary>
       private NORDENIX.BLL.StudentInformation.StudentParticularBLL studentParticularBLL;
       /// <summary>
       /// Created in the constructor. Its filtered allocation query decides which students appear
       /// in the report.
       /// </summary>
       private NORDENIX.BLL.SubjectAllocation.StudentAllocationResultBLL studentAllocationResultBLL;

       /// <summary>
       /// Assigned by the host through SubjectGroupBLL. Nothing in this class reads it directly.
       /// </summary>
       private NORDENIX.BLL.Main.SubjectGroupBLL subjectGroupBLL = null;
       /// <summary>
       /// Must be assigned by the host before a preview reaches a block that has a block code,
       /// because GetCells looks up elective subjects through its SortedList.
       /// </summary>
       private NORDENIX.BLL.Preparation.ElectiveSubjectBLL electiveSubjectBLL = null;

       /// <summary>
       /// Maps a student number to the subject groups allocated to that student. It is cleared and
       /// rebuilt on every preview.
       /// </summary>
       private Dictionary<string, List<NORDENIX.MODEL.Main.SubjectGroup>> _subjectGroupListDictionary = null;
       /// <summary>
       /// Holds the students that have at least one allocation row, keyed by student number. Its
       /// key order is the report order when sorting by student number.
       /// </summary>
       private SortedList<string, NORDENIX.MODEL.Preparation.StudentParticular> _studentSortedList = null;
       /// <summary>
       /// Maps an elective subject code to the ElectiveSubject built from the first allocation row
       /// that carries that code.
       /// </summary>
       private Dictionary<string, NORDENIX.MODEL.Preparation.ElectiveSubject> _electiveSubjectDictionary = null;

       #endregion



       #region timetable
       /// <summary>
       /// One row of the report's main data source. Every instance carries the school name, so each
       /// report row can print it.
       /// </summary>
       public class Student
       {
           #region Constructors

           public Student() { }

           /// <summary>
           /// Copies all four fields. GetStudents uses this to carry the school name from one row
           /// to the next while the other fields are overwritten.
           /// </summary>
           public Student(Student student)
           {
               this._schoolName = student.SchoolName;
               this._studentNumber = student.StudentNumber;
               this._studentName = student.StudentName;
               this._class = student.Class;
           }
          #endregion
          #region data members
          string _schoolName;
          string _studentNumber;
          string _studentName;
          string _class;
          #endregion
          #region public properties
          public string SchoolName
          {
              get
              {
                  return _schoolName;
              }
              set
              {
                  _schoolName = value;
              }
          }
         public string StudentNumber
         {
             get
             {
                 return _studentNumber;
             }
             set
             {
                 _studentNumber = value;
             }
         }
          public  string StudentName
          {
                get 
                { 
                    return _studentName; 
                }
                set
                {
                    _studentName = value;
                }
          }
         public  string Class
         {
             get
             {
                  return _class;
             }
             set
             {
                  _class = value;
             }
         }         
          #endregion    
       }
 
       /// <summary>
       /// One filled timetable slot as handed to the subreport. It is immutable once constructed.
       /// </summary>
       public class Cell
       {
          #region Constructors
            /// <summary>
            /// dayNumber receives the day name, for example "Day 01". order is the position of the
            /// cell among the cells emitted for that day, and headerText is the period text, for
            /// example "08:00-08:40".
            /// </summary>
            public Cell(string dayNumber, int order, bool isHighLight, string headerText, string content)
            {
                  this._dayNumber = dayNumber;
                  this._order = order;
                  this._isHighLight = isHighLight;
                  this._headerText = headerText;
                  this._content = content;
            }
            #endregion
          
          #region Data members
                string _dayNumber;
                int _order;
                bool _isHighLight;
                string _headerText;
                string _content;
          #endregion
          
          #region Public properties
                public string DayNumber
                {
                    get { return _dayNumber; }
                }
                public int Order
                {
                    get { return _order; }
                }
                public bool IsHighLight
                {
                    get { return _isHighLight; }
                }
                public string HeaderText
                {
                    get { return _headerText; }
                }
                public string Content
                {
                    get { return _content; }
                }
          #endregion
       
       }

       /// <summary>
       /// Root of the in-memory timetable tree. Classes are held in a SortedList keyed by class
       /// name, so they come out in key order.
       /// </summary>
       public class Timetable
       {
           #region Constructors

           /// <summary>
           /// In this class the only caller is CreateTimeTable, which passes a fixed school name
           /// and school-year text and the selected timetable ID.
           /// </summary>
           public Timetable(string schoolName, string schoolYear, string timeTableID)
           {
               this.schoolName = schoolName;
               this.schoolYear = schoolYear;
               this.timeTableID = timeTableID;
            }
            #endregion

            #region Data members

            string schoolName;
            string schoolYear;
            string timeTableID;
            SortedList<string, Class> classes = new SortedList<string, Class>();

            #endregion

            #region Public properties

                public string SchoolName
                {
                    get { return schoolName; }
                }

                public string SchoolYear
                {
                    get { return schoolYear; }
                }

                public string TimeTableID
                {
                    get { return timeTableID; }
                }

                /// <summary>
                /// Returns a read-only view over the live values in sorted key order. Classes added
                /// later show up in a view that was fetched earlier.
                /// </summary>
                public IList<Class> Classes
                {
                    get { return new ReadOnlyCollection<Class>(classes.Values); }
                }

            #endregion

            #region Public methods

                /// <summary>
                /// Returns null rather than throwing when the name is unknown. Callers use a get,
                /// add, get-again pattern.
                /// </summary>
                public Class GetClass(string name)
                {
                    int i = classes.IndexOfKey(name);

                    if (i < 0)
                    {
                        return null;
                    }
                    else
                    {
                        return classes.Values[i];
                    }
                }

                /// <summary>
                /// A duplicate name is ignored silently, so calling this twice with the same name
                /// keeps the first Class object.
                /// </summary>
                public void AddClass(string name)
                {
                    if (classes.IndexOfKey(name) >= 0)
                    {
                        return;
                    }

                    Class classData = new Class(this, name);

                    classes.Add(classData.Name, classData);
                }

            #endregion

                public override string ToString()
                {
                    return schoolName + " : " + schoolYear + " : " + timeTableID;
                }

        }

       /// <summary>
       /// One class inside a timetable, holding its days in a SortedList keyed by a zero-padded day
       /// name.
       /// </summary>
       public class Class
       {
            #region Constructors

            public Class(Timetable timetable, string name)
            {
                this.timetable = timetable;
                this.name = name;
            }

            #endregion

            #region Data members

            Timetable timetable;
            string name;
            SortedList<string, Day> days = new SortedList<string, Day>();

            #endregion

            #region Public properties

            public Timetable Timetable
            {
                get { return timetable; }
            }

            public string Name
            {
                get { return name; }
            }

            public IList<Day> Days
            {
                get { return new ReadOnlyCollection<Day>(days.Values); }
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Turns the zero-based day order into the same key that AddDay builds. Day order 0
            /// gives "Day 01" and day order 10 gives "Day 11". The zero padding keeps the
            /// string-sorted days in numeric order up to day 99.
            /// </summary>
            public Day GetDay(int dayOrder)
            {
                string name = "Day " + (dayOrder + 1).ToString();

                // Only single-digit day numbers get the extra zero. For day order 8 the text "Day
                // 9" is replaced by "Day 09".
                if (dayOrder + 1 < 10)
                {
                    name = "Day 0" + (dayOrder + 1).ToString();
                }

                int i = days.IndexOfKey(name);

                if (i < 0)
                {
                    return null;
                }
                else
                {
                    return days.Values[i];
                }
            }

            /// <summary>
            /// Must build its key exactly as GetDay does, or a day that was just added could not be
            /// found again. A duplicate day order is ignored.
            /// </summary>
            public void AddDay(int dayOrder)
            {
                string name = "Day " + (dayOrder + 1).ToString();

                if (dayOrder + 1 < 10)
                {
                    name = "Day 0" + (dayOrder + 1).ToString();
                }
                if (days.IndexOfKey(name) >= 0)
                {
                    return;
                }

                Day day = new Day(this, name);

                days.Add(day.Name, day);
            }

            #endregion

            public override string ToString()
            {
                return name;
            }
       }

       /// <summary>
       /// One day of a class. Its blocks are kept in a SortedList keyed by Period, so they are
       /// listed in time order.
       /// </summary>
       public class Day : IComparable<Day>
       {
            #region Constructors

            public Day(Class cLass, string name)
            {
                this.cLass = cLass;
                this.name = name;
            }

            #endregion

            #region Data members

            Class cLass;
            string name;
            SortedList<Period, Block> blocks = new SortedList<Period, Block>();

            #endregion

            #region Public properties

            public Class Class
            {
                get { return cLass; }
            }

            public string Name
            {
                get { return name; }
            }

            /// <summary>
            /// Orders days by their padded names, which matches numeric day order for up to 99
            /// days.
            /// </summary>
            public int CompareTo(Day other)
            {
                return this.Name.CompareTo(other.Name);
            }

            public IList<Block> Blocks
            {
                get { return new ReadOnlyCollection<Block>(blocks.Values); }
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Relies on Period.CompareTo for the lookup, so a newly built Period with the same
            /// four times finds the existing block.
            /// </summary>
            public Block GetBlock(Period period)
            {
                int i = blocks.IndexOfKey(period);

                if (i < 0)
                {
                    return null;
                }
                else
                {
                    return blocks.Values[i];
                }
            }

            /// <summary>
            /// The first block code given for a period is kept. Later details for the same period
            /// only add lessons to it.
            /// </summary>
            public void AddBlock(string blockCode, Period period)
            {
                if (blocks.IndexOfKey(period) >= 0)
                {
                    return;
                }

                Block block = new Block(this, blockCode, period);

                blocks.Add(block.Period, block);
            }

            #endregion

            public override string ToString()
            {
                return name;
            }
        }

       /// <summary>
       /// A start and end time held as four integers. Two periods with the same four numbers act as
       /// the same key in a Day's block list.
       /// </summary>
       public class Period : IComparable<Period>
       {
            #region Constructors

            public Period(int startHour, int startMinute, int endHour, int endMinute)
            {
                this.startHour = startHour;
                this.startMinute = startMinute;
                this.endHour = endHour;
                this.endMinute = endMinute;
            }

            #endregion

            #region Data members

            int startHour;
            int startMinute;
            int endHour;
            int endMinute;

            #endregion

            #region Public properties

            public int StartHour
            {
                get { return startHour; }
            }

            public int StartMinute
            {
                get { return startMinute; }
            }

            public int EndHour
            {
                get { return endHour; }
            }

            public int EndMinute
            {
                get { return endMinute; }
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Compares the start hour, then the start minute, then the end hour, then the end
            /// minute. For example, 08:00-08:40 sorts before 08:00-09:20 and after 07:50-08:30.
            /// </summary>
            public int CompareTo(Period other)
            {
                if (this.StartHour != other.StartHour)
                {
                    return this.StartHour.CompareTo(other.StartHour);
                }
                else if (this.StartMinute != other.StartMinute)
                {
                    return this.StartMinute.CompareTo(other.StartMinute);
                }
                else if (this.EndHour != other.EndHour)
                {
                    return this.EndHour.CompareTo(other.EndHour);
                }
                else if (this.EndMinute != other.EndMinute)
                {
                    return this.EndMinute.CompareTo(other.EndMinute);
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Pads every part to two digits. For example, 8, 0, 8, 40 gives "08:00-08:40". This
            /// text becomes the cell header in the report.
            /// </summary>
            public static string GetPeriod(int startHour, int startMinute, int endHour, int endMinute)
            {
                return string.Format("{0:00}:{1:00}-{2:00}:{3:00}", startHour, startMinute, endHour, endMinute);
            }

            #endregion

            public override string ToString()
            {
                return GetPeriod(this.StartHour, this.StartMinute, this.EndHour, this.EndMinute);
            }
        }

       /// <summary>
       /// One time slot in a day. It holds every lesson scheduled in that slot, for example the
       /// parallel groups of an elective block.
       /// </summary>
       public class Block
       {

            #region Constructors

            public Block(Day day, string blockCode, Period period)
            {
                this.day = day;
                this.blockCode = blockCode;
                this.period = period;
            }

            #endregion

            #region Data members

            Day day;
            string blockCode;
            Period period;
            /// <summary>
            /// Keyed by LessonID, so the lessons come out ordered by subject code and then by
            /// subject group code.
            /// </summary>
            SortedList<LessonID, Lesson> lessons = new SortedList<LessonID, Lesson>();

            #endregion

            #region Public properties

            public IList<Lesson> Lessons
            {
                get { return new ReadOnlyCollection<Lesson>(lessons.Values); }
            }

            /// <summary>
            /// Yields the type shared by every lesson in the block. It is null when the block has
            /// no lessons or when the lessons differ in type.
            /// </summary>
            public LessonType? LessonType
            {
                get
                {
                    LessonType? lessonType = new LessonType?();

                    foreach (Lesson lesson in this.Lessons)
                    {
                        // Once a first type is recorded, each later lesson must match it. The
                        // first mismatch returns null at once.
                        if (lessonType.HasValue)                        {

                                if (lesson.Type == lessonType.Value) 
                                {
                                    continue;
                                }

                                {
                                    return null;
                                }
                        }

                        lessonType = lesson.Type;
                    }

                    return lessonType;
                }
            }

            #endregion

            #region Public methods

            /// <summary>
            /// A lesson with the same subject code and group code as an existing one is ignored.
            /// When a group code is null, LessonID never reports equal, so that lesson is always
            /// added.
            /// </summary>
            public void AddLesson(string subjectCode, string subjectGroupCode, string subjectDescription, string roomCode, string teacherCode)
            {
                LessonID lessonID = new LessonID(subjectCode, subjectGroupCode);

                if (lessons.IndexOfKey(lessonID) >= 0)
                {
                    return;
                }

                Lesson lesson = new Lesson(this, subjectCode, subjectGroupCode, subjectDescription, roomCode, teacherCode);

                lessons.Add(lesson.ID, lesson);
            }


            public Day Day
            {
                get { return day; }
            }

            /// <summary>
            /// Gives the display form of the code: null when there is none, otherwise underscores
            /// become spaces, so "A_1" reads "A 1". GetCells uses this form both to test for a
            /// block code and as the lookup key.
            /// </summary>
            public string BlockCode
            {
                get 
                {
                    if (blockCode != null)
                    {
                        if (blockCode.Length > 0)
                        {
                            return blockCode.Replace('_', ' ');
                        }
                    }

                    return null;
                }
            }

            public Period Period
            {
                get { return period; }
            }
            #endregion

            public override string ToString()
            {
                return this.Period.ToString();
            }
        }

       /// <summary>
       /// Identifies a lesson within a block by its subject code and subject group code.
       /// </summary>
       public struct LessonID : IComparable<LessonID>
       {
            #region Constructors

            public LessonID(string subjectCode, string subjectGroupCode)
            {
                this.subjectCode = subjectCode;
                this.subjectGroupCode = subjectGroupCode;
            }

            #endregion

            #region Data members

            string subjectCode;
            string subjectGroupCode;

            #endregion

            #region Public methods

            /// <summary>
            /// Different subject codes are ordered with string.Compare. When both group codes are
            /// present they decide the order. If the subject codes match and either group code is
            /// null, the result is -1 in both directions, so such IDs never count as equal.
            /// </summary>
            public int CompareTo(LessonID other)
            {
                if (this.subjectCode != other.subjectCode)
                {
                    return string.Compare(this.subjectCode, other.subjectCode);
                }
                else if (this.subjectGroupCode != null && other.subjectGroupCode != null)
                {
                    return this.subjectGroupCode.CompareTo(other.subjectGroupCode);
                }
                else
                {
                    return -1;
                }
            }

            #endregion
            /// <summary>
            /// Joins the codes with no separator. For example, subject "ENG" and group "G1" give
            /// "ENGG1".
            /// </summary>
            public override string ToString()
            {
                return subjectCode + subjectGroupCode;
            }

            /// <summary>
            /// Equality is defined through CompareTo, so it follows the same null rule: IDs with
            /// the same subject code and a missing group code are never equal.
            /// </summary>
            public static bool operator ==(LessonID x, LessonID y)
            {
                return x.CompareTo(y) == 0;
            }

            public static bool operator !=(LessonID x, LessonID y)
            {
                return x.CompareTo(y) != 0;

            }
       }

       /// <summary>
       /// The kinds of slot content. Any kind other than Lesson is shown highlighted and labelled
       /// with its name in GetCells.
       /// </summary>
       public enum LessonType
       {
            Lesson,
            Assembly,
            Break,
            Lunch
        }

       public class Lesson
       {
            #region Constructors

            public Lesson(Block block, string subjectCode, string subjectGroupCode, string subjectDescription, string roomCode, string teacherCode)
            {
                this.block = block;
                this.subjectCode = subjectCode;
                this.subjectGroupCode = subjectGroupCode;
                this.subjectDescription = subjectDescription;
                this.roomCode = roomCode;
                this.teacherCode = teacherCode;
            }

            #endregion

            #region Data members

            Block block;
            string subjectCode;
            string subjectGroupCode ;
            string subjectDescription;
            string roomCode;
            string teacherCode;
            #endregion

            #region Public properties

            /// <summary>
            /// A slot counts as Assembly, Break or Lunch only when the block code is missing or
            /// empty, the subject code is exactly an empty string and the group code is empty. The
            /// trimmed, lower-cased description must then read "assembly", "break" or "lunch". For
            /// example, a description of " Lunch " with no codes gives Lunch. Every other case is
            /// Lesson.
            /// </summary>
            public LessonType Type
            {
                get
                {
                    if (((this.Block.BlockCode ?? "") == ""))
                    {
                        if (((SubjectCode ?? "") == ""))
                        {
                            if (((SubjectGroupCode ?? "") == ""))
                            {
                                // This passes only when the subject code is an empty string, not
                                // null, because the test above already allows both.
                                if ((subjectCode != null))
                                {
                                    if ((SubjectDescription.Trim().ToLower() == "assembly"))
                                    {
                                        return LessonType.Assembly;
                                    }


                                    if ((SubjectDescription.Trim().ToLower() == "break"))
                                    {
                                        return LessonType.Break;
                                    }

                                    if ((SubjectDescription.Trim().ToLower() == "lunch"))
                                    {
                                        return LessonType.Lunch;
                                    }
                                }
                            }

                        }
                    }

                    return LessonType.Lesson;
                }
            }

            public Block Block
            {
                get { return block; }
            }

            public string SubjectCode
            {
                get { return subjectCode;}
            }

            public string SubjectGroupCode
            {
                get { return subjectGroupCode; }
            }

           /// <summary>
           /// The only mutable property. GetCells overwrites it with the elective short name or the
           /// group description of the matched subject group.
           /// </summary>
           public string SubjectDescription
            {
                get { return subjectDescription; }
                set { subjectDescription = value; }
            }

           /// <summary>
           /// Built fresh from the two codes on each read. It is the key this lesson is stored
           /// under in its block.
           /// </summary>
           public LessonID ID
            {
                get { return new LessonID(subjectCode, subjectGroupCode); }
            }
            #endregion

           public string RoomCode
            {
                get { return roomCode; }
            }

           public string TeacherCode
            {
                get { return teacherCode; }
            }
         
            public override string ToString()
            {
                return ID.ToString();
            }
       }

            #endregion    
        
        #region properties
        /// <summary>
        /// Hidden from the designer's property grid. The value is passed straight through to the
        /// timetable selection box, which owns it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public NORDENIX.BLL.Timetable.TimetableHeaderBLL TimetableHeaderBLL
        {
            get { return this.sbSelectTimeTable.TimetableHeaderBLL; }
            set { this.sbSelectTimeTable.TimetableHeaderBLL = value; }
        }

        /// <summary>
        /// Passed through to the selection box. CreateTimeTable reads it, so it must be set before
        /// a preview.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public NORDENIX.BLL.Timetable.TimetableDetailBLL TimetableDetailBLL
        {
            get { return this.sbSelectTimeTable.TimetableDetailBLL; }
            set { this.sbSelectTimeTable.TimetableDetailBLL = value; }
        }

        /// <summary>
        /// Passed through to the selection box. The designer also loads an initial value for this
        /// from the resources.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.Dictionary<string, System.Data.DataTable> MasterTimeTable
        {
            get { return this.sbSelectTimeTable.MasterTimeTable; }
            set { this.sbSelectTimeTable.MasterTimeTable = value; }
        }

        /// <summary>
        /// Exposes the selection box's combo box, so this panel can watch its selection and read
        /// the chosen timetable ID.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox CboTimetable
        {
            get { return sbSelectTimeTable.CboTimetable; }
        }

        [System.ComponentModel.Browsable(false)]
        public NORDENIX.BLL.Main.SubjectGroupBLL SubjectGroupBLL
        {
            get {  return this.subjectGroupBLL; }
            set { this.subjectGroupBLL = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public NORDENIX.BLL.Preparation.ElectiveSubjectBLL ElectiveSubjectBLL  
        {
            get { return this.electiveSubjectBLL;  }
            set { this.electiveSubjectBLL = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public NORDENIX.BLL.StudentInformation.StudentParticularBLL StudentParticularBLL
        {
            get { return studentParticularBLL; }
            set { studentParticularBLL = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public NORDENIX.BLL.SubjectAllocation.StudentAllocationResultBLL StudentAllocationResultBLL
        {
            get { return studentAllocationResultBLL; }
            set { studentAllocationResultBLL = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent must run first, because the lines below use the controls it creates.
        /// </summary>
        public PrintTimeTablePanel()
        {
            InitializeComponent();

            this._subjectGroupListDictionary = new Dictionary<string, List<SubjectGroup>>();
            this._studentSortedList = new SortedList<string, StudentParticular>();
            this._electiveSubjectDictionary = new Dictionary<string, ElectiveSubject>();
            {
                // The designer creates the report viewer but does not place it in any container.
                // It is docked inside its border here.
                this.borderReportViewer.Controls.Add(this.reportViewer);
                this.reportViewer.Dock = DockStyle.Fill;
            }

            // The student BLLs are created here, unlike the timetable, subject-group and elective
            // BLLs, which the host must assign.
            this.StudentParticularBLL = new StudentParticularBLL();
            this.StudentAllocationResultBLL = new StudentAllocationResultBLL();
            this._timetable = null;

            // Keeps the Print Preview button enabled only while a timetable is selected.
            this.CboTimetable.SelectedIndexChanged += new EventHandler(cboTimetable_SelectedIndexChanged);
            // Each student's subreport asks for its cells through this handler.
            this.reportViewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(reportViewer_SubreportProcessing);
            // Makes sorting by class and then student name the default order.
            this.rdoSortByStudentName.Checked = true;


        }
        #endregion

        /// <summary>
        /// Loads the timetable list first, so the button state reflects the selection that results.
        /// </summary>
        private void PrintTimeTablePanel_Load(object sender, EventArgs e)
        {
            this.sbSelectTimeTable.ReloadCboTimetable();
            
            this.btnPrintPreview.Enabled = (this.CboTimetable.SelectedIndex >= 0);
        }
     
        #region event handler

        private void cboTimetable_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnPrintPreview.Enabled = (this.CboTimetable.SelectedIndex >= 0);
        }

        /// <summary>
        /// Requires a selected timetable, because SelectedItem is read with no null check. The
        /// button state enforces this. The allocation maps must be built before the report is
        /// bound, since GetStudents and GetCells read them.
        /// </summary>
        private void btnPrintPreview_Click(object sender, EventArgs e)
        {

            this.CreateSubjectGroupListDictionary();

            // The combo item's text is used as the timetable ID for the detail query and for the
            // Timetable object.
            this.CreateTimeTable(this.CboTimetable.SelectedItem.ToString());

            var reportViewer = this.reportViewer;

            LocalReport report = reportViewer.LocalReport;
            report.ReportPath = NORDENIX.UI.Common.Control.NORDENIXReportViewer.GetReportPath("TimetableReport");

            report.DataSources.Clear();
            // GetStudents is lazy, so the rows are read from the fields as they stand when the
            // report enumerates them.
            report.DataSources.Add(new ReportDataSource("NORDENIX_UI_Report_Student", this.GetStudents()));

            reportViewer.RefreshReport();
        }


        /// <summary>
        /// Runs once for each subreport instance. The subreport must pass a StudentNumber
        /// parameter, and its first value selects whose cells are bound.
        /// </summary>
        private void reportViewer_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            string studentNumber = e.Parameters["StudentNumber"].Values[0];
            e.DataSources.Add(new ReportDataSource("NORDENIX_UI_Report_Cell", this.GetCells(studentNumber)));
        }

        /// <summary>
        /// After each render, the document map is set to 150 pixels wide and expanded.
        /// </summary>
        private void reportViewer_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            this.reportViewer.DocumentMapWidth = 150;
            this.reportViewer.DocumentMapCollapsed = false;

        }
        /// <summary>
        /// Rebuilds all three caches from scratch, so a student or elective left over from a
        /// previous preview cannot remain.
        /// </summary>
        private void CreateSubjectGroupListDictionary()
        {
            this._subjectGroupListDictionary.Clear();
            this._studentSortedList.Clear();
            this._electiveSubjectDictionary.Clear();

            // The four filter texts go to the allocation query unchanged. This method does not
            // check or trim them.
            string fromClass = this.txtFromClass.Text;
            string toClass = this.txtToClass.Text;
            string fromStudent = this.txtFromStudent.Text;
            string toStudent = this.txtToStudent.Text;

            DataTable allocationsDT = this.studentAllocationResultBLL.GetAllocationResultsForTimetableReport(fromClass, toClass, fromStudent, toStudent);
            // Each allocation row is matched to the full particulars of its student. The
            // SortedList indexer throws if a row's student number is not in this list.
            SortedList<string, StudentParticular> studentSortedList = this.studentParticularBLL.GetSortedList();

            // Each row adds one subject group to its student's list. The student and the elective
            // subject are recorded only the first time they appear.
            foreach (DataRow allocationDR in allocationsDT.Rows)
            {
                StudentParticular student = studentSortedList[allocationDR["Student_Number"].ToString()];

                List<SubjectGroup> subjectGroupList = null;
                if (!this._subjectGroupListDictionary.TryGetValue(student.StudentNumber, out subjectGroupList))           
                {
                    subjectGroupList = new List<SubjectGroup>();
                    this._subjectGroupListDictionary.Add(student.StudentNumber, subjectGroupList);
                }

                SubjectGroup subjectGroup = new SubjectGroup(allocationDR);
                subjectGroupList.Add(subjectGroup);

                if (!this._studentSortedList.ContainsKey(student.StudentNumber))
                {
                    this._studentSortedList.Add(student.StudentNumber, student);
                }

                if (!this._electiveSubjectDictionary.ContainsKey(subjectGroup.ElectiveSubjectCode))
                {
                    this._electiveSubjectDictionary.Add(subjectGroup.ElectiveSubjectCode, new ElectiveSubject(allocationDR));
                }
            }
        }
      
        private Timetable _timetable;
        /// <summary>
        /// Replaces any previous tree. It then files every detail row under its class and day,
        /// creating either one on first sight.
        /// </summary>
        private void CreateTimeTable(string timetableID)
        {
            
            // The school name and school-year text are fixed here. The school name is copied into
            // every report row by GetStudents.
            _timetable = new Timetable("ABC Secondary School", "05-06", timetableID);

            var timetableDetails = this.TimetableDetailBLL.GetTimetableDetailsByTimetableID(timetableID);

            foreach (TimetableDetail timetableDetail in timetableDetails)
            {
                Class cLass = _timetable.GetClass(timetableDetail.ClassCode);

                if (cLass == null)
                {
                    _timetable.AddClass(timetableDetail.ClassCode);
                    cLass = _timetable.GetClass(timetableDetail.ClassCode);
                }

                Day day = cLass.GetDay(timetableDetail.DayOrder);

                if (day == null)
                {
                    cLass.AddDay(timetableDetail.DayOrder);
                    day = cLass.GetDay(timetableDetail.DayOrder);
                }

                // A detail whose class length is not 2 becomes a single block with its own start
                // and end times.
                if (timetableDetail.ClassLength != 2)
                {
                    Period period = new Period(timetableDetail.StartHour, timetableDetail.StartMinute, timetableDetail.EndHour, timetableDetail.EndMinute);
                    Block block = day.GetBlock(period);

                    if (block == null)
                    {
                        day.AddBlock(timetableDetail.BlockCode, period);
                        block = day.GetBlock(period);
                    }

                    block.AddLesson(timetableDetail.SubjectCode, timetableDetail.SubjectGroupCode, timetableDetail.SubjectDescription, timetableDetail.RoomCode, timetableDetail.TeacherCode);
                }
                else
                {
                    // A class length of 2 is split into two equal halves at the midpoint. For
                    // example, 08:00 to 09:20 has a midpoint of 08:40 and gives the periods
                    // 08:00-08:40 and 08:40-09:20. Today's date only carries the times for the
                    // arithmetic. The DateTime constructor throws if an hour or minute is out of
                    // range.
                    DateTime now = DateTime.Now;
                    DateTime startTime = new DateTime(now.Year, now.Month, now.Day, timetableDetail.StartHour, timetableDetail.StartMinute, 0);
                    DateTime endTime = new DateTime(now.Year, now.Month, now.Day, timetableDetail.EndHour, timetableDetail.EndMinute, 0);
                    DateTime midTime = startTime + new TimeSpan((endTime - startTime).Ticks / 2);

                    {
                        // First half. If a block already exists for this period, the lesson joins
                        // it, and the first block code given for the period is kept.
                        Period period = new Period(startTime.Hour, startTime.Minute, midTime.Hour, midTime.Minute);
                        Block block = day.GetBlock(period);

                        if (block == null)
                        {
                            day.AddBlock(timetableDetail.BlockCode, period);
                            block = day.GetBlock(period);
                        }

                        block.AddLesson(timetableDetail.SubjectCode, timetableDetail.SubjectGroupCode, timetableDetail.SubjectDescription, timetableDetail.RoomCode, timetableDetail.TeacherCode);
                    }

                    {
                        // Second half. It uses the same block code and lesson data as the first
                        // half.
                        Period period = new Period(midTime.Hour, midTime.Minute, endTime.Hour, endTime.Minute);
                        Block block = day.GetBlock(period);

                        if (block == null)
                        {
                            day.AddBlock(timetableDetail.BlockCode, period);
                            block = day.GetBlock(period);
                        }

                        block.AddLesson(timetableDetail.SubjectCode, timetableDetail.SubjectGroupCode, timetableDetail.SubjectDescription, timetableDetail.RoomCode, timetableDetail.TeacherCode);
                    }


                }
            }
        }
       

             #endregion      
         /// <summary>
         /// Lazily yields one cell for each filled block of the student's next-year class, day by
         /// day in day-name order and by period within a day. It reads _timetable,
         /// _studentSortedList and _subjectGroupListDictionary, so a preview must have built them.
         /// The student number must be a key of _studentSortedList, or the indexer throws.
         /// </summary>
         public IEnumerable<Cell> GetCells(string studentNumber)
         {
             Class nextYearClass = _timetable.GetClass(_studentSortedList[studentNumber].NextYearClass);
             // When the next-year class has no entry in the timetable, the student gets no cells.
             if (nextYearClass == null)
             {
                 yield break;
             }


             // dictionary of blockCode to subjectGroup
             Dictionary<string, SubjectGroup> blockCodeToSubjectGroup = new Dictionary<string, SubjectGroup>();
             // When two of the student's groups share a block code, the later one in the
             // allocation order wins.
             foreach (SubjectGroup subjectGroup in _subjectGroupListDictionary[studentNumber])
             {
                 blockCodeToSubjectGroup[subjectGroup.BlockCode] = subjectGroup;
             }

              foreach (Day day in nextYearClass.Days)
             {
                  // Counts only the cells actually yielded and restarts at 0 for each day, so
                  // Order has no gaps even when blocks are skipped.
                  int i = 0;
                  foreach (Block block in day.Blocks)
                  {
                      if (block.Lessons.Count == 0)
                      {
                          continue;
                      }

                      Lesson preferedLesson = null;

                      // With no block code, every student of the class shares the slot, so the
                      // first lesson is shown without any group matching.
                      if (block.BlockCode == null || block.BlockCode.Length == 0)
                      {
                          // no blockCode

                          // assume only one lesson
                          if (block.Lessons.Count >= 1)
                          {
                              preferedLesson = block.Lessons[0];
                          }
                      }
                      else
                      {
                          SubjectGroup selectedSubjectGroup;
                          // A block code with no matching subject group means the student takes
                          // nothing in that block, so the slot is left out.
                          if (!blockCodeToSubjectGroup.TryGetValue(block.BlockCode, out selectedSubjectGroup))
                          {
                              continue;
                          }
                          
                          // Indexes the BLL's SortedList directly, which throws if the group's
                          // elective code is not listed there.
                          ElectiveSubject electiveSubject = this.ElectiveSubjectBLL.SortedList[selectedSubjectGroup.ElectiveSubjectCode];

                          // The first choice is the lesson whose subject code equals the
                          // elective's WebSAMSCode. Its description becomes the elective's short
                          // name.
                          if (preferedLesson == null && !string.IsNullOrEmpty(electiveSubject.WebSAMSCode))
                          {
                              foreach (Lesson lesson in block.Lessons)
                              {
                                  if (lesson.SubjectCode == electiveSubject.WebSAMSCode)
                                  {
                                      preferedLesson = lesson;
                                      // Writes into the shared Lesson in _timetable, so the new
                                      // description stays in place for later students and later
                                      // calls on the same timetable.
                                      preferedLesson.SubjectDescription = electiveSubject.ShortName;
                                      break;
                                  }
                              }
                          }

                          // The fallback matches on subject group code. The lesson is then
                          // labelled with the group's own description.
                          if (preferedLesson == null)
                          {
                              foreach (Lesson lesson in block.Lessons)
                              {
                                  if (lesson.SubjectGroupCode == selectedSubjectGroup.SubjectGroupCode)
                                  {
                                      preferedLesson = lesson;
                                      preferedLesson.SubjectDescription = selectedSubjectGroup.Description;
                                      break;
                                  }

                              }
                          }

                      }
                      if (preferedLesson != null)
                      {
                          var HighLight = false;

                          var sb = new StringBuilder();

                          // A Lesson with a description prints "description, teacher, room".
                          // Without a description it prints only the subject code.
                          if (preferedLesson.Type == LessonType.Lesson)
                          {
                              if (string.IsNullOrEmpty(preferedLesson.SubjectDescription))
                              {
                                  sb.Append(preferedLesson.SubjectCode);
                              }
                              else
                              {
                                  sb.Append(preferedLesson.SubjectDescription);
                                  sb.Append(", ");
                                  sb.Append(preferedLesson.TeacherCode);
                                  sb.Append(", ");
                                  sb.Append(preferedLesson.RoomCode);
                              }
                          }
                          else
                          {
                              // Assembly, Break and Lunch slots are highlighted and show the type
                              // name, for example "Lunch".
                              HighLight = true;

                              sb.Append(preferedLesson.Type.ToString());
                          }

                          

                          // Appends, each on a new line, every further lesson in the block whose
                          // description equals the first lesson's description. The preferred
                          // lesson's description may have just been overwritten, which changes
                          // which lessons match.
                          if (block.Lessons.Count > 1)
                          {
                              for (int j = 1; j < block.Lessons.Count; j++)
                              {
                                  if (block.Lessons[j].SubjectDescription == block.Lessons[0].SubjectDescription)
                                  {
                                      sb.Append("\r\n");
                                      sb.Append(block.Lessons[j].SubjectDescription);
                                      sb.Append(", ");
                                      sb.Append(block.Lessons[j].TeacherCode);
                                      sb.Append(", ");
                                      sb.Append(block.Lessons[j].RoomCode);
                                  }
                              }
                          }

                         // The header is the period text, for example "08:00-08:40", and the day
                         // name such as "Day 01" goes into DayNumber.
                         yield return new Cell(day.Name, i++, HighLight, block.Period.ToString(), sb.ToString());
                      }
                  }
              }            
         }
         
         /// <summary>
         /// Lazily yields one report row for each collected student. It must be enumerated after
         /// CreateSubjectGroupListDictionary and CreateTimeTable, because it reads _timetable and
         /// _studentSortedList.
         /// </summary>
         public IEnumerable<Student> GetStudents()
        {
             var student = new Student();
             student.SchoolName = this._timetable.SchoolName;

             IEnumerable<StudentParticular> students;
             // With name sorting, rows are ordered by the students' current Class and then by
             // StudentName. Otherwise they follow the student-number key order of the SortedList.
             if (this.rdoSortByStudentName.Checked)
             {
                 List<StudentParticular> sortedStudents = new List<StudentParticular>(this._studentSortedList.Values);
                 sortedStudents.Sort(delegate(StudentParticular x, StudentParticular y)
                 {
                     if (x.Class != y.Class)
                     {
                         return x.Class.CompareTo(y.Class);
                     }
                     return x.StudentName.CompareTo(y.StudentName);
                 });
                 students = sortedStudents;
             }
             else
             {
                 students = this._studentSortedList.Values;
             }

              foreach (StudentParticular studentParticular in students)
              {
                   // Each row is a new object copied from the previous one, so rows already handed
                   // out are not changed. Only the school name carries over, because the other
                   // three fields are overwritten.
                   student = new Student(student);
                   student.StudentNumber = studentParticular.StudentNumber;
                   student.StudentName= studentParticular.StudentName; 
                   // The row shows the next-year class, the same class GetCells uses to look up
                   // the timetable.
                   student.Class = studentParticular.NextYearClass;
                   yield return student;
              
              }
        }

        /// <summary>
        /// Lets the host refresh the timetable list, for example after timetables change, and then
        /// sets the button state to match the new selection.
        /// </summary>
        public void ReloadTimeTableID()
        {
            this.sbSelectTimeTable.ReloadCboTimetable();
            this.btnPrintPreview.Enabled = (this.CboTimetable.SelectedIndex >= 0);
        }
    }
}

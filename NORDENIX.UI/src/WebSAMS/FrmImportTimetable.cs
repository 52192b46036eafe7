/*
 * Reads timetable rows into Timetable records, keeps those with a non-empty DataSetName, and
 * previews them. It then maps each one to a TimetableDetail and imports the list through
 * TimetableDetailBLL. The base form's name setting chooses Chinese or English short subject names,
 * and the rank panel is hidden. ImportClick needs a prior file load and stops with Err0901 before
 * anything is sent if any data set name exceeds 30 characters.
 */
using CsvHelper;
using CsvHelper.Configuration;
using NORDENIX.BLL.Timetable;
using NORDENIX.LIB.CsvHelperCustomization;
using NORDENIX.MODEL.Timetable;
using NORDENIX.MODEL.WebSAMS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace NORDENIX.UI.WebSAMS
{
    using Timetable = NORDENIX.MODEL.WebSAMS.Timetable;

    public class FrmImportTimetable : FrmImport
    {
        TimetableDetailBLL _timetableDetailBLL;

        List<Timetable> _timetables;

        public FrmImportTimetable()
        {
            InitializeComponent();

            PanelStudentRankVisible = false;

            _timetableDetailBLL = new TimetableDetailBLL();
        }

        static System.Collections.Generic.IEnumerable<Entity> GetEntities(System.Collections.Generic.IEnumerable<Timetable> timetables)
        {
            foreach (Timetable timetable in timetables)
            {
                yield return timetable;
            }
        }

        protected override void HandleOpenedFile(DataTable dataTable)
        {
            // An empty Class_Level column is added when the file lacks one, so every record is
            // built from a table that has it.
            string fieldName = "Class_Level";
            if (!dataTable.Columns.Contains(fieldName))
            {
                dataTable.Columns.Add(fieldName);
            }

            // Cleared first so a failure while building records leaves no list from an earlier
            // file.
            _timetables = null;
            List<Timetable> timetables = new List<Timetable>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                Timetable timetable = new(dataRow);

                // Rows with a null or empty DataSetName are dropped silently rather than reported.
                if(timetable.DataSetName != null && timetable.DataSetName.Length > 0)
                {
                    timetables.Add(timetable);
                }
            }
            _timetables = timetables;
            SetPreviewData(TimetableFieldCollection.Singleton, GetEntities(_timetables));
        }

        private void FrmImportTimetable_Load(object sender, EventArgs e)
        {

        }

        protected override void ImportClick()
        {
            if (_timetables == null) throw new NORDENIXExclamationException("Err0031");

            var entities = new List<TimetableDetail>();
            foreach (Timetable item in _timetables)
            {
                TimetableDetail entity = new();
                // One name longer than 30 characters aborts the whole import, since nothing is
                // sent until the loop ends.
                if (item.DataSetName.Length > 30)
                {
                    throw new NORDENIXExclamationException("Err0901");
                }
                // The ID joins the data set name with the first character of the indicator, so
                // "MAIN" and "Winter" give "MAINW"; the indicator must be non-empty.
                entity.TimetableID = item.DataSetName + item.SummerWinterIndicator[0].ToString();
                entity.BlockCode = item.SubjectBlock;
                entity.SubjectCode = "";
                entity.SubjectDescription = "";
                // The comparison ignores case; "Lesson" keeps the real subject code, while another
                // type such as "Break" stores its lowercased name "break" as the code.
                if (item.TimetableElementType.ToLower() == "lesson")
                {
                    entity.SubjectCode = item.SubjectCode;
                }
                else
                {
                    entity.SubjectCode = item.TimetableElementType.ToLower();
                }
                // If the name source is neither Chinese nor English, the description stays "".
                if (NameSource == NameSource.Chinese)
                {
                    entity.SubjectDescription = item.SubjectShortNameCHI;
                }
                else if (NameSource == NameSource.English)
                {
                    entity.SubjectDescription = item.SubjectShortNameENG;
                }
                // The remaining fields are copied one to one, with TeacherCode taken from the
                // teacher's short name.
                entity.ClassCode = item.ClassName;
                entity.DayNumber = item.DayNumber;
                entity.DayOrder = item.DayOrder;
                entity.ClassLength = item.ClassLength;
                entity.StartHour = item.StartHour;
                entity.StartMinute = item.StartMinute;
                entity.EndHour = item.EndHour;
                entity.EndMinute = item.EndMinute;
                entity.Duration = item.Duration;
                entity.RoomCode = item.RoomCode;
                entity.TeacherCode = item.TeacherShortName;
                entity.SubjectGroupCode = item.NORDENIXSubjectGroupCode;
                entity.IsAlterateWeek = item.IsAlternateWeek;
                entity.SchoolYear = item.SchoolYear;
                entity.SchoolLevel = item.SchoolLevel;
                entity.SchoolSession = item.SchoolSession;
                entity.ClassLevel = item.ClassLevel;
                entities.Add(entity);
            }

            // Truncates the BLL's double percentage to an int for the base form's progress
            // display.
            Action<double> reporter = (double pcnt) =>
            {
                ReportProgress((int)pcnt);
            };
            // Reached only after every row has been mapped; the full list goes in one call.
            _timetableDetailBLL.Import(entities, reporter);
        }

        // Windows form designer
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmImportTimetable
            // 
            this.Name = "FrmImportTimetable";
            this.Load += new System.EventHandler(this.FrmImportTimetable_Load);
            this.ResumeLayout(false);
        }
    }
}

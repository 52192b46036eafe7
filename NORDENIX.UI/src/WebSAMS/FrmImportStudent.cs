/*
 * Turns a loaded table of student rows into Student records for preview, then converts them into
 * StudentParticular records and hands them to the business layer for import. HandleOpenedFile runs
 * first. It ensures a Score_ATA26 column exists and rejects non-numeric text in any "Rank_"
 * column. It keeps rows with a non-blank RegNumber and stores them in _students only if no row
 * with data lacks one. ImportClick then reads _students, checks gender and duplicate registration
 * numbers, and picks the name and rank using the NameSource and StudentRankSource values inherited
 * from FrmImport. Calling ImportClick without a successful load raises Err0031.
 */
using CsvHelper;
using CsvHelper.Configuration;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.LIB.CsvHelperCustomization;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.WebSAMS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NORDENIX.UI.WebSAMS
{
    public class FrmImportStudent : FrmImport
    {
        /// <summary>
        /// Wraps a Student so it can serve as an ExportReportRow whose values are looked up by
        /// field key.
        /// </summary>
        public class ImportStudentReportRow : Student, ExportReportRow
        {
            public ImportStudentReportRow(Student student) : base(student)
            {
            }

            /// <summary>
            /// The key is first mapped to a field through the entity's Fields collection, and that
            /// field then indexes the entity.
            /// </summary>
            public object this[string key] => ((Entity)this)[((Entity)this).Fields[key]];
        }

        StudentParticularBLL _studentParticularBLL;

        /// <summary>
        /// Stays null until a file loads with no row missing its registration number; ImportClick
        /// treats null as nothing loaded.
        /// </summary>
        List<Student> _students;

        /// <summary>
        /// Supplies the NumSubjectStudentTaken setting that is written into every imported record.
        /// </summary>
        ApplicationSettingBLL _applicationSettingBLL = new ApplicationSettingBLL();

        public FrmImportStudent()
        {
            InitializeComponent();

            _studentParticularBLL = new StudentParticularBLL();
        }

        /// <summary>
        /// Yields each Student as its base Entity type, lazily, so SetPreviewData can take the list
        /// without copying it.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Entity> GetEntities(System.Collections.Generic.IEnumerable<Student> students)
        {
            foreach (Student student in students)
            {
                yield return student;
            }
        }

        protected override void HandleOpenedFile(DataTable dataTable)
        {
            // The column is added empty when the file lacks it, so the table always carries it
            // before rows are turned into Students.
            string fieldName = "Score_ATA26";
            
            if (!dataTable.Columns.Contains(fieldName))
            {
                dataTable.Columns.Add(fieldName);
            }

            bool hasNullKey = false;
            // Cleared before parsing so that a throw below leaves no list from a previously opened
            // file behind.
            _students = null;
            List<Student> students = new List<Student>();
            foreach (DataRow row in dataTable.Rows)
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    // Only "Rank_" columns are checked, and blank cells pass; text such as "abc"
                    // raises Err0024 naming the column and aborts the load at the first bad cell.
                    if (column.ColumnName.StartsWith("Rank_"))
                    {
                        if (row[column] != null && row[column].ToString() != "")
                        {
                            if (!decimal.TryParse(row[column].ToString(), out decimal value))
                            {
                                throw new NORDENIXExclamationException("Err0024", column.ColumnName);
                            }
                        }
                    }
                }

                Student student = new(row);

                // A RegNumber of only spaces counts as missing, so such a row is not kept.
                if(student.RegNumber != null && student.RegNumber.Trim().Length > 0)
                {
                    students.Add(student);
                }
                else if(!student.IsNullRecord())
                {
                    // A row without a registration number but with other data fails the load after
                    // the scan; rows for which IsNullRecord returns true are skipped silently.
                    hasNullKey = true;
                }
            }

            // Raised after the loop so every row is still scanned first, but no preview is shown
            // and _students is left unset.
            if (hasNullKey)
            {
                throw new NORDENIXExclamationException("Err0030", "Reg_Number");
            }

            _students = students;

            SetPreviewData(StudentFieldCollection.Singleton, GetEntities(_students));
        }

        private void FrmImportStudent_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wraps each loaded student in a report row lazily, as the caller enumerates.
        /// </summary>
        IEnumerable<ImportStudentReportRow> GetRows()
        {
            foreach (Student _student in _students)
            {
                yield return new ImportStudentReportRow(_student);
            }
        }

        protected override void ImportClick()
        {
            // Err0031 means no file has been loaded successfully since the form opened.
            if (_students == null) throw new NORDENIXExclamationException("Err0031");

            List<StudentParticular> studentParticulars = new List<StudentParticular>();
            // Read once before the loop; its Value is converted to int for each record.
            ApplicationSetting appSetting = _applicationSettingBLL.NumSubjectStudentTaken;

            // Catches repeated registration numbers within the file, compared on the raw value
            // before '#' is removed; the second "A1" raises Err0028.
            HashSet<string> regNumbers = new();
            foreach (Student student in _students)
            {
                // A missing or empty gender stops the whole import, and since records are only
                // sent after the loop, nothing is imported.
                if(student.Gender == null || student.Gender.ToString() == "")
                {
                    throw new NORDENIXExclamationException("Err0039", "Gender");
                }

                if (regNumbers.Contains(student.RegNumber))
                {
                    throw new NORDENIXExclamationException("Err0028", "Reg_Number", student.RegNumber, "import file");
                }
                regNumbers.Add(student.RegNumber);

                string registrationNumber = "";
                // Every '#' is removed, so "S#12#3" becomes "S123".
                registrationNumber = student.RegNumber.Replace("#", "");

                string name = "";
                if (NameSource == NameSource.English)
                {
                    name = student.EngName;
                }
                else if (NameSource == NameSource.Chinese)
                {
                    name = student.ChiName;
                }
                else
                {
                    // Any other name source leaves ImportClick without an exception and without
                    // importing, discarding the records built so far.
                    return;
                }

                string currentClass = "";
                string classAtStartSchoolYear = student.NextSchoolYearClassName;
                string classNumber = student.ClassNumber;
                int rank = -1;

                bool isNumeric = true;
                // StudentRankSource "1" to "26" selects the matching RankN property; any other
                // string marks the source as invalid.
                switch (StudentRankSource)
                {
                    case "1":
                        rank = student.Rank1;
                        break;
                    case "2":
                        rank = student.Rank2;
                        break;
                    case "3":
                        rank = student.Rank3;
                        break;
                    case "4":
                        rank = student.Rank4;
                        break;
                    case "5":
                        rank = student.Rank5;
                        break;
                    case "6":
                        rank = student.Rank6;
                        break;
                    case "7":
                        rank = student.Rank7;
                        break;
                    case "8":
                        rank = student.Rank8;
                        break;
                    case "9":
                        rank = student.Rank9;
                        break;
                    case "10":
                        rank = student.Rank10;
                        break;
                    case "11":
                        rank = student.Rank11;
                        break;
                    case "12":
                        rank = student.Rank12;
                        break;
                    case "13":
                        rank = student.Rank13;
                        break;
                    case "14":
                        rank = student.Rank14;
                        break;
                    case "15":
                        rank = student.Rank15;
                        break;
                    case "16":
                        rank = student.Rank16;
                        break;
                    case "17":
                        rank = student.Rank17;
                        break;
                    case "18":
                        rank = student.Rank18;
                        break;
                    case "19":
                        rank = student.Rank19;
                        break;
                    case "20":
                        rank = student.Rank20;
                        break;
                    case "21":
                        rank = student.Rank21;
                        break;
                    case "22":
                        rank = student.Rank22;
                        break;
                    case "23":
                        rank = student.Rank23;
                        break;
                    case "24":
                        rank = student.Rank24;
                        break;
                    case "25":
                        rank = student.Rank25;
                        break;
                    case "26":
                        rank = student.Rank26;
                        break;
                    default:
                        isNumeric = false;
                        break;
                }

                // Err0001 is raised either for a source outside "1"–"26" (for example "27") or for
                // a negative rank in the chosen column.
                if (!isNumeric || rank < 0)
                {
                    throw new NORDENIXExclamationException("Err0001", "Rank");
                }

                currentClass = student.ClassName;
                // Built from the stripped number, the chosen name, current class, class number,
                // next-year class and rank, with null for one argument and the setting's value as
                // the last.
                StudentParticular studentParticular = new(
                    registrationNumber, 
                    name, 
                    student.Gender, 
                    currentClass, 
                    classNumber, 
                    classAtStartSchoolYear, 
                    rank, 
                    null, 
                    Convert.ToInt32(appSetting.Value));

                studentParticulars.Add(studentParticular);
            }

            // The BLL reports a double percentage that is truncated for the base form, so 42.9
            // shows as 42.
            Action<double> reporter = (double pcnt) =>
            {
                ReportProgress((int)pcnt);
            };

            // Reached only when every student passed the checks; the full list and its count go in
            // one call.
            this._studentParticularBLL.ImportStudentParticular(studentParticulars, studentParticulars.Count, reporter);
        }

        // Windows form designer
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer components before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the size and title and wires the Load event to an empty handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmImportStudent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(744, 396);
            this.Name = "FrmImportStudent";
            this.Text = "Import from CloudSAMS";
            this.Load += new System.EventHandler(this.FrmImportStudent_Load);
            this.ResumeLayout(false);
        }
    }
}

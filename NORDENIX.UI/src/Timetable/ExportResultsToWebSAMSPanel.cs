/*
 * Collects a school year, level, session and class level, then exports either subject-group
 * time-block data or student allocation results through the parent FrmStudentTimeTable form,
 * depending on DataSetType. On load it checks that there is something to export, disables every
 * input if not, and otherwise fixes level and session to "3", binds the S4–S6 class list and
 * restores saved settings through ResetFilter. The export button validates the three text fields,
 * hands one of two cell generators to the parent's ExportTimeTableReport, and only after that
 * succeeds writes the entered values back as application settings. Each generator builds a
 * DataTable from the BLL, stamps the four entered values onto every row, optionally writes a
 * quoted delimited text form to a TextWriter, and lazily yields typed cell objects. The BLL
 * properties must be set before load and export, and the parameter array shared by ResetFilter and
 * SaveParameters must hold at least four entries.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using NORDENIX.COMMON;
using NORDENIX.UI.Common.Control;
using NORDENIX.MODEL;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.RESOURCE;
using NORDENIX.UI.Timetable;
using System.Globalization;

namespace NORDENIX.UI.Timetable
{
    public partial class ExportResultsToWebSAMSPanel : UserControl
    {
        /// <summary>
        /// The BLL fields are supplied through the public properties below; the load check is
        /// skipped when one is null, but the export path calls subjectGroupBLL and
        /// electiveSubjectBLL directly, so both must be set before exporting.
        /// </summary>
        private SubjectGroupBLL subjectGroupBLL;
        private ElectiveSubjectBLL electiveSubjectBLL;
        private ApplicationSettingBLL applicationSettingBLL;
        /// <summary>
        /// Time-table settings read by ResetFilter; SaveParameters writes school year, level,
        /// session and class level to indices 0 to 3 in that order. Stays null until ResetFilter
        /// loads it.
        /// </summary>
        private ApplicationSetting[] parameter;

        /// <summary>
        /// Selects the time-block export or the allocation export; the constructor sets it to
        /// TimeBlock.
        /// </summary>
        private DataSetType dsType;

        /// <summary>
        /// Single-column table (Class_Level) filled with S4, S5 and S6 on load and bound to
        /// cboClassLevel; ResetFilter scans its rows to reselect the saved class level.
        /// </summary>
        private DataTable classList;

        /// <summary>
        /// One field of the time-block export: the row's subject group code, the column name and
        /// the cell text. One instance is produced per non-key column of each row.
        /// </summary>
        public class ExportSubjectGroupAndTimeBlockDetailsCell
        {
            private string subjectGroupCode;
            private string column;
            private object content;

            public ExportSubjectGroupAndTimeBlockDetailsCell(string subjectGroupCode, string column, object content)
            {
                this.subjectGroupCode = subjectGroupCode;
                this.column = column;
                this.content = content;
            }
            public string SubjectGroupCode
            {
                get { return subjectGroupCode; }
            }
            public string Column
            {
                get { return column; }
            }
            public object Content
            {
                get { return content; }
            }
        }

        /// <summary>
        /// One whole row of the allocation export; GetAllocationReportCells fills the timb block
        /// code from Subject_Group_Code and the subject group code from Subject_Sub_Group_Code.
        /// </summary>
        public class ExportAllocationResultsToStudentsCell
        {
            private string studentNumber;
            private string subjectGroupCode;
            private string timbBlockCode;
            private string subjectCode;
            private string mOI;
            private string schoolYear;
            private string schoolLevel;
            private string schoolSession;
            private string classLevel;

            public ExportAllocationResultsToStudentsCell(string studentNumber, string subjectGroupCode, string timbBlockCode, string subjectCode, string mOI,
                                                         string schoolYear, string schoolLevel, string schoolSession, string classLevel)
            {
                this.studentNumber = studentNumber;
                this.subjectGroupCode = subjectGroupCode;
                this.timbBlockCode = timbBlockCode;
                this.subjectCode = subjectCode;
                this.mOI = mOI;
                this.schoolYear = schoolYear;
                this.schoolLevel = schoolLevel;
                this.schoolSession = schoolSession;
                this.classLevel = classLevel;
            }
            public string StudentNumber
            {
                get { return studentNumber; }
            }
            public string SubjectGroupCode
            {
                get { return subjectGroupCode; }
            }
            public string TimbBlockCode
            {
                get { return timbBlockCode; }
            }
            public string SubjectCode
            {
                get { return subjectCode; }
            }
            public string MOI
            {
                get { return mOI; }
            }
            public string SchoolYear
            {
                get { return schoolYear; }
            }
            public string SchoolLevel
            {
                get { return schoolLevel; }
            }
            public string SchoolSession
            {
                get { return schoolSession; }
            }
            public string ClassLevel
            {
                get { return classLevel; }
            }
        }

        #region Properties

        [Browsable(false)]
        public ApplicationSettingBLL ApplicationSettingBLL
        {
            get { return applicationSettingBLL; }
            set
            {
                applicationSettingBLL = value;
            }
        }

        [Browsable(false)]
        public SubjectGroupBLL SubjectGroupBLL
        {
            get { return subjectGroupBLL; }
            set
            {
                subjectGroupBLL = value;
            }
        }
        [Browsable(false)]
        public ElectiveSubjectBLL ElectiveSubjectBLL
        {
            get { return electiveSubjectBLL; }
            set
            {
                electiveSubjectBLL = value;
            }
        }
        /// <summary>
        /// Get and set the type of data set to be loaded
        /// </summary>
        public DataSetType DataSetType
        {
            get { return dsType; }
            // Assigning a new type immediately reruns ResetFilter, so saved settings are reloaded
            // into the fields each time the mode changes.
            set 
            { 
                dsType = value;
                ResetFilter();
            }
        }

        #endregion


        public ExportResultsToWebSAMSPanel()
        {
            InitializeComponent();
            classList = new DataTable();
            // ApplicationSettingBLL is not yet set here, so the ResetFilter call made by this
            // setter returns at once.
            this.DataSetType = DataSetType.TimeBlock;
            parameter = null;
        }

        #region Events handler

        /// <summary>
        /// In TimeBlock mode export is allowed only if at least one subject group has a non-empty
        /// Block_Code; otherwise only if the elective subject report has rows. When the BLL for the
        /// current mode is null the check is skipped and loading continues.
        /// </summary>
        private void frmExportTimeblockAllocationResults_Load(object sender, EventArgs e)
        {
            bool okToProceed = true;

            if (this.DataSetType == DataSetType.TimeBlock)
            {
                if (SubjectGroupBLL != null)
                {
                    DataTable dt = SubjectGroupBLL.GetSubjectGroups();
                    bool valid = false;
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr["Block_Code"].ToString() != "")
                            {
                                valid = true;
                                break;
                            }
                        }
                    }
                    // An empty subject group table also leaves valid false, so it shows Err0906 as
                    // well.
                    if (!valid)
                    {
                        this.ShowMessageBox(new NORDENIXExclamationException("Err0906"));
                        okToProceed = false;
                    }
                }
            }
            else // Allocation Result
            {
                if (ElectiveSubjectBLL != null)
                {
                    if (ElectiveSubjectBLL.GetStudentElectiveSubjectReport().Rows.Count == 0)
                    {
                        this.ShowMessageBox(new NORDENIXExclamationException("Err0001", "Student is not allocated yet."));
                        okToProceed = false;
                    }
                }
            }

            // On failure every input and the button are disabled and the class list is never
            // bound, so nothing can be exported from this panel.
            if (!okToProceed)
            {
                txtSchoolYear.Enabled = false;
                txtSchoolLevel.Enabled = false;
                txtSchoolSession.Enabled = false;
                cboClassLevel.Enabled = false;
                btnExportToDataFile.Enabled = false;
                return;
            }
            // Level and session are fixed values; their text boxes are disabled, so the user
            // cannot change them.
            txtSchoolLevel.Text = "3";
            txtSchoolSession.Text = "3";

            classList.Columns.Add("Class_Level");
            classList.Rows.Add("S4");
            classList.Rows.Add("S5");
            classList.Rows.Add("S6");

            // The combo is bound before ResetFilter runs, because ResetFilter skips restoring the
            // class level while DataSource is null.
            cboClassLevel.DataSource = classList;
            cboClassLevel.DisplayMember = classList.Columns["Class_Level"].ToString();
            cboClassLevel.ValueMember = classList.Columns["Class_Level"].ToString();
            ResetFilter();
        }

        private void btnExportToDataFile_Click(object sender, EventArgs e)
        {
            // Validation returns either an empty string or a seven-character code followed by the
            // field name, e.g. "Err0002School Year" is split into "Err0002" and "School Year"
            // below.
            string msg = this.ExportDataFileAndWebSAMSValidation(this.txtSchoolYear.Text,
                                                                 this.txtSchoolLevel.Text,
                                                                 this.txtSchoolSession.Text);
            try
            {
                if (msg.Length > 0)
                {
                    throw new NORDENIXExclamationException(msg.Substring(0, 7), msg.Substring(7, msg.Length - 7));
                }

                ExportReport();
                // Settings are saved only after ExportReport returns without throwing;
                // SaveParameters needs parameter to have been loaded by ResetFilter.
                SaveParameters(this.txtSchoolYear.Text,
                                             this.txtSchoolLevel.Text,
                                             this.txtSchoolSession.Text,
                                             this.cboClassLevel.SelectedValue.ToString());
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing unless hosted in FrmStudentTimeTable; it passes the parent a dataset name,
        /// a key string and the generator method for the current mode.
        /// </summary>
        private void ExportReport()
        {
            if (!(ParentForm is FrmStudentTimeTable))
                return;

            if (this.DataSetType == DataSetType.TimeBlock)
            {
                ((FrmStudentTimeTable)ParentForm).ExportTimeTableReport<ExportSubjectGroupAndTimeBlockDetailsCell>
                    ("DataSetSubjectGroupTimeBlock"
                    , "NORDENIX_UI_Timeblock_ExportSubjectGroupAndTimeBlockDetailsCell"
                    , GetTimeBlockReportCells);
            }
            else
            {
                ((FrmStudentTimeTable)ParentForm).ExportTimeTableReport<ExportAllocationResultsToStudentsCell>
                    ("DataSetStudentAllocationResult"
                    , "NORDENIX_UI_SubjectAllocation_ExportAllocationResultsToStudentsCell"
                    , GetAllocationReportCells);
            }
        }

        private DataTable GetTimeBlockExportDataTable()
        {
            // The table must contain NORDENIX_Subject_Group_Code, NORDENIX_Combined_Science_Code,
            // NORDENIX_Time_Block, Subject_Code and NORDENIX_Combined_Science_Description, or the column
            // lookups below throw.
            DataTable dtExportList = subjectGroupBLL.GetSubjectGroupsForExport();
            // These four columns are appended to the BLL result and filled for every row from the
            // panel's inputs.
            dtExportList.Columns.Add("School_Year");
            dtExportList.Columns.Add("School_Level");
            dtExportList.Columns.Add("School_Session");
            dtExportList.Columns.Add("Class_Level");
            foreach (DataRow dr in dtExportList.Rows)
            {
                // Spaces become underscores in code fields, e.g. "SG 1" becomes "SG_1".
                dr["NORDENIX_Subject_Group_Code"] = dr["NORDENIX_Subject_Group_Code"].ToString().Replace(" ", "_");
                dr["NORDENIX_Combined_Science_Code"] = dr["NORDENIX_Combined_Science_Code"].ToString().Replace(" ", "_");
                dr["NORDENIX_Time_Block"] = dr["NORDENIX_Time_Block"].ToString().Replace(" ", "_");
                // Subject_Code is replaced by the elective subject's WebSAMS code with spaces
                // turned into underscores, or by "#" when that code is null.
                ElectiveSubject electiveSubject = electiveSubjectBLL.GetElectiveSubjectByElectiveSubjectCode(
                                                                                                              dr["Subject_Code"].ToString());
                if (electiveSubject.WebSAMSCode != null)
                {
                    dr["Subject_Code"] = electiveSubject.WebSAMSCode.ToString().Replace(" ", "_");
                }
                else
                {
                    dr["Subject_Code"] = "#";
                }
                // Validation has already checked the year is an integer; the round trip through
                // Convert.ToInt32 into this string column drops leading zeros and sign padding,
                // e.g. "007" is stored as "7".
                dr["School_Year"] = Convert.ToInt32(txtSchoolYear.Text);
                dr["School_Level"] = txtSchoolLevel.Text;
                dr["School_Session"] = txtSchoolSession.Text;
                dr["Class_Level"] = cboClassLevel.SelectedValue.ToString();
            }
            // Renamed after the loop, so the header written by GetTimeBlockReportCells uses the
            // new name.
            dtExportList.Columns["NORDENIX_Combined_Science_Description"].ColumnName = "NORDENIX_Combined_Science_Subject_Description";
            return dtExportList;
        }

        /// <summary>
        /// Iterator method: nothing, including the header, is built or written until enumeration
        /// starts, and the writer's text is complete only after full enumeration. With a null
        /// textWriter it only yields cells. The subject group code is written first as the row key
        /// and is not yielded as a cell.
        /// </summary>
        public IEnumerable<ExportSubjectGroupAndTimeBlockDetailsCell> GetTimeBlockReportCells(string separator, TextWriter textWriter)
        {
            DataTable exportList = GetTimeBlockExportDataTable();
            if (textWriter != null)
            {
                // NORDENIX_Subject_Group_Code is always written as the first field, and the other
                // columns follow in table order. Embedded quotes are doubled, so a"b becomes
                // "a""b".
                textWriter.Write("\"" + exportList.Columns["NORDENIX_Subject_Group_Code"].ColumnName.Replace("\"", "\"\"") + "\"");
                foreach (DataColumn dc in exportList.Columns)
                {
                    if (dc.ColumnName != "NORDENIX_Subject_Group_Code")
                    {
                        textWriter.Write(separator);
                        textWriter.Write("\"" + dc.ColumnName.Replace("\"", "\"\"") + "\"");
                    }
                }
                textWriter.WriteLine();
            }
            foreach (DataRow row in exportList.Rows)
            {
                string subjectGroup = row["NORDENIX_Subject_Group_Code"].ToString();
                if (textWriter != null)
                {
                    textWriter.Write("\"" + subjectGroup.Replace("\"", "\"\"") + "\"");
                }
                foreach (DataColumn dc in exportList.Columns)
                {
                    if (dc.ColumnName != "NORDENIX_Subject_Group_Code")
                    {
                        if (textWriter != null)
                        {
                            // School_Year is written without surrounding quotes, e.g. a row reads
                            // "SG_1",...,7,"3" for year 7 and level 3.
                            if (dc.ColumnName.Equals("School_Year"))     // remove the "" for School_year column
                            {
                                textWriter.Write(separator);
                                textWriter.Write(row[dc.ColumnName].ToString().Replace("\"","\"\""));
                            }
                            else
                            {
                                textWriter.Write(separator);
                                textWriter.Write("\"" + row[dc.ColumnName].ToString().Replace("\"", "\"\"") + "\"");
                            }
                        }
                        // Each cell is yielded right after its field is written, so writing and
                        // the caller's processing interleave column by column.
                        yield return new ExportSubjectGroupAndTimeBlockDetailsCell(subjectGroup, dc.ColumnName, row[dc.ColumnName].ToString());
                    }
                }
                if (textWriter != null)
                {
                    textWriter.WriteLine();
                }
            }
        }

        /// <summary>
        /// The BLL table must contain Student_Number, Subject_Sub_Group_Code, Subject_Group_Code,
        /// Subject_Code and MOI, which this method and GetAllocationReportCells read by name.
        /// </summary>
        private DataTable GetStudentAllocationExportDataTable()
        {
            DataTable dtExportList = subjectGroupBLL.GetSubjectGroupsForAllocationExport();
            dtExportList.Columns.Add("School_Year");
            dtExportList.Columns.Add("School_Level");
            dtExportList.Columns.Add("School_Session");
            dtExportList.Columns.Add("Class_Level");
            foreach (DataRow dr in dtExportList.Rows)
            {
                // Student numbers get a "#" prefix and underscores for spaces, e.g. "S 12" becomes
                // "#S_12".
                dr["Student_Number"] = "#" + dr["Student_Number"].ToString().Replace(" ", "_"); // for string
                dr["Subject_Sub_Group_Code"] = dr["Subject_Sub_Group_Code"].ToString().Replace(" ", "_");
                // Unlike the time-block export, School_Year is kept exactly as typed.
                dr["School_Year"] = txtSchoolYear.Text;
                dr["School_Level"] = txtSchoolLevel.Text;
                dr["School_Session"] = txtSchoolSession.Text;
                dr["Class_Level"] = cboClassLevel.SelectedValue.ToString();
            }
            return dtExportList;
        }

        /// <summary>
        /// Every field, header fields included, is preceded by the separator, so each written line
        /// starts with the separator and all values are quoted. One cell object is yielded per row,
        /// not per column, after that row's fields are written.
        /// </summary>
        private IEnumerable<ExportAllocationResultsToStudentsCell> GetAllocationReportCells(string separator, TextWriter textWriter)
        {
            DataTable exportList = GetStudentAllocationExportDataTable();
            if (textWriter != null)
            {
                foreach (DataColumn dc in exportList.Columns)
                {
                    textWriter.Write(separator);
                    textWriter.Write("\"" + dc.ColumnName.Replace("\"", "\"\"") + "\"");
                }
                textWriter.WriteLine();
            }
            foreach (DataRow row in exportList.Rows)
            {
                foreach (DataColumn dc in exportList.Columns)
                {
                    if (textWriter != null)
                    {
                        textWriter.Write(separator);
                        textWriter.Write("\"" + row[dc.ColumnName].ToString().Replace("\"", "\"\"") + "\"");
                    }
                }
                yield return new ExportAllocationResultsToStudentsCell(row["Student_Number"].ToString(),
                                                                              row["Subject_Sub_Group_Code"].ToString(),
                                                                              row["Subject_Group_Code"].ToString(),
                                                                              row["Subject_Code"].ToString(),
                                                                              row["MOI"].ToString(),
                                                                              row["School_Year"].ToString(),
                                                                              row["School_Level"].ToString(),
                                                                              row["School_Session"].ToString(),
                                                                              row["Class_Level"].ToString());
                if (textWriter != null)
                {
                    textWriter.WriteLine();
                }
            }
        }

        /// <summary>
        /// Reset setting for search
        /// </summary>
        private void ResetFilter()
        {
            // Returns with parameter unchanged when no settings BLL is set; if the BLL returns
            // null, parameter becomes null and the fields are left as they are.
            if (ApplicationSettingBLL == null)
            {
                return;
            }

            this.parameter = ApplicationSettingBLL.GetTimeTableParameters();
            if (parameter == null)
            {
                return;
            }

            // Only school year and class level are restored; level and session keep the fixed
            // values set on load.
            txtSchoolYear.Text = parameter[0].Value;

            if (cboClassLevel.DataSource != null)
            {
                // There is no break, so the last matching row wins; if no row matches, the current
                // selection is kept.
                for (int i = 0; i < classList.Rows.Count; i++)
                {
                    if (parameter[3].Value == classList.Rows[i]["Class_Level"].ToString())
                    {
                        cboClassLevel.SelectedIndex = i;
                    }
                }
            }

            txtSchoolYear.Focus();
        }

        /// <summary>
        /// Save Parameter
        /// </summary>
        private void SaveParameters(string schoolYear, string schoolLevel, string schoolSession, string classLevel)
        {
            // Indices 0 to 3 are overwritten, then every setting in the array, including any
            // beyond index 3, is passed to Update.
            parameter[0].Value = schoolYear;
            parameter[1].Value = schoolLevel;
            parameter[2].Value = schoolSession;
            parameter[3].Value = classLevel;

            foreach (ApplicationSetting setting in parameter)
            {
                applicationSettingBLL.Update(setting);
            }
        }

        /// <summary>
        /// Messages are shown only when the parent is FrmStudentTimeTable; otherwise the exception
        /// is dropped without notice.
        /// </summary>
        private void ShowMessageBox(Exception ex)
        {
            if (ParentForm is FrmStudentTimeTable)
            {
                ((FrmStudentTimeTable)ParentForm).ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Checks year, then level, then session, returning at the first failure: "Err0002" for an
        /// empty value, "Err0043" for one that does not parse under NumberStyles.Integer. Each code
        /// is seven characters, which the click handler's Substring(0, 7) split relies on.
        /// </summary>
        private string ExportDataFileAndWebSAMSValidation(string schoolYear, string schoolLevel, string schoolSession)
        {
            // School Year
            if (schoolYear.Length == 0)
            {
                return "Err0002" + "School Year";
            }
            if (!NORDENIXCommon.IsNumeric(schoolYear, NumberStyles.Integer))
            {
                return "Err0043" + "School Year";
            }

            // School Level
            if (schoolLevel.Length == 0)
            {
                return "Err0002" + "School Level";
            }
            if (!NORDENIXCommon.IsNumeric(schoolLevel, NumberStyles.Integer))
            {
                return "Err0043" + "School Level";
            }

            // School Session
            if (schoolSession.Length == 0)
            {
                return "Err0002" + "School Session";
            }
            if (!NORDENIXCommon.IsNumeric(schoolSession, NumberStyles.Integer))
            {
                return "Err0043" + "School Session";
            }

            return "";
        }
        #endregion
    }
}

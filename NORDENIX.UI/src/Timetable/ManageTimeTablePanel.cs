/*
 * Shows the timetables held by the embedded selection box in a read-only grid, and hands import
 * and export off to dialogs and to the hosting form. The selection box owns the data: the
 * business-logic objects and the MasterTimeTable dictionary, keyed by the combo item text. This
 * control only forwards those properties to it. Load builds the grid columns from the row class's
 * two parallel name arrays and then reloads the combo; each later combo selection rebinds the grid
 * to the matching DataTable. The import handlers run a modal dialog between MaskForm and
 * RevealForm and call the TimetableImported callback on OK, while export streams wrapped timetable
 * details to the parent form.
 */
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

namespace NORDENIX.UI.Timetable
{
    public partial class ManageTimeTablePanel : UserControl
    {
        /// <summary>
        /// Callback run after an import dialog returns OK. It starts as null and the import
        /// handlers invoke it directly, so the host must assign it before either import can
        /// complete successfully.
        /// </summary>
        private Action timetableImported = null;

        /// <summary>
        /// This and the next two properties read and write straight through to sbSelectTimeTable
        /// and keep no copy here. Browsable(false) hides them from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public BLL.Timetable.TimetableHeaderBLL TimetableHeaderBLL
        {
            get
            {
                return sbSelectTimeTable.TimetableHeaderBLL;
            }
            set
            {
                sbSelectTimeTable.TimetableHeaderBLL = value;
            }
        }

        [Browsable(false)]
        public BLL.Timetable.TimetableDetailBLL TimetableDetailBLL
        {
            get
            {
                return sbSelectTimeTable.TimetableDetailBLL;
            }
            set
            {
                sbSelectTimeTable.TimetableDetailBLL = value;
            }
        }

        /// <summary>
        /// Keyed by the ToString text of the combo items; ReloadCboTimetable and
        /// cboTimetable_SelectedIndexChanged both use that text to find the DataTable to bind.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, DataTable> MasterTimeTable
        {
            get
            {
                return sbSelectTimeTable.MasterTimeTable;
            }
            set
            {
                sbSelectTimeTable.MasterTimeTable = value;
            }
        }

        /// <summary>
        /// Exposes the selection box's combo so the constructor can hook its selection event.
        /// </summary>
        public Common.Control.ComboBoxes.NORDENIXComboBox CboTimetable
        {
            get
            {
                return sbSelectTimeTable.CboTimetable;
            }
        }
        public Action TimetableImported { get => timetableImported; set => timetableImported = value; }

        public ManageTimeTablePanel()
        {
            InitializeComponent();
            dgvTimeTable.SetDoubleBuffered();

            // The two import menu items carry their Click handlers from the designer; attaching
            // cmsImport to the Import button here is what links that button to them.
            btnImport.Menu = cmsImport;
            // Without this, binding a DataTable would append a grid column for every table column.
            // With it, only the columns added in Load appear, matched by DataPropertyName.
            dgvTimeTable.AutoGenerateColumns = false;

            // Every later change of the combo selection rebinds the grid through this handler.
            CboTimetable.SelectedIndexChanged += cboTimetable_SelectedIndexChanged;
        }

        private void ManageTimeTablePanel_Load(object sender, EventArgs e)
        {
            // Headers and TableColumnNames are read by the same index, so both arrays must keep
            // the same length and order. For example, i = 0 adds a column named "Timetable_ID"
            // with the caption "Timetable ID".
            for (int i = 0; i < StudentTimeTableExportReportRow.Headers.Length; i++)
            {
                string header = StudentTimeTableExportReportRow.Headers[i];
                string tableColumnName = StudentTimeTableExportReportRow.TableColumnNames[i];

                // Columns.Add(name, headerText) returns the new column's index, which is used to
                // fetch the column so its binding name can be set.
                DataGridViewColumn col = dgvTimeTable.Columns[dgvTimeTable.Columns.Add(tableColumnName, header)];
                col.DataPropertyName = tableColumnName;
            }

            // Runs after the columns exist, so any DataTable bound during the reload maps onto
            // them.
            ReloadCboTimetable();
        }

        /// <summary>
        /// Repopulates the selection box and clears the grid. The grid is rebound here only when
        /// exactly one timetable exists; with zero or several it stays empty until the user picks
        /// one. A missing dictionary key makes the indexer throw KeyNotFoundException.
        /// </summary>
        private void ReloadCboTimetable()
        {
            sbSelectTimeTable.ReloadCboTimetable();
            dgvTimeTable.DataSource = null;

            if (CboTimetable.Items.Count == 1)
            {
                string header = CboTimetable.Items[0].ToString()!;
                dgvTimeTable.DataSource = MasterTimeTable[header];
            }
        }

        #region Import & Export
        private void tsbtnImportFromOtherSource_Click(object sender, EventArgs e)
        {
            try
            {
                // The wizard is told it is importing timetable data; the caption distinguishes it
                // from the other import route.
                Common.FrmImportWizard frm = new Common.FrmImportWizard(Common.FrmImportWizard.ImportDataType.Timetable);
                frm.Text = "Import from Other Sources";

                // Masks the parent form while the modal dialog is open; RevealForm below lifts the
                // mask once the dialog closes.
                MaskForm();
                if (frm.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    TimetableImported();
                }
                RevealForm();

            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void tsbtnImportFromWebSAMS_Click(object sender, EventArgs e)
        {
            try
            {
                // Same mask, dialog and callback sequence as the other import route, using the
                // CloudSAMS-labelled dialog.
                WebSAMS.FrmImportTimetable frm = new WebSAMS.FrmImportTimetable();

                MaskForm();
                if (frm.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    TimetableImported();
                }
                RevealForm();

            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Export happens only when the panel is hosted in FrmStudentTimeTable; under any
                // other parent the click does nothing.
                if (ParentForm is FrmStudentTimeTable)
                {
                    ((FrmStudentTimeTable)ParentForm).ExportTimeTableReport<StudentTimeTableExportReportRow>(
                        StudentTimeTableExportReportRow.Headers,
                        "TimetableExportReport",
                        "NORDENIX_UI_Timetable_StudentTimeTableExportReportRow",
                        GetRows());
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }
        #endregion

        /// <summary>
        /// Rebinds the grid to the DataTable whose key equals the selected item's text. The
        /// null-forgiving operators assume a selection exists whenever this event fires.
        /// </summary>
        private void cboTimetable_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgvTimeTable.DataSource = MasterTimeTable[CboTimetable.SelectedItem!.ToString()!];
        }

        #region Row
        /// <summary>
        /// A lazy iterator: GetTimetableDetails is called only when the consumer enumerates, and
        /// again on each new enumeration. It wraps every detail that call returns, with no regard
        /// to the combo selection shown in the grid.
        /// </summary>
        public IEnumerable<StudentTimeTableExportReportRow> GetRows()
        {
            foreach (MODEL.Timetable.TimetableDetail item in TimetableDetailBLL.GetTimetableDetails())
            {
                yield return new StudentTimeTableExportReportRow(item);
            }
        }

        /// <summary>
        /// Read-only view of one TimetableDetail. Each property reads the wrapped detail at call
        /// time, so a row reflects later changes to that object.
        /// </summary>
        public class StudentTimeTableExportReportRow : BaseForm.ExportReportRow
        {
            private MODEL.Timetable.TimetableDetail timetableDetail;

            public StudentTimeTableExportReportRow(MODEL.Timetable.TimetableDetail timetableDetail)
            {
                this.timetableDetail = timetableDetail;
            }

            /// <summary>
            /// Export captions, which are also the keys the indexer accepts. The collection
            /// expression builds a new array on every get.
            /// </summary>
            public static string[] Headers
            {
                get
                {
                    return [
                        "Timetable ID",
                        "Block Code",
                        "Subject Group Code",
                        "Subject Description",
                        "Subject Code",
                        "Class Code",
                        "Day Number",
                        "Day Order",
                        "Class Length",
                        "Start Hour",
                        "Start Minute",
                        "End Hour",
                        "End Minute",
                        "Duration",
                        "Room Code",
                        "Teacher Code",
                        "Is Alternate Week",
                        "School Year",
                        "School Level",
                        "School Session",
                        "Class Level"
                        ];
                }
            }

            /// <summary>
            /// DataTable column names used for grid binding in Load. They are index-aligned with
            /// Headers, so both lists change together.
            /// </summary>
            public static string[] TableColumnNames
            {
                get
                {
                    return [
                        "Timetable_ID",
                        "Block_Code",
                        "Subject_Group_Code",
                        "Subject_Description",
                        "Subject_Code",
                        "Class_Code",
                        "Day_Number",
                        "Day_Order",
                        "Class_Length",
                        "Start_Hour",
                        "Start_Minute",
                        "End_Hour",
                        "End_Minute",
                        "Duration",
                        "Room_Code",
                        "Teacher_Code",
                        "Is_Alternate_Week",
                        "School_Year",
                        "School_Level",
                        "School_Session",
                        "Class_Level"
                        ];
                }
            }

            /// <summary>
            /// Maps a caption to a value by testing Headers[0] to Headers[20] in order with
            /// case-sensitive equality. For example, "Start Hour" matches Headers[9] and returns
            /// StartHour boxed as object. Any other key returns null, including the underscore
            /// column names such as "Start_Hour".
            /// </summary>
            public object this[string key]
            {
                get
                {
                    if (key == Headers[0])
                    {
                        return TimetableID;
                    }
                    if (key == Headers[1])
                    {
                        return BlockCode;
                    }
                    if (key == Headers[2])
                    {
                        return SubjectGroupCode;
                    }
                    if (key == Headers[3])
                    {
                        return SubjectDescription;
                    }
                    if (key == Headers[4])
                    {
                        return SubjectCode;
                    }
                    if (key == Headers[5])
                    {
                        return ClassCode;
                    }
                    if (key == Headers[6])
                    {
                        return DayNumber;
                    }
                    if (key == Headers[7])
                    {
                        return DayOrder;
                    }
                    if (key == Headers[8])
                    {
                        return ClassLength;
                    }
                    if (key == Headers[9])
                    {
                        return StartHour;
                    }
                    if (key == Headers[10])
                    {
                        return StartMinute;
                    }
                    if (key == Headers[11])
                    {
                        return EndHour;
                    }
                    if (key == Headers[12])
                    {
                        return EndMinute;
                    }
                    if (key == Headers[13])
                    {
                        return Duration;
                    }
                    if (key == Headers[14])
                    {
                        return RoomCode;
                    }
                    if (key == Headers[15])
                    {
                        return TeacherCode;
                    }
                    if (key == Headers[16])
                    {
                        return IsAlternateWeek;
                    }
                    if (key == Headers[17])
                    {
                        return SchoolYear;
                    }
                    if (key == Headers[18])
                    {
                        return SchoolLevel;
                    }
                    if (key == Headers[19])
                    {
                        return SchoolSession;
                    }
                    if (key == Headers[20])
                    {
                        return ClassLevel;
                    }
                    return null!;
                }
            }

            public string TimetableID
            {
                get
                {
                    return timetableDetail.TimetableID;
                }
            }
            public string BlockCode
            {
                get
                {
                    return timetableDetail.BlockCode;
                }
            }
            public string SubjectGroupCode
            {
                get
                {
                    return timetableDetail.SubjectGroupCode;
                }
            }
            public string SubjectDescription
            {
                get
                {
                    return timetableDetail.SubjectDescription;
                }
            }
            public string SubjectCode
            {
                get
                {
                    return timetableDetail.SubjectCode;
                }
            }
            public string ClassCode
            {
                get
                {
                    return timetableDetail.ClassCode;
                }
            }
            public string DayNumber
            {
                get
                {
                    return timetableDetail.DayNumber;
                }
            }
            public int DayOrder
            {
                get
                {
                    return timetableDetail.DayOrder;
                }
            }
            public int ClassLength
            {
                get
                {
                    return timetableDetail.ClassLength;
                }
            }
            public int StartHour
            {
                get
                {
                    return timetableDetail.StartHour;
                }
            }
            public int StartMinute
            {
                get
                {
                    return timetableDetail.StartMinute;
                }
            }
            public int EndHour
            {
                get
                {
                    return timetableDetail.EndHour;
                }
            }
            public int EndMinute
            {
                get
                {
                    return timetableDetail.EndMinute;
                }
            }
            public int Duration
            {
                get
                {
                    return timetableDetail.Duration;
                }
            }
            public string RoomCode
            {
                get
                {
                    return timetableDetail.RoomCode;
                }
            }
            public string TeacherCode
            {
                get
                {
                    return timetableDetail.TeacherCode;
                }
            }
            /// <summary>
            /// Returned as a string rather than a bool, passed through from the detail's
            /// IsAlterateWeek member.
            /// </summary>
            public string IsAlternateWeek
            {
                get
                {
                    return timetableDetail.IsAlterateWeek;
                }
            }
            public int SchoolYear
            {
                get
                {
                    return timetableDetail.SchoolYear;
                }
            }
            public string SchoolLevel
            {
                get
                {
                    return timetableDetail.SchoolLevel;
                }
            }
            public string SchoolSession
            {
                get
                {
                    return timetableDetail.SchoolSession;
                }
            }
            public string ClassLevel
            {
                get
                {
                    return timetableDetail.ClassLevel;
                }
            }
        }
        #endregion

        /// <summary>
        /// Errors are reported only through FrmStudentTimeTable; under any other parent the caught
        /// exception is not shown.
        /// </summary>
        private void ShowMessageBox(Exception ex)
        {
            if (ParentForm is FrmStudentTimeTable)
            {
                ((FrmStudentTimeTable)ParentForm).ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Paired with RevealForm around each modal import dialog; both act only under
        /// FrmStudentTimeTable.
        /// </summary>
        private void MaskForm()
        {
            if (ParentForm is FrmStudentTimeTable)
            {
                ((FrmStudentTimeTable)ParentForm).MaskForm();
            }
        }

        private void RevealForm()
        {
            if (ParentForm is FrmStudentTimeTable)
            {
                ((FrmStudentTimeTable)ParentForm).RevealForm();
            }
        }

        /// <summary>
        /// Repopulates the selection box only. Unlike ReloadCboTimetable it neither clears nor
        /// rebinds the grid, so the grid keeps whatever DataTable it showed before.
        /// </summary>
        public void ReloadTimeTableID()
        {
            sbSelectTimeTable.ReloadCboTimetable();
        }
    }
}

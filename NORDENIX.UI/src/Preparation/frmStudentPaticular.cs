/*
 * Loads the student particulars from StudentParticularBLL into one DataTable bound to the grid,
 * where the user adds, edits and deletes rows in place. Row events on that table set DataChanged,
 * and RefreshFormData clears it after every load, so the flag reflects only edits made since the
 * last load or save. SaveStudentParticulars checks every visible row before any write, then
 * deletes, updates and inserts in that order, and reloads when all of them succeed. Find and the
 * three import entries open their dialogs through OpenDialog, and an import that ends with OK
 * replaces the table with a fresh load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.MODEL.Preparation;
using NORDENIX.UI.Common;

namespace NORDENIX.UI.Preparation
{
    /// <summary>
    /// The students of the data file in one grid: rows are added, edited and deleted in place and
    /// written by Save; Find selects a student, Import brings students or S3 results in.
    /// </summary>
    public partial class frmStudentPaticular : BaseForm
    {
        private readonly StudentParticularBLL _studentParticularBLL = new StudentParticularBLL();
        /// <summary>
        /// Holds the grid's rows and their change states; each reload replaces it with a new table,
        /// so read it fresh rather than keeping a reference.
        /// </summary>
        private DataTable _studentParticulars;

        protected override bool IsInEditMode
        {
            get
            {
                // Always false, whatever state the grid is in.
                return false;
            }
        }

        public frmStudentPaticular()
        {
            InitializeComponent();

            // Hands the base form the same save routine the Save button uses.
            this.saveAction = SaveStudentParticulars;
        }

        private void frmStudentPaticular_Load(object sender, EventArgs e)
        {
            // The breadcrumb gets its owning form at load; the designer leaves it null.
            nordenixBreadcrumb1.ParentBaseForm = this;
            try
            {
                RefreshFormData();
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        private void RefreshFormData()
        {
            _studentParticulars = _studentParticularBLL.GetStudentParticulars();
            // The BLL may blank the allocation orders in the table it returns; the rows start
            // unchanged so that only the user's edits are written back.
            _studentParticulars.AcceptChanges();
            // A new student takes the file's usual number of elective subjects.
            DataColumn numberOfUnit = _studentParticulars.Columns[StudentParticular.Fields.NumberOfUnit];
            // Convert.ChangeType makes the default match the column's own type; for example, a
            // setting of 3 on an Int32 column gives the int 3 for every new row.
            numberOfUnit.DefaultValue = Convert.ChangeType(new ApplicationSettingBLL().NumSubjectStudentTaken.Value, numberOfUnit.DataType);
            // RowChanged also fires when AcceptChanges commits a row during a save, which sets the
            // flag; the DataChanged = false at the end of this method resets it.
            _studentParticulars.RowChanged += (s, e) => this.DataChanged = true;
            _studentParticulars.RowDeleted += (s, e) => this.DataChanged = true;

            // Binding the table makes the grid build one column per table column, keyed by column
            // name, and the lines below rely on those names.
            dgvStudentParticulars.DataSource = _studentParticulars;
            dgvStudentParticulars.Columns[StudentParticular.Fields.StudentNumber].HeaderText = "Student No.";
            dgvStudentParticulars.Columns[StudentParticular.Fields.StudentName].HeaderText = "Student Name";
            dgvStudentParticulars.Columns[StudentParticular.Fields.ClassNumber].HeaderText = "Class No.";
            dgvStudentParticulars.Columns[StudentParticular.Fields.NextYearClass].HeaderText = "Next Year Class";
            dgvStudentParticulars.Columns[StudentParticular.Fields.NumberOfUnit].HeaderText = "No. of Elective Subjects";
            dgvStudentParticulars.Columns[StudentParticular.Fields.AllocationOrder].Visible = false;
            // Score is looked up by its literal name, so the returned table must have that column
            // or this line throws.
            dgvStudentParticulars.Columns["Score"].Visible = false;

            this.DataChanged = false;
        }

        /// <summary>
        /// Checks every row the grid holds, then deletes, updates and inserts the changed ones;
        /// each row written is marked saved, so a failure part way leaves only the unsaved rows to
        /// save again. Returns false, with the message shown, when a row is wrong or a write fails.
        /// </summary>
        private bool SaveStudentParticulars()
        {
            try
            {
                dgvStudentParticulars.EndEdit();
                // Commits the cell being typed and the current row's pending edit to the
                // DataTable; without this, the last edit would not show in the row state and would
                // be skipped.
                BindingContext[_studentParticulars].EndCurrentEdit();
                // Throws before any write, so an invalid row leaves the stored data untouched.
                CheckStudentParticulars();

                // A deleted row keeps only its Original version, so the key is read from that;
                // reading the current version of a deleted row throws.
                foreach (DataRow row in _studentParticulars.Select("", "", DataViewRowState.Deleted))
                    Saved(_studentParticularBLL.DeleteStudentParticular(row[StudentParticular.Fields.StudentNumber, DataRowVersion.Original].ToString()), "Err0021", row);
                DataTable modified = _studentParticulars.GetChanges(DataRowState.Modified);
                if (modified != null)
                    Saved(_studentParticularBLL.UpdateStudentParticulars(modified), "Err0011", _studentParticulars.Select("", "", DataViewRowState.ModifiedCurrent));
                foreach (DataRow row in _studentParticulars.Select("", "", DataViewRowState.Added))
                    Saved(_studentParticularBLL.InsertStudentParticular(new StudentParticular(row)), "Err0011", row);

                SetLastModifiedBy();
                // On any failure the catch returns false and the table keeps its unsaved rows and
                // their states.
                RefreshFormData();
                return true;
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
                return false;
            }
        }

        /// <summary>
        /// A false result throws the given error id and stops the save at that step; rows from
        /// earlier steps stay accepted. On success, accepting a deleted row removes it from the
        /// table, and accepting a modified or added row makes it Unchanged.
        /// </summary>
        private static void Saved(bool isSaved, string errorId, params DataRow[] rows)
        {
            if (!isSaved)
                throw new NORDENIXExclamationException(errorId);
            foreach (DataRow row in rows)
                row.AcceptChanges();
        }

        /// <summary>
        /// The fields the student model and the allocation need: number (unique), name, gender M
        /// or F, class, rank and number of electives. The first wrong cell is selected.
        /// </summary>
        private void CheckStudentParticulars()
        {
            // Compares trimmed numbers across all rows, so 'S01' and ' S01 ' count as the same
            // number and the second one fails with Err0101.
            HashSet<string> studentNumbers = new HashSet<string>();
            // Walks the grid rather than the table, so deleted rows, which the grid does not show,
            // are skipped, and the grid row is at hand for selecting the wrong cell.
            foreach (DataGridViewRow gridRow in dgvStudentParticulars.Rows)
            {
                DataRow row = ((DataRowView)gridRow.DataBoundItem).Row;
                string studentNumber = row[StudentParticular.Fields.StudentNumber].ToString().Trim();
                string gender = row[StudentParticular.Fields.Gender].ToString().Trim().ToUpper();
                if (studentNumber.Length == 0)
                    throw CellError(gridRow, StudentParticular.Fields.StudentNumber, new NORDENIXExclamationException("Err0100"));
                if (!studentNumbers.Add(studentNumber))
                    throw CellError(gridRow, StudentParticular.Fields.StudentNumber, new NORDENIXExclamationException("Err0101"));
                if (row[StudentParticular.Fields.StudentName].ToString().Trim().Length == 0)
                    throw CellError(gridRow, StudentParticular.Fields.StudentName, new NORDENIXExclamationException("Err0102"));
                if (gender != "M" && gender != "F")
                    throw CellError(gridRow, StudentParticular.Fields.Gender, new NORDENIXExclamationException("Err0103"));
                if (row[StudentParticular.Fields.Class].ToString().Trim().Length == 0)
                    throw CellError(gridRow, StudentParticular.Fields.Class, new NORDENIXExclamationException("Err0104"));
                foreach (string field in new[] { StudentParticular.Fields.Rank, StudentParticular.Fields.NumberOfUnit })
                {
                    // Only DBNull fails here; Rank and NumberOfUnit get no range check.
                    if (row[field] == DBNull.Value)
                        throw CellError(gridRow, field, new NORDENIXExclamationException("Err0002", dgvStudentParticulars.Columns[field].HeaderText));
                }
                // A valid gender stored in another form, e.g. ' m', is rewritten as 'M', which
                // marks the row modified so it is saved as well.
                if (row[StudentParticular.Fields.Gender].ToString() != gender)
                    row[StudentParticular.Fields.Gender] = gender;
            }
        }

        private Exception CellError(DataGridViewRow gridRow, string field, Exception exception)
        {
            // Selects the cell before the exception is thrown, so the user can see which cell the
            // message refers to.
            dgvStudentParticulars.CurrentCell = gridRow.Cells[field];
            return exception;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveStudentParticulars();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                RefreshFormData();
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // NewRow fills NumberOfUnit from the column default set in RefreshFormData.
            DataRow row = _studentParticulars.NewRow();
            _studentParticulars.Rows.Add(row);
            // The grid row is found by its bound DataRow, not by position, since the new row need
            // not be the grid's last row.
            dgvStudentParticulars.CurrentCell = dgvStudentParticulars.Rows.Cast<DataGridViewRow>()
                .First(gridRow => ((DataRowView)gridRow.DataBoundItem).Row == row).Cells[StudentParticular.Fields.StudentNumber];
            // Passing true selects the cell's whole text, ready for typing.
            dgvStudentParticulars.BeginEdit(true);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            List<DataGridViewRow> rows = dgvStudentParticulars.SelectedRows.Cast<DataGridViewRow>().ToList();
            // Whole-row selections come first; when there are none, the row of the current cell is
            // deleted.
            if (rows.Count == 0 && dgvStudentParticulars.CurrentRow != null)
                rows.Add(dgvStudentParticulars.CurrentRow);
            if (rows.Count == 0)
            {
                this.ShowMessageBox(new NORDENIXExclamationException("Err0017"));
                return;
            }
            foreach (DataGridViewRow row in rows)
                ((DataRowView)row.DataBoundItem).Row.Delete();
        }

        /// <summary>
        /// A stored student keeps his number: it is the key the other tables use.
        /// </summary>
        private void dgvStudentParticulars_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // When the grid row is not bound to a DataRowView, view is null and the edit is
            // allowed.
            DataRowView view = dgvStudentParticulars.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (dgvStudentParticulars.Columns[e.ColumnIndex].DataPropertyName == StudentParticular.Fields.StudentNumber
                && view != null && view.Row.RowState != DataRowState.Added)
                e.Cancel = true;
        }

        private void dgvStudentParticulars_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Stops the grid from throwing on a value that cannot be converted to the column's
            // type, such as letters in a numeric column, and names the column instead.
            e.ThrowException = false;
            this.ShowMessageBox(new NORDENIXExclamationException("Err0043", dgvStudentParticulars.Columns[e.ColumnIndex].HeaderText));
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                frmFindStudentAdvanced frmFindStudent = new frmFindStudentAdvanced();
                OpenDialog(frmFindStudent);
                DataTable found = frmFindStudent.FindStudentResults;
                // A cancelled or empty search leaves the selection as it was; only the first
                // student found is used.
                if (found == null || found.Rows.Count == 0)
                    return;
                string studentNumber = found.Rows[0][StudentParticular.Fields.StudentNumber].ToString();
                foreach (DataGridViewRow row in dgvStudentParticulars.Rows)
                {
                    // Matches the number as an exact string and stops at the first grid row that
                    // has it.
                    if (row.Cells[StudentParticular.Fields.StudentNumber].Value.ToString() == studentNumber)
                    {
                        dgvStudentParticulars.ClearSelection();
                        dgvStudentParticulars.CurrentCell = row.Cells[StudentParticular.Fields.StudentNumber];
                        row.Selected = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        private DialogResult OpenDialog(BaseForm form)
        {
            // Opens the dialog through the main form when there is one, and otherwise as a modal
            // dialog owned by this form.
            return FrmMain != null ? FrmMain.OpenDialogForm(form) : form.ShowDialog(this);
        }

        /// <summary>
        /// Unsaved edits get the save reminder first; a finished import reloads the grid.
        /// </summary>
        private void Import(BaseForm frmImport)
        {
            try
            {
                // TriggerRemindSave runs first, and when it returns false the dialog is not
                // opened; the grid reloads only after the dialog closes with OK.
                if (TriggerRemindSave() && OpenDialog(frmImport) == DialogResult.OK)
                    RefreshFormData();
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        private void importStudentParticularsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both file imports use the same wizard; only the data type passed to it differs.
            Import(new FrmImportWizard(FrmImportWizard.ImportDataType.StudentParticular));
        }

        private void importS3AcademicResultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Import(new FrmImportWizard(FrmImportWizard.ImportDataType.S3AcademicResult));
        }

        private void importWSAMtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            Import(new WebSAMS.FrmImportStudent());
        }
    }
}

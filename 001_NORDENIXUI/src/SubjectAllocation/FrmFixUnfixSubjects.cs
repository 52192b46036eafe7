using System.Data;
using NORDENIX.MODEL.Main;

namespace NORDENIX.UI.SubjectAllocation
{
    /// <summary>
    /// Every student's allocated subject groups with a Fixed tick each, read from the allocation
    /// page it was opened from; Save writes the changed ticks and goes back to that page.
    /// </summary>
    public partial class FrmFixUnfixSubjects : BaseForm
    {
        private readonly NORDENIX.BLL.SubjectAllocation.StudentAllocationResultBLL _studentAllocationResultBLL = new NORDENIX.BLL.SubjectAllocation.StudentAllocationResultBLL();
        private DataTable _dtAllocations;

        protected override bool IsInEditMode => false;

        public FrmFixUnfixSubjects(FrmAllocateSubjectsToStudents frmAllocateSubjectsToStudents)
        {
            InitializeComponent();
            this.nordenixBreadcrumb1.ParentBaseForm = this;
            saveAction = Save;

            _dtAllocations = new DataTable();
            _dtAllocations.Columns.Add("Student_Number", typeof(string));
            _dtAllocations.Columns.Add("Student_Name", typeof(string));
            _dtAllocations.Columns.Add("Class", typeof(string));
            _dtAllocations.Columns.Add("Class_Number", typeof(string));
            _dtAllocations.Columns.Add("Block", typeof(string));
            _dtAllocations.Columns.Add("Subject", typeof(string));
            _dtAllocations.Columns.Add("Subject_Group_Code", typeof(string));
            _dtAllocations.Columns.Add("Fixed", typeof(bool));
            _dtAllocations.Columns.Add("Saved_Fixed", typeof(bool));

            // One row per student and allocated block, in the allocation page's student order.
            foreach (DataRow student in frmAllocateSubjectsToStudents.DtAllStudents().Rows)
            {
                foreach (Block block in frmAllocateSubjectsToStudents.BlockDictionary().Values)
                {
                    if (student[block.BlockCode + "_SubjectGroupCode"] == DBNull.Value)
                    {
                        continue;
                    }
                    SubjectGroup subjectGroup = frmAllocateSubjectsToStudents.SubjectGroupSortedListInSubjectGroupCode()[student[block.BlockCode + "_SubjectGroupCode"].ToString()];
                    bool pinned = (bool)student[block.BlockCode + "_Fixed"];
                    _dtAllocations.Rows.Add(
                        student["Student_Number"], student["Student_Name"], student["Class"], student["Converted_Class_Number"].ToString(),
                        block.Description.Trim(),
                        frmAllocateSubjectsToStudents.ElectiveSubjectSortedListInSubjectCode()[subjectGroup.ElectiveSubjectCode].ShortName,
                        subjectGroup.SubjectGroupCode, pinned, pinned);
                }
            }
            dgvAllocations.DataSource = _dtAllocations;
        }

        /// <summary>
        /// Writes the ticks changed since the last save in one transaction.
        /// </summary>
        private bool Save()
        {
            try
            {
                dgvAllocations.EndEdit();
                List<(string, string, bool)> pinnedAllocations = new List<(string, string, bool)>();
                foreach (DataRow row in _dtAllocations.Rows)
                {
                    if ((bool)row["Fixed"] != (bool)row["Saved_Fixed"])
                    {
                        pinnedAllocations.Add((row["Student_Number"].ToString(), row["Subject_Group_Code"].ToString(), (bool)row["Fixed"]));
                    }
                }
                if (!_studentAllocationResultBLL.FixedAllocations(pinnedAllocations))
                {
                    return false;
                }
                foreach (DataRow row in _dtAllocations.Rows)
                {
                    row["Saved_Fixed"] = row["Fixed"];
                }
                DataChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
                return false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Save())
            {
                SetLastModifiedBy();
                BackToAllocationPage();
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            BackToAllocationPage();
        }

        /// <summary>
        /// Closes this page (asking to save unsaved ticks) and opens the allocation page again.
        /// </summary>
        private void BackToAllocationPage()
        {
            try
            {
                frmMain frmMain = FrmMain;
                Close();
                if (!IsDisposed)
                {
                    return;
                }
                frmMain.OpenForm(new FrmAllocateSubjectsToStudents());
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void dgvAllocations_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A tick counts at once, not when the cell is left.
            if (dgvAllocations.IsCurrentCellDirty)
            {
                dgvAllocations.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvAllocations_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                DataChanged = true;
            }
        }
    }
}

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

        protected override bool IsInEditMode => false;

        public FrmFixUnfixSubjects(FrmAllocateSubjectsToStudents frmAllocateSubjectsToStudents)
        {
            InitializeComponent();
            this.nordenixBreadcrumb1.ParentBaseForm = this;
            saveAction = Save;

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
                    int rowIndex = dgvAllocations.Rows.Add(
                        student["Student_Number"], student["Student_Name"], student["Class"], student["Converted_Class_Number"].ToString(),
                        block.Description.Trim(),
                        frmAllocateSubjectsToStudents.ElectiveSubjectSortedListInSubjectCode()[subjectGroup.ElectiveSubjectCode].ShortName,
                        subjectGroup.SubjectGroupCode, pinned);
                    // The tag keeps the saved tick, so Save writes only the changed ones.
                    dgvAllocations.Rows[rowIndex].Tag = pinned;
                }
            }
            // Filling the grid raises CellValueChanged under Mono; nothing is changed yet.
            DataChanged = false;
        }

        /// <summary>
        /// Writes the ticks changed since the last save in one transaction.
        /// </summary>
        private bool Save()
        {
            try
            {
                List<(string, string, bool)> pinnedAllocations = new List<(string, string, bool)>();
                foreach (DataGridViewRow row in dgvAllocations.Rows)
                {
                    if (Convert.ToBoolean(row.Cells[colFixed.Index].Value) != (bool)row.Tag)
                    {
                        pinnedAllocations.Add((row.Cells[colStudentNumber.Index].Value.ToString(), row.Cells[colSubjectGroupCode.Index].Value.ToString(), !(bool)row.Tag));
                    }
                }
                if (!_studentAllocationResultBLL.FixedAllocations(pinnedAllocations))
                {
                    return false;
                }
                foreach (DataGridViewRow row in dgvAllocations.Rows)
                {
                    row.Tag = Convert.ToBoolean(row.Cells[colFixed.Index].Value);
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

        /// <summary>
        /// The grid turns a tick over itself when its box is clicked.
        /// </summary>
        private void dgvAllocations_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                DataChanged = true;
            }
        }
    }
}

/*
 * Lets the user build a list of subject group pairs, each marked as same block or different
 * blocks, and store that list. RefreshFormData fills both group combos from the elective subjects
 * the constraint BLL lists, and fills the grid with the stored constraints. Every grid row carries
 * its SubjectGroupConstraint in its Tag, and both the duplicate check and the save read that Tag.
 * Adding and deleting rows set DataChanged, and a successful save reloads the form, which clears
 * the flag again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Timeblock;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Timeblock;

namespace NORDENIX.UI.Timeblock
{
    /// <summary>
    /// Subject group constraints: pairs of groups that must share a block ('S') or be in different
    /// blocks ('D'). Saving replaces all constraints with the rows of the grid.
    /// </summary>
    public partial class frmSubjectGroupConstraint : BaseForm
    {
        private SubjectGroupConstraintBLL _subjectGroupConstraintBLL = new SubjectGroupConstraintBLL();
        private SubjectGroupBLL _subjectGroupBLL = new SubjectGroupBLL();

        protected override bool IsInEditMode => false;

        public frmSubjectGroupConstraint()
        {
            InitializeComponent();
            // The base form receives CloseSave as its save action, and btnSave_Click calls the
            // same method.
            this.saveAction = CloseSave;

            // The value column holds one-letter codes, and only the first character of the
            // selected value becomes the constraint's Action; AddRow shows 'S' as Same Block and
            // any other character as Different Blocks.
            DataTable actions = new DataTable();
            actions.Columns.Add("Action");
            actions.Columns.Add("Name");
            actions.Rows.Add("S", "Same Block");
            actions.Rows.Add("D", "Different Blocks");
            cboAction.DisplayMember = "Name";
            cboAction.ValueMember = "Action";
            cboAction.DataSource = actions;
        }

        private void frmSubjectGroupConstraint_Load(object sender, EventArgs e)
        {
            try
            {
                RefreshFormData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void RefreshFormData()
        {
            // The groups to choose from, subject by subject.
            DataTable groups = new DataTable();
            groups.Columns.Add("Code");
            groups.Columns.Add("Name");
            Dictionary<string, List<SubjectGroup>> groupsBySubject = _subjectGroupBLL.GetDictionaryInSubjectCode();
            foreach (DataRow subject in _subjectGroupConstraintBLL.GetElectiveSubjectsForSubjectGroupConstraint().Rows)
            {
                // The dictionary indexer throws KeyNotFoundException for a subject code that has
                // no entry, and the caller's catch then shows that exception.
                foreach (SubjectGroup group in groupsBySubject[subject["Elective_Subject_Code"].ToString()])
                    groups.Rows.Add(group.SubjectGroupCode, group.SubjectGroupCode + " (" + subject["Short_Name"] + ")");
            }
            foreach (ComboBox combo in new[] { cboGroup1, cboGroup2 })
            {
                combo.DisplayMember = "Name";
                combo.ValueMember = "Code";
                // Each combo gets its own copy, because two combos bound to the same table share
                // one binding position, and picking in one would move the other.
                combo.DataSource = groups.Copy();
                // An index of -1 leaves the combo empty; btnAdd_Click treats a negative index as
                // nothing chosen.
                combo.SelectedIndex = -1;
            }
            cboAction.SelectedIndex = -1;

            dgvConstraints.Rows.Clear();
            foreach (DataRow row in _subjectGroupConstraintBLL.GetSubjectGroupConstraints().Rows)
                AddRow(new SubjectGroupConstraint(row["Subject_Group_Code_1"].ToString(), row["Subject_Group_Code_2"].ToString(), row["Action"].ToString()[0]));

            // Cleared after the grid is filled, so loading itself does not count as an unsaved
            // change.
            this.DataChanged = false;
        }

        private void AddRow(SubjectGroupConstraint constraint)
        {
            int index = dgvConstraints.Rows.Add(constraint.SubjectGroupCode1, constraint.SubjectGroupCode2, constraint.Action == 'S' ? "Same Block" : "Different Blocks");
            // The Tag is the only place a row's constraint is kept, so every row has to be added
            // through this method.
            dgvConstraints.Rows[index].Tag = constraint;
        }

        /// <summary>
        /// The chosen pair joins the list unless a group is missing, both are one group, or the
        /// pair is listed already (in either order).
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (cboGroup1.SelectedIndex < 0 || cboGroup2.SelectedIndex < 0)
                    throw new NORDENIXExclamationException("Err0512");
                if (cboAction.SelectedIndex < 0)
                    throw new NORDENIXExclamationException("Err0002", lblAction.Text);
                string group1 = cboGroup1.SelectedValue.ToString();
                string group2 = cboGroup2.SelectedValue.ToString();
                if (group1 == group2)
                    throw new NORDENIXExclamationException("Err0407");
                // The action is not compared: with A–B already listed as same block, adding B–A as
                // different blocks is still rejected.
                if (dgvConstraints.Rows.Cast<DataGridViewRow>().Select(r => (SubjectGroupConstraint)r.Tag)
                    .Any(c => (c.SubjectGroupCode1 == group1 && c.SubjectGroupCode2 == group2) || (c.SubjectGroupCode1 == group2 && c.SubjectGroupCode2 == group1)))
                    throw new NORDENIXExclamationException("Err0408");
                AddRow(new SubjectGroupConstraint(group1, group2, cboAction.SelectedValue.ToString()[0]));
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private bool CloseSave()
        {
            try
            {
                // Stored constraints are deleted before any insert. If an insert fails, the
                // exception is shown and the method returns false with the grid intact, and
                // nothing here restores the deleted rows.
                _subjectGroupConstraintBLL.DeleteAllBlocks();
                foreach (DataGridViewRow row in dgvConstraints.Rows)
                {
                    if (!_subjectGroupConstraintBLL.InsertSubjectGroupConstraint((SubjectGroupConstraint)row.Tag))
                        throw new NORDENIXErrorException("Err0011");
                }

                ShowMessageBox("Sys0000");
                SetLastModifiedBy();
                RefreshFormData();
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
            CloseSave();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The selected cells are reduced to their distinct rows and copied to a list before
            // any removal, so two cells in one row remove that row once, and the grid is not
            // changed while it is being enumerated.
            foreach (DataGridViewRow row in dgvConstraints.SelectedCells.Cast<DataGridViewCell>().Select(c => c.OwningRow).Distinct().ToList())
            {
                dgvConstraints.Rows.Remove(row);
                this.DataChanged = true;
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloading from the store discards every unsaved row added or deleted in the
                // grid.
                RefreshFormData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }
    }
}

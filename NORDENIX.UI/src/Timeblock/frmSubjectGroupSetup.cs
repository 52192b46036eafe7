/*
 * Shows, for each offered elective subject, its student demand and its editable number of groups,
 * next to a grid of the groups with editable capacities. Editing a subject's group count inserts
 * or removes group rows at once. On save, the group rows are turned into SubjectGroup objects and
 * compared with _originalGroups, the groups captured at the last load. When the set of codes
 * differs, all groups are rewritten and constraints on vanished groups are pruned; otherwise only
 * changed capacities are sent. _loading keeps the change handlers quiet while RefreshFormData
 * fills the grids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.Timeblock;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Timeblock;

namespace NORDENIX.UI.Timeblock
{
    /// <summary>
    /// Subject groups: per offered elective subject its demand and its number of groups, and per
    /// group its class capacity. A change in the groups themselves rebuilds them all; a change in
    /// capacities alone updates those.
    /// </summary>
    public partial class frmSubjectGroupSetup : BaseForm
    {
        private SubjectGroupBLL _subjectGroupBLL = new SubjectGroupBLL();
        private ElectiveSubjectBLL _electiveSubjectBLL = new ElectiveSubjectBLL();

        /// <summary>
        /// The groups as read: code to group.
        /// </summary>
        private Dictionary<string, SubjectGroup> _originalGroups = new Dictionary<string, SubjectGroup>();

        /// <summary>
        /// While true, both CellValueChanged handlers return at once, so filling the grids neither
        /// marks data as changed nor adds or removes group rows.
        /// </summary>
        private bool _loading;

        protected override bool IsInEditMode => false;

        public frmSubjectGroupSetup()
        {
            InitializeComponent();
            this.saveAction = CloseSave;
        }

        private void frmSubjectGroupSetup_Load(object sender, EventArgs e)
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
            _loading = true;
            dgvSubjects.Rows.Clear();
            dgvGroups.Rows.Clear();

            // Maps subject code to its stored group count; ToDictionary throws if a code appears
            // twice.
            Dictionary<string, int> groupCounts = _subjectGroupBLL.GetNOR().Rows.Cast<DataRow>()
                .ToDictionary(r => r["Elective_Subject_Code"].ToString(), r => Convert.ToInt32(r["NOR"]));
            Dictionary<string, DataRow> demand = _subjectGroupBLL.GetSumOfPrioritizes().Rows.Cast<DataRow>()
                .ToDictionary(r => r["Option_Code"].ToString());
            // The header shows the priority range; for example, a maximum of 5 gives "Avg.
            // Priority (1-5)".
            colAveragePriority.HeaderText = "Avg. Priority (1-" + _subjectGroupBLL.GetMaxPrioritize() + ")";

            foreach (DataRow subject in _electiveSubjectBLL.GetOfferedElectiveSubjects().Rows)
            {
                string code = subject["Elective_Subject_Code"].ToString();
                int students = demand.ContainsKey(code) ? Convert.ToInt32(demand[code]["Student_Count"]) : 0;
                // For example, 4 students with a priority sum of 10 show 2.50. With no students
                // the cell stays blank, which avoids a division by zero.
                string averagePriority = students > 0 ? (Convert.ToDouble(demand[code]["Sum_Of_Prioritize"]) / students).ToString("0.00") : "";
                int groups = groupCounts.ContainsKey(code) ? groupCounts[code] : 0;
                // The count goes in as text because the user edits this cell; it is parsed again
                // when it changes and when saving.
                dgvSubjects.Rows.Add(code, subject["Short_Name"], students, averagePriority, groups.ToString());
            }

            _originalGroups.Clear();
            foreach (DataRow row in _subjectGroupBLL.GetSubjectGroupSetup().Rows)
            {
                SubjectGroup group = new SubjectGroup(row);
                // Assigning by indexer means that if a code is read twice, the later row wins.
                _originalGroups[group.SubjectGroupCode] = group;
                dgvGroups.Rows.Add(group.SubjectGroupCode, group.ElectiveSubjectCode, group.BlockCode, group.ClassCapacity.ToString());
            }

            dgvSubjects.ResetError();
            dgvGroups.ResetError();
            _loading = false;
            this.DataChanged = false;
        }

        /// <summary>
        /// A new number of groups adds groups with the default capacity or drops the last ones.
        /// </summary>
        private void dgvSubjects_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_loading || e.RowIndex < 0 || e.ColumnIndex != colNoOfGroups.Index)
                return;
            this.DataChanged = true;
            DataGridViewRow subjectRow = dgvSubjects.Rows[e.RowIndex];
            int count;
            // Text that is not a number, or a negative number, leaves the group rows as they are;
            // ReadNumber reports it at save time.
            if (!int.TryParse(Convert.ToString(subjectRow.Cells[colNoOfGroups.Index].Value), out count) || count < 0)
                return;
            string subjectCode = subjectRow.Cells[colSubjectCode.Index].Value.ToString();
            List<DataGridViewRow> groupRows = dgvGroups.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[colGroupSubject.Index].Value.ToString() == subjectCode).ToList();
            // New rows go right after the subject's last group row, or at the end of the grid if
            // the subject has no groups yet.
            int insertAt = groupRows.Count > 0 ? groupRows.Last().Index + 1 : dgvGroups.Rows.Count;
            // For example, 2 existing rows and a new count of 4 insert code_3 and code_4, each
            // with no block and the default capacity.
            for (int i = groupRows.Count + 1; i <= count; i++)
                dgvGroups.Rows.Insert(insertAt++, subjectCode + "_" + i, subjectCode, "", _subjectGroupBLL.GetDefaultClassSize().ToString());
            // Lowering the count removes rows from the subject's last row backwards, so going from
            // 3 to 1 drops the third row and then the second.
            for (int i = groupRows.Count; i > count; i--)
                dgvGroups.Rows.Remove(groupRows[i - 1]);
        }

        private void dgvGroups_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!_loading)
                this.DataChanged = true;
        }

        private bool CloseSave()
        {
            try
            {
                // Commits any cell still being edited, so the values read below include it.
                dgvSubjects.EndEdit();
                dgvGroups.EndEdit();
                dgvSubjects.ResetError();
                dgvGroups.ResetError();

                // The result is discarded: this only stops the save when a count cell is empty,
                // not a number or negative, because the group rows already reflect the counts.
                foreach (DataGridViewRow row in dgvSubjects.Rows)
                    ReadNumber(dgvSubjects, row.Cells[colNoOfGroups.Index], "No. of Groups", 0);

                Dictionary<string, SubjectGroup> groups = new Dictionary<string, SubjectGroup>();
                foreach (DataGridViewRow row in dgvGroups.Rows)
                {
                    string code = row.Cells[colGroupCode.Index].Value.ToString();
                    string subjectCode = row.Cells[colGroupSubject.Index].Value.ToString();
                    // The cast cannot overflow, since ReadNumber rejects values above
                    // short.MaxValue.
                    short capacity = (short)ReadNumber(dgvGroups, row.Cells[colCapacity.Index], "Class Capacity", 1);
                    SubjectGroup original = _originalGroups.ContainsKey(code) ? _originalGroups[code] : null;
                    // Block and description come from the group as read; a new group gets an empty
                    // block and uses its code as its description.
                    groups[code] = new SubjectGroup(code, subjectCode, original?.BlockCode ?? "", original?.Description ?? code, capacity);
                }

                // Compares the sorted code sets. A capacity edit alone keeps the sets equal and
                // takes the update branch; adding or removing a group takes the rebuild branch.
                if (!groups.Keys.OrderBy(c => c).SequenceEqual(_originalGroups.Keys.OrderBy(c => c)))
                {
                    // The groups themselves changed: they are all rebuilt, each keeping its block.
                    _subjectGroupBLL.DeleteAllSubjectGroups();
                    foreach (SubjectGroup group in groups.Values)
                    {
                        if (!_subjectGroupBLL.InsertSubjectGroup(group))
                            throw new NORDENIXErrorException("Err0011");
                    }
                    // A constraint naming a group that is gone would stop the time-block solver.
                    SubjectGroupConstraintBLL constraintBLL = new SubjectGroupConstraintBLL();
                    List<DataRow> constraints = constraintBLL.GetSubjectGroupConstraints().Rows.Cast<DataRow>().ToList();
                    // A constraint is kept only if both of its groups are still present.
                    List<DataRow> kept = constraints.Where(r => groups.ContainsKey(r["Subject_Group_Code_1"].ToString()) && groups.ContainsKey(r["Subject_Group_Code_2"].ToString())).ToList();
                    // Stored constraints are rewritten only when at least one was dropped.
                    if (kept.Count < constraints.Count)
                    {
                        constraintBLL.DeleteAllBlocks();
                        foreach (DataRow row in kept)
                        {
                            if (!constraintBLL.InsertSubjectGroupConstraint(new SubjectGroupConstraint(row["Subject_Group_Code_1"].ToString(), row["Subject_Group_Code_2"].ToString(), row["Action"].ToString()[0])))
                                throw new NORDENIXErrorException("Err0011");
                        }
                    }
                }
                else
                {
                    // Indexing _originalGroups cannot fail here, because in this branch both
                    // dictionaries hold the same codes.
                    Dictionary<string, int> capacities = groups.Values.Where(g => g.ClassCapacity != _originalGroups[g.SubjectGroupCode].ClassCapacity)
                        .ToDictionary(g => g.SubjectGroupCode, g => (int)g.ClassCapacity);
                    // The update is skipped when no capacity changed, and the success message is
                    // still shown.
                    if (capacities.Count > 0 && !_subjectGroupBLL.UpdateSubjectGroupCapacities(capacities))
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

        /// <summary>
        /// A whole number not below the minimum, or the cell is marked and the message thrown
        /// (Err0002 empty, Err0001 not a number, Err0405 / Err0005 too small).
        /// </summary>
        private int ReadNumber(Common.Control.DataGridViews.NORDENIXDataGridView grid, DataGridViewCell cell, string fieldName, int minimum)
        {
            // A null cell becomes an empty string and therefore reports Err0002.
            string text = Convert.ToString(cell.Value).Trim();
            int value;
            string errorId = null;
            if (text == "")
                errorId = "Err0002";
            else if (!int.TryParse(text, out value) || value > short.MaxValue)
                errorId = "Err0001";
            else if (value < minimum)
                errorId = minimum == 1 ? "Err0405" : "Err0005";
            else
                return value;
            // The bad cell is marked and made current before the throw, so the user is taken to
            // it; the message gets the field name and the minimum.
            grid.SetCellAsError(cell);
            grid.CurrentCell = cell;
            throw new NORDENIXExclamationException(errorId, fieldName, minimum.ToString());
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            CloseSave();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads from the store and discards unsaved counts, group rows and capacities.
                RefreshFormData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }
    }
}

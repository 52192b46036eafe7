/*
 * Keeps the stored time-block layouts and the blocks' class counts in step with three grids.
 * Unsaved edits live only in memory: renames and assignment changes alter the objects in _results,
 * and their ids are collected in _renamed and _moved until SaveChanges writes them. _loading is
 * raised while code refills the grids, so the change handlers don't mistake the refill for user
 * edits. Generate, confirm and save all call SaveChanges first. Generation then runs
 * GenerateLayouts on the background worker and reloads everything once the worker completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.BLL.Timeblock;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Timeblock;
using NORDENIX.UI.Common;

namespace NORDENIX.UI.Timeblock
{
    /// <summary>
    /// Time blocks: generates layouts of the subject groups over the blocks with the native solver,
    /// scores each by a simulated allocation and stores it; lists the stored layouts, lets the user
    /// rename one, move or pin its groups, delete layouts, import one from a file and confirm one,
    /// which gives the subject groups its blocks.
    /// </summary>
    public partial class FrmGenerateAndMaintainTimeBlock : BaseForm
    {
        /// <summary>
        /// Shared by every handler of the form; _blockBLL is also handed to the compulsory-block
        /// panel in the constructor.
        /// </summary>
        private GenerateTimeBlockBLL _generateTimeBlockBLL = new GenerateTimeBlockBLL();
        private SubjectGroupBLL _subjectGroupBLL = new SubjectGroupBLL();
        private BlockBLL _blockBLL = new BlockBLL();

        /// <summary>
        /// Stored layouts keyed by Id; each row of the layout grid holds that Id in its Tag. The
        /// dictionary is replaced on every refresh, so edits not yet saved are dropped then.
        /// </summary>
        private Dictionary<int, TimeBlockResult> _results = new Dictionary<int, TimeBlockResult>();
        /// <summary>
        /// Ids of layouts whose name was edited. A layout that is also in _moved is written only
        /// through UpdateTimeAssignment.
        /// </summary>
        private HashSet<int> _renamed = new HashSet<int>();
        /// <summary>
        /// Ids of layouts whose groups were moved or had their pin toggled; SaveChanges writes
        /// these with UpdateTimeAssignment.
        /// </summary>
        private HashSet<int> _moved = new HashSet<int>();
        /// <summary>
        /// True while the grids are filled by code, so the CellValueChanged and CurrentCellChanged
        /// handlers ignore those changes.
        /// </summary>
        private bool _loading;

        protected override bool IsInEditMode => false;

        public FrmGenerateAndMaintainTimeBlock()
        {
            InitializeComponent();
            // CloseSave reports success as a bool and returns false after showing the error.
            this.saveAction = CloseSave;
            btnImport.Menu = cmsImportFile;
            pnlCompulsoryBlock.BlockBLL = _blockBLL;
        }

        private void FrmGenerateAndMaintainTimeBlock_Load(object sender, EventArgs e)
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
            // Taken before the grid is cleared, so the same layout is selected again after the
            // reload if it is still stored.
            int? selectedId = SelectedResult()?.Id;

            // Each row's Tag holds its Block. The class count goes in as text because SaveChanges
            // parses whatever the user typed.
            dgvBlocks.Rows.Clear();
            cboBlock.Items.Clear();
            foreach (Block block in _blockBLL.GetSortedList().Values)
            {
                int index = dgvBlocks.Rows.Add(block.BlockCode, block.NumberOfClasses.ToString());
                dgvBlocks.Rows[index].Tag = block;
                cboBlock.Items.Add(block.BlockCode);
            }

            // Reloading from the store discards in-memory edits, so both edit sets are cleared
            // with it.
            _results = _generateTimeBlockBLL.QueryTimeBlockResults();
            _renamed.Clear();
            _moved.Clear();
            dgvResults.Rows.Clear();
            foreach (TimeBlockResult result in _results.Values)
            {
                int index = dgvResults.Rows.Add(result.Name, result.GetAlgorithmChoiceShortName(), result.GetSubjectGroupDistributionShortName(), result.CompulsoryBlock,
                    result.GetFormattedSatisfactionRate(), result.GetFormattedRating(), StatusText(result));
                dgvResults.Rows[index].Tag = result.Id;
                if (result.Id == selectedId)
                    dgvResults.CurrentCell = dgvResults.Rows[index].Cells[colName.Index];
            }
            // Called directly because dgvResults_CurrentCellChanged does nothing while _loading is
            // set.
            ShowAssignments();
            _loading = false;
            this.DataChanged = false;
        }

        /// <summary>
        /// Labels the three known statuses; any other status shows its enum name.
        /// </summary>
        private static string StatusText(TimeBlockResult result)
        {
            switch (result.Status)
            {
                case TimeBlockResult.ResultStatus.MarkAsConfirmed: return "Confirmed";
                case TimeBlockResult.ResultStatus.Imported: return "Imported";
                case TimeBlockResult.ResultStatus.ReadyToDisplay: return "Generated";
                default: return result.Status.ToString();
            }
        }

        /// <summary>
        /// Returns null when the grid has no current row or the row has no Tag, as with an empty
        /// list. Every caller that edits must handle that null.
        /// </summary>
        private TimeBlockResult SelectedResult()
        {
            if (dgvResults.CurrentRow == null || dgvResults.CurrentRow.Tag == null)
                return null;
            return _results[(int)dgvResults.CurrentRow.Tag];
        }

        /// <summary>
        /// The group-to-block table of the layout chosen in the list.
        /// </summary>
        private void ShowAssignments()
        {
            // The previous value is saved and restored, so a call from RefreshFormData leaves
            // _loading true until that method resets it. Filling the Pinned checkboxes therefore
            // never marks the layout as moved.
            bool loading = _loading;
            _loading = true;
            dgvAssignments.Rows.Clear();
            TimeBlockResult result = SelectedResult();
            if (result != null)
            {
                SortedList<string, SubjectGroup> groups = _subjectGroupBLL.GetSortedList();
                // Sorted by block, then group: (B2,G1), (B1,G3), (B1,G2) display as B1 G2, B1 G3,
                // B2 G1.
                foreach (TimeBlockAssignment assignment in result.Assignments.OrderBy(a => a.BlockCode).ThenBy(a => a.SubjectGroupCode))
                {
                    // A group no longer in the list shows an empty subject instead of failing.
                    string subject = groups.ContainsKey(assignment.SubjectGroupCode) ? groups[assignment.SubjectGroupCode].ElectiveSubjectCode : "";
                    int index = dgvAssignments.Rows.Add(assignment.SubjectGroupCode, subject, assignment.BlockCode, assignment.Pinned);
                    // The Tag is the assignment object itself, so pin and move edits change the
                    // layout held in _results directly.
                    dgvAssignments.Rows[index].Tag = assignment;
                }
            }
            _loading = loading;
        }

        private void dgvResults_CurrentCellChanged(object sender, EventArgs e)
        {
            if (!_loading)
                ShowAssignments();
        }

        private void dgvResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits to the Name column count as a rename.
            if (_loading || e.RowIndex < 0 || e.ColumnIndex != colName.Index)
                return;
            TimeBlockResult result = _results[(int)dgvResults.Rows[e.RowIndex].Tag];
            // Convert.ToString turns a cleared cell (null) into an empty name.
            result.Name = Convert.ToString(dgvResults.Rows[e.RowIndex].Cells[colName.Index].Value);
            _renamed.Add(result.Id);
            this.DataChanged = true;
        }

        private void dgvAssignments_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the Pinned column counts. Block changes go through btnMove_Click, which updates
            // the object itself.
            if (_loading || e.RowIndex < 0 || e.ColumnIndex != colPinned.Index)
                return;
            ((TimeBlockAssignment)dgvAssignments.Rows[e.RowIndex].Tag).Pinned = Convert.ToBoolean(dgvAssignments.Rows[e.RowIndex].Cells[colPinned.Index].Value);
            // The assignment grid always shows the selected layout, so that layout is the one
            // marked.
            _moved.Add(SelectedResult().Id);
            this.DataChanged = true;
        }

        private void dgvBlocks_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any edit in the block grid only marks the form dirty; the values are checked when
            // saved.
            if (!_loading)
                this.DataChanged = true;
        }

        /// <summary>
        /// The chosen groups of the shown layout go to the block chosen beside the button.
        /// </summary>
        private void btnMove_Click(object sender, EventArgs e)
        {
            try
            {
                // A target block must be chosen first (Err0047).
                if (cboBlock.SelectedIndex < 0)
                    throw new NORDENIXExclamationException("Err0047");
                // Several selected cells in one row would repeat that row; Distinct keeps each row
                // once. An empty selection raises Err0512.
                List<DataGridViewRow> rows = dgvAssignments.SelectedCells.Cast<DataGridViewCell>().Select(c => c.OwningRow).Distinct().ToList();
                if (rows.Count == 0)
                    throw new NORDENIXExclamationException("Err0512");
                foreach (DataGridViewRow row in rows)
                {
                    ((TimeBlockAssignment)row.Tag).BlockCode = cboBlock.SelectedItem.ToString();
                    // The grid is not rebound, so its cell is set by hand to match the object.
                    row.Cells[colBlock.Index].Value = cboBlock.SelectedItem;
                }
                _moved.Add(SelectedResult().Id);
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        /// <summary>
        /// Writes the blocks' numbers of classes, the renamed layouts and the layouts whose groups
        /// moved or were pinned.
        /// </summary>
        private void SaveChanges()
        {
            // Commits any cell still being edited, so its value and its CellValueChanged effect
            // are in place before anything is read.
            dgvBlocks.EndEdit();
            dgvResults.EndEdit();
            dgvAssignments.EndEdit();
            // Clears the error marks left by an earlier failed save.
            dgvBlocks.ResetError();
            foreach (DataGridViewRow row in dgvBlocks.Rows)
            {
                Block block = (Block)row.Tag;
                DataGridViewCell cell = row.Cells[colNumberOfClasses.Index];
                string text = Convert.ToString(cell.Value).Trim();
                short numberOfClasses;
                // Accepts 0 through 32767. "-1", "abc" or "40000" (past short's range) give
                // Err0209; blank gives Err0002.
                if (text == "" || !short.TryParse(text, out numberOfClasses) || numberOfClasses < 0)
                {
                    dgvBlocks.SetCellAsError(cell);
                    // Stops at the first bad row; block rows before it have already been written
                    // by then.
                    throw new NORDENIXExclamationException(text == "" ? "Err0002" : "Err0209", colNumberOfClasses.HeaderText);
                }
                if (numberOfClasses != block.NumberOfClasses)
                {
                    // Only a changed count is written, by deleting the block and inserting it
                    // again with the same code and description. Either step failing raises
                    // Err0011.
                    if (!_blockBLL.DeleteBlock(block.BlockCode) || !_blockBLL.InsertBlock(new Block(block.BlockCode, block.Description, numberOfClasses)))
                        throw new NORDENIXErrorException("Err0011");
                }
            }
            foreach (int id in _moved)
            {
                if (!_generateTimeBlockBLL.UpdateTimeAssignment(_results[id]))
                    throw new NORDENIXErrorException("Err0418");
            }
            // Layouts already written through _moved are left out here.
            foreach (int id in _renamed.Except(_moved))
            {
                if (!_generateTimeBlockBLL.UpdateTimeResult(_results[id]))
                    throw new NORDENIXErrorException("Err0418");
            }
            // Cleared only after every write has succeeded; after an exception the sets keep their
            // ids and a later save tries again.
            _renamed.Clear();
            _moved.Clear();
            SetLastModifiedBy();
        }

        /// <summary>
        /// On failure the reload is skipped, so the user's edits stay on screen with the error
        /// shown.
        /// </summary>
        private bool CloseSave()
        {
            try
            {
                SaveChanges();
                ShowMessageBox("Sys0000");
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

        /// <summary>
        /// Reset is a plain reload from the store, dropping every unsaved edit.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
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

        #region Generate

        /// <summary>
        /// Values read from the controls on the UI thread and handed to the worker, so the worker
        /// thread never touches a control.
        /// </summary>
        private class GenerateArguments
        {
            public int Count;
            public List<TimeBlockAssignment> Pinned;
            public AllocationAlgorithmOption AlgorithmOption;
            public AllocationDistributionOption DistributionOption;
            public List<string> CompulsoryBlockCodes;
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            try
            {
                pnlCompulsoryBlock.ValidateData();
                string text = txtNumLayouts.Text.Trim();
                int count;
                if (text == "")
                    throw new NORDENIXExclamationException("Err0002", lblNumLayouts.Text);
                // The count must be a whole number of at least 1; "0" or "2.5" give Err0005.
                if (!int.TryParse(text, out count) || count < 1)
                    throw new NORDENIXExclamationException("Err0005", lblNumLayouts.Text, "1");
                // Saved first so the capacity check below reads the block counts as typed.
                SaveChanges();

                int groupCount = _subjectGroupBLL.GetSortedList().Count;
                if (groupCount == 0)
                    throw new NORDENIXExclamationException("Err0414");
                // Total classes must cover every group: three blocks of 4 classes hold up to 12
                // groups, and 13 groups give Err0412a.
                if (_blockBLL.GetSortedList().Values.Sum(b => b.NumberOfClasses) < groupCount)
                    throw new NORDENIXExclamationException("Err0412a");

                // The groups pinned in the shown layout keep their blocks in every new layout.
                TimeBlockResult shown = SelectedResult();
                GenerateArguments arguments = new GenerateArguments
                {
                    Count = count,
                    Pinned = shown == null ? new List<TimeBlockAssignment>() : shown.Assignments.Where(a => a.Pinned).ToList(),
                    AlgorithmOption = pnlAllocationAlgorithmChoices.AllocationAlgorithmOption,
                    DistributionOption = pnlDistributionChoices.AllocationDistributionOption,
                    CompulsoryBlockCodes = pnlCompulsoryBlock.MandatoryBlocks.Select(b => b.BlockCode).ToList(),
                };
                // Blocks further edits while the worker runs; RunWorkerCompleted turns them back
                // on.
                SetControlsEnabled(false);
                pgbGenerate.Value = 0;
                pgbGenerate.Visible = true;
                UseWaitCursor = true;
                backgroundWorker.RunWorkerAsync(arguments);
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void SetControlsEnabled(bool enabled)
        {
            foreach (Control control in new Control[] { btnSave, btnReset, btnImport, btnDelete, btnDeleteAll, btnConfirm, btnGenerate, pnlGenerate, pnlLayouts })
                control.Enabled = enabled;
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            GenerateArguments arguments = (GenerateArguments)e.Argument;
            // The worker is passed in so GenerateLayouts can watch for cancellation and report
            // progress. Its return count becomes e.Result.
            e.Result = GenerateLayouts(arguments.Count, arguments.Pinned, arguments.AlgorithmOption, arguments.DistributionOption, arguments.CompulsoryBlockCodes, (BackgroundWorker)sender);
        }

        /// <summary>
        /// Asks the solver for up to count layouts that keep the pinned groups in their blocks,
        /// scores each by a simulated allocation with the given choices and stores it as a new
        /// time-block result. Returns how many layouts were made: fewer when the solver has no
        /// more, none when the constraints cannot be met.
        /// </summary>
        public static int GenerateLayouts(int count, List<TimeBlockAssignment> pinned, AllocationAlgorithmOption algorithmOption, AllocationDistributionOption distributionOption,
            List<string> compulsoryBlockCodes, BackgroundWorker worker)
        {
            GenerateTimeBlockBLL generator = new GenerateTimeBlockBLL();
            StudentAllocationResultBLL studentAllocationResultBLL = new StudentAllocationResultBLL();
            // True only when a worker is given and cancellation is pending; with a null worker the
            // loop runs until count or until the solver runs out. The simulation receives the same
            // check.
            IsStopping isStopping = () => worker != null && worker.CancellationPending;
            int made = 0;
            // Checked before the solver is prepared, so a pin naming a vanished group changes
            // nothing.
            RefuseGroupsGone(pinned);
            Dictionary<int, TimeBlockResult> stored = generator.QueryTimeBlockResults();
            // New ids continue after the largest stored one: stored ids 1, 4, 7 give 8, 9, ...; an
            // empty store starts at 1.
            int nextId = (stored.Count > 0 ? stored.Keys.Max() : 0) + 1;
            // Once the solver is prepared, the finally block frees its memory on every way out of
            // the loop, including an exception.
            generator.PrepareSolver(pinned);
            try
            {
                while (made < count && !isStopping())
                {
                    // A null layout means the solver has no further solution, so the loop ends
                    // with fewer than count layouts.
                    Dictionary<string, string> layout = generator.GenerateNextSolution();
                    if (layout == null)
                        break;

                    AllocationAlgorithmRunner runner = studentAllocationResultBLL.GetAllocationAlgorithmRunner();
                    // The simulation gets its own worker and wait handle, so its progress never
                    // reaches this form's bar. It is scored against the solver's layout and all
                    // student particulars.
                    runner.RunSimulation(compulsoryBlockCodes, isStopping, algorithmOption, distributionOption, false, new StudentParticularBLL().GetSortedList().Values,
                        layout, false, false, new BackgroundWorker { WorkerReportsProgress = true }, new AutoResetEvent(false));

                    TimeBlockResult result = new TimeBlockResult();
                    result.Id = nextId++;
                    // The default name follows the id, e.g. "Combination 8".
                    result.Name = "Combination " + result.Id;
                    // Options are stored as their enum numbers in text form.
                    result.AlgorithmChoice = ((int)algorithmOption).ToString();
                    result.SubjectGroupDistribution = ((int)distributionOption).ToString();
                    result.CompulsoryBlock = string.Join(",", compulsoryBlockCodes);
                    // Stored as a percentage, as the satisfaction rate setting is.
                    result.SatisfactionRate = (double)(runner.GetOverallSatisfactionRate() * 100);
                    result.Rating = (double)runner.GetOverallRating();
                    result.Status = TimeBlockResult.ResultStatus.ReadyToDisplay;
                    foreach (KeyValuePair<string, string> assignment in layout)
                        result.AddAssignment(assignment.Key, assignment.Value, pinned.Any(p => p.SubjectGroupCode == assignment.Key));
                    // Each layout is stored as soon as it is made, so layouts made before a
                    // failure or cancellation stay stored.
                    if (!generator.CreateNewTimeBlockResults(result))
                        throw new NORDENIXErrorException("Err0418");

                    made++;
                    // Integer percentage: with count 3 the bar goes 33, 66, 100.
                    worker?.ReportProgress(made * 100 / count);
                }
            }
            finally
            {
                generator.FreeSolverMemory();
            }
            return made;
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Capped so the progress bar is never set past its maximum.
            pgbGenerate.Value = Math.Min(100, e.ProgressPercentage);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form is restored before the outcome is checked, so a failure never leaves it
            // disabled.
            UseWaitCursor = false;
            pgbGenerate.Visible = false;
            SetControlsEnabled(true);
            try
            {
                if (e.Error != null)
                    throw e.Error;
                // Zero layouts made, as when the constraints cannot be met, is reported as
                // Err0413.
                if ((int)e.Result == 0)
                    throw new NORDENIXExclamationException("Err0413");
                SetLastModifiedBy();
                ShowMessageBox("Sys0000");
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
            // A separate try, so the list reloads even after an error and shows the layouts stored
            // before the failure.
            try
            {
                RefreshFormData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void FrmGenerateAndMaintainTimeBlock_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the worker runs, since its completion handler still uses
            // this form.
            if (backgroundWorker.IsBusy)
            {
                ShowMessageBox(new NORDENIXExclamationException("Err0007", "Time block generation"));
                e.Cancel = true;
            }
        }

        #endregion

        #region Confirm, delete, import

        /// <summary>
        /// A layout made before the groups were rebuilt may name a group that is gone: it is
        /// refused before anything is changed.
        /// </summary>
        private static void RefuseGroupsGone(IEnumerable<TimeBlockAssignment> assignments)
        {
            // A new BLL is created because this method is static and cannot use the form's fields.
            SortedList<string, SubjectGroup> groups = new SubjectGroupBLL().GetSortedList();
            if (assignments.Any(a => !groups.ContainsKey(a.SubjectGroupCode)))
                throw new NORDENIXExclamationException("Err0422");
        }

        /// <summary>
        /// Marks the layout confirmed (any other confirmed one goes back to generated) and gives
        /// every subject group its block in that layout; groups it leaves out lose their block.
        /// </summary>
        public static void ConfirmTimeBlockResult(int id)
        {
            // Reads the layouts afresh from the store, so only saved edits count; btnConfirm_Click
            // saves first for that reason.
            GenerateTimeBlockBLL generateTimeBlockBLL = new GenerateTimeBlockBLL();
            Dictionary<int, TimeBlockResult> results = generateTimeBlockBLL.QueryTimeBlockResults();
            TimeBlockResult result = results[id];
            RefuseGroupsGone(result.Assignments);
            // Only one layout stays confirmed: each other confirmed layout is set back to
            // generated and written.
            foreach (TimeBlockResult other in results.Values.Where(r => r.IsConfirmed && r.Id != id))
            {
                other.Status = TimeBlockResult.ResultStatus.ReadyToDisplay;
                if (!generateTimeBlockBLL.UpdateTimeResult(other))
                    throw new NORDENIXErrorException("Err0418");
            }
            result.Status = TimeBlockResult.ResultStatus.MarkAsConfirmed;
            if (!generateTimeBlockBLL.UpdateTimeResult(result))
                throw new NORDENIXErrorException("Err0418");
            SubjectGroupBLL subjectGroupBLL = new SubjectGroupBLL();
            // Every group's block is reset before the layout's blocks are written, so the order of
            // these two calls matters.
            subjectGroupBLL.UpdateAllSubjectGroupResetBlockCode();
            // ToDictionary throws if the layout names the same group twice.
            if (!subjectGroupBLL.UpdateSubjectGroups(result.Assignments.ToDictionary(a => a.SubjectGroupCode, a => a.BlockCode)))
                throw new NORDENIXErrorException("Err0011");
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                TimeBlockResult result = SelectedResult();
                if (result == null)
                    throw new NORDENIXExclamationException("Err0417");
                // Saved first so the fresh read in ConfirmTimeBlockResult sees pending moves and
                // pins.
                SaveChanges();
                ConfirmTimeBlockResult(result.Id);
                ShowMessageBox("Sys0000");
                RefreshFormData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                TimeBlockResult result = SelectedResult();
                if (result == null)
                    throw new NORDENIXExclamationException("Err0417");
                // A failed delete raises Err0021; the list reloads only on success.
                if (!_generateTimeBlockBLL.DeleteTimeBlockResult(result))
                    throw new NORDENIXErrorException("Err0021");
                SetLastModifiedBy();
                RefreshFormData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Needs no selection; on success the grids reload empty apart from the blocks.
                if (!_generateTimeBlockBLL.DeleteAllTimeBlockResult())
                    throw new NORDENIXErrorException("Err0021");
                SetLastModifiedBy();
                RefreshFormData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void importFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FrmImportWizard frmImportWizard = new FrmImportWizard(FrmImportWizard.ImportDataType.TimeBlock);
                // Opened through the main form when there is one, otherwise as a dialog over this
                // form. Only an OK result triggers a reload.
                DialogResult dialogResult = FrmMain != null ? FrmMain.OpenDialogForm(frmImportWizard) : frmImportWizard.ShowDialog(this);
                if (dialogResult == DialogResult.OK)
                    RefreshFormData();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        #endregion
    }
}

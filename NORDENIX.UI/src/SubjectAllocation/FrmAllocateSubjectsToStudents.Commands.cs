/*
 * Handles the toolbar and button commands of the form that allocates subjects to students. These
 * commands generate, import, print and export allocation results, and recompute the two
 * satisfaction figures. Handlers that show a child dialog place it between MaskForm and
 * RevealForm. On an OK result they refresh the allocation display and copy the current
 * satisfaction rate and rating from _applicationSettingBLL into fields, which
 * ReloadSatsifactionRate turns into label text. Recalculation runs on bgCalculateWorker: DoWork
 * stores new figures through the settings BLL, and RunWorkerCompleted reads them back on the UI
 * thread. Some commands close this form and open another one through FrmMain.
 */
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.UI.Common;
using NORDENIX.UI.Common.Control.DataGridViews;
using NORDENIX.UI.Report;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static NORDENIX.UI.Common.Control.Buttons.NORDENIXElectivePoolLabel;

namespace NORDENIX.UI.SubjectAllocation
{
    public partial class FrmAllocateSubjectsToStudents : BaseForm
    {
        #region Event Handling Method

        /// <summary>
        /// Checks the allocation order first. If it is not ready, the prompt decides: Yes leaves
        /// for the order maintenance form, Cancel stops, and any other answer goes on to generate
        /// results anyway.
        /// </summary>
        private void tsbtnGenerateAllocationResult_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_studentAllocationResultBLL.IsAllocationOrderReady())
                {
                    NoStudentAllocationPromptBox frmPrompt = new NoStudentAllocationPromptBox();

                    // The form stays masked while the prompt is open; every branch except Yes
                    // reveals it again, since Yes closes this form.
                    MaskForm();
                    DialogResult promptResult = frmPrompt.ShowDialog(this);
                    if (promptResult == DialogResult.Yes)
                    {
                        // FrmMain is revealed before this form closes, and the order form gets the
                        // same FrmMain and Parent before FrmMain opens it.
                        FrmMain.RevealForm();
                        Close();

                        FrmMaintainStudentAllocationOrder frmMaintainStudentAllocationOrder = new FrmMaintainStudentAllocationOrder();
                        frmMaintainStudentAllocationOrder.FrmMain = FrmMain;
                        frmMaintainStudentAllocationOrder.Parent = Parent;

                        FrmMain.OpenForm(frmMaintainStudentAllocationOrder);
                        return;
                    }
                    else if (promptResult == DialogResult.Cancel)
                    {
                        RevealForm();
                        return;
                    }

                    RevealForm();
                }

                // Keyed by student number, so each student is added once even if the same key is
                // assigned again. Selected rows take precedence; otherwise every visible row is
                // used. Each number is looked up in _studentSortedList, whose indexer throws if
                // the number is missing; the catch below then shows the error.
                SortedList<string, StudentParticular> studentList = new SortedList<string, StudentParticular>();
                if (dgvAllStudents.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow row in dgvAllStudents.SelectedRows)
                    {
                        studentList[(row.Cells["StudentNumber"].Value.ToString())] = _studentSortedList[row.Cells["StudentNumber"].Value.ToString()];
                    }
                }
                else
                {
                    foreach (DataGridViewRow row in dgvAllStudents.Rows)
                    {
                        if (row.Visible)
                        {
                            studentList[row.Cells["StudentNumber"].Value.ToString()] = _studentSortedList[row.Cells["StudentNumber"].Value.ToString()];
                        }
                    }
                }

                // Subject codes come from the selected rows, or from every row when none is
                // selected. Unlike the student loop, hidden rows are not skipped here and repeated
                // codes are kept.
                List<string> subjectCodeList = new List<string>();
                if (dgvSubjectGroup.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow row in dgvSubjectGroup.SelectedRows)
                    {
                        subjectCodeList.Add(row.Cells["SubjectCode"].Value.ToString());
                    }
                }
                else
                {
                    foreach (DataGridViewRow row in dgvSubjectGroup.Rows)
                    {
                        subjectCodeList.Add(row.Cells["SubjectCode"].Value.ToString());
                    }
                }

                MaskForm();
                // The using block disposes the dialog after it closes. The dialog receives the
                // BLLs and both selections; only an OK result refreshes the display, the rate
                // labels and the improve button's visibility.
                using (FrmGenerateAllocationResult frmGenerateAllocationResult = new FrmGenerateAllocationResult())
                {
                    frmGenerateAllocationResult.ApplicationSettingBLL = _applicationSettingBLL;
                    frmGenerateAllocationResult.StudentAllocationResultBLL = _studentAllocationResultBLL;
                    frmGenerateAllocationResult.BlockBLL = _blockBLL;
                    frmGenerateAllocationResult.SelectStudentList = studentList;
                    frmGenerateAllocationResult.SelectSubjectCodeList = subjectCodeList;
                    frmGenerateAllocationResult.FrmMain = (frmMain)MdiParent;
                    if (frmGenerateAllocationResult.ShowDialog(this) == DialogResult.OK)
                    {
                        RefreshAllocationResultDisplay();
                        _currentSatisfactionRate = _applicationSettingBLL.CurrentSatisfactionRate;
                        _currentRating = _applicationSettingBLL.CurrentRating;
                        ReloadSatsifactionRate();
                        SetBtnImproveAllocationResultsVisibilty();
                    }
                }
                RevealForm();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        /// <summary>
        /// Reveals FrmMain and closes this form before it opens the fix/unfix form, which takes
        /// this form as a constructor argument.
        /// </summary>
        private void tsbtnToFixUnfix_Click(object sender, EventArgs e)
        {
            try
            {
                FrmMain.RevealForm();
                Close();

                FrmFixUnfixSubjects frmFixUnfixSubjects = new FrmFixUnfixSubjects(this);
                frmFixUnfixSubjects.FrmMain = FrmMain;
                frmFixUnfixSubjects.Parent = Parent;

                FrmMain.OpenForm(frmFixUnfixSubjects);
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void tsbtnImport_Click(object sender, EventArgs e)
        {
            try
            {
                MaskForm();
                // The wizard is told to import allocation results; the display is refreshed only
                // when it returns OK.
                FrmImportWizard frmImport = new FrmImportWizard(FrmImportWizard.ImportDataType.AllocationResult);
                if (frmImport.ShowDialog(this) == DialogResult.OK)
                {
                    RefreshAllocationResultDisplay();
                }
                RevealForm();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void tsbtnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                AllocationResultReportPrintPreview frmAllocationResultReportPrintPreview = new AllocationResultReportPrintPreview();
                // The preview is sized to 80% of this form: a 1000×700 form gives an 800×560
                // preview, and the int cast drops any fraction.
                frmAllocationResultReportPrintPreview.Width = (int)(Width * 0.8);
                frmAllocationResultReportPrintPreview.Height = (int)(Height * 0.8);

                FrmMain.OpenDialogForm(frmAllocationResultReportPrintPreview);
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void btnImproveAllocationResults_Click(object sender, EventArgs e)
        {
            // The backtracking dialog gets the settings, allocation and student BLLs, and its
            // status is reset before it is shown. On OK the display and both rate labels reload,
            // but the improve button's visibility is not re-evaluated here.
            FrmBacktrackingAlgorithm frmBacktrackingAlgorithm = new FrmBacktrackingAlgorithm
            {
                ApplicationSettingBLL = _applicationSettingBLL,
                StudentAllocationResultBLL = _studentAllocationResultBLL,
                StudentParticularBLL = _studentParticularBLL,
            };
            frmBacktrackingAlgorithm.SetStatusToInitial();

            MaskForm();
            if (frmBacktrackingAlgorithm.ShowDialog(this) == DialogResult.OK)
            {
                RefreshAllocationResultDisplay();
                _currentSatisfactionRate = _applicationSettingBLL.CurrentSatisfactionRate;
                _currentRating = _applicationSettingBLL.CurrentRating;
                ReloadSatsifactionRate();
            }
            RevealForm();
        }

        private void btnRecalculate_Click(object sender, EventArgs e)
        {
            // Both labels show the calculating state until RunWorkerCompleted runs
            // ReloadSatsifactionRate. A click while the worker is still busy is ignored.
            if (bgCalculateWorker.IsBusy) return;
            SetCalculatingState(lblTopPriorities);
            SetCalculatingState(lblAllOptions);

            bgCalculateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Marks a label as busy in orange; ReloadSatsifactionRate later restores the dark grey
        /// colour and the figure.
        /// </summary>
        private void SetCalculatingState(Label lbl)
        {
            lbl.Text = "(Calculating...)";
            lbl.ForeColor = Color.FromArgb(255, 123, 44);
        }

        /// <summary>
        /// A null or empty stored value shows as "-", otherwise the value gets "%". Replace swaps
        /// the template's single hyphen, so "85.5" becomes "85.5% (Top Priorities)". The rating is
        /// also shown with "%".
        /// </summary>
        private void ReloadSatsifactionRate()
        {
            string satisfactionRate = _currentSatisfactionRate.Value == null || _currentSatisfactionRate.Value == string.Empty ? "-" : $"{_currentSatisfactionRate.Value}%";
            string rating = _currentRating.Value == null || _currentRating.Value == string.Empty ? "-" : $"{_currentRating.Value}%";

            lblTopPriorities.ForeColor = Color.FromArgb(54, 54, 54);
            lblTopPriorities.Text = "- (Top Priorities)".Replace("-", satisfactionRate);
            lblAllOptions.ForeColor = Color.FromArgb(54, 54, 54);
            lblAllOptions.Text = "- (All Options)".Replace("-", rating);
        }

        /// <summary>
        /// Confirming the subject checkbox re-applies the student grid filter so the rows reflect
        /// the new state.
        /// </summary>
        private void cbSubjectSelected_CheckBoxConfirmChanged(object sender, CancelEventArgs e)
        {
            dgvAllStudents.TriggerFilterStringChanged();
        }

        /// <summary>
        /// Clears the subject selection and swaps the details panel for the subject list panel. It
        /// then resizes the columns and repaints the student grid so its cells redraw for the new
        /// layout.
        /// </summary>
        private void btnShowSubjectList_Click(object sender, EventArgs e)
        {
            btnShowSubjectList.Visible = false;
            dgvSubjectGroup.ClearSelection();
            ShowSubjectAllocationDetailsPanel(false);
            ShowSubjectListPanel(true);
            AdjustMainTableColumnWidth();
            dgvAllStudents.Invalidate();
        }

        /// <summary>
        /// Rebuilds the student grid from a copy of _dtAllStudents, leaving the stored table
        /// unchanged. The Allocation and Priority columns get their original headers and the widths
        /// kept in fields.
        /// </summary>
        private void btnHideSubjectList_Click(object sender, EventArgs e)
        {
            ShowSubjectListPanel(false);
            dgvSubjectGroup.ClearSelection();

            DataTable dt = _dtAllStudents.Copy();

            dgvAllStudents.Columns["Allocation"].HeaderText = "Allocation Order";
            dgvAllStudents.Columns["Allocation"].Width = this._allocationOrderWidth;
            dgvAllStudents.Columns["Priority"].HeaderText = "Priority";
            dgvAllStudents.Columns["Priority"].Width = this._priorityWidth;
            foreach (DataRow row in dt.Rows)
            {
                // With Allocation_Order null in every row, the sort below orders rows by Class,
                // Converted_Class_Number and Student_Name.
                row["Allocation_Order"] = DBNull.Value;
                row["Priority"] = DBNull.Value;
            }

            dt.DefaultView.Sort = "Allocation_Order ASC, " +
                "Class ASC, " +
                "Converted_Class_Number ASC, " +
                "Student_Name ASC";
            // ToTable materialises the sorted view, so the new table's row order follows the sort;
            // the Id renumbering below depends on that order.
            dt = dt.DefaultView.ToTable();

            // Ids become 0 to n-1 in the sorted order, e.g. three rows get 0, 1 and 2.
            int newPosition = 0;
            foreach (DataRow dr in dt.Rows)
            {
                dr["Id"] = newPosition;
                newPosition++;
            }

            dgvAllStudents.DataSource = dt;
            dgvAllStudents.TriggerFilterStringChanged();
            AdjustMainTableColumnWidth();
            // Each block's column is invalidated so it repaints; a block code with no matching
            // column makes the indexer return null and the Index access throw.
            foreach (Block block in _blockDictionary.Values)
            {
                dgvAllStudents.InvalidateColumn(dgvAllStudents.Columns[block.BlockCode].Index);
            }
            btnShowSubjectList.Visible = true;
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls. It reloads results with false and
        /// stores the overall satisfaction rate and rating through the settings BLL.
        /// </summary>
        private void bgCalculateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            AllocationAlgorithmRunner allocationAlgorithmRunner = _studentAllocationResultBLL.GetAllocationAlgorithmRunner();
            allocationAlgorithmRunner.LoadAllocationResults(false);
            _applicationSettingBLL.UpdateSatisfactionRate(
                allocationAlgorithmRunner.GetOverallSatisfactionRate(),
                allocationAlgorithmRunner.GetOverallRating());
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. It reads the stored figures back, which also resets
        /// the label colours from the calculating state.
        /// </summary>
        private void bgCalculateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _currentSatisfactionRate = _applicationSettingBLL.CurrentSatisfactionRate;
            _currentRating = _applicationSettingBLL.CurrentRating;
            ReloadSatsifactionRate();
            SetBtnImproveAllocationResultsVisibilty();
        }

        #endregion

        #region Export

        /// <summary>
        /// A lazy iterator: the BLL calls and lookups run only when ExportTableReport enumerates
        /// it, inside tsbtnExport_Click's try. It yields one row for each subject group of each
        /// student, with that group's allocated flag. A group or elective code missing from a
        /// SortedList throws KeyNotFoundException.
        /// </summary>
        private IEnumerable<AllocationResultReportRow> GetRows()
        {
            List<StudentParticular> studentList = new List<StudentParticular>(_studentParticularBLL.GetStudentParticularsAsEnum());
            studentList.Sort(
                delegate (StudentParticular x, StudentParticular y)
                {
                    if (x.Class != y.Class) return x.Class.CompareTo(y.Class);
                    // Class numbers are zero-padded to five characters so they compare
                    // numerically: "2" becomes "00002" and sorts before "00010". Numbers longer
                    // than five characters are compared as they are.
                    if (x.ClassNumber != y.ClassNumber) return x.ClassNumber.PadLeft(5, '0').CompareTo(y.ClassNumber.PadLeft(5, '0'));
                    return x.StudentName.CompareTo(y.StudentName);
                }
            );

            foreach (StudentParticular student in studentList)
            {
                // ToDictionary throws on a repeated subject group code for one student.
                Dictionary<string, bool> subjectGroupAllocationDict
                    = _studentAllocationResultBLL.GetSubjectGroups(student.StudentNumber).ToDictionary(pair => pair.Key, pair => pair.Value);
                foreach (KeyValuePair<string, bool> item in subjectGroupAllocationDict)
                {
                    string subjectGroupCode = item.Key;
                    bool isAllocated = item.Value;

                    SubjectGroup subjectGroup = _subjectGroupBLL.SortedList[subjectGroupCode];
                    ElectiveSubject electiveSubject = _electiveSubjectBLL.SortedList[subjectGroup.ElectiveSubjectCode];

                    yield return new AllocationResultReportRow(student, subjectGroup, electiveSubject, isAllocated);
                }
            }
        }

        /// <summary>
        /// Report and data source names passed with the headers and rows to ExportTableReport.
        /// </summary>
        public string ReportName => "AllocationResultReport";
        public string DataSourceName => "NORDENIX_UI_SubjectAllocation_AllocationResultReportRow";

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                ExportTableReport(AllocationResultReportRow.Headers, ReportName, DataSourceName, GetRows());
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }
        #endregion

        #region Disposal

        /// <summary>
        /// The components container is disposed only on an explicit dispose (disposing true), and
        /// base.Dispose always runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}

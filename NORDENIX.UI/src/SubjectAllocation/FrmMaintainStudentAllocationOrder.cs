/*
 * Shows, generates, clears, imports and edits the order students are served in, under whichever
 * allocation method the settings hold. Load reads the method once, and every later step branches
 * on it. Under overall ranking, one grid edits all students. Under subject queue, an option grid
 * picks which slice of the shared _orders table the order grid shows, through a filtered DataView.
 * Each action writes through the BLL classes and then calls RefreshAllocationOrder, which rebuilds
 * _orders, rebinds the grids, updates the readiness label and clears DataChanged. Rows are
 * accepted after loading, so GetChanges at save returns only what the user edited.
 */
using System.Data;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Preference;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.RESOURCE;
using NORDENIX.UI.Common;

namespace NORDENIX.UI.SubjectAllocation
{
    /// <summary>
    /// The order in which students are served: one order of all students under allocation by
    /// overall ranking, one order per offered option (of the students who chose it) under
    /// allocation by subject queue.
    /// </summary>
    public partial class FrmMaintainStudentAllocationOrder : BaseForm
    {
        /// <summary>
        /// One instance serves both the option loading and the method dialog opened by Generate.
        /// </summary>
        private readonly OfferOptionBLL _offerOptionBLL = new OfferOptionBLL();
        /// <summary>
        /// Set once on Load. Refresh, save, generate and the option grid's selection handler all
        /// branch on it.
        /// </summary>
        private bool _bySubjectQueue;
        /// <summary>
        /// Subject queue only: the options as the method dialog reads them; the option grid shows
        /// the offered ones.
        /// </summary>
        private DataTable _offerOptions;
        /// <summary>
        /// The orders the grid edits: number, name, rank, order (the column order
        /// BatchUpdateAllocationOrder reads), and the option code under subject queue.
        /// </summary>
        private DataTable _orders;

        protected override bool IsInEditMode => false;

        public FrmMaintainStudentAllocationOrder()
        {
            InitializeComponent();
            // Hands SaveAllocationOrder to the base form as its save step; its bool result reports
            // whether the save succeeded.
            saveAction = SaveAllocationOrder;
        }

        private void FrmMaintainStudentAllocationOrder_Load(object sender, EventArgs e)
        {
            try
            {
                _bySubjectQueue = new ApplicationSettingBLL().GetAllocationMethod() == ApplicationSettingBLL.AllocationMethodType.BySubjectQueue;
                borderDgvOptions.Visible = _bySubjectQueue;
                // Zeroing the 300-pixel column lets the order grid take the space; hiding the
                // border alone would leave an empty gap.
                tableLayoutPanel1.ColumnStyles[1].Width = _bySubjectQueue ? 300 : 0;
                // Clear only clears the overall order through StudentParticularBLL, so it is
                // offered only under overall ranking.
                btnClear.Visible = !_bySubjectQueue;
                RefreshAllocationOrder();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        /// <summary>
        /// Reads the orders back from the data file and shows whether they are ready for the
        /// allocation.
        /// </summary>
        private void RefreshAllocationOrder()
        {
            if (_bySubjectQueue)
            {
                _offerOptions = _offerOptionBLL.GetOfferOptionsAndShortName();
                // Computed column bound by dgvcSubject: it shows Short_Name, or Description when
                // Short_Name is null.
                _offerOptions.Columns.Add("Subject", typeof(string), "ISNULL(Short_Name, Description)");
                // _orders is rebuilt before the option grid is rebound, so a SelectionChanged
                // raised by the rebinding filters the new table.
                _orders = GetOrdersByOption();
                // The selected index is kept across the rebind. For example, index 3 is restored
                // only if at least 4 offered options remain.
                int currentOption = dgvOptions.CurrentRow == null ? 0 : dgvOptions.CurrentRow.Index;
                dgvOptions.DataSource = new DataView(_offerOptions, "Offer = True", "", DataViewRowState.CurrentRows);
                if (currentOption < dgvOptions.Rows.Count)
                    dgvOptions.CurrentCell = dgvOptions.Rows[currentOption].Cells[0];
                // Called directly so the order grid is filtered even when no selection event
                // fired.
                ShowOptionOrders();
            }
            else
            {
                _orders = OrderTable();
                // Copied into the all-text table so the grid accepts any typed text.
                foreach (DataRow student in new StudentParticularBLL().GetStudentOrderByAllocationOrder().Rows)
                    _orders.Rows.Add(student["Student_Number"], student["Student_Name"], student["Rank"], student["Allocation_Order"]);
                // Marks every loaded row unchanged, so GetChanges in SaveAllocationOrder returns
                // only edited rows.
                _orders.AcceptChanges();
                dgvAllocationOrder.DataSource = _orders;
            }
            // Empty when the stored order is ready, otherwise the Err0502a message.
            lblReadiness.Text = new StudentAllocationOrderBLL().IsStudentAllocationOrderReady(new StudentParticularBLL()) ? "" : getMsg.getError("Err0502a");
            // The grid now matches what is stored, so nothing is pending.
            DataChanged = false;
        }

        /// <summary>
        /// For each offered option, the students who chose it, in their stored order for it
        /// (students without one last).
        /// </summary>
        private DataTable GetOrdersByOption()
        {
            SortedList<string, StudentParticular> students = new StudentParticularBLL().SortedList;
            Dictionary<string, List<StudentSelectedOption>> choices = new StudentSelectedOptionBLL().GetDictionaryInOptionCode();
            Dictionary<string, List<StudentAllocationOrderByOption>> stored = new StudentAllocationOrderBLL().GetStudentAllocationOrderDictionaryByOption();
            DataTable orders = OrderTable();
            orders.Columns.Add("Option_Code", typeof(string));
            // Only offered options are read; an offered option nobody chose is skipped and gets no
            // rows.
            foreach (DataRow option in _offerOptions.Select("Offer = True"))
            {
                string optionCode = option["Option_Code"].ToString();
                if (!choices.ContainsKey(optionCode))
                    continue;
                // This option's stored orders, keyed by student number; empty when none are
                // stored.
                Dictionary<string, int> order = stored.ContainsKey(optionCode) ? stored[optionCode].ToDictionary(o => o.StudentNumber, o => o.AllocationOrder) : new Dictionary<string, int>();
                // Students with a stored order come first, by that order; those without one sort
                // as int.MaxValue, then by student number. For example, A=2, B=1, C and D with
                // none gives B, A, C, D.
                foreach (StudentSelectedOption choice in choices[optionCode].OrderBy(c => order.ContainsKey(c.StudentNumber) ? order[c.StudentNumber] : int.MaxValue).ThenBy(c => c.StudentNumber))
                {
                    // A chooser missing from the student list makes the indexer throw, and the
                    // calling action shows the error.
                    StudentParticular student = students[choice.StudentNumber];
                    // A missing order becomes DBNull, so its cell is blank, and a blank cell is
                    // skipped at save.
                    orders.Rows.Add(student.StudentNumber, student.StudentName, student.Rank, order.ContainsKey(student.StudentNumber) ? order[student.StudentNumber] : (object)DBNull.Value, optionCode);
                }
            }
            orders.AcceptChanges();
            return orders;
        }

        /// <summary>
        /// The orders as the user types them: text, checked when saved.
        /// </summary>
        private static DataTable OrderTable()
        {
            // Every column is text, so input like "x" can be typed and is rejected only when
            // saved.
            DataTable orders = new DataTable();
            foreach (string column in new[] { "Student_Number", "Student_Name", "Rank", "Allocation_Order" })
                orders.Columns.Add(column, typeof(string));
            return orders;
        }

        private void ShowOptionOrders()
        {
            // Commits a cell still being edited into _orders before the view is replaced, so the
            // value and its row state are not dropped on switching options.
            dgvAllocationOrder.EndEdit();
            if (dgvAllocationOrder.DataSource != null)
                BindingContext[dgvAllocationOrder.DataSource].EndCurrentEdit();
            // With no current option row the code is empty.
            string optionCode = dgvOptions.CurrentRow == null ? "" : ((DataRowView)dgvOptions.CurrentRow.DataBoundItem)["Option_Code"].ToString();
            // Single quotes are doubled for the filter expression, e.g. O'1 becomes 'O''1'.
            dgvAllocationOrder.DataSource = new DataView(_orders, "Option_Code = '" + optionCode.Replace("'", "''") + "'", "", DataViewRowState.CurrentRows);
        }

        /// <summary>
        /// Builds and stores the order of each option by the method it holds: its students by
        /// rank or at random, numbered from 1; an option kept as it is stays untouched.
        /// </summary>
        private void GenerateAllocationOrderByOption(List<string> optionCodes)
        {
            SortedList<string, StudentParticular> students = new StudentParticularBLL().SortedList;
            Dictionary<string, List<StudentSelectedOption>> choices = new StudentSelectedOptionBLL().GetDictionaryInOptionCode();
            // Shared by every option generated in this call.
            Random random = new Random();
            List<string> generated = new List<string>();
            List<StudentAllocationOrderByOption> orders = new List<StudentAllocationOrderByOption>();
            foreach (DataRow option in _offerOptions.Rows)
            {
                string optionCode = option["Option_Code"].ToString();
                // The method comes from the same _offerOptions rows the dialog was given.
                OrderAllocationAssignmentMethod method = new OfferOption(option).RankBy;
                // An option that is skipped here never reaches generated, so its stored order is
                // not deleted.
                if (!optionCodes.Contains(optionCode) || method == OrderAllocationAssignmentMethod.KeepExisting)
                    continue;
                List<StudentParticularBLL.StudentAllocationOrder> queue = new List<StudentParticularBLL.StudentAllocationOrder>();
                // An option nobody chose still gets an empty queue. It is added to generated, so
                // its stored order is deleted and nothing is inserted.
                if (choices.ContainsKey(optionCode))
                {
                    foreach (StudentSelectedOption choice in choices[optionCode])
                        queue.Add(new StudentParticularBLL.StudentAllocationOrder(choice.StudentNumber,
                            method == OrderAllocationAssignmentMethod.ByOverallRanking ? students[choice.StudentNumber].Rank : (decimal)random.NextDouble()));
                }
                // Sorted by the BLL comparer on those keys.
                queue.Sort(StudentParticularBLL.StudentAllocationOrder.Comparer);
                generated.Add(optionCode);
                // Numbered by sorted position, e.g. three students get 1, 2 and 3.
                orders.AddRange(queue.Select((student, i) => new StudentAllocationOrderByOption(student.StudentNumber, optionCode, i + 1)));
            }
            StudentAllocationOrderBLL studentAllocationOrderBLL = new StudentAllocationOrderBLL();
            // Deletes first, then inserts. If the delete fails, the insert is not attempted.
            // Either failure raises Err0520.
            if (!studentAllocationOrderBLL.DeleteByOptionCodes(generated) || !studentAllocationOrderBLL.InsertStudentAllocationOrder(orders))
                throw new NORDENIXExclamationException("Err0520");
        }

        /// <summary>
        /// Writes the edited orders: the changed students under overall ranking, the whole order
        /// of each changed option under subject queue (a student left without one has none). An
        /// order that is not a whole number, or missing under overall ranking, fails the save.
        /// </summary>
        private bool SaveAllocationOrder()
        {
            try
            {
                // Commits a pending cell edit so GetChanges sees it.
                dgvAllocationOrder.EndEdit();
                if (dgvAllocationOrder.DataSource != null)
                    BindingContext[dgvAllocationOrder.DataSource].EndCurrentEdit();
                // Null when nothing was edited, or before anything has loaded; then the save only
                // refreshes.
                DataTable changes = _orders?.GetChanges();
                if (changes != null)
                {
                    if (_bySubjectQueue)
                    {
                        // Options with at least one edited row; every row of these options is
                        // rewritten, not only the edited ones.
                        List<string> optionCodes = changes.AsEnumerable().Select(row => row["Option_Code"].ToString()).Distinct().ToList();
                        List<StudentAllocationOrderByOption> orders = new List<StudentAllocationOrderByOption>();
                        foreach (DataRow row in _orders.Rows)
                        {
                            string order = row["Allocation_Order"].ToString().Trim();
                            // A blank order is left out, so after the delete that student has no
                            // order for the option.
                            if (!optionCodes.Contains(row["Option_Code"].ToString()) || order.Length == 0)
                                continue;
                            // Input such as "2.5" or "x" throws before anything is deleted, so the
                            // stored orders stay as they were.
                            if (!int.TryParse(order, out int allocationOrder))
                                throw new NORDENIXExclamationException("Err0502b");
                            orders.Add(new StudentAllocationOrderByOption(row["Student_Number"].ToString(), row["Option_Code"].ToString(), allocationOrder));
                        }
                        StudentAllocationOrderBLL studentAllocationOrderBLL = new StudentAllocationOrderBLL();
                        if (!studentAllocationOrderBLL.DeleteByOptionCodes(optionCodes) || !studentAllocationOrderBLL.InsertStudentAllocationOrder(orders))
                            throw new NORDENIXExclamationException("Err0011");
                    }
                    else if (!new StudentParticularBLL().BatchUpdateAllocationOrder(changes))
                        throw new NORDENIXExclamationException("Err0502b");
                    // Recorded only when something was written.
                    SetLastModifiedBy();
                }
                // Runs even with no changes, reloading the stored data and clearing DataChanged.
                RefreshAllocationOrder();
                return true;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
                // False tells the caller the save failed.
                return false;
            }
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            try
            {
                if (_bySubjectQueue)
                {
                    // Every selected option row; the method dialog and generation cover them all.
                    List<string> optionCodes = dgvOptions.SelectedRows.Cast<DataGridViewRow>().Select(row => ((DataRowView)row.DataBoundItem)["Option_Code"].ToString()).ToList();
                    // With no option selected, Err0018 is raised and nothing is generated.
                    if (optionCodes.Count == 0)
                        throw new NORDENIXExclamationException("Err0018");
                    FrmGenerationAllocationOrderMethod frmGenerationAllocationOrderMethod = new FrmGenerationAllocationOrderMethod
                    {
                        OfferOptionSource = _offerOptions,
                        OfferOptionBLL = _offerOptionBLL,
                        SelectedSubjectList = optionCodes,
                    };
                    MaskForm();
                    DialogResult result = frmGenerationAllocationOrderMethod.ShowDialog(this);
                    RevealForm();
                    // Anything but OK leaves the stored orders untouched.
                    if (result != DialogResult.OK)
                        return;
                    GenerateAllocationOrderByOption(optionCodes);
                }
                else
                    new StudentParticularBLL().GenerateAllocationOrder();
                // Refresh rebuilds _orders from storage, so unsaved grid edits are replaced by the
                // generated or stored orders.
                SetLastModifiedBy();
                RefreshAllocationOrder();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                new StudentParticularBLL().ClearAllocationOrder();
                SetLastModifiedBy();
                RefreshAllocationOrder();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveAllocationOrder();
        }

        private void importFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The form stays masked while the import wizard is open; RevealForm runs on both
                // the normal and the error path.
                MaskForm();
                FrmImportWizard frmImport = new FrmImportWizard(FrmImportWizard.ImportDataType.AllocationOrder);
                // Only a completed import reloads the grid.
                if (frmImport.ShowDialog(this) == DialogResult.OK)
                    RefreshAllocationOrder();
                RevealForm();
            }
            catch (Exception ex)
            {
                RevealForm();
                ShowMessageBox(ex);
            }
        }

        private void dgvOptions_SelectionChanged(object sender, EventArgs e)
        {
            // _orders is null until the first refresh, and the option grid matters only under
            // subject queue.
            if (_orders != null && _bySubjectQueue)
                ShowOptionOrders();
        }

        private void dgvAllocationOrder_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any cell edit marks the form changed until the next save or refresh.
            DataChanged = true;
        }
    }
}

/*
 * Loads the elective subjects, offered options and combined options from their BLL classes into
 * three DataTables, each bound to its grid, and writes the user's changes back to them. Row events
 * on each table set DataChanged, and the row states (Added, Modified, Deleted) decide what Save
 * sends. A save first commits pending grid edits, then checks all three grids, then deletes
 * removed rows and writes the rest. A combined option's subjects are held in one extra column
 * joined with "+", and on save they are split back into one tree row per subject. The Add and
 * Delete buttons find their grid through their Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORDENIX.BLL.Preparation;
using NORDENIX.MODEL.Preparation;
using NORDENIX.UI.Common;
using NORDENIX.UI.Common.Control.DataGridViews;

namespace NORDENIX.UI.Preparation
{
    /// <summary>
    /// The elective subjects, the options offered on them and the combined options with the
    /// subjects each combines, each in a grid edited in place and written by Save; Import brings
    /// subjects in.
    /// </summary>
    public partial class frmOfferSubject : BaseForm
    {
        /// <summary>
        /// The combined options' grid column holding the codes of the subjects combined, as
        /// "PHY1+CHEM1".
        /// </summary>
        private const string ElectiveSubjects = "Elective_Subjects";
        /// <summary>
        /// Captions keyed by data column name; columns not listed keep their generated header.
        /// </summary>
        private static readonly Dictionary<string, string> HeaderTexts = new Dictionary<string, string>
        {
            ["Elective_Subject_Code"] = "Elective Subject Code", ["Short_Name"] = "Short Name", ["WebSAMS_Code"] = "CloudSAMS Code",
            ["Option_Code"] = "Option Code", ["Combine_Option_Code"] = "Combined Option Code", [ElectiveSubjects] = "Elective Subjects (A+B)",
        };
        /// <summary>
        /// These columns stay bound and are saved with the row but are not shown; Seq is filled by
        /// btnAdd_Click, and Defined_by and RankBy get defaults in RefreshFormData.
        /// </summary>
        private static readonly string[] HiddenColumns = { "Seq", "Defined_by", "RankBy", "Subject_Count" };

        private readonly ElectiveSubjectBLL _electiveSubjectBLL = new ElectiveSubjectBLL();
        private readonly OfferOptionBLL _offerOptionBLL = new OfferOptionBLL();
        private readonly CombineOptionBLL _combineOptionBLL = new CombineOptionBLL();
        /// <summary>
        /// Holds the links from a combined option code to each of its subject codes, as written by
        /// WriteCombineOption.
        /// </summary>
        private readonly CombineOptionTreeBLL _combineOptionTreeBLL = new CombineOptionTreeBLL();
        /// <summary>
        /// Its rows are removed by subject code before a subject itself is deleted.
        /// </summary>
        private readonly CombineElectiveSubjectTreeBLL _combineElectiveSubjectTreeBLL = new CombineElectiveSubjectTreeBLL();
        /// <summary>
        /// Replaced by new tables on every RefreshFormData; btnAdd_Click compares a grid's
        /// DataSource with _electiveSubjects by reference.
        /// </summary>
        private DataTable _electiveSubjects;
        private DataTable _offerOptions;
        private DataTable _combineOptions;

        /// <summary>
        /// Fixed at false for this form.
        /// </summary>
        protected override bool IsInEditMode
        {
            get
            {
                return false;
            }
        }

        public frmOfferSubject()
        {
            InitializeComponent();

            // Hands the save routine to the base form's saveAction delegate.
            this.saveAction = SaveSubjectInformation;
        }

        private void frmOfferSubject_Load(object sender, EventArgs e)
        {
            nordenixBreadcrumb1.ParentBaseForm = this;
            try
            {
                // A load failure is shown as a message rather than thrown, and the form stays
                // open.
                RefreshFormData();
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        private void RefreshFormData()
        {
            _electiveSubjects = Bind(dgvElectiveSubjects, _electiveSubjectBLL.GetElectiveSubjects());
            // Subjects entered here are the school's own, normal and enabled until changed.
            _electiveSubjects.Columns["Type"].DefaultValue = "N";
            _electiveSubjects.Columns["Defined_by"].DefaultValue = "S";
            _electiveSubjects.Columns["Enable"].DefaultValue = true;

            _offerOptions = Bind(dgvOfferOptions, _offerOptionBLL.GetOfferOptions());
            _offerOptions.Columns["Type"].DefaultValue = "S";
            _offerOptions.Columns["Offer"].DefaultValue = false;
            // The enum value is converted to whatever type the RankBy column has, so the default
            // matches the column.
            _offerOptions.Columns["RankBy"].DefaultValue = Convert.ChangeType((int)OrderAllocationAssignmentMethod.KeepExisting, _offerOptions.Columns["RankBy"].DataType);

            // The "+" column is added before Bind, so filling it happens before AcceptChanges and
            // the change handlers; the rows therefore stay Unchanged and are not saved again.
            DataTable combineOptions = _combineOptionBLL.GetCombineOptions();
            combineOptions.Columns.Add(ElectiveSubjects);
            Dictionary<string, List<string>> subjects = _combineOptionTreeBLL.GetElectiveSubjectListDictionary();
            foreach (DataRow row in combineOptions.Rows)
            {
                // For example, a tree entry CO1 → [PHY1, CHEM1] gives "PHY1+CHEM1"; an option with
                // no tree entry keeps DBNull, which the check later rejects with Err0302.
                if (subjects.TryGetValue(row["Combine_Option_Code"].ToString(), out List<string> codes))
                    row[ElectiveSubjects] = string.Join("+", codes);
            }
            // A new combination goes under the combined option.
            DataTable combinedOptions = _offerOptionBLL.GetOfferOptionsByType("C");
            // With no C option stored, Option_Code has no default and a new combined option fails
            // the check with Err0001 until a C option is chosen.
            if (combinedOptions.Rows.Count > 0)
                combineOptions.Columns["Option_Code"].DefaultValue = combinedOptions.Rows[0]["Option_Code"];
            _combineOptions = Bind(dgvCombineOptions, combineOptions);

            // Cleared last because AcceptChanges, including the one each saved row gets, raises
            // RowChanged and so sets DataChanged.
            this.DataChanged = false;
        }

        private DataTable Bind(NORDENIXDataGridView grid, DataTable table)
        {
            // Loaded rows become Unchanged, so the save's row-state selects pick up only edits
            // made after this point.
            table.AcceptChanges();
            // Any change sets the flag, including the Commit raised when Saved accepts a row.
            table.RowChanged += (s, e) => this.DataChanged = true;
            table.RowDeleted += (s, e) => this.DataChanged = true;
            grid.DataSource = table;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (HeaderTexts.TryGetValue(column.DataPropertyName, out string headerText))
                    column.HeaderText = headerText;
                column.Visible = !HiddenColumns.Contains(column.DataPropertyName);
                // The grid turns a check box over itself on a click; the cell's own editing would
                // turn it back.
                if (column is DataGridViewCheckBoxColumn)
                    column.ReadOnly = true;
            }
            return table;
        }

        /// <summary>
        /// Checks the three grids, then deletes, then writes subjects, options and combined
        /// options in that order; each row written is marked saved, so a failure part way leaves
        /// only the unsaved rows to save again. Returns false, with the message shown, when a row
        /// is wrong or a write fails.
        /// </summary>
        private bool SaveSubjectInformation()
        {
            try
            {
                // Pushes a cell still being edited, and a row with a pending DataRowView edit,
                // into the DataRow; without this, the last typed value would be checked and saved
                // as its old value.
                foreach (NORDENIXDataGridView grid in new[] { dgvElectiveSubjects, dgvOfferOptions, dgvCombineOptions })
                {
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    grid.EndEdit();
                    BindingContext[grid.DataSource].EndCurrentEdit();
                }
                // Throws at the first wrong cell, so nothing is written unless all three grids
                // pass.
                CheckSubjectInformation();

                // A deleted row has no current values, so its code is read from the Original
                // version. Combined options are deleted first, then options, then subjects, the
                // reverse of the write order below.
                foreach (DataRow row in _combineOptions.Select("", "", DataViewRowState.Deleted))
                {
                    string combineOptionCode = row["Combine_Option_Code", DataRowVersion.Original].ToString();
                    // The tree rows go before their parent row; this call's result is not checked.
                    _combineOptionTreeBLL.DeleteCombineOptionTree(combineOptionCode);
                    // Accepting a Deleted row removes it from the table for good.
                    Saved(_combineOptionBLL.DeleteCombineOption(combineOptionCode), row, "Err0021");
                }
                foreach (DataRow row in _offerOptions.Select("", "", DataViewRowState.Deleted))
                    Saved(_offerOptionBLL.DeleteOfferOption(row["Option_Code", DataRowVersion.Original].ToString()), row, "Err0021");
                foreach (DataRow row in _electiveSubjects.Select("", "", DataViewRowState.Deleted))
                {
                    string electiveSubjectCode = row["Elective_Subject_Code", DataRowVersion.Original].ToString();
                    _combineElectiveSubjectTreeBLL.DeleteCombineElectiveSubjectTree(electiveSubjectCode);
                    Saved(_electiveSubjectBLL.DeleteElectiveSubject(electiveSubjectCode), row, "Err0021");
                }

                // Subjects are written before options, and options before combined options, since
                // options point at subject codes and combined options point at option and subject
                // codes. RowState chooses insert or update.
                foreach (DataRow row in _electiveSubjects.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
                {
                    ElectiveSubject electiveSubject = new ElectiveSubject(row);
                    Saved(row.RowState == DataRowState.Added ? _electiveSubjectBLL.InsertElectiveSubject(electiveSubject)
                        : _electiveSubjectBLL.UpdateElectiveSubjectByElectiveSubjectCode(electiveSubject), row, "Err0011");
                }
                foreach (DataRow row in _offerOptions.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
                {
                    OfferOption offerOption = new OfferOption(row);
                    Saved(row.RowState == DataRowState.Added ? _offerOptionBLL.InsertOfferOption(offerOption)
                        : _offerOptionBLL.UpdateOfferOptionByOptionCode(offerOption), row, "Err0011");
                }
                foreach (DataRow row in _combineOptions.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
                    SaveCombineOption(row);

                SetLastModifiedBy();
                // Reloads everything from the BLL, so the grids show what was stored.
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
        /// Turns a false result from the BLL into an exception with the given message id. The row
        /// is accepted only on success, which is how a later retry skips it.
        /// </summary>
        private static void Saved(bool isSaved, DataRow row, string errorId)
        {
            if (!isSaved)
                throw new NORDENIXExclamationException(errorId);
            row.AcceptChanges();
        }

        /// <summary>
        /// The BLL checks a combined option as it is stored, so the combination is written first
        /// and put back as it was when the check fails.
        /// </summary>
        private void SaveCombineOption(DataRow row)
        {
            string combineOptionCode = row["Combine_Option_Code"].ToString();
            bool isAdded = row.RowState == DataRowState.Added;
            // Writes the current values first, because the BLL check runs on stored data.
            WriteCombineOption(row, DataRowVersion.Current, isAdded);
            if (!_combineOptionBLL.CheckCombineOptionValid(combineOptionCode))
            {
                // A new option is removed entirely; an existing one gets its original values and
                // subjects written back.
                if (isAdded)
                {
                    _combineOptionTreeBLL.DeleteCombineOptionTree(combineOptionCode);
                    _combineOptionBLL.DeleteCombineOption(combineOptionCode);
                }
                else
                    WriteCombineOption(row, DataRowVersion.Original, false);
                // Selects the Elective Subjects cell of the failing row before the message is
                // shown.
                throw Fail(GridRow(dgvCombineOptions, row), ElectiveSubjects, "Err0215");
            }
            row.AcceptChanges();
        }

        private void WriteCombineOption(DataRow row, DataRowVersion version, bool isInsert)
        {
            // The version argument lets the same code write the edited values or restore the
            // original ones.
            string combineOptionCode = row["Combine_Option_Code", version].ToString();
            List<string> subjects = SubjectCodes(row[ElectiveSubjects, version]);
            // The subject count is stored with the option; for "PHY1+CHEM1" it is 2.
            CombineOption combineOption = new CombineOption(combineOptionCode, row["Option_Code", version].ToString(), row["Description", version].ToString(), subjects.Count);
            if (!(isInsert ? _combineOptionBLL.InsertCombineOption(combineOption) : _combineOptionBLL.UpdateCombineOption(combineOption)))
                throw new NORDENIXExclamationException("Err0011");
            // The tree is rebuilt from scratch: all links for the code are removed, then one is
            // inserted for each subject.
            _combineOptionTreeBLL.DeleteCombineOptionTree(combineOptionCode);
            foreach (string subject in subjects)
            {
                if (!_combineOptionTreeBLL.InsertCombineOptionTree(new CombineOptionTree(combineOptionCode, subject)))
                    throw new NORDENIXExclamationException("Err0011");
            }
        }

        private static List<string> SubjectCodes(object value)
        {
            // Splits on "+", trims, and drops empty parts: " PHY1 + CHEM1+ " gives [PHY1, CHEM1].
            // DBNull or blank gives an empty list.
            return value.ToString().Split('+').Select(code => code.Trim()).Where(code => code.Length > 0).ToList();
        }

        /// <summary>
        /// What the models and the allocation need: unique codes, a subject's short name,
        /// description, one-character MOI and type N or C; an option of type S on a subject of the
        /// grid, or of type C; a combined option under a C option, of distinct subjects of the
        /// grid. The first wrong cell is selected.
        /// </summary>
        private void CheckSubjectInformation()
        {
            HashSet<string> subjectCodes = new HashSet<string>();
            // Walks the grid rather than the table, so rows marked Deleted, which the bound view
            // hides, are not checked.
            foreach (DataGridViewRow gridRow in dgvElectiveSubjects.Rows)
            {
                DataRow row = ((DataRowView)gridRow.DataBoundItem).Row;
                string type = Value(row, "Type").ToUpper();
                if (Value(row, "Elective_Subject_Code").Length == 0)
                    throw Fail(gridRow, "Elective_Subject_Code", "Err0201");
                // Codes are compared after trimming but with case, so "PHY1" and "phy1" both pass.
                if (!subjectCodes.Add(Value(row, "Elective_Subject_Code")))
                    throw Fail(gridRow, "Elective_Subject_Code", "Err0202");
                if (Value(row, "Short_Name").Length == 0)
                    throw Fail(gridRow, "Short_Name", "Err0208");
                if (Value(row, "Description").Length == 0)
                    throw Fail(gridRow, "Description", "Err0204");
                // After trimming, MOI must be exactly one character; blank or two characters fail.
                if (Value(row, "MOI").Length != 1)
                    throw Fail(gridRow, "MOI", "Err0214");
                if (type != "N" && type != "C")
                    throw Fail(gridRow, "Type", "Err0001", "Type");
                // Writes the upper-case type back only when it differs ("n" becomes "N"), leaving
                // rows already correct untouched.
                if (row["Type"].ToString() != type)
                    row["Type"] = type;
            }

            // Collects the C options of this grid, saved or not, for the combined-option check
            // below.
            HashSet<string> optionCodes = new HashSet<string>();
            HashSet<string> combinedOptionCodes = new HashSet<string>();
            foreach (DataGridViewRow gridRow in dgvOfferOptions.Rows)
            {
                DataRow row = ((DataRowView)gridRow.DataBoundItem).Row;
                string type = Value(row, "Type").ToUpper();
                if (Value(row, "Option_Code").Length == 0)
                    throw Fail(gridRow, "Option_Code", "Err0002", "Option Code");
                if (!optionCodes.Add(Value(row, "Option_Code")))
                    throw Fail(gridRow, "Option_Code", "Err0301");
                // A C option needs no subject; an S option must name a subject present in the
                // subjects grid, unsaved rows included.
                if (type == "C")
                    combinedOptionCodes.Add(Value(row, "Option_Code"));
                else if (type != "S")
                    throw Fail(gridRow, "Type", "Err0001", "Type");
                else if (!subjectCodes.Contains(Value(row, "Elective_Subject_Code")))
                    throw Fail(gridRow, "Elective_Subject_Code", "Err0213");
                if (row["Type"].ToString() != type)
                    row["Type"] = type;
            }

            HashSet<string> combineOptionCodes = new HashSet<string>();
            foreach (DataGridViewRow gridRow in dgvCombineOptions.Rows)
            {
                DataRow row = ((DataRowView)gridRow.DataBoundItem).Row;
                List<string> subjects = SubjectCodes(row[ElectiveSubjects]);
                if (Value(row, "Combine_Option_Code").Length == 0)
                    throw Fail(gridRow, "Combine_Option_Code", "Err0002", "Combined Option Code");
                // Err0301 reports a combined option code repeated within the grid.
                if (!combineOptionCodes.Add(Value(row, "Combine_Option_Code")))
                    throw Fail(gridRow, "Combine_Option_Code", "Err0301");
                if (!combinedOptionCodes.Contains(Value(row, "Option_Code")))
                    throw Fail(gridRow, "Option_Code", "Err0001", "Option Code");
                if (subjects.Count == 0)
                    throw Fail(gridRow, ElectiveSubjects, "Err0302");
                if (!subjects.All(subjectCodes.Contains))
                    throw Fail(gridRow, ElectiveSubjects, "Err0213");
                // "PHY1+PHY1" gives 1 distinct code out of 2, so it fails with Err0303.
                if (subjects.Distinct().Count() < subjects.Count)
                    throw Fail(gridRow, ElectiveSubjects, "Err0303");
            }
        }

        private static string Value(DataRow row, string column)
        {
            // DBNull gives an empty string here, so a missing value counts as empty.
            return row[column].ToString().Trim();
        }

        private static Exception Fail(DataGridViewRow gridRow, string column, string errorId, params object[] args)
        {
            // Selects the wrong cell and returns the exception for the caller to throw; the
            // caller's catch shows the message.
            gridRow.DataGridView.CurrentCell = gridRow.Cells[column];
            return new NORDENIXExclamationException(errorId, args);
        }

        private static DataGridViewRow GridRow(DataGridView grid, DataRow row)
        {
            // Matches the grid row whose bound DataRow is this exact instance.
            return grid.Rows.Cast<DataGridViewRow>().First(gridRow => ((DataRowView)gridRow.DataBoundItem).Row == row);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The bool is not used here; failures are already shown inside.
            SaveSubjectInformation();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Discards all unsaved edits by loading fresh tables.
                RefreshFormData();
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        /// <summary>
        /// A new subject is placed after the others.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The designer set each Add and Delete button's Tag to its grid.
            DataGridView grid = (DataGridView)((Control)sender).Tag;
            DataTable table = (DataTable)grid.DataSource;
            DataRow row = table.NewRow();
            if (table == _electiveSubjects)
                row["Seq"] = table.Select().Select(subject => Convert.ToInt32(subject["Seq"])).DefaultIfEmpty(-1).Max() + 1;
            table.Rows.Add(row);
            // The new row is Added, so dgv_CellBeginEdit lets its code cell, the first column, be
            // edited.
            grid.CurrentCell = GridRow(grid, row).Cells[0];
            grid.BeginEdit(true);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)((Control)sender).Tag;
            // Deletes the selected rows, or else the current row; with neither, Err0017 is shown.
            List<DataGridViewRow> rows = grid.SelectedRows.Cast<DataGridViewRow>().ToList();
            if (rows.Count == 0 && grid.CurrentRow != null)
                rows.Add(grid.CurrentRow);
            if (rows.Count == 0)
            {
                this.ShowMessageBox(new NORDENIXExclamationException("Err0017"));
                return;
            }
            foreach (DataGridViewRow row in rows)
                ((DataRowView)row.DataBoundItem).Row.Delete();
        }

        /// <summary>
        /// A stored row keeps its code: it is the key the other tables use.
        /// </summary>
        private void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            DataRowView view = grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
            // The table's first column is taken as the code column; its edit is cancelled on every
            // row not in the Added state.
            if (view != null && grid.Columns[e.ColumnIndex].DataPropertyName == view.Row.Table.Columns[0].ColumnName && view.Row.RowState != DataRowState.Added)
                e.Cancel = true;
        }

        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // The grid does not throw; the value is not taken, and the message names the column's
            // header.
            e.ThrowException = false;
            this.ShowMessageBox(new NORDENIXExclamationException("Err0043", ((DataGridView)sender).Columns[e.ColumnIndex].HeaderText));
        }

        /// <summary>
        /// Unsaved edits get the save reminder first; a finished import reloads the grids.
        /// </summary>
        private void Import(BaseForm frmImport)
        {
            try
            {
                // Short-circuits: if TriggerRemindSave returns false no dialog opens. Without
                // FrmMain the import opens as a modal dialog owned by this form, and only OK
                // reloads the grids.
                if (TriggerRemindSave() && (FrmMain != null ? FrmMain.OpenDialogForm(frmImport) : frmImport.ShowDialog(this)) == DialogResult.OK)
                    RefreshFormData();
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex);
            }
        }

        private void importFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The import wizard is opened for elective subject data.
            Import(new FrmImportWizard(FrmImportWizard.ImportDataType.ElectiveSubject));
        }

        private void importWSAMtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the subject import from CloudSAMS, the source named on this menu item.
            Import(new WebSAMS.FrmImportSubject());
        }
    }
}

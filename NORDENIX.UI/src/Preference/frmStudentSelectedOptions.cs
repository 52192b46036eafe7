/*
 * Shows every student's option priorities in one editable grid and writes back only the students
 * whose rows changed. RefreshStudentOptions rebuilds four things together: the grid columns, the
 * backing _studentOptions table, the offered-option map and the combination code list.
 * SaveStudentOptions relies on all four matching. Saving reads every changed row before writing
 * anything. Then, for each student, it removes the stored choices, inserts them again with
 * renumbered ranks, and finally reloads. Import from file runs the import wizard and reloads when
 * it returns OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.MODEL.Preference;
using NORDENIX.MODEL.Preparation;
using NORDENIX.UI.Common;

namespace NORDENIX.UI.Preference
{
    /// <summary>
    /// Students' choices: one row per student, one column per offered option and per offered
    /// combination of the combined option, each cell the priority the student gave it. A save
    /// stores each changed student's choices as StudentSelectedOptionBLL.Import stores a line.
    /// </summary>
    public partial class frmStudentSelectedOptions : BaseForm
    {
        private StudentSelectedOptionBLL _studentSelectedOptionBLL = new StudentSelectedOptionBLL();
        private StudentSelectedCombineOptionBLL _studentSelectedCombineOptionBLL = new StudentSelectedCombineOptionBLL();
        /// <summary>
        /// The offered options by option code, and the offered combinations' codes: the grid's
        /// priority columns are named by these codes.
        /// </summary>
        private Dictionary<string, OfferOption> _offerOptions = new Dictionary<string, OfferOption>();
        /// <summary>
        /// Kept in load order; SaveStudentOptions passes it to ReadPriorities to read the
        /// combination cells.
        /// </summary>
        private List<string> _combineOptionCodes = new List<string>();
        /// <summary>
        /// Backs the grid with one text column per grid column. AcceptChanges after each load makes
        /// every row Unchanged, so Modified later marks just the students edited since.
        /// </summary>
        private DataTable _studentOptions;

        protected override bool IsInEditMode => false;

        public frmStudentSelectedOptions()
        {
            InitializeComponent();
            // The Import button opens the context menu whose item starts the import wizard; the
            // base form gets SaveStudentOptions as its save action.
            btnImport.Menu = cmsImportFile;
            saveAction = SaveStudentOptions;
        }

        private void frmStudentSelectedOptions_Load(object sender, EventArgs e)
        {
            try
            {
                RefreshStudentOptions();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }

        private void RefreshStudentOptions()
        {
            // The grid is unbound and its columns cleared before the new table gets columns, so
            // AddColumn builds table and grid columns in step. With AutoGenerateColumns off, only
            // these columns appear.
            _studentOptions = new DataTable();
            dgvStudentOptions.DataSource = null;
            dgvStudentOptions.Columns.Clear();
            AddColumn("Student_Number", "Student No.", true);
            AddColumn("Student_Name", "Student Name", true);
            AddColumn("Class", "Class", true);

            _offerOptions.Clear();
            // Only rows whose Offer flag is true become columns; the header is Short_Name when
            // non-empty, otherwise the description.
            foreach (DataRow row in new OfferOptionBLL().GetOfferOptionsAndShortName().Select("Offer = True"))
            {
                OfferOption offerOption = new OfferOption(row);
                _offerOptions[offerOption.OptionCode] = offerOption;
                // Table column names must be unique, so a code already used by another column
                // makes Columns.Add throw a DuplicateNameException.
                AddColumn(offerOption.OptionCode, row["Short_Name"].ToString().Length > 0 ? row["Short_Name"].ToString() : offerOption.Description, false);
            }
            _combineOptionCodes.Clear();
            foreach (DataRow row in new CombineOptionBLL().GetOfferCombineOption().Rows)
            {
                _combineOptionCodes.Add(row["Combine_Option_Code"].ToString());
                AddColumn(row["Combine_Option_Code"].ToString(), row["Combine_Short_Name"].ToString(), false);
            }

            // Maps student number to that student's table row for SetPriorities; a repeated number
            // keeps the last row.
            Dictionary<string, DataRow> studentRows = new Dictionary<string, DataRow>();
            foreach (DataRow row in new StudentParticularBLL().GetStudentParticulars().Rows)
            {
                // Rows.Add fills the first three columns in order (number, name, class); every
                // priority cell starts empty.
                studentRows[row["Student_Number"].ToString()] = _studentOptions.Rows.Add(row["Student_Number"], row["Student_Name"], row["Class"]);
            }
            // Choices for unknown students, or for codes without a column, are skipped.
            SetPriorities(studentRows, _studentSelectedOptionBLL.GetStudentSelectedOptions(), "Option_Code");
            SetPriorities(studentRows, _studentSelectedCombineOptionBLL.GetStudentSelectedCombineOptions(), "Combine_Option_Code");
            _studentOptions.AcceptChanges();

            dgvStudentOptions.DataSource = _studentOptions;
            // Cleared after binding so a fresh load does not count as unsaved work.
            DataChanged = false;
        }

        private void AddColumn(string name, string headerText, bool readOnly)
        {
            _studentOptions.Columns.Add(name);
            DataGridViewColumn column = dgvStudentOptions.Columns[dgvStudentOptions.Columns.Add(name, headerText)];
            column.DataPropertyName = name;
            column.ReadOnly = readOnly;
        }

        private void SetPriorities(Dictionary<string, DataRow> studentRows, DataTable choices, string codeColumn)
        {
            foreach (DataRow choice in choices.Rows)
            {
                // Stores Prioritize as text in the column named by the choice's code; option X
                // with priority 2 puts "2" in the student's X cell.
                if (studentRows.TryGetValue(choice["Student_Number"].ToString(), out DataRow row) && _studentOptions.Columns.Contains(choice[codeColumn].ToString()))
                    row[choice[codeColumn].ToString()] = choice["Prioritize"].ToString();
            }
        }

        /// <summary>
        /// Reads a student's cells as the import reads a line: a non-zero number is a rank, anything
        /// else is no choice, and a rank repeated among the options (or among the combinations) is
        /// refused with the import's message.
        /// </summary>
        private SortedList<decimal, string> ReadPriorities(DataRow row, IEnumerable<string> codes, string kind)
        {
            // Keyed by rank, so Values come out in ascending rank order. Example: cells A="3",
            // B="1", C="0", D="x" give {1:B, 3:A}, and C and D count as no choice.
            SortedList<decimal, string> priorities = new SortedList<decimal, string>();
            foreach (string code in codes)
            {
                // An empty cell holds DBNull, whose text is empty, so it is skipped; a value such
                // as 1.5 parses and sorts between 1 and 2.
                string priorityText = row[code].ToString().Trim();
                if (priorityText.Length > 0 && decimal.TryParse(priorityText, out decimal priority) && priority != 0)
                {
                    if (priorities.ContainsKey(priority))
                        throw new Exception($"Duplicated {kind} Priority Value: {priority} for student: {row["Student_Number"]}");
                    priorities[priority] = code;
                }
            }
            return priorities;
        }

        private bool SaveStudentOptions()
        {
            try
            {
                // EndEdit commits the cell being edited, and EndCurrentEdit pushes the pending row
                // edit into the table so its RowState shows Modified.
                dgvStudentOptions.EndEdit();
                BindingContext[_studentOptions].EndCurrentEdit();
                // All changed rows are read first, so a duplicated rank in any of them throws
                // before any student's stored choices are deleted.
                List<(string, SortedList<decimal, string>, SortedList<decimal, string>)> changes = new List<(string, SortedList<decimal, string>, SortedList<decimal, string>)>();
                foreach (DataRow row in _studentOptions.Rows)
                {
                    if (row.RowState == DataRowState.Modified)
                        changes.Add((row["Student_Number"].ToString(), ReadPriorities(row, _offerOptions.Keys, "Offer Option"), ReadPriorities(row, _combineOptionCodes, "Combine Option")));
                }

                foreach ((string studentNumber, SortedList<decimal, string> options, SortedList<decimal, string> combinations) in changes)
                {
                    // Both kinds are removed before inserting, so combination rows are rewritten
                    // even when only an option cell changed.
                    _studentSelectedOptionBLL.DeleteStudentSelectedOptionsByStudentNumber(studentNumber);
                    _studentSelectedCombineOptionBLL.DeleteStudentSelectedCombineOptionsByStudentNumber(studentNumber);
                    // Ranks are renumbered from 1 in their order.
                    short priority = 1;
                    // Example: ranks 2, 5 and 9 are stored as 1, 2 and 3.
                    foreach (string optionCode in options.Values)
                        _studentSelectedOptionBLL.InsertStudentSelectedOption(studentNumber, optionCode, priority++);

                    // Combinations are kept only for a student who chose the combined option, and
                    // hang on that choice's row.
                    StudentSelectedOption combinedOption = _studentSelectedOptionBLL.GetStudentSelectedOptionsByStudentEnum(studentNumber)
                        .FirstOrDefault(option => _offerOptions[option.OptionCode].Type == OfferOptionType.C);
                    // Without a type C choice, the student's combination cells are not stored.
                    if (combinedOption != null)
                    {
                        short prioritize = 1;
                        foreach (string combineOptionCode in combinations.Values)
                            _studentSelectedCombineOptionBLL.Insert(new StudentSelectedCombineOption(combinedOption.SelectedOptionID, studentNumber, combineOptionCode, prioritize++));
                    }
                }

                SetLastModifiedBy();
                // Reloading rebuilds the grid from stored data, showing the renumbered ranks and
                // clearing DataChanged.
                RefreshStudentOptions();
                return true;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
                // On failure the grid keeps the user's edits, since no reload happens.
                return false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveStudentOptions();
        }

        private void dgvStudentOptions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataChanged = true;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                frmFindStudentAdvanced frmFind = new frmFindStudentAdvanced();
                FrmMain.OpenDialogForm(frmFind);
                if (frmFind.FindStudentResults != null && frmFind.FindStudentResults.Rows.Count > 0)
                {
                    string studentNumber = frmFind.FindStudentResults.Rows[0]["Student_Number"].ToString();
                    foreach (DataGridViewRow row in dgvStudentOptions.Rows)
                    {
                        // Every row is checked; if a number appears twice, the last match ends up
                        // selected and scrolled to the top.
                        if (row.Cells["Student_Number"].Value.ToString() == studentNumber)
                        {
                            dgvStudentOptions.CurrentCell = row.Cells["Student_Number"];
                            dgvStudentOptions.FirstDisplayedScrollingRowIndex = row.Index;
                        }
                    }
                }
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
                // The wizard returns OK only after a successful import; the reload then shows the
                // imported choices and discards unsaved grid edits.
                if (FrmMain.OpenDialogForm(new FrmImportWizard(FrmImportWizard.ImportDataType.StudentSelectedOption)) == DialogResult.OK)
                {
                    RefreshStudentOptions();
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }
    }
}

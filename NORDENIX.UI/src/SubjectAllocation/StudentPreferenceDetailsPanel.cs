/*
 * Shows one student's elective subject preferences in a grid: one row per offered elective
 * subject, with its priority, an optional allocation order, and one column per time block showing
 * assigned students against class capacity. The host assigns the lookup data and BLL objects
 * through the properties before the control loads, because the Load handler builds the columns
 * from them, and then calls RefreshDisplayData for each student. Each block cell's Tag holds a
 * vacancy dictionary, and hidden AssignTo, AssignGroup and Fixed cells hold each row's allocation
 * state. CellFormatting and CellClick read that state to colour cells and to choose which action
 * buttons to show, and the host reads the selection back through GetSelectedSubjectGroupCode and
 * GetVacancyDetails.
 */
using NORDENIX.BLL.Common;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preference;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;
using System.ComponentModel;


namespace NORDENIX.UI.SubjectAllocation
{
    public partial class StudentPreferenceDetailsPanel : UserControl
    {
        /// <summary>
        /// Decides whether the Allocation Order column is created; it is read only when the Load
        /// handler builds the columns, so changing it later does not add or remove that column.
        /// </summary>
        private ApplicationSettingBLL.AllocationMethodType _allocationMethod;
        /// <summary>
        /// Each block becomes one grid column named by its block code, and every row fills one cell
        /// per block, so this must be set before Load and keep the same blocks for later refreshes
        /// and for AdjustPreferenceTableColumnWidth.
        /// </summary>
        private Dictionary<string, Block> _blockDictionary;
        private StudentSelectedOptionBLL _studentSelectedOptionBLL;
        private StudentSelectedCombineOptionBLL _studentSelectedCombineOptionBLL;
        private StudentAllocationResultBLL _studentAllocationResultBLL;
        private SortedList<string, ElectiveSubject> _electiveSubjectSortedListInSubjectCode;
        /// <summary>
        /// Keyed by student number, then by elective subject code; a non-empty string is parsed as
        /// a double and replaces the priority worked out from the student's selected options, while
        /// an empty string leaves the priority blank.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>>
            _studentAssignedSubjectPriorities;
        private SortedList<string, OfferOption> _offerOptionSortedListInSubjectCode;
        private Dictionary<string, List<string>> _combineOptionListDictionaryInSubjectCode;
        private SortedList<string, SubjectGroup> _subjectGroupSortedListInSubjectGroupCode;
        /// <summary>
        /// Assigned student count per subject group code; a group with no entry counts as zero
        /// students.
        /// </summary>
        private Dictionary<string, int> _studentCountDictionaryInSubjectGroupCode;
        /// <summary>
        /// Keyed by subject code, then by student number; read only when the Allocation Order
        /// column exists.
        /// </summary>
        private Dictionary<string, Dictionary<string, StudentAllocationOrderByOption>> _subjectOrderByStudents;
        /// <summary>
        /// Only assigned from outside through LegendPinned; CellFormatting reads its colours for
        /// every row whose Fixed cell is "Y", so it has to be set before such rows are drawn.
        /// </summary>
        private Label lgdPinned;


        // Properties

        [Browsable(false)]
        public ApplicationSettingBLL.AllocationMethodType AllocationMethod
        {
            get { return _allocationMethod; }
            set { _allocationMethod = value; }
        }
        [Browsable(false)]
        public Dictionary<string, Block> BlockDictionary
        {
            get { return _blockDictionary; }
            set { _blockDictionary = value; }
        }
        [Browsable(false)]
        public StudentSelectedOptionBLL StudentSelectedOptionBLL
        {
            get { return _studentSelectedOptionBLL; }
            set { _studentSelectedOptionBLL = value; }
        }
        [Browsable(false)]
        public StudentSelectedCombineOptionBLL StudentSelectedCombineOptionBLL
        {
            get { return _studentSelectedCombineOptionBLL; }
            set { _studentSelectedCombineOptionBLL = value; }
        }
        [Browsable(false)]
        public StudentAllocationResultBLL StudentAllocationResultBLL
        {
            get { return _studentAllocationResultBLL; }
            set { _studentAllocationResultBLL = value; }
        }
        [Browsable(false)]
        public SortedList<string, ElectiveSubject> ElectiveSubjectSortedListInSubjectCode
        {
            get { return _electiveSubjectSortedListInSubjectCode; }
            set { _electiveSubjectSortedListInSubjectCode = value; }
        }
        [Browsable(false)]
        public Dictionary<string, Dictionary<string, string>>
            StudentAssignedSubjectPriorities
        {
            get { return _studentAssignedSubjectPriorities; }
            set { _studentAssignedSubjectPriorities = value; }
        }
        [Browsable(false)]
        public SortedList<string, OfferOption> OfferOptionSortedListInSubjectCode
        {
            get { return _offerOptionSortedListInSubjectCode; }
            set { _offerOptionSortedListInSubjectCode = value; }
        }
        [Browsable(false)]
        public Dictionary<string, List<string>> CombineOptionListDictionaryInSubjectCode
        {
            get { return _combineOptionListDictionaryInSubjectCode; }
            set { _combineOptionListDictionaryInSubjectCode = value; }
        }
        [Browsable(false)]
        public SortedList<string, SubjectGroup> SubjectGroupSortedListInSubjectGroupCode
        {
            get { return _subjectGroupSortedListInSubjectGroupCode; }
            set { _subjectGroupSortedListInSubjectGroupCode = value; }
        }
        [Browsable(false)]
        public Dictionary<string, int> StudentCountDictionaryInSubjectGroupCode
        {
            get { return _studentCountDictionaryInSubjectGroupCode; }
            set { _studentCountDictionaryInSubjectGroupCode = value; }
        }
        [Browsable(false)]
        public Dictionary<string, Dictionary<string, StudentAllocationOrderByOption>> SubjectOrderByStudents
        {
            get { return _subjectOrderByStudents; }
            set { _subjectOrderByStudents = value; }
        }
        [Browsable(false)]
        public Label LegendPinned
        { set { this.lgdPinned = value; } }
        /// <summary>
        /// The buttons are exposed so the host can attach their click handlers; this control itself
        /// only switches their visibility.
        /// </summary>
        [Browsable(false)]
        public Button BtnAllocateSubject
        { get {return btnAllocateSubject;} }
        [Browsable(false)]
        public Button BtnAllocateFixSubject
        { get {return btnAllocateFixSubject;} }
        [Browsable(false)]
        public Button BtnWithdrawSubject
        { get { return btnWithdrawSubject; } }
        [Browsable(false)]
        public Button BtnFixSubject
        { get { return btnFixSubject; } }
        [Browsable(false)]
        public Button BtnUnfixSubject
        { get { return btnUnfixSubject; } }
        [Browsable(false)]
        public Button BtnCancel
        { get { return btnCancel; } }
        /// <summary>
        /// Exposes the legend font colours so other views can colour vacancy and over-quota figures
        /// the same way as this grid.
        /// </summary>
        [Browsable(false)]
        public Color VancancyFontColor
        { get { return lgdWithVancancies.ForeColor; } }
        [Browsable(false)]
        public Color ExceedQuotaFontColor
        { get { return lgdExceedQuota.ForeColor; } }





        // 
        // Constructors
        // 

        public StudentPreferenceDetailsPanel()
        {
            InitializeComponent();

            this.DoubleBuffered = true;
            dgvStudentPreference.SetDoubleBuffered();
        }




        //
        // Methods
        //

        private void StudentAllocationDetailsPanel_Load(object sender, EventArgs e)
        {
            // Columns are built once, from AllocationMethod and BlockDictionary, so both must be
            // assigned before the control is first shown, and RefreshDisplayData can only fill
            // rows after this has run.
            InitializeStudentPreferenceDataGridView();
        }

        private void InitializeStudentPreferenceDataGridView()
        {
            // Every later lookup reads cells by column name, so the optional AllocationOrder
            // column can be left out without shifting any other code.
            DataGridViewTextBoxColumn column;

            // 1st column - subject code (hidden)
            column = new DataGridViewTextBoxColumn();
            column.Name = "SubjectCode";
            column.Visible = false;
            this.dgvStudentPreference.Columns.Add(column);

            // 2nd column - subject name
            column = new DataGridViewTextBoxColumn();
            column.Name = "SubjectName";
            column.HeaderText = "Subject / Module";
            column.FillWeight = 32;
            this.dgvStudentPreference.Columns.Add(column);

            // 3rd column - allocation order
            if (AllocationMethod == ApplicationSettingBLL.AllocationMethodType.BySubjectQueue)
            {
                column = new DataGridViewTextBoxColumn();
                column.Name = "AllocationOrder";
                column.HeaderText = "Allocation Order";
                column.FillWeight = 15;
                this.dgvStudentPreference.Columns.Add(column);
            }

            // 4th column - priority
            column = new DataGridViewTextBoxColumn();
            column.Name = "Priority";
            column.HeaderText = "Priority";
            column.FillWeight = 15;
            this.dgvStudentPreference.Columns.Add(column);

            // Hidden Column - AssignTo
            column = new DataGridViewTextBoxColumn();
            // Holds the block code where the student is allocated for this subject, or "" when
            // none; it is compared with column names to find the allocated cell.
            column.Name = "AssignTo";
            column.Visible = false;
            this.dgvStudentPreference.Columns.Add(column);

            // Hidden Column - AssignGroup
            column = new DataGridViewTextBoxColumn();
            // Holds the subject group code of that allocation; GetSelectedSubjectGroupCode returns
            // it.
            column.Name = "AssignGroup";
            column.Visible = false;
            this.dgvStudentPreference.Columns.Add(column);

            // Column - Fixed
            column = new DataGridViewTextBoxColumn();
            // Holds "Y" or "N"; CellFormatting and CellClick call ToString on it, so every row
            // gets a value in RefreshDisplayData.
            column.Name = "Fixed";
            column.Visible = false;
            this.dgvStudentPreference.Columns.Add(column);

            // Remaining columns - timebock
            foreach (Block block in this.BlockDictionary.Values)
            {
                // Naming the column by block code lets RefreshDisplayData fill it with
                // row.Cells[block.BlockCode] and lets the handlers compare the column name with
                // AssignTo.
                column = new DataGridViewTextBoxColumn();
                column.Name = block.BlockCode;
                column.HeaderText = block.Description.Trim();
                column.FillWeight = 15;
                this.dgvStudentPreference.Columns.Add(column);
            }
        }

        public void RefreshDisplayData(
            string studentNumber,
            string compulsoryTimeBlock)
        {
            // Buttons chosen for a cell of the previous student no longer apply once the rows are
            // rebuilt, so all are hidden first.
            RemoveButtons();

            // Auxiliary data

            Dictionary<int, StudentSelectedOption> studentSelectedOption_InID_Dictionary =
                StudentSelectedOptionBLL.GetDictionaryInSelectedOptionIDByStudent(studentNumber);

            // Selected options are fetched in two indexes: by option code for plain options, and
            // by selected option ID to resolve each combine option back to its parent option.
            Dictionary<string, StudentSelectedOption> studentSelectedOption_InOptionCode_Dictionary =
                StudentSelectedOptionBLL.GetDictionaryInOptionCodeByStudent(studentNumber);

            Dictionary<string, StudentSelectedCombineOption> studentSelectedCombineOption_Dictionary =
                StudentSelectedCombineOptionBLL.GetDictionaryInCombineOptionCodeByStudent(studentNumber);

            // Each tuple pairs a subject group the student is allocated to with whether that
            // allocation is fixed; the block loop checks both flag values with Contains.
            List<(string SubjectGroupCode, bool AssignFixed)> subjectGroupCodesList =
               new List<(string SubjectGroupCode, bool AssignFixed)>(
                   StudentAllocationResultBLL.GetSubjectGroupCodesByStudentWithFixed(studentNumber));

            // Font retaining for selected-cell bold disappear after refresh

            foreach (DataGridViewColumn column in this.dgvStudentPreference.Columns)
            {
                // The compulsory time block's header is made bold and every other header is reset
                // to regular, so a bold header from the previous student does not carry over.
                Font originalHeaderFont =
                    column.HeaderCell.HasStyle ?
                    column.HeaderCell.Style.Font :
                    column.HeaderCell.InheritedStyle.Font;

                if (column.Name == compulsoryTimeBlock)
                {
                    column.HeaderCell.Style.Font = new Font(originalHeaderFont, FontStyle.Bold);
                }
                else
                {
                    column.HeaderCell.Style.Font = new Font(originalHeaderFont, FontStyle.Regular);
                }
            }

            // Display data

            this.dgvStudentPreference.ClearSelection();

            this.dgvStudentPreference.Rows.Clear();

            // Programmatic sort mode lets the Sort call at the end order the rows by Priority,
            // while clicking a header does not sort them automatically.
            foreach (DataGridViewColumn column in this.dgvStudentPreference.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            List<ElectiveSubject> electiveSubjectList =
                new List<ElectiveSubject>(this.ElectiveSubjectSortedListInSubjectCode.Values);

            // Subjects are ordered by Seq, ties broken by subject code; this only sets the
            // insertion order, since the rows are sorted by Priority at the end.
            electiveSubjectList.Sort(
                delegate (ElectiveSubject x, ElectiveSubject y)
                {
                    if (x.Seq != y.Seq)
                        return x.Seq.CompareTo(y.Seq);
                    else
                        return x.ElectiveSubjectCode.CompareTo(y.ElectiveSubjectCode);
                }
            );

            // A student with no entry gets an empty dictionary, so every subject falls back to the
            // priority computed from selected options.
            Dictionary<string, string> subjectAssignedPriorities =
                StudentAssignedSubjectPriorities.GetValueOrDefault(studentNumber, new Dictionary<string, string>());
        


            foreach (ElectiveSubject electiveSubject in electiveSubjectList)
            {
                OfferOption optionOffer = null;

                // Option is not null if the option can be offered in the school and not C option
                // See GetOfferOptionSortedListInSubjectCode
                this.OfferOptionSortedListInSubjectCode.TryGetValue(
                    electiveSubject.ElectiveSubjectCode, out optionOffer);

                // An option record marked as not offered hides the subject even if combine options
                // exist for it.
                if (optionOffer != null && optionOffer.Offer == false) continue;

                // Combine option List is not null if the ME subject can be offerred
                // See GetCombineOptionListDictionaryInSubjectCode

                List<string> combineOptionList = null;

                this.CombineOptionListDictionaryInSubjectCode.TryGetValue(
                    electiveSubject.ElectiveSubjectCode, out combineOptionList);

                // A subject with neither an option record nor a combine option list gets no row.
                if (optionOffer == null && combineOptionList == null) continue;

                // Row add

                int newRowIndex = this.dgvStudentPreference.Rows.Add();
                DataGridViewRow row = this.dgvStudentPreference.Rows[newRowIndex];

                row.Cells["SubjectCode"].Value = electiveSubject.ElectiveSubjectCode;
                row.Cells["SubjectName"].Value = electiveSubject.ShortName;
                row.Cells["AssignTo"].Value = "";
                row.Cells["AssignGroup"].Value = "";
                row.Cells["Fixed"].Value = "N";

                // Allocation order column
                if (dgvStudentPreference.Columns.Contains("AllocationOrder"))
                {
                    string subjectCode = electiveSubject.ElectiveSubjectCode;

                    // A student without an allocation order for this subject gets DBNull, shown as
                    // an empty cell.
                    if (_subjectOrderByStudents.ContainsKey(subjectCode) &&
                        SubjectOrderByStudents[subjectCode].ContainsKey(studentNumber))
                    {
                        row.Cells["AllocationOrder"].Value = SubjectOrderByStudents[subjectCode][studentNumber].AllocationOrder;
                    }
                    else
                    {
                        row.Cells["AllocationOrder"].Value = DBNull.Value;
                    }
                }

                // Priority column
                int priority = int.MaxValue, subPriority = int.MaxValue;
                // Collects every priority that applies to this subject, keyed by number so the
                // display text lists them in ascending order; priority and subPriority start at
                // int.MaxValue to mean nothing found yet.
                SortedDictionary<double, string> sortedPriorities = new SortedDictionary<double, string>();

                // - Option
                if (optionOffer != null)
                {
                    StudentSelectedOption studentSelectedOpion = null;

                    studentSelectedOption_InOptionCode_Dictionary.TryGetValue(
                        optionOffer.OptionCode, out studentSelectedOpion);

                    if (studentSelectedOpion != null)
                    {
                        // A directly selected option has a whole-number priority with no
                        // sub-priority part.
                        priority = studentSelectedOpion.Prioritize;

                        // sortedPriorities for display the priority format style
                        sortedPriorities[priority] = priority.ToString();
                    }
                }

                // - Combine option
                if (combineOptionList != null)
                {
                    foreach (string combineOption in combineOptionList)
                    {
                        StudentSelectedCombineOption studentSelectedCombineOption = null;

                        studentSelectedCombineOption_Dictionary.TryGetValue(
                            combineOption, out studentSelectedCombineOption);

                        if (studentSelectedCombineOption == null) continue;

                        StudentSelectedOption studentSelectedOpion = null;

                        studentSelectedOption_InID_Dictionary.TryGetValue(
                            studentSelectedCombineOption.SelectedOptionID, out studentSelectedOpion);

                        if (studentSelectedOpion == null) continue;

                        // sortedPriorities for display the priority format style
                        double tempSortPriority =
                            studentSelectedOpion.Prioritize +
                            studentSelectedCombineOption.Prioritize / 10.00;

                        // A combine option's priority is its parent option's priority plus a tenth
                        // of the combine option's own priority: parent 3 with combine priority 1
                        // gives 3.1.
                        sortedPriorities[tempSortPriority] = tempSortPriority.ToString();

                        // For display option and sub option priority
                        if (studentSelectedOpion.Prioritize < priority)
                        {
                            // Keeps the lowest parent priority and, on a tie, the lowest combine
                            // priority: entries 3/2 and 3/1 end as priority 3 with sub-priority 1,
                            // while a plain option of 2 keeps priority 2 with no sub-priority.
                            priority = studentSelectedOpion.Prioritize;

                            subPriority = studentSelectedCombineOption.Prioritize;
                        }
                        else if (studentSelectedOpion.Prioritize == priority)
                        {
                            if (studentSelectedCombineOption.Prioritize < subPriority)
                                subPriority = studentSelectedCombineOption.Prioritize;
                        }
                    }
                }

                // - Priority display
                priority = priority == int.MaxValue ? 0 : priority;
                // From here 0 means none; subPriority also stays 0 when the best priority came
                // from a plain option.
                subPriority = subPriority == int.MaxValue ? 0 : subPriority;

                // Get student assigned priority from assigned subject priorities list
                if (subjectAssignedPriorities.ContainsKey(electiveSubject.ElectiveSubjectCode))
                {
                    // An assigned priority string overrides the computed value and is added to the
                    // displayed list; it must parse as a double, since double.Parse is used on it.
                    if (subjectAssignedPriorities[electiveSubject.ElectiveSubjectCode] != "")
                    {
                        row.Cells["Priority"].Value =
                            double.Parse(subjectAssignedPriorities[electiveSubject.ElectiveSubjectCode]);

                        sortedPriorities[double.Parse(subjectAssignedPriorities[electiveSubject.ElectiveSubjectCode])] =
                            subjectAssignedPriorities[electiveSubject.ElectiveSubjectCode];
                    }
                    else
                    {
                        row.Cells["Priority"].Value = null;
                    }
                }
                else
                {
                    // Examples: plain option priority 2 gives 2.0; best combine entry 3 with
                    // sub-priority 1 gives 3.1; nothing selected gives null, handled below.
                    row.Cells["Priority"].Value =
                        priority == 0 ? null : (object)(priority + subPriority / 10.00);
                }

                if (row.Cells["Priority"].Value != null)
                {
                    // The cell keeps its number for sorting, but the format is made only of
                    // escaped literal characters, so the cell shows the list of priorities
                    // instead: 2 and 3.1 give "2\, 3\.1", shown as "2, 3.1", and a 10 becomes
                    // "1\0" so its zero is not read as a digit placeholder.
                    string formatString = String.Join(@"\, ", sortedPriorities.Values);
                    formatString = formatString.Replace(".", @"\.");
                    formatString = formatString.Replace("0", @"\0");
                    row.Cells["Priority"].Style.Format = formatString;
                }
                else
                {
                    // With no priority, double.MaxValue puts the row last in the ascending sort,
                    // and the single-space format shows the cell as blank.
                    row.Cells["Priority"].Value = double.MaxValue;
                    row.Cells["Priority"].Style.Format = " ";
                }


                // Student allocation elective subject group of that elective subject
                foreach (Block block in this.BlockDictionary.Values)
                {
                    // These hold the student's allocation found in this block, if any, for the
                    // current subject.
                    bool assignToGrp = false;
                    bool assignFixed = false;
                    string assignGroup = "";

                    // Vacancy = class capacity - assigned student
                    int electiveSubjectGroupCount = 0;
                    int electiveSubjectClassCapacity = 0;
                    int electiveSubjectAssignedStudentCount = 0;

                    // Dictionary is for classcapacity - assigned student
                    // Key : subjectGroup, Value : vacancies
                    Dictionary<string, int> subjectGroupVacanciesDictionary = new Dictionary<string, int>();

                    // Check each subject group of the elective subject
                    foreach (SubjectGroup subjectGroup in this.SubjectGroupSortedListInSubjectGroupCode.Values)
                    {
                        if (subjectGroup.ElectiveSubjectCode != electiveSubject.ElectiveSubjectCode) continue;

                        // Only groups of this subject in this block count; the cell adds up their
                        // capacities and assigned students.
                        if (subjectGroup.BlockCode != block.BlockCode) continue;

                        electiveSubjectGroupCount += 1;

                        // Get the assigned student count
                        int studentCount = 0;

                        // A group missing from the count dictionary leaves studentCount at 0, so
                        // its vacancy equals its full capacity.
                        if (this.StudentCountDictionaryInSubjectGroupCode.TryGetValue(subjectGroup.SubjectGroupCode, out studentCount))
                        {
                            // If student count > 0
                            electiveSubjectAssignedStudentCount += studentCount;
                        }

                        electiveSubjectClassCapacity += subjectGroup.ClassCapacity;

                        // Save the vacancy : Class Capacity - Assigned Student Count
                        // NOTE - studentCount = 0 if no student is assigned to the elective subject group
                        subjectGroupVacanciesDictionary[subjectGroup.SubjectGroupCode] = subjectGroup.ClassCapacity - studentCount;

                        // If several of this subject's groups in one block match the student's
                        // allocations, the last one in group code order wins.
                        if (subjectGroupCodesList.Contains((subjectGroup.SubjectGroupCode, false)))
                        {
                            assignToGrp = true;
                            assignGroup = subjectGroup.SubjectGroupCode;
                            assignFixed = false;
                        }
                        else if (subjectGroupCodesList.Contains((subjectGroup.SubjectGroupCode, true)))
                        {
                            assignToGrp = true;
                            assignGroup = subjectGroup.SubjectGroupCode;
                            assignFixed = true;
                        }
                    }

                    // One line display
                    if (assignFixed) row.Cells["Fixed"].Value = "Y";

                    // Under the empty-string key goes the block total, capacity minus assigned
                    // over all of this subject's groups here: capacities 30 and 25 with 28 and 29
                    // students give -2, over quota. CellFormatting and CellClick read only this
                    // key.
                    subjectGroupVacanciesDictionary[""] = electiveSubjectClassCapacity - electiveSubjectAssignedStudentCount;

                    var column = row.Cells[block.BlockCode];
                    if (electiveSubjectGroupCount > 0)
                    {
                        // Cell Value
                        column.Style.Format = "0/" + electiveSubjectClassCapacity.ToString().Replace("0", @"\0");
                        // The format "0/" plus the capacity, with its zeros escaped, shows
                        // assigned over capacity: 25 assigned with capacity 30 uses "0/3\0" and
                        // shows "25/30"; unescaped, the 0 in 30 would act as a digit placeholder.
                        column.Value = electiveSubjectAssignedStudentCount;
                        // A non-null Tag marks the cell as a subject group cell; the formatting,
                        // click and selection methods all treat a null Tag as a cell with nothing
                        // to act on.
                        column.Tag = subjectGroupVacanciesDictionary;

                        // If the student has allocated to this elective subject (the cell display as yellow) :
                        // Suppose the student are in elective subject group E1, but the student are allocated to E2,
                        // then the E2 will be highlighted (Yellow)
                        if (assignToGrp)
                        {
                            // If the student is allocated in more than one block, the later block
                            // in BlockDictionary order overwrites AssignTo and AssignGroup. Once a
                            // fixed allocation is found, Fixed stays "Y" for the row.
                            row.Cells["AssignTo"].Value = block.BlockCode;
                            row.Cells["AssignGroup"].Value = assignGroup;
                        }
                    }
                    else
                    {
                        column.Value = null;
                        column.Tag = null;  // will be no Cell_Click event raised for the cell

                    }
                }
            }

            // Sorting uses the numeric Priority value, not its shown text, so the lowest priority
            // comes first and rows without a priority come last.
            this.dgvStudentPreference.Sort(
                this.dgvStudentPreference.Columns["Priority"],
                System.ComponentModel.ListSortDirection.Ascending);

            this.dgvStudentPreference.ClearSelection();
        }

        public void RemoveButtons()
        {
            btnAllocateSubject.Visible = false;
            btnWithdrawSubject.Visible = false;
            btnFixSubject.Visible = false;
            btnUnfixSubject.Visible = false;
            btnAllocateFixSubject.Visible = false;
        }

        /// <summary>
        /// Only fill weights change; the AllocationOrder column keeps its weight, and every block
        /// in _blockDictionary must already have a column, so this works only after Load.
        /// </summary>
        public void AdjustPreferenceTableColumnWidth()
        {
            dgvStudentPreference.Columns["SubjectName"].FillWeight = 30;
            dgvStudentPreference.Columns["Priority"].FillWeight = 16;

            foreach (var block in _blockDictionary.Values)
            {
                dgvStudentPreference.Columns[block.BlockCode].FillWeight = 14;
            }
        }

        /// <summary>
        /// Returns the row's AssignGroup, the group the student is allocated to for that subject,
        /// not the group of the selected block cell; it is "" when the row has no allocation and
        /// null unless exactly one cell with a group Tag is selected.
        /// </summary>
        public string GetSelectedSubjectGroupCode()
        {
            //  One Cell Selected
            if (dgvStudentPreference.SelectedCells.Count != 1)
                return null;

            DataGridViewCell cell = dgvStudentPreference.SelectedCells[0];

            if (cell.Tag == null)
                return null;

            return dgvStudentPreference.Rows[cell.RowIndex].Cells["AssignGroup"].Value.ToString();
        }

        /// <summary>
        /// Returns the selected cell's own Tag dictionary, vacancy per subject group code in that
        /// block plus the block total under the empty-string key, or null under the same conditions
        /// as GetSelectedSubjectGroupCode.
        /// </summary>
        public Dictionary<string, int> GetVacancyDetails()
        {
            // One Cell Selected
            if (dgvStudentPreference.SelectedCells.Count != 1)
                return null;

            DataGridViewCell cell = dgvStudentPreference.SelectedCells[0];

            if (cell.Tag == null)
                return null;

            return (Dictionary<string, int>)cell.Tag;
        }

        private void dgvStudentPreference_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells arrive with index -1 and have no row data to read.
            if (e.RowIndex < 0) return;

            if (e.ColumnIndex < 0) return;

            bool fixedbyTeacher = ((dgvStudentPreference.Rows[e.RowIndex].Cells["Fixed"].Value.ToString() == "Y") ? true : false);

            // Cells without a Tag, such as the subject name, the priority and blocks where the
            // subject has no group, only take the pinned colours, and only on fixed rows.
            if (dgvStudentPreference.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag == null)
            {
                if (fixedbyTeacher)
                {
                    e.CellStyle.BackColor = lgdPinned.BackColor;
                    e.CellStyle.ForeColor = lgdPinned.ForeColor;
                }
                return;
            }

            // The allocated cell is the block column whose name equals the row's AssignTo value.
            bool isSelected = dgvStudentPreference.Rows[e.RowIndex].Cells["AssignTo"].Value.ToString() ==
                dgvStudentPreference.Columns[e.ColumnIndex].Name;

            int vacancy = ((Dictionary<string, int>)dgvStudentPreference.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag)[""];

            if (isSelected)
            {
                // For the allocated cell a vacancy of exactly 0 still counts as within quota; only
                // a negative total uses the exceeded-quota colours.
                if (vacancy >= 0)
                {
                    e.CellStyle.BackColor = this.lgdAllocationWithVacancies.BackColor;
                    e.CellStyle.ForeColor = this.lgdAllocationWithVacancies.ForeColor;
                }
                else
                {
                    e.CellStyle.BackColor = this.lgdAllocationWithExceedQuota.BackColor;
                    e.CellStyle.ForeColor = this.lgdAllocationWithExceedQuota.ForeColor;
                }
                return;
            }
            else
            {
                // Other cells of a fixed row get the pinned background but keep the vacancy font
                // colour, and a vacancy of exactly 0 keeps the default font colour.
                if (fixedbyTeacher)
                {
                    e.CellStyle.BackColor = lgdPinned.BackColor;
                }
                if (vacancy > 0)
                {
                    e.CellStyle.ForeColor = this.lgdWithVancancies.ForeColor;
                }
                else if (vacancy < 0)
                {
                    e.CellStyle.ForeColor = this.lgdExceedQuota.ForeColor;
                }
            }
        }

        private void dgvStudentPreference_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Same header guard as CellFormatting; the branches below set the visibility of all
            // five action buttons for every cell with a group Tag.
            if (e.RowIndex < 0) return;

            if (e.ColumnIndex < 0) return;

            // Tag is null if the elective subject group for the selected cell is not offered
            if (dgvStudentPreference.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag == null)
            {
                // Button not available for selection at this moment
                btnAllocateSubject.Visible = false;
                btnWithdrawSubject.Visible = false;
                btnFixSubject.Visible = false;
                btnUnfixSubject.Visible = false;
                btnAllocateFixSubject.Visible = false;
                return;
            }

            string assignTo = dgvStudentPreference.Rows[e.RowIndex].Cells["AssignTo"].Value.ToString();
            // Both values are read as strings, so AssignTo and Fixed must be set for every row.
            bool fixedbyteacher = (dgvStudentPreference.Rows[e.RowIndex].Cells["Fixed"].Value.ToString() == "Y") ? true : false;

            // Selected cell is the assigned cell in one line
            if (assignTo == dgvStudentPreference.Columns[e.ColumnIndex].Name)
            {
                // A student is assigned to the selected elective subject group - shown in one line

                // List(or Allocate Subject) button is not applicable
                btnAllocateSubject.Visible = false;
                btnAllocateFixSubject.Visible = false;

                // Withdraw button is applicable
                btnWithdrawSubject.Visible = true;

                // Fix / Unfix Subject button
                if (fixedbyteacher)
                {
                    // Teacher has fixed the student on the subject group - can only unfix the subject / module
                    btnUnfixSubject.Visible = true;
                    // Exactly one of Fix and Unfix is shown, chosen by the row's Fixed flag, and
                    // Withdraw is offered only on the allocated cell.
                    btnFixSubject.Visible = false;
                }
                else
                {
                    // Teacher hasn't fixed the student on the subject group - can only fix the subject / module
                    btnUnfixSubject.Visible = false;
                    btnFixSubject.Visible = true;
                }
            }
            // Check label type (No Vacancy or Not)
            else if (((Dictionary<string, int>)dgvStudentPreference.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag)[""] > 0)
            {
                // Show applicable button for (Label color : What colour does elective subject group has vacancy)
                btnAllocateSubject.Visible = true;
                // A cell with vacancies and a full or over-quota cell show the same buttons, so
                // allocating past the quota is allowed; the vacancy only changes colours.
                btnAllocateFixSubject.Visible = true;
                btnWithdrawSubject.Visible = false;
                btnFixSubject.Visible = false;
                btnUnfixSubject.Visible = false;
            }
            else
            {
                // If the elective subject group doesn't have vacancy, allow user to choose to classify the student to the group
                btnAllocateSubject.Visible = true;
                btnAllocateFixSubject.Visible = true;

                // Other buttons are not applicable at the moment
                btnWithdrawSubject.Visible = false;
                btnFixSubject.Visible = false;
                btnUnfixSubject.Visible = false;
            }
        }
    }
}

/*
 * Builds the screen that lists every student with the subject allocated in each block, lets the
 * user filter students by subject, and shows one student's options in a side panel. The
 * constructor reads settings, blocks, subjects, subject groups, options and preferences once
 * through the BLL objects. It hands many of those same collections to pnlStudentPreferenceDetails,
 * so later refills change them in place and the panel sees the new contents.
 * RefreshAllStudentDataGridView turns allocation results into one DataTable row per student and
 * binds a copy to dgvAllStudents, whose filter, click and formatting handlers then work on that
 * copy. When Shown finds no subject group placed in a block, it deletes the results, clears the
 * satisfaction rate and disables the screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORDENIX.BLL.Main;
using NORDENIX.MODEL.SubjectAllocation;

namespace NORDENIX.UI.SubjectAllocation
{
    public partial class FrmAllocateSubjectsToStudents : BaseForm
    {
        #region properties

        //  Business Logic BLL
        private ApplicationSettingBLL _applicationSettingBLL;

        /// <summary>
        /// Each BLL object is created once in the constructor. The student option, combined option
        /// and allocation result ones are also handed to pnlStudentPreferenceDetails, so the form
        /// and the panel work through the same instances.
        /// </summary>
        private NORDENIX.BLL.StudentInformation.StudentParticularBLL _studentParticularBLL;
        private NORDENIX.BLL.Main.SubjectGroupBLL _subjectGroupBLL;
        private NORDENIX.BLL.Preparation.ElectiveSubjectBLL _electiveSubjectBLL;
        private NORDENIX.BLL.Preparation.OfferOptionBLL _offerOptionBLL;
        private NORDENIX.BLL.Preparation.CombineOptionTreeBLL _combineOptionTreeBLL;
        private NORDENIX.BLL.SubjectAllocation.StudentAllocationResultBLL _studentAllocationResultBLL;
        private NORDENIX.BLL.Main.BlockBLL _blockBLL;
        private NORDENIX.BLL.StudentOptions.StudentSelectedOptionBLL _studentSelectedOptionBLL;
        private NORDENIX.BLL.StudentOptions.StudentSelectedCombineOptionBLL _studentSelectedCombineOptionBLL;
        private NORDENIX.BLL.SubjectAllocation.StudentAllocationOrderBLL _studentAllocationOrderBLL;

        //  Model Lists
        private List<(int Seq, string ShortName, string SubjectCode)> _subjectOptions;  //  for subject filtering

        //  Config variables
        private int _allocationOrderWidth;

        /// <summary>
        /// Read together with _allocationOrderWidth from the grid's column widths on the first
        /// refresh, while _allocationOrderWidth is still zero.
        /// </summary>
        private int _priorityWidth;

        //  temporary variables
        private Dictionary<string, Dictionary<string, StudentAllocationOrderByOption>> _subjectOrderByStudents;  //  subject_code, student_number, student_order

        /// <summary>
        /// Keyed by option code: the constructor looks each key up in _sortedListInOptionCode and
        /// regroups the orders by that option's subject code into _subjectOrderByStudents.
        /// </summary>
        private Dictionary<string, List<StudentAllocationOrderByOption>> _studentOrders; //  student_number, <order>

        /// <summary>
        /// Read once in the constructor; each refresh uses it to turn a student's selected option
        /// codes into subject codes for the filter string.
        /// </summary>
        private SortedList<string, MODEL.Preparation.OfferOption> _sortedListInOptionCode; //  option_code, OfferOption
        /// <summary>
        /// Read once in the constructor; the rows of the student table come from
        /// GetStudentParticularsAsEnum on each refresh instead.
        /// </summary>
        private SortedList<string, MODEL.Preparation.StudentParticular> _studentSortedList;  //  student_number, Student

        /// <summary>
        /// Read with the indexer when the subject list and the block cells are built, so a subject
        /// group whose subject code is missing here throws KeyNotFoundException there.
        /// </summary>
        private SortedList<string, MODEL.Preparation.ElectiveSubject> _electiveSubjectSortedListInSubjectCode;    //  subject_code, ElectiveSubject
        private SortedList<string, MODEL.Preparation.OfferOption> _offerOptionSortedListInSubjectCode;    //  subject_code, OfferOption
        /// <summary>
        /// Stored only to be handed to the details panel, together with
        /// _offerOptionSortedListInSubjectCode.
        /// </summary>
        private Dictionary<string, List<string>> _combineOptionListDictionaryInSubjectCode; //  combine_subject_code, subject_code

        /// <summary>
        /// A subject group ties a subject to a block. Groups whose BlockCode is null or empty are
        /// left out of the subject filter list and of the block cells.
        /// </summary>
        private SortedList<string, MODEL.Main.SubjectGroup> _subjectGroupSortedListInSubjectGroupCode;  //  subject_group_code, Subject Group
        /// <summary>
        /// Its keys become both grid column names and DataTable column names, which is how block
        /// cells are found by block code.
        /// </summary>
        private Dictionary<string, MODEL.Main.Block> _blockDictionary;  //  block_code, Block

        /// <summary>
        /// The details panel holds this same instance, so each refresh clears and refills it in
        /// place instead of assigning a new dictionary.
        /// </summary>
        private Dictionary<string, int> _studentCountDictionaryInSubjectGroupCode;  //  subject_group_code, no. of students

        /// <summary>
        /// Student number to the options that student chose; each refresh reads it to put the
        /// chosen subjects into the filter string.
        /// </summary>
        private Dictionary<string, List<MODEL.Preference.StudentSelectedOption>> _selectedOptionsInStudentOrderByPriority;
        private Dictionary<string, List<MODEL.Preference.StudentSelectedCombineOption>> _selectedCombinedOptionsInStudentByPriority;

        /// <summary>
        /// Refilled per student on each refresh from GetBlockPriorties; the details panel holds
        /// this same instance.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _studentAssignedSubjectPriorities; //  student_number, subject_code, subject_priority
        /// <summary>
        /// Created empty in the constructor and exposed through StudentAssignedRefinedPriorities.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> _studentAssignedRefinedPriorities; //  student_number, block_code, refined_priority

        /// <summary>
        /// Read once in the constructor. It decides which legends, panels and buttons are visible
        /// and whether the Priority column is shown, and it is passed on to the details panel.
        /// </summary>
        private ApplicationSettingBLL.AllocationMethodType _allocationMethod;

        /// <summary>
        /// Both settings are taken from the application setting BLL once, when the form is built.
        /// </summary>
        private MODEL.Main.ApplicationSetting _currentSatisfactionRate;
        private MODEL.Main.ApplicationSetting _currentRating;

        /// <summary>
        /// The full sorted student table. dgvAllStudents is bound to a copy, so filtering the grid
        /// changes neither this table's rows nor its view.
        /// </summary>
        private DataTable _dtAllStudents;

        /// <summary>
        /// Set by SelectionChanged and reset by each cell click. A click that finds it still false
        /// hit the row that was already chosen.
        /// </summary>
        private bool dgvAllStudents_selectionHasChanged;
        private bool dgvSubjectGroup_selectionHasChanged;
        #endregion

        #region controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel pnlTotalNumberOfStudents;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXSummaryField txtTotalNumberOfStudents;
        private System.Windows.Forms.Label lblTotalNumberOfStudents;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton tsbtnExport;
        private System.Windows.Forms.Button button2;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton tsbtnImport;
        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXAdvancedDataGridView dgvAllStudents;
        private System.Windows.Forms.TableLayoutPanel pnlStudentList;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvStudentAllocationOrder;
        private System.Windows.Forms.Label lblNumberOfStudentsFiltered;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXSummaryField txtNumberOfStudentsFiltered;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXHighlightedButton tsbtnGenerateAllocationResult;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton tsbtnClearAllocationResult;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton nordenixFunctionButton1;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton nordenixFunctionButton2;
        private NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXMultiSelectComboBox cbSubjectSelected;
        private System.Windows.Forms.TableLayoutPanel pnlSelectSubject;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton tsbtnPrint;
        private System.Windows.Forms.FlowLayoutPanel pnlMainTBLegendOverallRanking;
        /// <summary>
        /// Cell formatting copies this legend's back colour to the allocated-count cell, so the
        /// legend and the cells it explains share one colour.
        /// </summary>
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend lgdInsufficientAllocated;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend lgdNotInTopPriority;
        private System.Windows.Forms.Label label2;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend lgdComBlockNotAllocated;
        private System.Windows.Forms.TableLayoutPanel pnlStudentAllocation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel7;
        private System.Windows.Forms.Label lblAlgorithmChoiceHeader;
        private System.Windows.Forms.Label lblGroupDistributionHeader;
        private System.Windows.Forms.Label lblCompulsoryBlockHeader;
        private System.Windows.Forms.Label lblAlgorithmChoice;
        private System.Windows.Forms.Label lblGroupDistribution;
        private System.Windows.Forms.Label lblCompulsoryBlock;
        private System.Windows.Forms.ToolTip ttpChoiceDesc;
        private System.Windows.Forms.TableLayoutPanel pnlFunctionButtons;
        private System.Windows.Forms.TableLayoutPanel pnlMainTBLegendSubjectRanking;
        private System.Windows.Forms.FlowLayoutPanel pnlMainTBLegendC1R2SR;
        private System.Windows.Forms.Label label12;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend nordenixLegend4;
        private System.Windows.Forms.FlowLayoutPanel pnlMainTBLegendC1R1SR;
        private System.Windows.Forms.Label label10;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend nordenixLegend2;
        private System.Windows.Forms.Label label11;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend nordenixLegend3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lgdSelectedSubject;
        private System.Windows.Forms.FlowLayoutPanel pnlMainTBLegendC2R2SR;
        private System.Windows.Forms.FlowLayoutPanel pnlMainTBLegendC2R1SR;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvSubjectGroup;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvSubjectGroup;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.FlowLayoutPanel pnlButtonPanelSR;
        /// <summary>
        /// EnableAllocateWithdrawnButtons enables this button and btnWithdrawSubjectSR only while
        /// exactly one student row and one subject-group row are selected.
        /// </summary>
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnAllocateSubjectSR;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnWithdrawSubjectSR;
        private StudentPreferenceDetailsPanel pnlStudentPreferenceDetails;
        private System.Windows.Forms.TableLayoutPanel pnlRecalculateSatRate;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnRecalculate;
        private System.Windows.Forms.Label lblTopPriorities;
        private System.Windows.Forms.Label lblAllOptions;
        private System.ComponentModel.BackgroundWorker bgCalculateWorker;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnShowSubjectList;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnHideSubjectList;
        /// <summary>
        /// Passed to the details panel as LegendPinned; its back colour also marks fixed subjects
        /// in the student table.
        /// </summary>
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend lgdPinned;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.FlowLayoutPanel pnlMainTBLegendOREx;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend nordenixLegend7;
        private System.Windows.Forms.Label label9;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend nordenixLegend6;
        private System.Windows.Forms.Label label8;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend nordenixLegend5;
        private System.Windows.Forms.Label label7;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXLegend nordenixLegend1;
        private System.Windows.Forms.Label label6;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnShowSubjectListEx;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton tsbtnToFixUnfix;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnImproveAllocationResults;
        #endregion

        /// <summary>
        /// These accessors hand out the form's own collections and settings rather than copies, so
        /// anything changed through them shows on this form too.
        /// </summary>
        public SortedList<string, MODEL.Preparation.ElectiveSubject> ElectiveSubjectSortedListInSubjectCode() { return _electiveSubjectSortedListInSubjectCode; }

        public SortedList<string, MODEL.Preparation.OfferOption> OfferOptionSortedListInSubjectCode() { return _offerOptionSortedListInSubjectCode; }

        public SortedList<string, MODEL.Main.SubjectGroup> SubjectGroupSortedListInSubjectGroupCode() { return _subjectGroupSortedListInSubjectGroupCode; }

        public Dictionary<string, MODEL.Main.Block> BlockDictionary() { return _blockDictionary; }

        public Dictionary<string, List<MODEL.Preference.StudentSelectedOption>> SelectedOptionsInStudentOrderByPriority() { return _selectedOptionsInStudentOrderByPriority; }

        public Dictionary<string, List<MODEL.Preference.StudentSelectedCombineOption>> SelectedCombinedOptionsInStudentByPriority() { return _selectedCombinedOptionsInStudentByPriority; }

        public Dictionary<string, Dictionary<string, string>> StudentAssignedSubjectPriorities() { return _studentAssignedSubjectPriorities; }

        public Dictionary<string, Dictionary<string, int>> StudentAssignedRefinedPriorities() { return _studentAssignedRefinedPriorities; }

        public DataTable DtAllStudents() { return _dtAllStudents; }

        public Dictionary<string, List<StudentAllocationOrderByOption>> StudentOrders() { return _studentOrders; }

        public SortedList<string, MODEL.Preparation.OfferOption> SortedListInOptionCode() { return _sortedListInOptionCode; }

        public ApplicationSettingBLL.AllocationMethodType AllocationMethod() { return _allocationMethod; }

        protected override bool IsInEditMode
        {
            get { return false; }
        }

        #region constructors
        /// <summary>
        /// Order matters here. _allocationMethod and _blockDictionary are read before the grids are
        /// set up, because the Priority column's visibility and the block columns come from them.
        /// The elective subject and subject group lists must exist before the subject filter list
        /// is built from them.
        /// </summary>
        public FrmAllocateSubjectsToStudents()
        {
            InitializeComponent();
            SetDoubleBuffering();
            this.nordenixBreadcrumb1.ParentBaseForm = this;

            #region initialize BLL
            _applicationSettingBLL = new ApplicationSettingBLL();
            _studentParticularBLL = new NORDENIX.BLL.StudentInformation.StudentParticularBLL();
            _subjectGroupBLL = new NORDENIX.BLL.Main.SubjectGroupBLL();
            _offerOptionBLL = new NORDENIX.BLL.Preparation.OfferOptionBLL();
            _electiveSubjectBLL = new NORDENIX.BLL.Preparation.ElectiveSubjectBLL();
            _combineOptionTreeBLL = new NORDENIX.BLL.Preparation.CombineOptionTreeBLL();
            _studentAllocationResultBLL = new NORDENIX.BLL.SubjectAllocation.StudentAllocationResultBLL();
            _blockBLL = new NORDENIX.BLL.Main.BlockBLL();
            _studentSelectedOptionBLL = new NORDENIX.BLL.StudentOptions.StudentSelectedOptionBLL();
            _studentSelectedCombineOptionBLL = new NORDENIX.BLL.StudentOptions.StudentSelectedCombineOptionBLL();
            _studentAllocationOrderBLL = new NORDENIX.BLL.SubjectAllocation.StudentAllocationOrderBLL();
            #endregion

            #region initialize dictionary
            _studentAssignedSubjectPriorities = new Dictionary<string, Dictionary<string, string>>();
            _studentAssignedRefinedPriorities = new Dictionary<string, Dictionary<string, int>>();
            _studentCountDictionaryInSubjectGroupCode = new Dictionary<string, int>();
            #endregion

            _allocationMethod = _applicationSettingBLL.GetAllocationMethod();
            _currentSatisfactionRate = _applicationSettingBLL.CurrentSatisfactionRate;
            _currentRating = _applicationSettingBLL.CurrentRating;

            #region Method 1 controls
            ReloadSatsifactionRate();

            // These orders are grouped by option code; the loop below regroups them as subject
            // code, then student number, then that student's order.
            _studentOrders = _studentAllocationOrderBLL.GetStudentAllocationOrderDictionaryByOption();

            _subjectOrderByStudents = new Dictionary<string, Dictionary<string, StudentAllocationOrderByOption>>();
            _sortedListInOptionCode = _offerOptionBLL.GetSortedListInOptionCode();
            foreach (string studentOrderOptionCode in _studentOrders.Keys)
            {
                // Option codes missing from the option list, and options of type C, are left out.
                // Each kept option's orders are filed under its elective subject code.
                if (_sortedListInOptionCode.ContainsKey(studentOrderOptionCode) && _sortedListInOptionCode[studentOrderOptionCode].Type != MODEL.Preparation.OfferOptionType.C)
                {
                    string subjectCode = _sortedListInOptionCode[studentOrderOptionCode].ElectiveSubjectCode;
                    _subjectOrderByStudents[subjectCode] = new Dictionary<string, StudentAllocationOrderByOption>();
                    foreach (StudentAllocationOrderByOption studentOrderByOption in _studentOrders[studentOrderOptionCode])
                    {
                        // Within one option, a student number seen twice keeps the last order
                        // read.
                        _subjectOrderByStudents[subjectCode][studentOrderByOption.StudentNumber] = studentOrderByOption;
                    }
                }
            }
            #endregion
            //change labels based on method hidden controls
            if (_allocationMethod == ApplicationSettingBLL.AllocationMethodType.BySubjectQueue)
            {
                ShowMainLegendOverallRankingAlightLeft(true);  //  red box and yellow box
                ShowMainLegendOverallRankingAlightLeft(false);  //  red box and yellow box

                // Under the subject-queue method, one student row is selected at a time, the
                // subject-group table starts hidden, and the button that shows it is visible.
                this.pnlButtonPanelSR.Visible = false;
                ShowSubjectListPanel(false);
                this.dgvAllStudents.MultiSelect = false;

                this.lblAlgorithmChoiceHeader.Visible = false;
                this.lblAlgorithmChoice.Visible = false;
                this.btnShowSubjectList.Visible = true;
            }
            else
            {
                // Under any other method, the S and R legends, the subject-group table and its
                // show button are hidden, several students may be selected, and the algorithm
                // choice is shown.
                ShowMainLegendOverallRankingAlightLeft(true);  //  red box and yellow box
                ShowMainLegendOverallRankingAlightLeft(false); //  red box and yellow box

                //hide S & R labels in legend
                this.pnlMainTBLegendC1R1SR.Visible = false;
                this.pnlMainTBLegendC1R2SR.Visible = false;
                this.pnlMainTBLegendC2R1SR.Visible = false;
                this.pnlMainTBLegendC2R2SR.Visible = false;

                //hide select subject and highlight subject button
                this.pnlButtonPanelSR.Visible = false;
                ShowSubjectTablePanel(false);

                //hide show subject list button
                this.btnShowSubjectList.Visible = false;

                //multiselect yes
                this.dgvAllStudents.MultiSelect = true;

                this.lblAlgorithmChoiceHeader.Visible = true;
                this.lblAlgorithmChoice.Visible = true;
            }

            #region BLOCK dictionary
            _blockDictionary = _blockBLL.GetDictionary();
            #endregion

            #region data grid view
            // The grids are set up only after _blockDictionary and _allocationMethod are known.
            // InitializeAllStudentDataGridView adds one column per block and sets the Priority
            // column by method.
            InitializeAllStudentDataGridView();
            InitializeSubjectGroupDataGridView();
            #endregion

            #region SortedList
            _electiveSubjectSortedListInSubjectCode = _electiveSubjectBLL.GetSortedList();
            _subjectGroupSortedListInSubjectGroupCode = _subjectGroupBLL.GetSortedList();
            #endregion

            #region Subject List Combobox
            this._subjectOptions = new List<(int, string, string)>();

            // The first entry stands for all subjects; its Seq of -1 keeps it first after sorting
            // as long as every subject's Seq is larger.
            this._subjectOptions.Add((-1, "All", "All"));

            // Each subject group placed in a block adds an entry for its subject. A subject in
            // several blocks is added several times until Distinct removes the repeated tuples.
            foreach (string subjectGroupCode in this._subjectGroupSortedListInSubjectGroupCode.Keys)
            {
                string subjectCode = this._subjectGroupSortedListInSubjectGroupCode[subjectGroupCode].ElectiveSubjectCode;
                string BlockCode = this._subjectGroupSortedListInSubjectGroupCode[subjectGroupCode].BlockCode;
                if (BlockCode != null && BlockCode != "")
                {
                    MODEL.Preparation.ElectiveSubject electiveSubject = this._electiveSubjectSortedListInSubjectCode[subjectCode];

                    this._subjectOptions.Add((electiveSubject.Seq, electiveSubject.ShortName, electiveSubject.ElectiveSubjectCode));
                }
            }

            this._subjectOptions = this._subjectOptions.Distinct().ToList();
            // Tuples sort by Seq, then ShortName, then SubjectCode. The combo items follow this
            // order, so item i of cbSubjectSelected is _subjectOptions[i], which the filter
            // handler relies on.
            this._subjectOptions.Sort();

            foreach ((int Seq, string ShortName, string SubjectCode) subjectOption in _subjectOptions)
            {
                // Names are shown with three leading spaces; the filter takes subject codes from
                // _subjectOptions by index, never from this text.
                this.cbSubjectSelected.Items.Add("   " + subjectOption.ShortName);
            }

            // Item 0 is made the select-all entry and starts ticked.
            this.cbSubjectSelected.SelectAllItemIndex = 0;
            (this.cbSubjectSelected.CheckBoxItems[0]).Checked = true;
            #endregion

            #region student preference dictionaries
            // These collections are read before the panel is set up below, because the panel takes
            // references to them.
            _selectedOptionsInStudentOrderByPriority = this._studentSelectedOptionBLL.DictionaryInStudentOrderByPriority;
            _selectedCombinedOptionsInStudentByPriority = this._studentSelectedCombineOptionBLL.GetDictionaryInStudentByPriority();
            _studentSortedList = _studentParticularBLL.GetSortedList();
            _offerOptionSortedListInSubjectCode = this._offerOptionBLL.GetSortedListInSubjectCode();
            _combineOptionListDictionaryInSubjectCode = this._combineOptionTreeBLL.GetCombineOptionListDictionary();
            #endregion

            #region set control pnlAllocationDetails properties
            // The panel receives references, not copies, of these collections and BLL objects, so
            // changes this form makes in place are seen by the panel.
            this.pnlStudentPreferenceDetails.AllocationMethod = this._allocationMethod;
            this.pnlStudentPreferenceDetails.BlockDictionary = this._blockDictionary;

            this.pnlStudentPreferenceDetails.StudentSelectedOptionBLL = this._studentSelectedOptionBLL;
            this.pnlStudentPreferenceDetails.StudentSelectedCombineOptionBLL = this._studentSelectedCombineOptionBLL;
            this.pnlStudentPreferenceDetails.StudentAllocationResultBLL = this._studentAllocationResultBLL;

            this.pnlStudentPreferenceDetails.ElectiveSubjectSortedListInSubjectCode = this._electiveSubjectSortedListInSubjectCode;
            this.pnlStudentPreferenceDetails.StudentAssignedSubjectPriorities = this._studentAssignedSubjectPriorities;

            this.pnlStudentPreferenceDetails.OfferOptionSortedListInSubjectCode = this._offerOptionSortedListInSubjectCode;
            this.pnlStudentPreferenceDetails.CombineOptionListDictionaryInSubjectCode = this._combineOptionListDictionaryInSubjectCode;

            this.pnlStudentPreferenceDetails.SubjectGroupSortedListInSubjectGroupCode = this._subjectGroupSortedListInSubjectGroupCode;

            this.pnlStudentPreferenceDetails.StudentCountDictionaryInSubjectGroupCode = this._studentCountDictionaryInSubjectGroupCode;
            this.pnlStudentPreferenceDetails.SubjectOrderByStudents = this._subjectOrderByStudents;

            this.pnlStudentPreferenceDetails.LegendPinned = this.lgdPinned;

            // The panel's buttons are handled by this form's click handlers, so allocation and
            // fixing actions run here even though the buttons sit in the panel.
            this.pnlStudentPreferenceDetails.BtnWithdrawSubject.Click += new EventHandler(this.btnWithdrawSubject_Click);
            this.pnlStudentPreferenceDetails.BtnAllocateSubject.Click += new EventHandler(this.btnAllocateSubject_Click);
            this.pnlStudentPreferenceDetails.BtnAllocateFixSubject.Click += new EventHandler(this.btnAllocateFixSubject_Click);
            this.pnlStudentPreferenceDetails.BtnFixSubject.Click += new EventHandler(this.btnFixSubject_Click);
            this.pnlStudentPreferenceDetails.BtnUnfixSubject.Click += new EventHandler(this.btnUnfixSubject_Click);
            this.pnlStudentPreferenceDetails.BtnCancel.Click += new EventHandler(this.btnCancel_Click);
            #endregion
        }
        #endregion

        #region load

        private void FrmAllocateSubjectsToStudents_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Looks for any subject group placed in a block. When there is none, allocation results
        /// are deleted and the satisfaction rate is cleared before the display refreshes.
        /// </summary>
        private void FrmAllocateSubjectsToStudents_Shown(object sender, EventArgs e)
        {
            try
            {
                bool hasBlockCode = false;
                foreach (MODEL.Main.SubjectGroup subjectGroup in this._subjectGroupSortedListInSubjectGroupCode.Values)
                {
                    if (subjectGroup.BlockCode != null && subjectGroup.BlockCode.Length > 0)
                    {
                        hasBlockCode = true;
                        break;
                    }
                }

                if (!hasBlockCode)
                {
                    this._studentAllocationResultBLL.DeleteAll(true, false);
                    this._applicationSettingBLL.UpdateSatisfactionRate(null, null);
                }

                this.RefreshAllocationResultDisplay();
                // The error is raised only after the refresh, so the emptied results are on screen
                // when the catch block shows the message.
                if (!hasBlockCode)
                {
                    throw new NORDENIXExclamationException("Err0515");
                }
            }
            catch (Exception ex)
            {
                // Any failure here, the missing-block case included, disables the function
                // buttons, the subject filter and the student grid, leaving the screen read-only.
                this.ShowMessageBox(ex);
                this.pnlFunctionButtons.Enabled = false;
                this.cbSubjectSelected.Enabled = false;
                this.dgvAllStudents.SetDisabled();
            }
        }
        #endregion

        #region DataGridView

        /// <summary>
        /// Adds only the columns to display, each bound by DataPropertyName to a column of the
        /// DataTable built in RefreshAllStudentDataGridView. Automatic columns are off, so that
        /// table's extra per-block columns get no grid column but stay reachable through each row's
        /// DataRowView. lblCompulsoryBlock's Tag starts as text so cell formatting can split it
        /// before the settings are first loaded.
        /// </summary>
        private void InitializeAllStudentDataGridView()
        {
            this.dgvAllStudents.AutoGenerateColumns = false;  //  manually add in columns

            #region empty text
            ((Label)lblCompulsoryBlock).Tag = "";
            #endregion

            #region data source
            // The hidden Id holds each row's position in the sorted table, numbered from 0.
            DataGridViewTextBoxColumn StudentIdCol = new DataGridViewTextBoxColumn();  //  add column
            StudentIdCol.Name = "Id";
            StudentIdCol.DataPropertyName = "Id";
            StudentIdCol.Visible = false;

            this.dgvAllStudents.Columns.Add(StudentIdCol);
            #endregion

            DataGridViewTextBoxColumn FixedCol = new DataGridViewTextBoxColumn();  //  add column
            FixedCol.Name = "StudentNumber";
            FixedCol.HeaderText = "Student No.";
            FixedCol.DataPropertyName = "Student_Number";
            FixedCol.ReadOnly = true;

            this.dgvAllStudents.Columns.Add(FixedCol);

            DataGridViewTextBoxColumn NameCol = new DataGridViewTextBoxColumn();  //  add column
            NameCol.Name = "StudentName";
            NameCol.HeaderText = "Student Name";
            NameCol.DataPropertyName = "Student_Name";
            NameCol.ReadOnly = true;

            this.dgvAllStudents.Columns.Add(NameCol);


            DataGridViewTextBoxColumn ClassCol = new DataGridViewTextBoxColumn();  //  add column
            ClassCol.Name = "Class";
            ClassCol.HeaderText = "Class";
            ClassCol.DataPropertyName = "Class";
            ClassCol.ReadOnly = true;

            this.dgvAllStudents.Columns.Add(ClassCol);


            DataGridViewTextBoxColumn ClassNumberCol = new DataGridViewTextBoxColumn();  //  add column
            ClassNumberCol.Name = "ClassNumber";
            ClassNumberCol.HeaderText = "Class No.";
            ClassNumberCol.DataPropertyName = "Converted_Class_Number";
            ClassNumberCol.ReadOnly = true;

            this.dgvAllStudents.Columns.Add(ClassNumberCol);

            #region rank columns       
            DataGridViewTextBoxColumn RankCol = new DataGridViewTextBoxColumn();  //  add column
            RankCol.Name = "Rank";
            RankCol.HeaderText = "Overall Rank";
            RankCol.DataPropertyName = "Rank";
            RankCol.ReadOnly = true;
            // With the custom format #, a rank of 0 shows as an empty cell while 12 shows as 12.
            RankCol.DefaultCellStyle.Format = "#";

            this.dgvAllStudents.Columns.Add(RankCol);
            #endregion

            DataGridViewTextBoxColumn StudentAllocationOrderCol = new DataGridViewTextBoxColumn();  //  add column
            StudentAllocationOrderCol.Name = "Allocation";
            StudentAllocationOrderCol.HeaderText = "Allocation Order";
            StudentAllocationOrderCol.DataPropertyName = "Allocation_Order";
            StudentAllocationOrderCol.ReadOnly = true;

            this.dgvAllStudents.Columns.Add(StudentAllocationOrderCol);

            #region NEW - to show the priority of subject allocation for student in round 2 (only for data consistency check)
            DataGridViewTextBoxColumn PriorityCol = new DataGridViewTextBoxColumn();  //  add column
            PriorityCol.Name = "Priority";
            PriorityCol.HeaderText = "Priority";
            PriorityCol.DataPropertyName = "Priority";
            PriorityCol.ReadOnly = true;
            // The Priority column is added for every method, so lookups by name still work, but it
            // is shown only under the subject-queue method.
            PriorityCol.Visible = this._allocationMethod == ApplicationSettingBLL.AllocationMethodType.BySubjectQueue;

            this.dgvAllStudents.Columns.Add(PriorityCol);
            #endregion

            #region NEW - Number of Class to be taken
            DataGridViewTextBoxColumn ClassToBeTakenCol = new DataGridViewTextBoxColumn();  //  add column
            ClassToBeTakenCol.Name = "ClassToBeTaken";
            ClassToBeTakenCol.HeaderText = "No. of Electives to be Taken";
            ClassToBeTakenCol.DataPropertyName = "Number_Of_Unit";
            ClassToBeTakenCol.ReadOnly = true;

            this.dgvAllStudents.Columns.Add(ClassToBeTakenCol);

            DataGridViewTextBoxColumn NoClassAllcatedCol = new DataGridViewTextBoxColumn();  //  add column
            NoClassAllcatedCol.Name = "NoClassAllcated";
            NoClassAllcatedCol.HeaderText = "No. of Electives Allocated";
            NoClassAllcatedCol.DataPropertyName = "Number_Of_Unit_Allocated";
            NoClassAllcatedCol.ReadOnly = true;

            this.dgvAllStudents.Columns.Add(NoClassAllcatedCol);
            #endregion

            #region hidden filter string
            // Hidden column bound to the pipe-delimited list of subject codes that the subject
            // filter searches.
            DataGridViewTextBoxColumn FilteredStringCol = new DataGridViewTextBoxColumn();  //  add column
            FilteredStringCol.Name = "FilterString";
            FilteredStringCol.DataPropertyName = "Filter_String";
            FilteredStringCol.Visible = false;

            this.dgvAllStudents.Columns.Add(FilteredStringCol);            
            #endregion

            #region Blocks

            // One column per block, named and bound by block code. Cell formatting tells block
            // columns from the others by finding the column name in _blockDictionary.
            foreach (KeyValuePair<string, MODEL.Main.Block> KVP in this._blockDictionary)  //  add columns
            {
                DataGridViewTextBoxColumn ColumnBlock = new DataGridViewTextBoxColumn();  //  add column
                ColumnBlock.Name = KVP.Value.BlockCode;
                ColumnBlock.HeaderText = KVP.Value.BlockCode;
                ColumnBlock.DataPropertyName = KVP.Value.BlockCode;
                ColumnBlock.ReadOnly = true;

                this.dgvAllStudents.Columns.Add(ColumnBlock);
            }
            #endregion
        }
        #endregion

        #region student table

        /// <summary>
        /// Reads the students and their allocation results into _dtAllStudents, one row a student
        /// with one column per block (the allocated subject and its priority), and shows a copy of
        /// it. With reload, the allocation settings shown under the table are read again as well.
        /// The subject-group counts are refilled in the same dictionary the details panel holds.
        /// </summary>
        private void RefreshAllStudentDataGridView(bool reload)
        {
            // Settings labels are reloaded first, so the compulsory block codes in
            // lblCompulsoryBlock's Tag are current when the cells are formatted.
            if (reload)
            {
                ReloadAllocationSettingLabels();
            }
            // Zero means the widths have not been read yet; they are then read once, by column
            // name, from the grid.
            if (_allocationOrderWidth == 0)
            {
                _allocationOrderWidth = dgvAllStudents.Columns["Allocation"].Width;
                _priorityWidth = dgvAllStudents.Columns["Priority"].Width;
            }

            _studentCountDictionaryInSubjectGroupCode.Clear();
            foreach (KeyValuePair<string, int> count in _studentAllocationResultBLL.GetStudentCountDictionaryInSubjectGroupCode())
            {
                _studentCountDictionaryInSubjectGroupCode[count.Key] = count.Value;
            }

            // Results are grouped by student number first, so each student's row is built from one
            // lookup instead of a scan of all results.
            Dictionary<string, List<StudentAllocationResult>> allocations = new Dictionary<string, List<StudentAllocationResult>>();
            foreach (StudentAllocationResult allocation in _studentAllocationResultBLL.GetStudentAllocationResults())
            {
                if (!allocations.ContainsKey(allocation.StudentNumber))
                {
                    allocations[allocation.StudentNumber] = new List<StudentAllocationResult>();
                }
                allocations[allocation.StudentNumber].Add(allocation);
            }

            DataTable dt = new DataTable();
            dt.Columns.Add("Id", typeof(int));
            dt.Columns.Add("Student_Number", typeof(string));
            dt.Columns.Add("Student_Name", typeof(string));
            dt.Columns.Add("Class", typeof(string));
            dt.Columns.Add("Converted_Class_Number", typeof(int));
            dt.Columns.Add("Rank", typeof(int));
            dt.Columns.Add("Allocation_Order", typeof(int));
            dt.Columns.Add("Priority", typeof(int));
            dt.Columns.Add("Number_Of_Unit", typeof(int));
            dt.Columns.Add("Number_Of_Unit_Allocated", typeof(int));
            dt.Columns.Add("Filter_String", typeof(string));
            // Each block adds five columns: the shown text, the subject code, the subject group
            // code, the priority as a number and the fixed flag. For a block B1 these are B1,
            // B1_SubjectCode, B1_SubjectGroupCode, B1_Priority and B1_Fixed.
            foreach (string blockCode in _blockDictionary.Keys)
            {
                dt.Columns.Add(blockCode, typeof(string));
                dt.Columns.Add(blockCode + "_SubjectCode", typeof(string));
                dt.Columns.Add(blockCode + "_SubjectGroupCode", typeof(string));
                dt.Columns.Add(blockCode + "_Priority", typeof(double));
                dt.Columns.Add(blockCode + "_Fixed", typeof(bool));
            }

            // GetBlockPriorties reads each block's allocated subject from an Option_Code column.
            DataTable blockOptions = new DataTable();
            blockOptions.Columns.Add("Option_Code", typeof(string));

            foreach (MODEL.Preparation.StudentParticular student in _studentParticularBLL.GetStudentParticularsAsEnum())
            {
                DataRow dr = dt.NewRow();
                dr["Student_Number"] = student.StudentNumber;
                dr["Student_Name"] = student.StudentName;
                dr["Class"] = student.Class;
                int classNumber;
                // A class number that is not an integer, such as 12A, is stored as DBNull instead
                // of failing the refresh.
                dr["Converted_Class_Number"] = int.TryParse(student.ClassNumber, out classNumber) ? (object)classNumber : DBNull.Value;
                dr["Rank"] = student.Rank;
                dr["Allocation_Order"] = student.AllocationOrder.HasValue ? (object)student.AllocationOrder.Value : DBNull.Value;
                dr["Number_Of_Unit"] = student.NumberOfUnit;

                // The filter string holds the codes of the subjects the student chose or holds.
                HashSet<string> filterSubjectCodes = new HashSet<string>();
                // Only selected options found in the option list with a subject code add to the
                // filter set; a student without selections starts with an empty set.
                if (_selectedOptionsInStudentOrderByPriority.ContainsKey(student.StudentNumber))
                {
                    foreach (MODEL.Preference.StudentSelectedOption option in _selectedOptionsInStudentOrderByPriority[student.StudentNumber])
                    {
                        if (_sortedListInOptionCode.ContainsKey(option.OptionCode) && _sortedListInOptionCode[option.OptionCode].ElectiveSubjectCode != null)
                        {
                            filterSubjectCodes.Add(_sortedListInOptionCode[option.OptionCode].ElectiveSubjectCode);
                        }
                    }
                }

                Dictionary<string, DataRow> blockAllocationResult = new Dictionary<string, DataRow>();
                List<StudentAllocationResult> studentAllocations = allocations.ContainsKey(student.StudentNumber) ? allocations[student.StudentNumber] : new List<StudentAllocationResult>();
                foreach (StudentAllocationResult allocation in studentAllocations)
                {
                    MODEL.Main.SubjectGroup subjectGroup;
                    // A result is skipped when its subject group is unknown, has no block, or
                    // names a block not in _blockDictionary, so it adds nothing to the row or to
                    // the allocated count.
                    if (!_subjectGroupSortedListInSubjectGroupCode.TryGetValue(allocation.SubjectGroupCode, out subjectGroup) || subjectGroup.BlockCode == null || !_blockDictionary.ContainsKey(subjectGroup.BlockCode))
                    {
                        continue;
                    }
                    // The block cell shows the subject's short name. If a student has two results
                    // in one block, the later one overwrites the earlier.
                    dr[subjectGroup.BlockCode] = _electiveSubjectSortedListInSubjectCode[subjectGroup.ElectiveSubjectCode].ShortName;
                    dr[subjectGroup.BlockCode + "_SubjectCode"] = subjectGroup.ElectiveSubjectCode;
                    dr[subjectGroup.BlockCode + "_SubjectGroupCode"] = subjectGroup.SubjectGroupCode;
                    dr[subjectGroup.BlockCode + "_Fixed"] = allocation.Pinned;
                    filterSubjectCodes.Add(subjectGroup.ElectiveSubjectCode);

                    // Each block's result is wrapped in a one-column row whose Option_Code holds
                    // the subject code, the shape GetBlockPriorties reads.
                    DataRow optionRow = blockOptions.NewRow();
                    optionRow["Option_Code"] = subjectGroup.ElectiveSubjectCode;
                    blockAllocationResult[subjectGroup.BlockCode] = optionRow;
                }

                // The priorities come back keyed by the same code put in Option_Code, and they are
                // also kept per student for the details panel.
                Dictionary<string, string> priorities = GetBlockPriorties(student.StudentNumber, blockAllocationResult);
                _studentAssignedSubjectPriorities[student.StudentNumber] = priorities;
                foreach (KeyValuePair<string, DataRow> blockResult in blockAllocationResult)
                {
                    string priority = priorities.ContainsKey(blockResult.Value["Option_Code"].ToString()) ? priorities[blockResult.Value["Option_Code"].ToString()] : "";
                    // An empty priority is stored as 0. Any other value is parsed with the
                    // invariant culture, so a priority of 2 for a subject with short name Bio
                    // stores 2.0 and turns the cell text into Bio (2).
                    dr[blockResult.Key + "_Priority"] = priority == "" ? 0 : double.Parse(priority, System.Globalization.CultureInfo.InvariantCulture);
                    if (priority != "")
                    {
                        dr[blockResult.Key] = $"{dr[blockResult.Key]} ({priority})";
                    }
                }

                // This counts blocks holding a usable result, not raw result records.
                dr["Number_Of_Unit_Allocated"] = blockAllocationResult.Count;
                // Codes are joined between pipes: BIO and CHEM give |BIO|CHEM| and no codes give
                // ||. A search for |BIO| therefore cannot match a longer code such as BIO2.
                dr["Filter_String"] = "|" + string.Join("|", filterSubjectCodes) + "|";
                dt.Rows.Add(dr);
            }

            // Sorting the default view and copying it with ToTable stores the rows in that order.
            // The Ids assigned next then follow allocation order, class, class number and name.
            dt.DefaultView.Sort = "Allocation_Order ASC, Class ASC, Converted_Class_Number ASC, Student_Name ASC";
            _dtAllStudents = dt.DefaultView.ToTable();
            int id = 0;
            foreach (DataRow dr in _dtAllStudents.Rows)
            {
                dr["Id"] = id++;
            }

            txtTotalNumberOfStudents.Text = _dtAllStudents.Rows.Count.ToString();
            // The grid gets a copy, so its own row filter never touches _dtAllStudents. The filter
            // change is then raised again so the ticked subjects apply to the new copy.
            dgvAllStudents.DataSource = _dtAllStudents.Copy();
            dgvAllStudents.TriggerFilterStringChanged();
        }

        /// <summary>
        /// Shows the algorithm choice, distribution choice and compulsory blocks of the last run.
        /// The compulsory block codes stay in lblCompulsoryBlock's Tag for the details panel.
        /// </summary>
        private void ReloadAllocationSettingLabels()
        {
            int value;
            // An unparsable or negative value shows -. Otherwise the value is cast to the enum,
            // and its member name completes the message key. A value with no enum member gives its
            // digits instead.
            string algorithm = int.TryParse(_applicationSettingBLL.AlgorithmOptionApplicationSetting.Value, out value) && value >= 0
                ? RESOURCE.getMsg.getSysMsg("AllocationAlgorithmOption" + ((AllocationAlgorithmOption)value).ToString()) : null;
            lblAlgorithmChoice.Text = algorithm ?? "-";
            string distribution = int.TryParse(_applicationSettingBLL.DistributionOptionApplicationSetting.Value, out value) && value >= 0
                ? RESOURCE.getMsg.getSysMsg("AllocationDistributionOption" + ((AllocationDistributionOption)value).ToString()) : null;
            lblGroupDistribution.Text = distribution ?? "-";

            // A missing setting is treated as empty text, so Split and the Tag always get a
            // string.
            string compulsoryBlockCodes = _applicationSettingBLL.MandatoryBlockCodeApplicationSetting.Value ?? "";
            lblCompulsoryBlock.Tag = compulsoryBlockCodes;
            List<string> descriptions = new List<string>();
            // Codes are comma-separated, and codes not in _blockDictionary are dropped. With only
            // B1 known, B1,B9 shows B1's description alone.
            foreach (string blockCode in compulsoryBlockCodes.Split(','))
            {
                if (_blockDictionary.ContainsKey(blockCode))
                {
                    descriptions.Add(_blockDictionary[blockCode].Description.Trim());
                }
            }
            lblCompulsoryBlock.Text = descriptions.Count > 0 ? string.Join(", ", descriptions) : "-";
        }

        /// <summary>
        /// Nothing is refreshed while no student is current. The compulsory block codes reach the
        /// panel from the Tag set by ReloadAllocationSettingLabels.
        /// </summary>
        private void RefreshStudentPreferenceDataGridView()
        {
            string studentNumber = GetCurrentSelectedStudentNumber();
            if (studentNumber != null)
            {
                pnlStudentPreferenceDetails.RefreshDisplayData(studentNumber, lblCompulsoryBlock.Tag as string);
            }
        }

        /// <summary>
        /// The right-hand column holds the subject-group table over the student's options; each
        /// takes its row's height only while shown.
        /// </summary>
        private void ShowSubjectAllocationDetailsPanel(bool show)
        {
            // The row height is set before AdjustMainTableColumnWidth is called, because it reads
            // this height to decide the column split.
            pnlStudentPreferenceDetails.Visible = show;
            tableLayoutPanel1.RowStyles[3].Height = show ? 50F : 0F;
            AdjustMainTableColumnWidth();
        }

        private void ShowSubjectListPanel(bool show)
        {
            ShowSubjectTablePanel(show);
        }

        private void ShowSubjectTablePanel(bool show)
        {
            borderDgvSubjectGroup.Visible = show;
            btnHideSubjectList.Visible = show;
            pnlMainTBLegendSubjectRanking.Visible = show;
            // As with the details panel, the height is set before the column widths are recomputed
            // from it.
            tableLayoutPanel1.RowStyles[1].Height = show ? 50F : 0F;
            AdjustMainTableColumnWidth();
            // Showing the grid makes its first row current; no group stays chosen until one is
            // clicked, so a run takes every subject.
            dgvSubjectGroup.ClearDefaultSelection();
        }

        private void ShowMainLegendOverallRankingAlightLeft(bool alignLeft)
        {
            // Left-anchored, the overall-ranking legend sits at the left of its cell; otherwise it
            // sits at the right.
            pnlMainTBLegendOverallRanking.Anchor = alignLeft ? AnchorStyles.Left : AnchorStyles.Right;
        }

        /// <summary>
        /// The student table takes the whole width while neither the subject-group table nor the
        /// student's options are shown.
        /// </summary>
        private void AdjustMainTableColumnWidth()
        {
            // A right-hand row with a height above 0 means something is shown there. With both
            // rows at 0, the columns become 100 and 0.
            bool rightShown = tableLayoutPanel1.RowStyles[1].Height > 0 || tableLayoutPanel1.RowStyles[3].Height > 0;
            pnlStudentAllocation.ColumnStyles[0].Width = rightShown ? 50F : 100F;
            pnlStudentAllocation.ColumnStyles[1].Width = rightShown ? 50F : 0F;
        }

        private void EnableAllocateWithdrawnButtons()
        {
            // Allocate and withdraw act on one student and one subject group, so any other
            // selection count disables both buttons.
            bool oneEach = dgvAllStudents.SelectedRows.Count == 1 && dgvSubjectGroup.SelectedRows.Count == 1;
            btnAllocateSubjectSR.Enabled = oneEach;
            btnWithdrawSubjectSR.Enabled = oneEach;
        }

        private void dgvAllStudents_SelectionChanged(object sender, EventArgs e)
        {
            // Only a flag is set here; the click handler decides what the change means.
            dgvAllStudents_selectionHasChanged = true;
        }

        /// <summary>
        /// One student chosen shows his options beside the table; clicking the chosen row again
        /// clears the choice, as in the subject-group table. The grid may finish selecting the
        /// clicked row after this event, so the work waits until then.
        /// </summary>
        private void dgvAllStudents_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // If the selection has not changed since the last click, the row already chosen was
            // clicked, so the choice is cleared.
            bool clearChoice = dgvAllStudents_selectionHasChanged == false;
            dgvAllStudents_selectionHasChanged = false;
            // BeginInvoke queues the work on the UI thread to run after this event returns, when
            // the grid has settled the selection for the click.
            BeginInvoke((Action)delegate
            {
                try
                {
                    if (clearChoice)
                    {
                        dgvAllStudents.ClearDefaultSelection();
                    }
                    // Buttons are updated before the early return, so clearing the choice also
                    // disables allocate and withdraw.
                    EnableAllocateWithdrawnButtons();

                    // With no student current the details panel is hidden; otherwise it is
                    // refreshed first and then shown.
                    if (GetCurrentSelectedStudentNumber() == null)
                    {
                        ShowSubjectAllocationDetailsPanel(false);
                        return;
                    }
                    RefreshStudentPreferenceDataGridView();
                    ShowSubjectAllocationDetailsPanel(true);
                }
                catch (Exception ex)
                {
                    ShowMessageBox(ex);
                }
            });
        }

        /// <summary>
        /// Shows the students who chose or hold any ticked subject; "All" ticked, or nothing
        /// ticked, shows everyone. Binding and filtering select the first row by themselves; no
        /// student stays chosen until one is clicked, so a run takes every student shown.
        /// </summary>
        private void dgvAllStudents_FilterStringChanged(object sender, EventArgs e)
        {
            // The grid is bound to a DataTable copy; before the first bind there is nothing to
            // filter.
            DataTable dt = dgvAllStudents.DataSource as DataTable;
            if (dt == null)
            {
                return;
            }
            List<string> conditions = new List<string>();
            // When the entry at that index is ticked, no condition is added, and an empty
            // RowFilter shows every row. Ticking no subject has the same effect.
            if (!cbSubjectSelected.CheckBoxItems[(int)NORDENIX.UI.Common.Control.Buttons.NORDENIXElectivePoolLabel.SubjectSelectedType.NoChosenSubject].Checked)
            {
                // Index 0 is skipped, and item i matches _subjectOptions[i]. Ticking BIO and CHEM
                // gives Filter_String LIKE '%|BIO|%' OR Filter_String LIKE '%|CHEM|%'.
                for (int i = 1; i < cbSubjectSelected.CheckBoxItems.Count; i++)
                {
                    if (cbSubjectSelected.CheckBoxItems[i].Checked)
                    {
                        // Single quotes are doubled so that a code containing one still forms a
                        // valid DataView expression.
                        conditions.Add($"Filter_String LIKE '%|{_subjectOptions[i].SubjectCode.Replace("'", "''")}|%'");
                    }
                }
            }
            dt.DefaultView.RowFilter = string.Join(" OR ", conditions);
            txtNumberOfStudentsFiltered.Text = dt.DefaultView.Count.ToString();
            dgvAllStudents.ClearDefaultSelection();
            // The details panel is hidden because the student it showed may now be filtered out.
            ShowSubjectAllocationDetailsPanel(false);
        }

        /// <summary>
        /// Colours the cells as the legends under the table tell: too few electives, a subject
        /// outside the top priorities, an empty compulsory block, a fixed subject, and the subject
        /// chosen in the subject-group table.
        /// </summary>
        private void dgvAllStudents_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have index -1 and are left as they are.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            DataRowView row = dgvAllStudents.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (row == null)
            {
                return;
            }
            string columnName = dgvAllStudents.Columns[e.ColumnIndex].Name;
            // An empty number to take counts as 0, so such a student's allocated count is never
            // coloured.
            int toBeTaken = row["Number_Of_Unit"] == DBNull.Value ? 0 : Convert.ToInt32(row["Number_Of_Unit"]);
            // With 2 allocated and 3 to take, the allocated-count cell is coloured.
            if (columnName == "NoClassAllcated" && Convert.ToInt32(row["Number_Of_Unit_Allocated"]) < toBeTaken)
            {
                e.CellStyle.BackColor = lgdInsufficientAllocated.BackColor;
            }
            // Block columns are the only ones named after a block code; every other column stops
            // here.
            if (!_blockDictionary.ContainsKey(columnName))
            {
                return;
            }

            string subjectCode = row[columnName + "_SubjectCode"] as string;
            // A subject counts as selected only while exactly one subject-group row is selected.
            string selectedSubjectCode = dgvSubjectGroup.SelectedRows.Count == 1 ? dgvSubjectGroup.SelectedRows[0].Cells["SubjectCode"].Value as string : null;
            // The first match wins. An empty block is coloured only when it is compulsory, the
            // selected subject's colour beats the fixed colour, and the fixed colour beats the
            // priority check.
            if (subjectCode == null)
            {
                if (Array.IndexOf(((lblCompulsoryBlock.Tag as string) ?? "").Split(','), columnName) >= 0)
                {
                    e.CellStyle.BackColor = lgdComBlockNotAllocated.BackColor;
                }
            }
            else if (subjectCode == selectedSubjectCode)
            {
                e.CellStyle.BackColor = lgdSelectedSubject.BackColor;
            }
            else if (row[columnName + "_Fixed"] is bool pinned && pinned)
            {
                e.CellStyle.BackColor = lgdPinned.BackColor;
            }
            else if (Convert.ToDouble(row[columnName + "_Priority"]) == 0 || Convert.ToDouble(row[columnName + "_Priority"]) >= toBeTaken + 1)
            {
                // A priority of 0 means none was found; otherwise a priority at or above the
                // number to take plus one is outside the top priorities. With 3 to take, 3 stays
                // plain and 4 is coloured.
                e.CellStyle.BackColor = lgdNotInTopPriority.BackColor;
            }
        }
        #endregion

    }
}

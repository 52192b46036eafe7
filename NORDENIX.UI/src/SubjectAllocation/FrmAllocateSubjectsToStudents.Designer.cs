namespace NORDENIX.UI.SubjectAllocation
{
    partial class FrmAllocateSubjectsToStudents
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTotalNumberOfStudents = new System.Windows.Forms.FlowLayoutPanel();
            this.txtTotalNumberOfStudents = new NORDENIX.UI.Common.Control.Labels.NORDENIXSummaryField();
            this.lblTotalNumberOfStudents = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tsbtnExport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.button2 = new System.Windows.Forms.Button();
            this.tsbtnImport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.nordenixBreadcrumb1 = new NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb();
            this.dgvAllStudents = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXAdvancedDataGridView();
            this.pnlStudentList = new System.Windows.Forms.TableLayoutPanel();
            this.borderDgvStudentAllocationOrder = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.lblNumberOfStudentsFiltered = new System.Windows.Forms.Label();
            this.txtNumberOfStudentsFiltered = new NORDENIX.UI.Common.Control.Labels.NORDENIXSummaryField();
            this.tsbtnGenerateAllocationResult = new NORDENIX.UI.Common.Control.Buttons.NORDENIXHighlightedButton();
            this.tsbtnClearAllocationResult = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.nordenixFunctionButton1 = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.nordenixFunctionButton2 = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.cbSubjectSelected = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXMultiSelectComboBox();
            this.pnlSelectSubject = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tsbtnPrint = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.pnlMainTBLegendOverallRanking = new System.Windows.Forms.FlowLayoutPanel();
            this.lgdInsufficientAllocated = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lgdNotInTopPriority = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label2 = new System.Windows.Forms.Label();
            this.lgdComBlockNotAllocated = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.pnlStudentAllocation = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblAlgorithmChoiceHeader = new System.Windows.Forms.Label();
            this.lblGroupDistributionHeader = new System.Windows.Forms.Label();
            this.lblCompulsoryBlockHeader = new System.Windows.Forms.Label();
            this.lblAlgorithmChoice = new System.Windows.Forms.Label();
            this.lblGroupDistribution = new System.Windows.Forms.Label();
            this.lblCompulsoryBlock = new System.Windows.Forms.Label();
            this.pnlFunctionButtons = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMainTBLegendSubjectRanking = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMainTBLegendC1R2SR = new System.Windows.Forms.FlowLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.nordenixLegend4 = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.pnlMainTBLegendC1R1SR = new System.Windows.Forms.FlowLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.nordenixLegend2 = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label11 = new System.Windows.Forms.Label();
            this.nordenixLegend3 = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label16 = new System.Windows.Forms.Label();
            this.lgdSelectedSubject = new System.Windows.Forms.Label();
            this.pnlMainTBLegendC2R2SR = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlMainTBLegendC2R1SR = new System.Windows.Forms.FlowLayoutPanel();
            this.borderDgvSubjectGroup = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.dgvSubjectGroup = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.pnlButtonPanelSR = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAllocateSubjectSR = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnWithdrawSubjectSR = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.pnlStudentPreferenceDetails = new StudentPreferenceDetailsPanel();
            this.pnlRecalculateSatRate = new System.Windows.Forms.TableLayoutPanel();
            this.btnRecalculate = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.lblTopPriorities = new System.Windows.Forms.Label();
            this.lblAllOptions = new System.Windows.Forms.Label();
            this.bgCalculateWorker = new System.ComponentModel.BackgroundWorker();
            this.btnShowSubjectList = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnHideSubjectList = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.lgdPinned = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlMainTBLegendOREx = new System.Windows.Forms.FlowLayoutPanel();
            this.nordenixLegend7 = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label9 = new System.Windows.Forms.Label();
            this.nordenixLegend6 = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label8 = new System.Windows.Forms.Label();
            this.nordenixLegend5 = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label7 = new System.Windows.Forms.Label();
            this.nordenixLegend1 = new NORDENIX.UI.Common.Control.Labels.NORDENIXLegend();
            this.label6 = new System.Windows.Forms.Label();
            this.btnShowSubjectListEx = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.tsbtnToFixUnfix = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnImproveAllocationResults = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.ttpChoiceDesc = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllStudents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSubjectGroup)).BeginInit();
            this.pnlStudentAllocation.SuspendLayout();
            this.pnlStudentList.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlFunctionButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.DisplayItemIndices = new int[] { 0 };
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.MainTitle = "Allocate Subjects to Students";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentTitle = "Allocation";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1200, 45);
            // 
            // pnlFunctionButtons
            // 
            this.pnlFunctionButtons.BackColor = System.Drawing.Color.White;
            this.pnlFunctionButtons.ColumnCount = 9;
            for (int i = 0; i < 8; i++)
                this.pnlFunctionButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlFunctionButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlFunctionButtons.Controls.Add(this.tsbtnGenerateAllocationResult, 0, 0);
            this.pnlFunctionButtons.Controls.Add(this.btnImproveAllocationResults, 1, 0);
            this.pnlFunctionButtons.Controls.Add(this.tsbtnClearAllocationResult, 2, 0);
            this.pnlFunctionButtons.Controls.Add(this.tsbtnToFixUnfix, 3, 0);
            this.pnlFunctionButtons.Controls.Add(this.tsbtnImport, 4, 0);
            this.pnlFunctionButtons.Controls.Add(this.tsbtnExport, 5, 0);
            this.pnlFunctionButtons.Controls.Add(this.tsbtnPrint, 6, 0);
            this.pnlFunctionButtons.Controls.Add(this.panel1, 8, 0);
            this.pnlFunctionButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFunctionButtons.Name = "pnlFunctionButtons";
            this.pnlFunctionButtons.Padding = new System.Windows.Forms.Padding(14, 4, 14, 4);
            this.pnlFunctionButtons.RowCount = 1;
            this.pnlFunctionButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlFunctionButtons.Size = new System.Drawing.Size(1200, 48);
            // 
            // tsbtnGenerateAllocationResult
            // 
            this.tsbtnGenerateAllocationResult.AutoSize = true;
            this.tsbtnGenerateAllocationResult.Name = "tsbtnGenerateAllocationResult";
            this.tsbtnGenerateAllocationResult.Text = "Generate Allocation Result";
            this.tsbtnGenerateAllocationResult.Click += new System.EventHandler(this.tsbtnGenerateAllocationResult_Click);
            // 
            // btnImproveAllocationResults
            // 
            this.btnImproveAllocationResults.AutoSize = true;
            this.btnImproveAllocationResults.Name = "btnImproveAllocationResults";
            this.btnImproveAllocationResults.Text = "Improve Allocation Results";
            this.btnImproveAllocationResults.Visible = false;
            this.btnImproveAllocationResults.Click += new System.EventHandler(this.btnImproveAllocationResults_Click);
            // 
            // tsbtnClearAllocationResult
            // 
            this.tsbtnClearAllocationResult.AutoSize = true;
            this.tsbtnClearAllocationResult.Name = "tsbtnClearAllocationResult";
            this.tsbtnClearAllocationResult.Text = "Clear Allocation Result";
            this.tsbtnClearAllocationResult.Click += new System.EventHandler(this.tsbtnClearAllocationResult_Click);
            // 
            // tsbtnToFixUnfix
            // 
            this.tsbtnToFixUnfix.AutoSize = true;
            this.tsbtnToFixUnfix.Name = "tsbtnToFixUnfix";
            this.tsbtnToFixUnfix.Text = "Fix / Unfix Subjects";
            this.tsbtnToFixUnfix.Click += new System.EventHandler(this.tsbtnToFixUnfix_Click);
            // 
            // tsbtnImport
            // 
            this.tsbtnImport.AutoSize = true;
            this.tsbtnImport.Name = "tsbtnImport";
            this.tsbtnImport.Text = "Import";
            this.tsbtnImport.Click += new System.EventHandler(this.tsbtnImport_Click);
            // 
            // tsbtnExport
            // 
            this.tsbtnExport.AutoSize = true;
            this.tsbtnExport.Name = "tsbtnExport";
            this.tsbtnExport.Text = "Export";
            this.tsbtnExport.Click += new System.EventHandler(this.tsbtnExport_Click);
            // 
            // tsbtnPrint
            // 
            this.tsbtnPrint.AutoSize = true;
            this.tsbtnPrint.Name = "tsbtnPrint";
            this.tsbtnPrint.Text = "Print";
            this.tsbtnPrint.Click += new System.EventHandler(this.tsbtnPrint_Click);
            // 
            // panel1 (holds the spare buttons, not shown)
            // 
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.nordenixFunctionButton1);
            this.panel1.Controls.Add(this.nordenixFunctionButton2);
            this.panel1.Name = "panel1";
            this.panel1.Visible = false;
            this.button2.Name = "button2";
            this.nordenixFunctionButton1.Name = "nordenixFunctionButton1";
            this.nordenixFunctionButton2.Name = "nordenixFunctionButton2";
            // 
            // pnlStudentAllocation
            // 
            this.pnlStudentAllocation.ColumnCount = 2;
            this.pnlStudentAllocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlStudentAllocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.pnlStudentAllocation.Controls.Add(this.pnlStudentList, 0, 0);
            this.pnlStudentAllocation.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.pnlStudentAllocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStudentAllocation.Name = "pnlStudentAllocation";
            this.pnlStudentAllocation.Padding = new System.Windows.Forms.Padding(14, 0, 14, 8);
            this.pnlStudentAllocation.RowCount = 1;
            this.pnlStudentAllocation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // pnlStudentList
            // 
            this.pnlStudentList.ColumnCount = 1;
            this.pnlStudentList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlStudentList.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.pnlStudentList.Controls.Add(this.borderDgvStudentAllocationOrder, 0, 1);
            this.pnlStudentList.Controls.Add(this.pnlMainTBLegendOverallRanking, 0, 2);
            this.pnlStudentList.Controls.Add(this.pnlMainTBLegendOREx, 0, 3);
            this.pnlStudentList.Controls.Add(this.tableLayoutPanel5, 0, 4);
            this.pnlStudentList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStudentList.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStudentList.Name = "pnlStudentList";
            this.pnlStudentList.RowCount = 5;
            this.pnlStudentList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlStudentList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlStudentList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlStudentList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlStudentList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            // 
            // tableLayoutPanel3: the subject filter, the student counts and the subject-list button
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel3.Controls.Add(this.pnlSelectSubject, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.pnlTotalNumberOfStudents, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnShowSubjectList, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnShowSubjectListEx, 3, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            // 
            // pnlSelectSubject
            // 
            this.pnlSelectSubject.AutoSize = true;
            this.pnlSelectSubject.ColumnCount = 2;
            this.pnlSelectSubject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlSelectSubject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlSelectSubject.Controls.Add(this.label3, 0, 0);
            this.pnlSelectSubject.Controls.Add(this.cbSubjectSelected, 1, 0);
            this.pnlSelectSubject.Name = "pnlSelectSubject";
            this.pnlSelectSubject.RowCount = 1;
            this.pnlSelectSubject.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "Subject / Module:";
            // 
            // cbSubjectSelected
            // 
            this.cbSubjectSelected.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbSubjectSelected.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubjectSelected.MaxDropDownItems = 10;
            this.cbSubjectSelected.Name = "cbSubjectSelected";
            this.cbSubjectSelected.Size = new System.Drawing.Size(220, 26);
            this.cbSubjectSelected.CheckBoxConfirmChanged += new System.ComponentModel.CancelEventHandler(this.cbSubjectSelected_CheckBoxConfirmChanged);
            // 
            // pnlTotalNumberOfStudents
            // 
            this.pnlTotalNumberOfStudents.AutoSize = true;
            this.pnlTotalNumberOfStudents.Controls.Add(this.lblTotalNumberOfStudents);
            this.pnlTotalNumberOfStudents.Controls.Add(this.txtTotalNumberOfStudents);
            this.pnlTotalNumberOfStudents.Controls.Add(this.lblNumberOfStudentsFiltered);
            this.pnlTotalNumberOfStudents.Controls.Add(this.txtNumberOfStudentsFiltered);
            this.pnlTotalNumberOfStudents.Name = "pnlTotalNumberOfStudents";
            this.pnlTotalNumberOfStudents.WrapContents = false;
            this.lblTotalNumberOfStudents.AutoSize = true;
            this.lblTotalNumberOfStudents.Margin = new System.Windows.Forms.Padding(20, 8, 3, 0);
            this.lblTotalNumberOfStudents.Name = "lblTotalNumberOfStudents";
            this.lblTotalNumberOfStudents.Text = "Total No. of Students:";
            this.txtTotalNumberOfStudents.Name = "txtTotalNumberOfStudents";
            this.txtTotalNumberOfStudents.Size = new System.Drawing.Size(50, 26);
            this.lblNumberOfStudentsFiltered.AutoSize = true;
            this.lblNumberOfStudentsFiltered.Margin = new System.Windows.Forms.Padding(20, 8, 3, 0);
            this.lblNumberOfStudentsFiltered.Name = "lblNumberOfStudentsFiltered";
            this.lblNumberOfStudentsFiltered.Text = "No. of Students Shown:";
            this.txtNumberOfStudentsFiltered.Name = "txtNumberOfStudentsFiltered";
            this.txtNumberOfStudentsFiltered.Size = new System.Drawing.Size(50, 26);
            // 
            // btnShowSubjectList
            // 
            this.btnShowSubjectList.AutoSize = true;
            this.btnShowSubjectList.Name = "btnShowSubjectList";
            this.btnShowSubjectList.Text = "Show Subject List";
            this.btnShowSubjectList.Click += new System.EventHandler(this.btnShowSubjectList_Click);
            this.btnShowSubjectListEx.Name = "btnShowSubjectListEx";
            this.btnShowSubjectListEx.Visible = false;
            // 
            // borderDgvStudentAllocationOrder
            // 
            this.borderDgvStudentAllocationOrder.Controls.Add(this.dgvAllStudents);
            this.borderDgvStudentAllocationOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderDgvStudentAllocationOrder.Name = "borderDgvStudentAllocationOrder";
            // 
            // dgvAllStudents
            // 
            this.dgvAllStudents.AllowUserToAddRows = false;
            this.dgvAllStudents.AllowUserToDeleteRows = false;
            this.dgvAllStudents.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
            this.dgvAllStudents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllStudents.Name = "dgvAllStudents";
            this.dgvAllStudents.ReadOnly = true;
            this.dgvAllStudents.RowHeadersVisible = false;
            this.dgvAllStudents.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAllStudents.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllStudents_CellClick);
            this.dgvAllStudents.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllocatedStudent_CellDoubleClick);
            this.dgvAllStudents.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvAllStudents_CellFormatting);
            this.dgvAllStudents.FilterStringChanged += new System.EventHandler(this.dgvAllStudents_FilterStringChanged);
            this.dgvAllStudents.SelectionChanged += new System.EventHandler(this.dgvAllStudents_SelectionChanged);
            // 
            // pnlMainTBLegendOverallRanking
            // 
            this.pnlMainTBLegendOverallRanking.AutoSize = true;
            this.pnlMainTBLegendOverallRanking.Controls.Add(this.label1);
            this.pnlMainTBLegendOverallRanking.Controls.Add(this.lgdInsufficientAllocated);
            this.pnlMainTBLegendOverallRanking.Controls.Add(this.label2);
            this.pnlMainTBLegendOverallRanking.Controls.Add(this.lgdNotInTopPriority);
            this.pnlMainTBLegendOverallRanking.Controls.Add(this.label4);
            this.pnlMainTBLegendOverallRanking.Controls.Add(this.lgdComBlockNotAllocated);
            this.pnlMainTBLegendOverallRanking.Controls.Add(this.label5);
            this.pnlMainTBLegendOverallRanking.Controls.Add(this.lgdPinned);
            this.pnlMainTBLegendOverallRanking.Name = "pnlMainTBLegendOverallRanking";
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "Legend:";
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            this.lgdInsufficientAllocated.BackColor = System.Drawing.Color.FromArgb(255, 199, 206);
            this.lgdInsufficientAllocated.Name = "lgdInsufficientAllocated";
            this.lgdInsufficientAllocated.Text = "Insufficient Allocation";
            this.lgdNotInTopPriority.BackColor = System.Drawing.Color.FromArgb(255, 235, 156);
            this.lgdNotInTopPriority.Name = "lgdNotInTopPriority";
            this.lgdNotInTopPriority.Text = "Not in Top Priorities";
            this.lgdComBlockNotAllocated.BackColor = System.Drawing.Color.FromArgb(248, 203, 173);
            this.lgdComBlockNotAllocated.Name = "lgdComBlockNotAllocated";
            this.lgdComBlockNotAllocated.Text = "Compulsory Block Not Allocated";
            this.lgdPinned.BackColor = System.Drawing.Color.FromArgb(189, 215, 238);
            this.lgdPinned.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lgdPinned.Name = "lgdPinned";
            this.lgdPinned.Text = "Fixed";
            // 
            // pnlMainTBLegendOREx (spare legend row, not shown)
            // 
            this.pnlMainTBLegendOREx.AutoSize = true;
            this.pnlMainTBLegendOREx.Controls.Add(this.label6);
            this.pnlMainTBLegendOREx.Controls.Add(this.nordenixLegend1);
            this.pnlMainTBLegendOREx.Controls.Add(this.label7);
            this.pnlMainTBLegendOREx.Controls.Add(this.nordenixLegend5);
            this.pnlMainTBLegendOREx.Controls.Add(this.label8);
            this.pnlMainTBLegendOREx.Controls.Add(this.nordenixLegend6);
            this.pnlMainTBLegendOREx.Controls.Add(this.label9);
            this.pnlMainTBLegendOREx.Controls.Add(this.nordenixLegend7);
            this.pnlMainTBLegendOREx.Name = "pnlMainTBLegendOREx";
            this.pnlMainTBLegendOREx.Visible = false;
            // 
            // tableLayoutPanel5: the allocation settings and the satisfaction rate
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.flowLayoutPanel7, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.pnlRecalculateSatRate, 0, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            // 
            // flowLayoutPanel7
            // 
            this.flowLayoutPanel7.AutoSize = true;
            this.flowLayoutPanel7.Controls.Add(this.lblAlgorithmChoiceHeader);
            this.flowLayoutPanel7.Controls.Add(this.lblAlgorithmChoice);
            this.flowLayoutPanel7.Controls.Add(this.lblGroupDistributionHeader);
            this.flowLayoutPanel7.Controls.Add(this.lblGroupDistribution);
            this.flowLayoutPanel7.Controls.Add(this.lblCompulsoryBlockHeader);
            this.flowLayoutPanel7.Controls.Add(this.lblCompulsoryBlock);
            this.flowLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel7.Name = "flowLayoutPanel7";
            this.flowLayoutPanel7.WrapContents = false;
            this.lblAlgorithmChoiceHeader.AutoSize = true;
            this.lblAlgorithmChoiceHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAlgorithmChoiceHeader.Name = "lblAlgorithmChoiceHeader";
            this.lblAlgorithmChoiceHeader.Text = "Algorithm Choice:";
            this.lblAlgorithmChoice.AutoSize = true;
            this.lblAlgorithmChoice.Name = "lblAlgorithmChoice";
            this.lblAlgorithmChoice.Text = "-";
            this.lblGroupDistributionHeader.AutoSize = true;
            this.lblGroupDistributionHeader.Font = this.lblAlgorithmChoiceHeader.Font;
            this.lblGroupDistributionHeader.Name = "lblGroupDistributionHeader";
            this.lblGroupDistributionHeader.Text = "Subject Group Distribution:";
            this.lblGroupDistribution.AutoSize = true;
            this.lblGroupDistribution.Name = "lblGroupDistribution";
            this.lblGroupDistribution.Text = "-";
            this.lblCompulsoryBlockHeader.AutoSize = true;
            this.lblCompulsoryBlockHeader.Font = this.lblAlgorithmChoiceHeader.Font;
            this.lblCompulsoryBlockHeader.Name = "lblCompulsoryBlockHeader";
            this.lblCompulsoryBlockHeader.Text = "Compulsory Block:";
            this.lblCompulsoryBlock.AutoSize = true;
            this.lblCompulsoryBlock.Name = "lblCompulsoryBlock";
            this.lblCompulsoryBlock.Text = "-";
            // 
            // pnlRecalculateSatRate
            // 
            this.pnlRecalculateSatRate.AutoSize = true;
            this.pnlRecalculateSatRate.ColumnCount = 3;
            this.pnlRecalculateSatRate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlRecalculateSatRate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlRecalculateSatRate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlRecalculateSatRate.Controls.Add(this.lblTopPriorities, 0, 0);
            this.pnlRecalculateSatRate.Controls.Add(this.lblAllOptions, 1, 0);
            this.pnlRecalculateSatRate.Controls.Add(this.btnRecalculate, 2, 0);
            this.pnlRecalculateSatRate.Name = "pnlRecalculateSatRate";
            this.pnlRecalculateSatRate.RowCount = 1;
            this.pnlRecalculateSatRate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.lblTopPriorities.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTopPriorities.AutoSize = true;
            this.lblTopPriorities.Name = "lblTopPriorities";
            this.lblAllOptions.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAllOptions.AutoSize = true;
            this.lblAllOptions.Name = "lblAllOptions";
            this.btnRecalculate.AutoSize = true;
            this.btnRecalculate.Name = "btnRecalculate";
            this.btnRecalculate.Text = "Recalculate Satisfaction Rate";
            this.btnRecalculate.Click += new System.EventHandler(this.btnRecalculate_Click);
            // 
            // bgCalculateWorker
            // 
            this.bgCalculateWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgCalculateWorker_DoWork);
            this.bgCalculateWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgCalculateWorker_RunWorkerCompleted);
            // 
            // tableLayoutPanel1: the subject-group table and the student's options
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.pnlButtonPanelSR, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnHideSubjectList, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.borderDgvSubjectGroup, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlMainTBLegendSubjectRanking, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlStudentPreferenceDetails, 0, 3);
            this.tableLayoutPanel1.SetColumnSpan(this.borderDgvSubjectGroup, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.pnlMainTBLegendSubjectRanking, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.pnlStudentPreferenceDetails, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            // 
            // pnlButtonPanelSR
            // 
            this.pnlButtonPanelSR.AutoSize = true;
            this.pnlButtonPanelSR.Controls.Add(this.btnAllocateSubjectSR);
            this.pnlButtonPanelSR.Controls.Add(this.btnWithdrawSubjectSR);
            this.pnlButtonPanelSR.Name = "pnlButtonPanelSR";
            this.btnAllocateSubjectSR.AutoSize = true;
            this.btnAllocateSubjectSR.Name = "btnAllocateSubjectSR";
            this.btnAllocateSubjectSR.Text = "Allocate";
            this.btnWithdrawSubjectSR.AutoSize = true;
            this.btnWithdrawSubjectSR.Name = "btnWithdrawSubjectSR";
            this.btnWithdrawSubjectSR.Text = "Withdraw";
            // 
            // btnHideSubjectList
            // 
            this.btnHideSubjectList.AutoSize = true;
            this.btnHideSubjectList.Name = "btnHideSubjectList";
            this.btnHideSubjectList.Text = "Hide Subject List";
            this.btnHideSubjectList.Click += new System.EventHandler(this.btnHideSubjectList_Click);
            // 
            // borderDgvSubjectGroup
            // 
            this.borderDgvSubjectGroup.Controls.Add(this.dgvSubjectGroup);
            this.borderDgvSubjectGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderDgvSubjectGroup.Name = "borderDgvSubjectGroup";
            // 
            // dgvSubjectGroup
            // 
            this.dgvSubjectGroup.AllowUserToAddRows = false;
            this.dgvSubjectGroup.AllowUserToDeleteRows = false;
            this.dgvSubjectGroup.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSubjectGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSubjectGroup.MultiSelect = false;
            this.dgvSubjectGroup.Name = "dgvSubjectGroup";
            this.dgvSubjectGroup.ReadOnly = true;
            this.dgvSubjectGroup.RowHeadersVisible = false;
            this.dgvSubjectGroup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSubjectGroup.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSubjectGroup_CellClick);
            this.dgvSubjectGroup.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvSubjectGroup_CellPainting);
            this.dgvSubjectGroup.SelectionChanged += new System.EventHandler(this.dgvSubjectGroup_SelectionChanged);
            this.dgvSubjectGroup.Paint += new System.Windows.Forms.PaintEventHandler(this.dgvSubjectGroup_Paint);
            // 
            // pnlMainTBLegendSubjectRanking
            // 
            this.pnlMainTBLegendSubjectRanking.AutoSize = true;
            this.pnlMainTBLegendSubjectRanking.ColumnCount = 2;
            this.pnlMainTBLegendSubjectRanking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlMainTBLegendSubjectRanking.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlMainTBLegendSubjectRanking.Controls.Add(this.pnlMainTBLegendC1R1SR, 0, 0);
            this.pnlMainTBLegendSubjectRanking.Controls.Add(this.pnlMainTBLegendC1R2SR, 0, 1);
            this.pnlMainTBLegendSubjectRanking.Controls.Add(this.pnlMainTBLegendC2R1SR, 1, 0);
            this.pnlMainTBLegendSubjectRanking.Controls.Add(this.pnlMainTBLegendC2R2SR, 1, 1);
            this.pnlMainTBLegendSubjectRanking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainTBLegendSubjectRanking.Name = "pnlMainTBLegendSubjectRanking";
            this.pnlMainTBLegendSubjectRanking.RowCount = 2;
            this.pnlMainTBLegendSubjectRanking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlMainTBLegendSubjectRanking.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.pnlMainTBLegendC1R1SR.AutoSize = true;
            this.pnlMainTBLegendC1R1SR.Controls.Add(this.label10);
            this.pnlMainTBLegendC1R1SR.Controls.Add(this.nordenixLegend2);
            this.pnlMainTBLegendC1R1SR.Name = "pnlMainTBLegendC1R1SR";
            this.pnlMainTBLegendC1R2SR.AutoSize = true;
            this.pnlMainTBLegendC1R2SR.Controls.Add(this.label12);
            this.pnlMainTBLegendC1R2SR.Controls.Add(this.nordenixLegend4);
            this.pnlMainTBLegendC1R2SR.Name = "pnlMainTBLegendC1R2SR";
            this.pnlMainTBLegendC2R1SR.AutoSize = true;
            this.pnlMainTBLegendC2R1SR.Controls.Add(this.label11);
            this.pnlMainTBLegendC2R1SR.Controls.Add(this.nordenixLegend3);
            this.pnlMainTBLegendC2R1SR.Controls.Add(this.label17);
            this.pnlMainTBLegendC2R1SR.Controls.Add(this.label18);
            this.pnlMainTBLegendC2R1SR.Name = "pnlMainTBLegendC2R1SR";
            this.pnlMainTBLegendC2R2SR.AutoSize = true;
            this.pnlMainTBLegendC2R2SR.Controls.Add(this.label16);
            this.pnlMainTBLegendC2R2SR.Controls.Add(this.lgdSelectedSubject);
            this.pnlMainTBLegendC2R2SR.Controls.Add(this.label19);
            this.pnlMainTBLegendC2R2SR.Controls.Add(this.label20);
            this.pnlMainTBLegendC2R2SR.Name = "pnlMainTBLegendC2R2SR";
            this.label10.AutoSize = true;
            this.label10.Name = "label10";
            this.label11.AutoSize = true;
            this.label11.Name = "label11";
            this.label12.AutoSize = true;
            this.label12.Name = "label12";
            this.label16.AutoSize = true;
            this.label16.Name = "label16";
            this.label17.AutoSize = true;
            this.label17.Name = "label17";
            this.label18.AutoSize = true;
            this.label18.Name = "label18";
            this.label19.AutoSize = true;
            this.label19.Name = "label19";
            this.label20.AutoSize = true;
            this.label20.Name = "label20";
            this.nordenixLegend2.BackColor = System.Drawing.Color.FromArgb(0, 153, 0);
            this.nordenixLegend2.Name = "nordenixLegend2";
            this.nordenixLegend2.Text = "With Vacancies";
            this.nordenixLegend4.BackColor = System.Drawing.Color.FromArgb(225, 0, 0);
            this.nordenixLegend4.Name = "nordenixLegend4";
            this.nordenixLegend4.Text = "Exceed Quota";
            this.nordenixLegend3.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.nordenixLegend3.Name = "nordenixLegend3";
            this.nordenixLegend3.Visible = false;
            this.lgdSelectedSubject.AutoSize = true;
            this.lgdSelectedSubject.BackColor = System.Drawing.Color.FromArgb(198, 239, 206);
            this.lgdSelectedSubject.Name = "lgdSelectedSubject";
            this.lgdSelectedSubject.Text = "Selected Subject / Module";
            this.nordenixLegend1.Name = "nordenixLegend1";
            this.nordenixLegend5.Name = "nordenixLegend5";
            this.nordenixLegend6.Name = "nordenixLegend6";
            this.nordenixLegend7.Name = "nordenixLegend7";
            this.label6.Name = "label6";
            this.label7.Name = "label7";
            this.label8.Name = "label8";
            this.label9.Name = "label9";
            // 
            // pnlStudentPreferenceDetails
            // 
            this.pnlStudentPreferenceDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStudentPreferenceDetails.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStudentPreferenceDetails.Name = "pnlStudentPreferenceDetails";
            // 
            // FrmAllocateSubjectsToStudents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1200, 760);
            this.Controls.Add(this.pnlStudentAllocation);
            this.Controls.Add(this.pnlFunctionButtons);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "FrmAllocateSubjectsToStudents";
            this.Text = "Allocate Subjects to Students";
            this.Load += new System.EventHandler(this.FrmAllocateSubjectsToStudents_Load);
            this.Shown += new System.EventHandler(this.FrmAllocateSubjectsToStudents_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllStudents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSubjectGroup)).EndInit();
            this.pnlStudentAllocation.ResumeLayout(false);
            this.pnlStudentList.ResumeLayout(false);
            this.pnlStudentList.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlFunctionButtons.ResumeLayout(false);
            this.pnlFunctionButtons.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

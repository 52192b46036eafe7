namespace NORDENIX.UI.Timeblock
{
    partial class FrmGenerateAndMaintainTimeBlock
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nordenixBreadcrumb1 = new NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb();
            this.cmsImportFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlFunction = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSave = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnReset = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.btnImport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnDelete = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnDeleteAll = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnConfirm = new NORDENIX.UI.Common.Control.Buttons.NORDENIXHighlightedButton();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlGenerate = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBlocks = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.dgvBlocks = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.colBlockCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNumberOfClasses = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblNumLayouts = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.txtNumLayouts = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.pnlAllocationAlgorithmChoices = new NORDENIX.UI.SubjectAllocation.AllocationAlgorithmChoicesPanel();
            this.pnlDistributionChoices = new NORDENIX.UI.SubjectAllocation.DistributionChoicesPanel();
            this.pnlCompulsoryBlock = new NORDENIX.UI.SubjectAllocation.CompulsoryBlockPanel();
            this.btnGenerate = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.pgbGenerate = new NORDENIX.UI.Common.Control.ProgressBars.NORDENIXProgressBar();
            this.pnlLayouts = new System.Windows.Forms.TableLayoutPanel();
            this.dgvResults = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAlgorithm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDistribution = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompulsoryBlock = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSatisfactionRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlMove = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMove = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.cboBlock = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox();
            this.btnMove = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.dgvAssignments = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.colGroupCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlock = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPinned = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.cmsImportFile.SuspendLayout();
            this.pnlFunction.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.pnlGenerate.SuspendLayout();
            this.pnlLayouts.SuspendLayout();
            this.pnlMove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlocks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAssignments)).BeginInit();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.MainTitle = "Time Blocks";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentBaseForm = null;
            this.nordenixBreadcrumb1.ParentTitle = "Time Blocks";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1230, 42);
            this.nordenixBreadcrumb1.TabIndex = 0;
            // 
            // cmsImportFile
            // 
            this.cmsImportFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importFileToolStripMenuItem});
            this.cmsImportFile.Name = "cmsImportFile";
            this.cmsImportFile.ShowImageMargin = false;
            this.cmsImportFile.Size = new System.Drawing.Size(199, 40);
            // 
            // importFileToolStripMenuItem
            // 
            this.importFileToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.importFileToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.importFileToolStripMenuItem.Name = "importFileToolStripMenuItem";
            this.importFileToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 7, 0, 7);
            this.importFileToolStripMenuItem.Size = new System.Drawing.Size(198, 36);
            this.importFileToolStripMenuItem.Text = "Import from File";
            this.importFileToolStripMenuItem.Click += new System.EventHandler(this.importFileToolStripMenuItem_Click);
            // 
            // pnlFunction
            // 
            this.pnlFunction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlFunction.Controls.Add(this.btnSave);
            this.pnlFunction.Controls.Add(this.btnReset);
            this.pnlFunction.Controls.Add(this.btnImport);
            this.pnlFunction.Controls.Add(this.btnDelete);
            this.pnlFunction.Controls.Add(this.btnDeleteAll);
            this.pnlFunction.Controls.Add(this.btnConfirm);
            this.pnlFunction.Controls.Add(this.btnGenerate);
            this.pnlFunction.Controls.Add(this.pgbGenerate);
            this.pnlFunction.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFunction.Name = "pnlFunction";
            this.pnlFunction.Padding = new System.Windows.Forms.Padding(18, 0, 0, 0);
            this.pnlFunction.Size = new System.Drawing.Size(1230, 50);
            this.pnlFunction.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 37);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnReset
            // 
            this.btnReset.Margin = new System.Windows.Forms.Padding(8, 6, 3, 3);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(90, 37);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnImport
            // 
            this.btnImport.Margin = new System.Windows.Forms.Padding(24, 6, 3, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(110, 37);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "Import";
            // 
            // btnDelete
            // 
            this.btnDelete.Margin = new System.Windows.Forms.Padding(8, 6, 3, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(110, 37);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Margin = new System.Windows.Forms.Padding(8, 6, 3, 3);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(110, 37);
            this.btnDeleteAll.TabIndex = 4;
            this.btnDeleteAll.Text = "Delete All";
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(24, 6, 3, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(110, 37);
            this.btnConfirm.TabIndex = 5;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 560F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.pnlGenerate, 0, 0);
            this.tlpMain.Controls.Add(this.pnlLayouts, 1, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(12, 8, 12, 12);
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(1230, 656);
            this.tlpMain.TabIndex = 2;
            // 
            // pnlGenerate
            // 
            this.pnlGenerate.AutoScroll = true;
            this.pnlGenerate.BackColor = System.Drawing.Color.White;
            this.pnlGenerate.Controls.Add(this.lblBlocks);
            this.pnlGenerate.Controls.Add(this.dgvBlocks);
            this.pnlGenerate.Controls.Add(this.lblNumLayouts);
            this.pnlGenerate.Controls.Add(this.txtNumLayouts);
            this.pnlGenerate.Controls.Add(this.pnlAllocationAlgorithmChoices);
            this.pnlGenerate.Controls.Add(this.pnlDistributionChoices);
            this.pnlGenerate.Controls.Add(this.pnlCompulsoryBlock);
            this.pnlGenerate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGenerate.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlGenerate.Name = "pnlGenerate";
            this.pnlGenerate.Padding = new System.Windows.Forms.Padding(8, 0, 0, 8);
            this.pnlGenerate.TabIndex = 0;
            this.pnlGenerate.WrapContents = false;
            // 
            // lblBlocks
            // 
            this.lblBlocks.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBlocks.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.lblBlocks.Name = "lblBlocks";
            this.lblBlocks.Size = new System.Drawing.Size(520, 26);
            this.lblBlocks.TabIndex = 0;
            this.lblBlocks.Text = "No. of Classes in each Time Block";
            // 
            // dgvBlocks
            // 
            this.dgvBlocks.AllowUserToAddRows = false;
            this.dgvBlocks.AllowUserToDeleteRows = false;
            this.dgvBlocks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colBlockCode,
            this.colNumberOfClasses});
            this.dgvBlocks.Name = "dgvBlocks";
            this.dgvBlocks.RowHeadersVisible = false;
            this.dgvBlocks.Size = new System.Drawing.Size(500, 205);
            this.dgvBlocks.TabIndex = 1;
            this.dgvBlocks.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBlocks_CellValueChanged);
            // 
            // colBlockCode
            // 
            this.colBlockCode.HeaderText = "Time Block";
            this.colBlockCode.Name = "colBlockCode";
            this.colBlockCode.ReadOnly = true;
            // 
            // colNumberOfClasses
            // 
            this.colNumberOfClasses.HeaderText = "No. of Classes";
            this.colNumberOfClasses.Name = "colNumberOfClasses";
            // 
            // lblNumLayouts
            // 
            this.lblNumLayouts.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNumLayouts.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.lblNumLayouts.Name = "lblNumLayouts";
            this.lblNumLayouts.Size = new System.Drawing.Size(520, 26);
            this.lblNumLayouts.TabIndex = 2;
            this.lblNumLayouts.Text = "No. of Layouts to Generate";
            // 
            // txtNumLayouts
            // 
            this.txtNumLayouts.IntegerOnly = true;
            this.txtNumLayouts.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.txtNumLayouts.MaxLength = 2;
            this.txtNumLayouts.Name = "txtNumLayouts";
            this.txtNumLayouts.Size = new System.Drawing.Size(120, 30);
            this.txtNumLayouts.TabIndex = 3;
            this.txtNumLayouts.Text = "3";
            // 
            // pnlAllocationAlgorithmChoices
            // 
            this.pnlAllocationAlgorithmChoices.BackColor = System.Drawing.Color.White;
            this.pnlAllocationAlgorithmChoices.Name = "pnlAllocationAlgorithmChoices";
            this.pnlAllocationAlgorithmChoices.Size = new System.Drawing.Size(654, 210);
            this.pnlAllocationAlgorithmChoices.TabIndex = 4;
            // 
            // pnlDistributionChoices
            // 
            this.pnlDistributionChoices.BackColor = System.Drawing.Color.White;
            this.pnlDistributionChoices.MinimumSize = new System.Drawing.Size(0, 145);
            this.pnlDistributionChoices.Name = "pnlDistributionChoices";
            this.pnlDistributionChoices.Size = new System.Drawing.Size(679, 145);
            this.pnlDistributionChoices.TabIndex = 5;
            // 
            // pnlCompulsoryBlock
            // 
            this.pnlCompulsoryBlock.BackColor = System.Drawing.Color.White;
            this.pnlCompulsoryBlock.BlockBLL = null;
            this.pnlCompulsoryBlock.MinimumSize = new System.Drawing.Size(0, 90);
            this.pnlCompulsoryBlock.Name = "pnlCompulsoryBlock";
            this.pnlCompulsoryBlock.Size = new System.Drawing.Size(709, 90);
            this.pnlCompulsoryBlock.TabIndex = 6;
            // 
            // btnGenerate
            // 
            this.btnGenerate.Margin = new System.Windows.Forms.Padding(24, 6, 3, 3);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(120, 37);
            this.btnGenerate.TabIndex = 7;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // pgbGenerate
            // 
            this.pgbGenerate.Margin = new System.Windows.Forms.Padding(12, 14, 3, 3);
            this.pgbGenerate.Name = "pgbGenerate";
            this.pgbGenerate.Size = new System.Drawing.Size(200, 24);
            this.pgbGenerate.TabIndex = 8;
            this.pgbGenerate.Visible = false;
            // 
            // pnlLayouts
            // 
            this.pnlLayouts.ColumnCount = 1;
            this.pnlLayouts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlLayouts.Controls.Add(this.dgvResults, 0, 0);
            this.pnlLayouts.Controls.Add(this.pnlMove, 0, 1);
            this.pnlLayouts.Controls.Add(this.dgvAssignments, 0, 2);
            this.pnlLayouts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLayouts.Name = "pnlLayouts";
            this.pnlLayouts.RowCount = 3;
            this.pnlLayouts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.pnlLayouts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.pnlLayouts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.pnlLayouts.TabIndex = 1;
            // 
            // dgvResults
            // 
            this.dgvResults.AllowUserToAddRows = false;
            this.dgvResults.AllowUserToDeleteRows = false;
            this.dgvResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colAlgorithm,
            this.colDistribution,
            this.colCompulsoryBlock,
            this.colSatisfactionRate,
            this.colRating,
            this.colStatus});
            this.dgvResults.Name = "dgvResults";
            this.dgvResults.RowHeadersVisible = false;
            this.dgvResults.Size = new System.Drawing.Size(600, 250);
            this.dgvResults.TabIndex = 0;
            this.dgvResults.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvResults_CellValueChanged);
            this.dgvResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvResults.MultiSelect = false;
            this.dgvResults.CurrentCellChanged += new System.EventHandler(this.dgvResults_CurrentCellChanged);
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.FillWeight = 200F;
            this.colName.Name = "colName";
            // 
            // colAlgorithm
            // 
            this.colAlgorithm.HeaderText = "Algorithm";
            this.colAlgorithm.FillWeight = 90F;
            this.colAlgorithm.Name = "colAlgorithm";
            this.colAlgorithm.ReadOnly = true;
            // 
            // colDistribution
            // 
            this.colDistribution.HeaderText = "Distribution";
            this.colDistribution.FillWeight = 100F;
            this.colDistribution.Name = "colDistribution";
            this.colDistribution.ReadOnly = true;
            // 
            // colCompulsoryBlock
            // 
            this.colCompulsoryBlock.HeaderText = "Compulsory Blocks";
            this.colCompulsoryBlock.FillWeight = 110F;
            this.colCompulsoryBlock.Name = "colCompulsoryBlock";
            this.colCompulsoryBlock.ReadOnly = true;
            // 
            // colSatisfactionRate
            // 
            this.colSatisfactionRate.HeaderText = "Satisfaction Rate";
            this.colSatisfactionRate.FillWeight = 130F;
            this.colSatisfactionRate.Name = "colSatisfactionRate";
            this.colSatisfactionRate.ReadOnly = true;
            // 
            // colRating
            // 
            this.colRating.HeaderText = "Rating";
            this.colRating.FillWeight = 80F;
            this.colRating.Name = "colRating";
            this.colRating.ReadOnly = true;
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.FillWeight = 100F;
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            // 
            // pnlMove
            // 
            this.pnlMove.Controls.Add(this.lblMove);
            this.pnlMove.Controls.Add(this.cboBlock);
            this.pnlMove.Controls.Add(this.btnMove);
            this.pnlMove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMove.Name = "pnlMove";
            this.pnlMove.TabIndex = 1;
            // 
            // lblMove
            // 
            this.lblMove.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.lblMove.Name = "lblMove";
            this.lblMove.Size = new System.Drawing.Size(260, 30);
            this.lblMove.TabIndex = 0;
            this.lblMove.Text = "Move the chosen groups to";
            this.lblMove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboBlock
            // 
            this.cboBlock.ArrowColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.cboBlock.ArrowOutlineBorderColor = System.Drawing.Color.Transparent;
            this.cboBlock.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBlock.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboBlock.ItemHeight = 26;
            this.cboBlock.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.cboBlock.Name = "cboBlock";
            this.cboBlock.Size = new System.Drawing.Size(150, 32);
            this.cboBlock.TabIndex = 1;
            // 
            // btnMove
            // 
            this.btnMove.Margin = new System.Windows.Forms.Padding(8, 6, 3, 3);
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new System.Drawing.Size(90, 37);
            this.btnMove.TabIndex = 2;
            this.btnMove.Text = "Move";
            this.btnMove.Click += new System.EventHandler(this.btnMove_Click);
            // 
            // dgvAssignments
            // 
            this.dgvAssignments.AllowUserToAddRows = false;
            this.dgvAssignments.AllowUserToDeleteRows = false;
            this.dgvAssignments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGroupCode,
            this.colSubject,
            this.colBlock,
            this.colPinned});
            this.dgvAssignments.Name = "dgvAssignments";
            this.dgvAssignments.RowHeadersVisible = false;
            this.dgvAssignments.Size = new System.Drawing.Size(600, 300);
            this.dgvAssignments.TabIndex = 2;
            this.dgvAssignments.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAssignments_CellValueChanged);
            this.dgvAssignments.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // colGroupCode
            // 
            this.colGroupCode.HeaderText = "Subject Group";
            this.colGroupCode.Name = "colGroupCode";
            this.colGroupCode.ReadOnly = true;
            // 
            // colSubject
            // 
            this.colSubject.HeaderText = "Subject";
            this.colSubject.Name = "colSubject";
            this.colSubject.ReadOnly = true;
            // 
            // colBlock
            // 
            this.colBlock.HeaderText = "Time Block";
            this.colBlock.Name = "colBlock";
            this.colBlock.ReadOnly = true;
            // 
            // colPinned
            // 
            this.colPinned.HeaderText = "Pinned";
            this.colPinned.Name = "colPinned";
            this.colPinned.ReadOnly = true;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // FrmGenerateAndMaintainTimeBlock
            // 
            this.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.ClientSize = new System.Drawing.Size(1230, 748);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.pnlFunction);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "FrmGenerateAndMaintainTimeBlock";
            this.Text = "Time Blocks";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmGenerateAndMaintainTimeBlock_FormClosing);
            this.Load += new System.EventHandler(this.FrmGenerateAndMaintainTimeBlock_Load);
            this.cmsImportFile.ResumeLayout(false);
            this.pnlFunction.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.pnlGenerate.ResumeLayout(false);
            this.pnlLayouts.ResumeLayout(false);
            this.pnlMove.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlocks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAssignments)).EndInit();
            this.ResumeLayout(false);
        }

        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.ContextMenuStrip cmsImportFile;
        private System.Windows.Forms.ToolStripMenuItem importFileToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel pnlFunction;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnSave;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnReset;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnImport;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnDelete;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnDeleteAll;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXHighlightedButton btnConfirm;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.FlowLayoutPanel pnlGenerate;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblBlocks;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvBlocks;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlockCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNumberOfClasses;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblNumLayouts;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtNumLayouts;
        private NORDENIX.UI.SubjectAllocation.AllocationAlgorithmChoicesPanel pnlAllocationAlgorithmChoices;
        private NORDENIX.UI.SubjectAllocation.DistributionChoicesPanel pnlDistributionChoices;
        private NORDENIX.UI.SubjectAllocation.CompulsoryBlockPanel pnlCompulsoryBlock;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnGenerate;
        private NORDENIX.UI.Common.Control.ProgressBars.NORDENIXProgressBar pgbGenerate;
        private System.Windows.Forms.TableLayoutPanel pnlLayouts;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvResults;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAlgorithm;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDistribution;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompulsoryBlock;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSatisfactionRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private System.Windows.Forms.FlowLayoutPanel pnlMove;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblMove;
        private NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox cboBlock;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnMove;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvAssignments;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroupCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubject;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlock;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPinned;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
    }
}

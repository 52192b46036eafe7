namespace NORDENIX.UI.SubjectAllocation
{
    partial class FrmMaintainStudentAllocationOrder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nordenixBreadcrumb1 = new NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb();
            this.pnlFunctionButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnGenerate = new NORDENIX.UI.Common.Control.Buttons.NORDENIXHighlightedButton();
            this.btnClear = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnImport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnSave = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.cmsImportFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.borderDgvOptions = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.dgvOptions = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.dgvcSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.borderDgvAllocationOrder = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.dgvAllocationOrder = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.dgvcStudentNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcStudentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcRank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcAllocationOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblReadiness = new System.Windows.Forms.Label();
            this.pnlFunctionButtons.SuspendLayout();
            this.cmsImportFile.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.borderDgvOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOptions)).BeginInit();
            this.borderDgvAllocationOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllocationOrder)).BeginInit();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Allocation Order";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentBaseForm = null;
            this.nordenixBreadcrumb1.ParentTitle = "Allocation";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1350, 42);
            this.nordenixBreadcrumb1.TabIndex = 0;
            // 
            // pnlFunctionButtons
            // 
            this.pnlFunctionButtons.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlFunctionButtons.Controls.Add(this.btnGenerate);
            this.pnlFunctionButtons.Controls.Add(this.btnClear);
            this.pnlFunctionButtons.Controls.Add(this.btnImport);
            this.pnlFunctionButtons.Controls.Add(this.btnSave);
            this.pnlFunctionButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFunctionButtons.Location = new System.Drawing.Point(0, 42);
            this.pnlFunctionButtons.Name = "pnlFunctionButtons";
            this.pnlFunctionButtons.Padding = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.pnlFunctionButtons.Size = new System.Drawing.Size(1350, 50);
            this.pnlFunctionButtons.TabIndex = 1;
            // 
            // btnGenerate
            // 
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(110, 37);
            this.btnGenerate.TabIndex = 0;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // btnClear
            // 
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(90, 37);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnImport
            // 
            this.btnImport.Menu = this.cmsImportFile;
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(90, 37);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "Import";
            // 
            // btnSave
            // 
            this.btnSave.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 37);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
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
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.Controls.Add(this.borderDgvOptions, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.borderDgvAllocationOrder, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblReadiness, 3, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 92);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1350, 635);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // borderDgvOptions
            // 
            this.borderDgvOptions.Controls.Add(this.dgvOptions);
            this.borderDgvOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderDgvOptions.Name = "borderDgvOptions";
            this.borderDgvOptions.TabIndex = 0;
            // 
            // dgvOptions
            // 
            this.dgvOptions.AllowUserToAddRows = false;
            this.dgvOptions.AllowUserToDeleteRows = false;
            this.dgvOptions.AllowUserToResizeRows = false;
            this.dgvOptions.AutoGenerateColumns = false;
            this.dgvOptions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvOptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcSubject});
            this.dgvOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOptions.Name = "dgvOptions";
            this.dgvOptions.ReadOnly = true;
            this.dgvOptions.RowHeadersVisible = false;
            this.dgvOptions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvOptions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvOptions.TabIndex = 0;
            this.dgvOptions.SelectionChanged += new System.EventHandler(this.dgvOptions_SelectionChanged);
            // 
            // dgvcSubject
            // 
            this.dgvcSubject.DataPropertyName = "Subject";
            this.dgvcSubject.HeaderText = "Subject / Module";
            this.dgvcSubject.Name = "dgvcSubject";
            this.dgvcSubject.ReadOnly = true;
            // 
            // borderDgvAllocationOrder
            // 
            this.borderDgvAllocationOrder.Controls.Add(this.dgvAllocationOrder);
            this.borderDgvAllocationOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderDgvAllocationOrder.Name = "borderDgvAllocationOrder";
            this.borderDgvAllocationOrder.TabIndex = 1;
            // 
            // dgvAllocationOrder
            // 
            this.dgvAllocationOrder.AllowUserToAddRows = false;
            this.dgvAllocationOrder.AllowUserToDeleteRows = false;
            this.dgvAllocationOrder.AllowUserToResizeRows = false;
            this.dgvAllocationOrder.AutoGenerateColumns = false;
            this.dgvAllocationOrder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvAllocationOrder.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcStudentNumber,
            this.dgvcStudentName,
            this.dgvcRank,
            this.dgvcAllocationOrder});
            this.dgvAllocationOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllocationOrder.HighlightEditable = true;
            this.dgvAllocationOrder.Name = "dgvAllocationOrder";
            this.dgvAllocationOrder.RowHeadersVisible = false;
            this.dgvAllocationOrder.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvAllocationOrder.TabIndex = 0;
            this.dgvAllocationOrder.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllocationOrder_CellValueChanged);
            // 
            // dgvcStudentNumber
            // 
            this.dgvcStudentNumber.DataPropertyName = "Student_Number";
            this.dgvcStudentNumber.HeaderText = "Student No.";
            this.dgvcStudentNumber.Name = "dgvcStudentNumber";
            this.dgvcStudentNumber.ReadOnly = true;
            // 
            // dgvcStudentName
            // 
            this.dgvcStudentName.DataPropertyName = "Student_Name";
            this.dgvcStudentName.FillWeight = 200F;
            this.dgvcStudentName.HeaderText = "Student Name";
            this.dgvcStudentName.Name = "dgvcStudentName";
            this.dgvcStudentName.ReadOnly = true;
            // 
            // dgvcRank
            // 
            this.dgvcRank.DataPropertyName = "Rank";
            this.dgvcRank.HeaderText = "Rank";
            this.dgvcRank.Name = "dgvcRank";
            this.dgvcRank.ReadOnly = true;
            // 
            // dgvcAllocationOrder
            // 
            this.dgvcAllocationOrder.DataPropertyName = "Allocation_Order";
            this.dgvcAllocationOrder.HeaderText = "Allocation Order";
            this.dgvcAllocationOrder.Name = "dgvcAllocationOrder";
            // 
            // lblReadiness
            // 
            this.lblReadiness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblReadiness.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblReadiness.ForeColor = System.Drawing.Color.FromArgb(225, 0, 0);
            this.lblReadiness.Name = "lblReadiness";
            this.lblReadiness.TabIndex = 2;
            this.lblReadiness.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmMaintainStudentAllocationOrder
            // 
            this.ClientSize = new System.Drawing.Size(1350, 727);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.pnlFunctionButtons);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "FrmMaintainStudentAllocationOrder";
            this.saveMsg = "Do you want to save the data before closing the Allocation Order form?";
            this.Text = "Allocation Order";
            this.Load += new System.EventHandler(this.FrmMaintainStudentAllocationOrder_Load);
            this.pnlFunctionButtons.ResumeLayout(false);
            this.cmsImportFile.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.borderDgvOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOptions)).EndInit();
            this.borderDgvAllocationOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllocationOrder)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.FlowLayoutPanel pnlFunctionButtons;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXHighlightedButton btnGenerate;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnClear;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnImport;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnSave;
        private System.Windows.Forms.ContextMenuStrip cmsImportFile;
        private System.Windows.Forms.ToolStripMenuItem importFileToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvOptions;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvOptions;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcSubject;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvAllocationOrder;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvAllocationOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcStudentNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcStudentName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcRank;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcAllocationOrder;
        private System.Windows.Forms.Label lblReadiness;
    }
}

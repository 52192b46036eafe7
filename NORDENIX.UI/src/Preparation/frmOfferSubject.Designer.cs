namespace NORDENIX.UI.Preparation
{
    partial class frmOfferSubject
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nordenixBreadcrumb1 = new NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb();
            this.cmsImportFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importWSAMtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanelFunction = new System.Windows.Forms.FlowLayoutPanel();
            this.btnImport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelSubjects = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSubjects = new System.Windows.Forms.Label();
            this.btnAddSubjects = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnDeleteSubjects = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.dgvElectiveSubjects = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.flowLayoutPanelOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.lblOptions = new System.Windows.Forms.Label();
            this.btnAddOptions = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnDeleteOptions = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.dgvOfferOptions = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.flowLayoutPanelCombineOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCombineOptions = new System.Windows.Forms.Label();
            this.btnAddCombineOptions = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnDeleteCombineOptions = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.dgvCombineOptions = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.flowLayoutPanelAction = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSave = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnReset = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.cmsImportFile.SuspendLayout();
            this.flowLayoutPanelFunction.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanelSubjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvElectiveSubjects)).BeginInit();
            this.flowLayoutPanelOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOfferOptions)).BeginInit();
            this.flowLayoutPanelCombineOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCombineOptions)).BeginInit();
            this.flowLayoutPanelAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.DisplayItemIndices = new int[] {
        1,
        4};
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Subject Information";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentBaseForm = null;
            this.nordenixBreadcrumb1.ParentTitle = "Preparation";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1230, 42);
            this.nordenixBreadcrumb1.TabIndex = 0;
            // 
            // cmsImportFile
            // 
            this.cmsImportFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importFileToolStripMenuItem,
            this.importWSAMtoolStripMenuItem});
            this.cmsImportFile.Name = "cmsImportFile";
            this.cmsImportFile.ShowImageMargin = false;
            this.cmsImportFile.Size = new System.Drawing.Size(199, 76);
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
            // importWSAMtoolStripMenuItem
            // 
            this.importWSAMtoolStripMenuItem.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.importWSAMtoolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.importWSAMtoolStripMenuItem.Name = "importWSAMtoolStripMenuItem";
            this.importWSAMtoolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 7, 0, 7);
            this.importWSAMtoolStripMenuItem.Size = new System.Drawing.Size(198, 36);
            this.importWSAMtoolStripMenuItem.Text = "Import from CloudSAMS";
            this.importWSAMtoolStripMenuItem.Click += new System.EventHandler(this.importWSAMtoolStripMenuItem_Click);
            // 
            // flowLayoutPanelFunction
            // 
            this.flowLayoutPanelFunction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.flowLayoutPanelFunction.Controls.Add(this.btnImport);
            this.flowLayoutPanelFunction.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelFunction.Location = new System.Drawing.Point(0, 42);
            this.flowLayoutPanelFunction.Name = "flowLayoutPanelFunction";
            this.flowLayoutPanelFunction.Padding = new System.Windows.Forms.Padding(18, 3, 0, 3);
            this.flowLayoutPanelFunction.Size = new System.Drawing.Size(1230, 46);
            this.flowLayoutPanelFunction.TabIndex = 1;
            // 
            // btnImport
            // 
            this.btnImport.Menu = this.cmsImportFile;
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(90, 37);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "Import";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelSubjects, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgvElectiveSubjects, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelOptions, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.dgvOfferOptions, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelCombineOptions, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.dgvCombineOptions, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 88);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1230, 600);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // flowLayoutPanelSubjects
            // 
            this.flowLayoutPanelSubjects.Controls.Add(this.lblSubjects);
            this.flowLayoutPanelSubjects.Controls.Add(this.btnAddSubjects);
            this.flowLayoutPanelSubjects.Controls.Add(this.btnDeleteSubjects);
            this.flowLayoutPanelSubjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelSubjects.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelSubjects.Name = "flowLayoutPanelSubjects";
            this.flowLayoutPanelSubjects.Padding = new System.Windows.Forms.Padding(18, 3, 0, 3);
            this.flowLayoutPanelSubjects.TabIndex = 0;
            // 
            // lblSubjects
            // 
            this.lblSubjects.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblSubjects.Name = "lblSubjects";
            this.lblSubjects.Size = new System.Drawing.Size(200, 37);
            this.lblSubjects.Text = "Elective Subjects";
            this.lblSubjects.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddSubjects
            // 
            this.btnAddSubjects.Name = "btnAddSubjects";
            this.btnAddSubjects.Size = new System.Drawing.Size(90, 37);
            this.btnAddSubjects.TabIndex = 0;
            this.btnAddSubjects.Tag = this.dgvElectiveSubjects;
            this.btnAddSubjects.Text = "Add";
            this.btnAddSubjects.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDeleteSubjects
            // 
            this.btnDeleteSubjects.Name = "btnDeleteSubjects";
            this.btnDeleteSubjects.Size = new System.Drawing.Size(90, 37);
            this.btnDeleteSubjects.TabIndex = 1;
            this.btnDeleteSubjects.Tag = this.dgvElectiveSubjects;
            this.btnDeleteSubjects.Text = "Delete";
            this.btnDeleteSubjects.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // dgvElectiveSubjects
            // 
            this.dgvElectiveSubjects.AllowUserToAddRows = false;
            this.dgvElectiveSubjects.AllowUserToDeleteRows = false;
            this.dgvElectiveSubjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvElectiveSubjects.Margin = new System.Windows.Forms.Padding(18, 0, 18, 3);
            this.dgvElectiveSubjects.Name = "dgvElectiveSubjects";
            this.dgvElectiveSubjects.TabIndex = 1;
            this.dgvElectiveSubjects.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvElectiveSubjects.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // flowLayoutPanelOptions
            // 
            this.flowLayoutPanelOptions.Controls.Add(this.lblOptions);
            this.flowLayoutPanelOptions.Controls.Add(this.btnAddOptions);
            this.flowLayoutPanelOptions.Controls.Add(this.btnDeleteOptions);
            this.flowLayoutPanelOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelOptions.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelOptions.Name = "flowLayoutPanelOptions";
            this.flowLayoutPanelOptions.Padding = new System.Windows.Forms.Padding(18, 3, 0, 3);
            this.flowLayoutPanelOptions.TabIndex = 2;
            // 
            // lblOptions
            // 
            this.lblOptions.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(200, 37);
            this.lblOptions.Text = "Offered Options";
            this.lblOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddOptions
            // 
            this.btnAddOptions.Name = "btnAddOptions";
            this.btnAddOptions.Size = new System.Drawing.Size(90, 37);
            this.btnAddOptions.TabIndex = 0;
            this.btnAddOptions.Tag = this.dgvOfferOptions;
            this.btnAddOptions.Text = "Add";
            this.btnAddOptions.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDeleteOptions
            // 
            this.btnDeleteOptions.Name = "btnDeleteOptions";
            this.btnDeleteOptions.Size = new System.Drawing.Size(90, 37);
            this.btnDeleteOptions.TabIndex = 1;
            this.btnDeleteOptions.Tag = this.dgvOfferOptions;
            this.btnDeleteOptions.Text = "Delete";
            this.btnDeleteOptions.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // dgvOfferOptions
            // 
            this.dgvOfferOptions.AllowUserToAddRows = false;
            this.dgvOfferOptions.AllowUserToDeleteRows = false;
            this.dgvOfferOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOfferOptions.Margin = new System.Windows.Forms.Padding(18, 0, 18, 3);
            this.dgvOfferOptions.Name = "dgvOfferOptions";
            this.dgvOfferOptions.TabIndex = 3;
            this.dgvOfferOptions.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvOfferOptions.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // flowLayoutPanelCombineOptions
            // 
            this.flowLayoutPanelCombineOptions.Controls.Add(this.lblCombineOptions);
            this.flowLayoutPanelCombineOptions.Controls.Add(this.btnAddCombineOptions);
            this.flowLayoutPanelCombineOptions.Controls.Add(this.btnDeleteCombineOptions);
            this.flowLayoutPanelCombineOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelCombineOptions.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelCombineOptions.Name = "flowLayoutPanelCombineOptions";
            this.flowLayoutPanelCombineOptions.Padding = new System.Windows.Forms.Padding(18, 3, 0, 3);
            this.flowLayoutPanelCombineOptions.TabIndex = 4;
            // 
            // lblCombineOptions
            // 
            this.lblCombineOptions.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblCombineOptions.Name = "lblCombineOptions";
            this.lblCombineOptions.Size = new System.Drawing.Size(200, 37);
            this.lblCombineOptions.Text = "Combined Options";
            this.lblCombineOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddCombineOptions
            // 
            this.btnAddCombineOptions.Name = "btnAddCombineOptions";
            this.btnAddCombineOptions.Size = new System.Drawing.Size(90, 37);
            this.btnAddCombineOptions.TabIndex = 0;
            this.btnAddCombineOptions.Tag = this.dgvCombineOptions;
            this.btnAddCombineOptions.Text = "Add";
            this.btnAddCombineOptions.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDeleteCombineOptions
            // 
            this.btnDeleteCombineOptions.Name = "btnDeleteCombineOptions";
            this.btnDeleteCombineOptions.Size = new System.Drawing.Size(90, 37);
            this.btnDeleteCombineOptions.TabIndex = 1;
            this.btnDeleteCombineOptions.Tag = this.dgvCombineOptions;
            this.btnDeleteCombineOptions.Text = "Delete";
            this.btnDeleteCombineOptions.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // dgvCombineOptions
            // 
            this.dgvCombineOptions.AllowUserToAddRows = false;
            this.dgvCombineOptions.AllowUserToDeleteRows = false;
            this.dgvCombineOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCombineOptions.Margin = new System.Windows.Forms.Padding(18, 0, 18, 3);
            this.dgvCombineOptions.Name = "dgvCombineOptions";
            this.dgvCombineOptions.TabIndex = 5;
            this.dgvCombineOptions.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvCombineOptions.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // flowLayoutPanelAction
            // 
            this.flowLayoutPanelAction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.flowLayoutPanelAction.Controls.Add(this.btnSave);
            this.flowLayoutPanelAction.Controls.Add(this.btnReset);
            this.flowLayoutPanelAction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanelAction.Location = new System.Drawing.Point(0, 688);
            this.flowLayoutPanelAction.Name = "flowLayoutPanelAction";
            this.flowLayoutPanelAction.Padding = new System.Windows.Forms.Padding(18, 6, 0, 3);
            this.flowLayoutPanelAction.Size = new System.Drawing.Size(1230, 60);
            this.flowLayoutPanelAction.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(73, 37);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnReset
            // 
            this.btnReset.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(73, 37);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // frmOfferSubject
            // 
            this.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.ClientSize = new System.Drawing.Size(1230, 748);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.flowLayoutPanelAction);
            this.Controls.Add(this.flowLayoutPanelFunction);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "frmOfferSubject";
            this.Text = "Subject Information";
            this.Load += new System.EventHandler(this.frmOfferSubject_Load);
            this.cmsImportFile.ResumeLayout(false);
            this.flowLayoutPanelFunction.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanelSubjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvElectiveSubjects)).EndInit();
            this.flowLayoutPanelOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOfferOptions)).EndInit();
            this.flowLayoutPanelCombineOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCombineOptions)).EndInit();
            this.flowLayoutPanelAction.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.ContextMenuStrip cmsImportFile;
        private System.Windows.Forms.ToolStripMenuItem importFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importWSAMtoolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFunction;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnImport;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelSubjects;
        private System.Windows.Forms.Label lblSubjects;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnAddSubjects;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnDeleteSubjects;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvElectiveSubjects;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelOptions;
        private System.Windows.Forms.Label lblOptions;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnAddOptions;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnDeleteOptions;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvOfferOptions;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelCombineOptions;
        private System.Windows.Forms.Label lblCombineOptions;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnAddCombineOptions;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnDeleteCombineOptions;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvCombineOptions;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAction;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnSave;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnReset;
    }
}

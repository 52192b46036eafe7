namespace NORDENIX.UI.Preparation
{
    partial class frmStudentPaticular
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
            this.importStudentParticularsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importS3AcademicResultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importWSAMtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanelFunction = new System.Windows.Forms.FlowLayoutPanel();
            this.btnImport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnFind = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnAdd = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.btnDelete = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.dgvStudentParticulars = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.flowLayoutPanelAction = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSave = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnReset = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.cmsImportFile.SuspendLayout();
            this.flowLayoutPanelFunction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStudentParticulars)).BeginInit();
            this.flowLayoutPanelAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.DisplayItemIndices = new int[] {
        1,
        3};
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Student Particulars";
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
            this.importFileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importStudentParticularsToolStripMenuItem,
            this.importS3AcademicResultsToolStripMenuItem});
            this.importFileToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.importFileToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.importFileToolStripMenuItem.Name = "importFileToolStripMenuItem";
            this.importFileToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 7, 0, 7);
            this.importFileToolStripMenuItem.Size = new System.Drawing.Size(198, 36);
            this.importFileToolStripMenuItem.Text = "Import from File";
            // 
            // importStudentParticularsToolStripMenuItem
            // 
            this.importStudentParticularsToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.importStudentParticularsToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.importStudentParticularsToolStripMenuItem.Name = "importStudentParticularsToolStripMenuItem";
            this.importStudentParticularsToolStripMenuItem.Size = new System.Drawing.Size(240, 36);
            this.importStudentParticularsToolStripMenuItem.Text = "Student Particulars";
            this.importStudentParticularsToolStripMenuItem.Click += new System.EventHandler(this.importStudentParticularsToolStripMenuItem_Click);
            // 
            // importS3AcademicResultsToolStripMenuItem
            // 
            this.importS3AcademicResultsToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.importS3AcademicResultsToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.importS3AcademicResultsToolStripMenuItem.Name = "importS3AcademicResultsToolStripMenuItem";
            this.importS3AcademicResultsToolStripMenuItem.Size = new System.Drawing.Size(240, 36);
            this.importS3AcademicResultsToolStripMenuItem.Text = "S3 Academic Results";
            this.importS3AcademicResultsToolStripMenuItem.Click += new System.EventHandler(this.importS3AcademicResultsToolStripMenuItem_Click);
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
            this.flowLayoutPanelFunction.Controls.Add(this.btnFind);
            this.flowLayoutPanelFunction.Controls.Add(this.btnAdd);
            this.flowLayoutPanelFunction.Controls.Add(this.btnDelete);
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
            // btnFind
            // 
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(90, 37);
            this.btnFind.TabIndex = 1;
            this.btnFind.Text = "Find";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 37);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 37);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // dgvStudentParticulars
            // 
            this.dgvStudentParticulars.AllowUserToAddRows = false;
            this.dgvStudentParticulars.AllowUserToDeleteRows = false;
            this.dgvStudentParticulars.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStudentParticulars.Location = new System.Drawing.Point(0, 88);
            this.dgvStudentParticulars.Name = "dgvStudentParticulars";
            this.dgvStudentParticulars.RowHeadersVisible = true;
            this.dgvStudentParticulars.Size = new System.Drawing.Size(1230, 400);
            this.dgvStudentParticulars.TabIndex = 2;
            this.dgvStudentParticulars.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvStudentParticulars_CellBeginEdit);
            this.dgvStudentParticulars.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvStudentParticulars_DataError);
            // 
            // flowLayoutPanelAction
            // 
            this.flowLayoutPanelAction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.flowLayoutPanelAction.Controls.Add(this.btnSave);
            this.flowLayoutPanelAction.Controls.Add(this.btnReset);
            this.flowLayoutPanelAction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanelAction.Location = new System.Drawing.Point(0, 488);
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
            // frmStudentPaticular
            // 
            this.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.ClientSize = new System.Drawing.Size(1230, 548);
            this.Controls.Add(this.dgvStudentParticulars);
            this.Controls.Add(this.flowLayoutPanelAction);
            this.Controls.Add(this.flowLayoutPanelFunction);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "frmStudentPaticular";
            this.Text = "Student Particulars";
            this.Load += new System.EventHandler(this.frmStudentPaticular_Load);
            this.cmsImportFile.ResumeLayout(false);
            this.flowLayoutPanelFunction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvStudentParticulars)).EndInit();
            this.flowLayoutPanelAction.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.ContextMenuStrip cmsImportFile;
        private System.Windows.Forms.ToolStripMenuItem importFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importStudentParticularsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importS3AcademicResultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importWSAMtoolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFunction;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnImport;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnFind;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnAdd;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnDelete;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvStudentParticulars;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAction;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnSave;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnReset;
    }
}

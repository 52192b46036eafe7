namespace NORDENIX.UI.Timeblock
{
    partial class frmSubjectGroupSetup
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
            this.nordenixBreadcrumb1 = new NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb();
            this.pnlFunction = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSave = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnReset = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.dgvSubjects = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.colSubjectCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStudents = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAveragePriority = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNoOfGroups = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGroups = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.colGroupCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroupSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroupBlock = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCapacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlFunction.SuspendLayout();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSubjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroups)).BeginInit();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Subject Groups";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentBaseForm = null;
            this.nordenixBreadcrumb1.ParentTitle = "Time Blocks";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(1230, 42);
            this.nordenixBreadcrumb1.TabIndex = 0;
            // 
            // pnlFunction
            // 
            this.pnlFunction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlFunction.Controls.Add(this.btnSave);
            this.pnlFunction.Controls.Add(this.btnReset);
            this.pnlFunction.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFunction.Location = new System.Drawing.Point(0, 42);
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
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tlpMain.Controls.Add(this.dgvSubjects, 0, 0);
            this.tlpMain.Controls.Add(this.dgvGroups, 1, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 92);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(18, 8, 18, 18);
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(1230, 456);
            this.tlpMain.TabIndex = 2;
            // 
            // dgvSubjects
            // 
            this.dgvSubjects.AllowUserToAddRows = false;
            this.dgvSubjects.AllowUserToDeleteRows = false;
            this.dgvSubjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSubjectCode,
            this.colShortName,
            this.colStudents,
            this.colAveragePriority,
            this.colNoOfGroups});
            this.dgvSubjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSubjects.Name = "dgvSubjects";
            this.dgvSubjects.RowHeadersVisible = false;
            this.dgvSubjects.TabIndex = 0;
            this.dgvSubjects.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSubjects_CellValueChanged);
            // 
            // colSubjectCode
            // 
            this.colSubjectCode.HeaderText = "Subject";
            this.colSubjectCode.Name = "colSubjectCode";
            this.colSubjectCode.ReadOnly = true;
            // 
            // colShortName
            // 
            this.colShortName.HeaderText = "Short Name";
            this.colShortName.Name = "colShortName";
            this.colShortName.ReadOnly = true;
            // 
            // colStudents
            // 
            this.colStudents.HeaderText = "Students";
            this.colStudents.Name = "colStudents";
            this.colStudents.ReadOnly = true;
            // 
            // colAveragePriority
            // 
            this.colAveragePriority.HeaderText = "Average Priority";
            this.colAveragePriority.Name = "colAveragePriority";
            this.colAveragePriority.ReadOnly = true;
            // 
            // colNoOfGroups
            // 
            this.colNoOfGroups.HeaderText = "No. of Groups";
            this.colNoOfGroups.Name = "colNoOfGroups";
            // 
            // dgvGroups
            // 
            this.dgvGroups.AllowUserToAddRows = false;
            this.dgvGroups.AllowUserToDeleteRows = false;
            this.dgvGroups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGroupCode,
            this.colGroupSubject,
            this.colGroupBlock,
            this.colCapacity});
            this.dgvGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGroups.Name = "dgvGroups";
            this.dgvGroups.RowHeadersVisible = false;
            this.dgvGroups.TabIndex = 1;
            this.dgvGroups.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvGroups_CellValueChanged);
            // 
            // colGroupCode
            // 
            this.colGroupCode.HeaderText = "Subject Group";
            this.colGroupCode.Name = "colGroupCode";
            this.colGroupCode.ReadOnly = true;
            // 
            // colGroupSubject
            // 
            this.colGroupSubject.HeaderText = "Subject";
            this.colGroupSubject.Name = "colGroupSubject";
            this.colGroupSubject.ReadOnly = true;
            // 
            // colGroupBlock
            // 
            this.colGroupBlock.HeaderText = "Time Block";
            this.colGroupBlock.Name = "colGroupBlock";
            this.colGroupBlock.ReadOnly = true;
            // 
            // colCapacity
            // 
            this.colCapacity.HeaderText = "Capacity";
            this.colCapacity.Name = "colCapacity";
            // 
            // frmSubjectGroupSetup
            // 
            this.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.ClientSize = new System.Drawing.Size(1230, 548);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.pnlFunction);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "frmSubjectGroupSetup";
            this.Text = "Subject Groups";
            this.Load += new System.EventHandler(this.frmSubjectGroupSetup_Load);
            this.pnlFunction.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSubjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroups)).EndInit();
            this.ResumeLayout(false);
        }

        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.FlowLayoutPanel pnlFunction;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnSave;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnReset;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvSubjects;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubjectCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStudents;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAveragePriority;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNoOfGroups;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvGroups;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroupCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroupSubject;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroupBlock;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCapacity;
    }
}

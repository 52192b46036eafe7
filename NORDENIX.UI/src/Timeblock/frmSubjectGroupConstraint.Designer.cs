namespace NORDENIX.UI.Timeblock
{
    partial class frmSubjectGroupConstraint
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
            this.btnDelete = new NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton();
            this.pnlInput = new System.Windows.Forms.FlowLayoutPanel();
            this.lblGroup1 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.cboGroup1 = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox();
            this.lblGroup2 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.cboGroup2 = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox();
            this.lblAction = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.cboAction = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox();
            this.btnAdd = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.dgvConstraints = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.colGroup1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroup2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlFunction.SuspendLayout();
            this.pnlInput.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConstraints)).BeginInit();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.Location = new System.Drawing.Point(0, 0);
            this.nordenixBreadcrumb1.MainTitle = "Subject Group Constraints";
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
            this.pnlFunction.Controls.Add(this.btnDelete);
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
            // btnDelete
            // 
            this.btnDelete.Margin = new System.Windows.Forms.Padding(24, 6, 3, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 37);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // pnlInput
            // 
            this.pnlInput.Controls.Add(this.lblGroup1);
            this.pnlInput.Controls.Add(this.cboGroup1);
            this.pnlInput.Controls.Add(this.lblGroup2);
            this.pnlInput.Controls.Add(this.cboGroup2);
            this.pnlInput.Controls.Add(this.lblAction);
            this.pnlInput.Controls.Add(this.cboAction);
            this.pnlInput.Controls.Add(this.btnAdd);
            this.pnlInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInput.Location = new System.Drawing.Point(0, 92);
            this.pnlInput.Name = "pnlInput";
            this.pnlInput.Padding = new System.Windows.Forms.Padding(18, 8, 0, 0);
            this.pnlInput.Size = new System.Drawing.Size(1230, 56);
            this.pnlInput.TabIndex = 2;
            // 
            // lblGroup1
            // 
            this.lblGroup1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGroup1.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.lblGroup1.Name = "lblGroup1";
            this.lblGroup1.Size = new System.Drawing.Size(120, 30);
            this.lblGroup1.TabIndex = 0;
            this.lblGroup1.Text = "Subject Group 1";
            this.lblGroup1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGroup2
            // 
            this.lblGroup2.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGroup2.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.lblGroup2.Name = "lblGroup2";
            this.lblGroup2.Size = new System.Drawing.Size(120, 30);
            this.lblGroup2.TabIndex = 2;
            this.lblGroup2.Text = "Subject Group 2";
            this.lblGroup2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAction
            // 
            this.lblAction.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAction.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(120, 30);
            this.lblAction.TabIndex = 4;
            this.lblAction.Text = "Constraint";
            this.lblAction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboGroup1
            // 
            this.cboGroup1.ArrowColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.cboGroup1.ArrowOutlineBorderColor = System.Drawing.Color.Transparent;
            this.cboGroup1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboGroup1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboGroup1.ItemHeight = 26;
            this.cboGroup1.Margin = new System.Windows.Forms.Padding(3, 6, 12, 3);
            this.cboGroup1.Name = "cboGroup1";
            this.cboGroup1.Size = new System.Drawing.Size(180, 32);
            this.cboGroup1.TabIndex = 1;
            // 
            // cboGroup2
            // 
            this.cboGroup2.ArrowColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.cboGroup2.ArrowOutlineBorderColor = System.Drawing.Color.Transparent;
            this.cboGroup2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboGroup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup2.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboGroup2.ItemHeight = 26;
            this.cboGroup2.Margin = new System.Windows.Forms.Padding(3, 6, 12, 3);
            this.cboGroup2.Name = "cboGroup2";
            this.cboGroup2.Size = new System.Drawing.Size(180, 32);
            this.cboGroup2.TabIndex = 3;
            // 
            // cboAction
            // 
            this.cboAction.ArrowColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.cboAction.ArrowOutlineBorderColor = System.Drawing.Color.Transparent;
            this.cboAction.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAction.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboAction.ItemHeight = 26;
            this.cboAction.Margin = new System.Windows.Forms.Padding(3, 6, 12, 3);
            this.cboAction.Name = "cboAction";
            this.cboAction.Size = new System.Drawing.Size(180, 32);
            this.cboAction.TabIndex = 5;
            // 
            // btnAdd
            // 
            this.btnAdd.Margin = new System.Windows.Forms.Padding(8, 4, 3, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 37);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.dgvConstraints);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 92);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(18, 8, 18, 18);
            this.pnlMain.Size = new System.Drawing.Size(1230, 456);
            this.pnlMain.TabIndex = 3;
            // 
            // dgvConstraints
            // 
            this.dgvConstraints.AllowUserToAddRows = false;
            this.dgvConstraints.AllowUserToDeleteRows = false;
            this.dgvConstraints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGroup1,
            this.colGroup2,
            this.colAction});
            this.dgvConstraints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvConstraints.Name = "dgvConstraints";
            this.dgvConstraints.RowHeadersVisible = false;
            this.dgvConstraints.TabIndex = 0;
            // 
            // colGroup1
            // 
            this.colGroup1.HeaderText = "Subject Group 1";
            this.colGroup1.Name = "colGroup1";
            this.colGroup1.ReadOnly = true;
            // 
            // colGroup2
            // 
            this.colGroup2.HeaderText = "Subject Group 2";
            this.colGroup2.Name = "colGroup2";
            this.colGroup2.ReadOnly = true;
            // 
            // colAction
            // 
            this.colAction.HeaderText = "Constraint";
            this.colAction.Name = "colAction";
            this.colAction.ReadOnly = true;
            // 
            // frmSubjectGroupConstraint
            // 
            this.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.ClientSize = new System.Drawing.Size(1230, 548);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlInput);
            this.Controls.Add(this.pnlFunction);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "frmSubjectGroupConstraint";
            this.Text = "Subject Group Constraints";
            this.Load += new System.EventHandler(this.frmSubjectGroupConstraint_Load);
            this.pnlFunction.ResumeLayout(false);
            this.pnlInput.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConstraints)).EndInit();
            this.ResumeLayout(false);
        }

        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.FlowLayoutPanel pnlFunction;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnSave;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnReset;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXFunctionButton btnDelete;
        private System.Windows.Forms.FlowLayoutPanel pnlInput;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblGroup1;
        private NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox cboGroup1;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblGroup2;
        private NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox cboGroup2;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblAction;
        private NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox cboAction;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnAdd;
        private System.Windows.Forms.Panel pnlMain;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvConstraints;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroup1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroup2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAction;
    }
}

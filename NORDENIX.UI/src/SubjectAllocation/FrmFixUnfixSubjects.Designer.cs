namespace NORDENIX.UI.SubjectAllocation
{
    partial class FrmFixUnfixSubjects
    {
        private System.ComponentModel.IContainer components = null;
        private NORDENIX.UI.Common.Control.Breadcrumbs.NORDENIXBreadcrumb nordenixBreadcrumb1;
        private System.Windows.Forms.FlowLayoutPanel pnlFunctionButtons;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnSave;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnBack;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvAllocations;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvAllocations;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStudentNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStudentName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn colClassNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlock;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubject;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubjectGroupCode;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colFixed;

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
            this.pnlFunctionButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSave = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnBack = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.borderDgvAllocations = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.dgvAllocations = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.colStudentNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStudentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colClassNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlock = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubjectGroupCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFixed = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllocations)).BeginInit();
            this.SuspendLayout();
            // 
            // nordenixBreadcrumb1
            // 
            this.nordenixBreadcrumb1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.nordenixBreadcrumb1.DisplayItemIndices = new int[] { 0 };
            this.nordenixBreadcrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixBreadcrumb1.MainTitle = "Fix / Unfix Subjects";
            this.nordenixBreadcrumb1.Name = "nordenixBreadcrumb1";
            this.nordenixBreadcrumb1.Padding = new System.Windows.Forms.Padding(18, 7, 16, 5);
            this.nordenixBreadcrumb1.ParentTitle = "Allocation";
            this.nordenixBreadcrumb1.Size = new System.Drawing.Size(900, 45);
            // 
            // pnlFunctionButtons
            // 
            this.pnlFunctionButtons.Controls.Add(this.btnSave);
            this.pnlFunctionButtons.Controls.Add(this.btnBack);
            this.pnlFunctionButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFunctionButtons.Name = "pnlFunctionButtons";
            this.pnlFunctionButtons.Padding = new System.Windows.Forms.Padding(14, 4, 14, 4);
            this.pnlFunctionButtons.Size = new System.Drawing.Size(900, 50);
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 37);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnBack
            // 
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(90, 37);
            this.btnBack.Text = "Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // borderDgvAllocations
            // 
            this.borderDgvAllocations.Controls.Add(this.dgvAllocations);
            this.borderDgvAllocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderDgvAllocations.Name = "borderDgvAllocations";
            // 
            // dgvAllocations
            // 
            this.dgvAllocations.AllowUserToAddRows = false;
            this.dgvAllocations.AllowUserToDeleteRows = false;
            this.dgvAllocations.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAllocations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStudentNumber,
            this.colStudentName,
            this.colClass,
            this.colClassNumber,
            this.colBlock,
            this.colSubject,
            this.colSubjectGroupCode,
            this.colFixed});
            this.dgvAllocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllocations.Name = "dgvAllocations";
            this.dgvAllocations.RowHeadersVisible = false;
            this.dgvAllocations.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllocations_CellValueChanged);
            // 
            // columns
            // 
            this.colStudentNumber.HeaderText = "Student No.";
            this.colStudentNumber.Name = "colStudentNumber";
            this.colStudentNumber.ReadOnly = true;
            this.colStudentName.HeaderText = "Student Name";
            this.colStudentName.Name = "colStudentName";
            this.colStudentName.ReadOnly = true;
            this.colClass.HeaderText = "Class";
            this.colClass.Name = "colClass";
            this.colClass.ReadOnly = true;
            this.colClassNumber.HeaderText = "Class No.";
            this.colClassNumber.Name = "colClassNumber";
            this.colClassNumber.ReadOnly = true;
            this.colBlock.HeaderText = "Block";
            this.colBlock.Name = "colBlock";
            this.colBlock.ReadOnly = true;
            this.colSubject.HeaderText = "Subject / Module";
            this.colSubject.Name = "colSubject";
            this.colSubject.ReadOnly = true;
            this.colSubjectGroupCode.HeaderText = "Subject Group Code";
            this.colSubjectGroupCode.Name = "colSubjectGroupCode";
            this.colSubjectGroupCode.ReadOnly = true;
            this.colFixed.HeaderText = "Fixed";
            this.colFixed.Name = "colFixed";
            this.colFixed.ReadOnly = true;
            // 
            // FrmFixUnfixSubjects
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.borderDgvAllocations);
            this.Controls.Add(this.pnlFunctionButtons);
            this.Controls.Add(this.nordenixBreadcrumb1);
            this.Name = "FrmFixUnfixSubjects";
            this.Text = "Fix / Unfix Subjects";
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllocations)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

namespace NORDENIX.UI.Common
{
    partial class frmFindStudentAdvanced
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
            this.chkClass = new System.Windows.Forms.CheckBox();
            this.cboClass = new System.Windows.Forms.ComboBox();
            this.lblClass = new System.Windows.Forms.Label();
            this.txtStudentName = new System.Windows.Forms.TextBox();
            this.lblStudentName = new System.Windows.Forms.Label();
            this.btnFind = new System.Windows.Forms.Button();
            this.lblStudentNo = new System.Windows.Forms.Label();
            this.txtStudentNumber = new System.Windows.Forms.TextBox();
            this.dgvShowStudents = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShowStudents)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkClass
            // 
            this.chkClass.AutoSize = true;
            this.chkClass.Location = new System.Drawing.Point(274, 85);
            this.chkClass.Name = "chkClass";
            this.chkClass.Size = new System.Drawing.Size(15, 14);
            this.chkClass.TabIndex = 15;
            this.chkClass.UseVisualStyleBackColor = true;
            this.chkClass.CheckedChanged += new System.EventHandler(this.chkClass_CheckedChanged);
            // 
            // cboClass
            // 
            this.cboClass.Location = new System.Drawing.Point(108, 82);
            this.cboClass.Name = "cboClass";
            this.cboClass.Size = new System.Drawing.Size(160, 21);
            this.cboClass.Sorted = true;
            this.cboClass.TabIndex = 14;
            // 
            // lblClass
            // 
            this.lblClass.AutoSize = true;
            this.lblClass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblClass.Location = new System.Drawing.Point(11, 85);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new System.Drawing.Size(32, 13);
            this.lblClass.TabIndex = 13;
            this.lblClass.Text = "Class";
            // 
            // txtStudentName
            // 
            this.txtStudentName.Location = new System.Drawing.Point(108, 47);
            this.txtStudentName.Name = "txtStudentName";
            this.txtStudentName.Size = new System.Drawing.Size(160, 20);
            this.txtStudentName.TabIndex = 12;
            // 
            // lblStudentName
            // 
            this.lblStudentName.AutoSize = true;
            this.lblStudentName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblStudentName.Location = new System.Drawing.Point(11, 50);
            this.lblStudentName.Name = "lblStudentName";
            this.lblStudentName.Size = new System.Drawing.Size(75, 13);
            this.lblStudentName.TabIndex = 11;
            this.lblStudentName.Text = "Student Name";
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(214, 119);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 16;
            this.btnFind.Text = "&Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // lblStudentNo
            // 
            this.lblStudentNo.AutoSize = true;
            this.lblStudentNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblStudentNo.Location = new System.Drawing.Point(11, 15);
            this.lblStudentNo.Name = "lblStudentNo";
            this.lblStudentNo.Size = new System.Drawing.Size(84, 13);
            this.lblStudentNo.TabIndex = 9;
            this.lblStudentNo.Text = "Student Number";
            // 
            // txtStudentNumber
            // 
            this.txtStudentNumber.Location = new System.Drawing.Point(108, 12);
            this.txtStudentNumber.Name = "txtStudentNumber";
            this.txtStudentNumber.Size = new System.Drawing.Size(160, 20);
            this.txtStudentNumber.TabIndex = 10;
            // 
            // dgvShowStudents
            // 
            this.dgvShowStudents.AllowUserToAddRows = false;
            this.dgvShowStudents.AllowUserToDeleteRows = false;
            this.dgvShowStudents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvShowStudents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvShowStudents.Location = new System.Drawing.Point(0, 160);
            this.dgvShowStudents.Name = "dgvShowStudents";
            this.dgvShowStudents.ReadOnly = true;
            this.dgvShowStudents.RowHeadersVisible = false;
            this.dgvShowStudents.Size = new System.Drawing.Size(632, 307);
            this.dgvShowStudents.TabIndex = 17;
            this.dgvShowStudents.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvShowStudents_CellContentDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnFind);
            this.panel1.Controls.Add(this.txtStudentNumber);
            this.panel1.Controls.Add(this.chkClass);
            this.panel1.Controls.Add(this.lblStudentNo);
            this.panel1.Controls.Add(this.cboClass);
            this.panel1.Controls.Add(this.lblStudentName);
            this.panel1.Controls.Add(this.lblClass);
            this.panel1.Controls.Add(this.txtStudentName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(632, 160);
            this.panel1.TabIndex = 18;
            // 
            // frmFindStudentAdvanced
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(632, 467);
            this.Controls.Add(this.dgvShowStudents);
            this.Controls.Add(this.panel1);
            this.Name = "frmFindStudentAdvanced";
            this.Text = "Find Student";
            this.Load += new System.EventHandler(this.frmFindStudentAdvanced_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvShowStudents)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox chkClass;
        private System.Windows.Forms.ComboBox cboClass;
        private System.Windows.Forms.Label lblClass;
        private System.Windows.Forms.TextBox txtStudentName;
        private System.Windows.Forms.Label lblStudentName;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label lblStudentNo;
        private System.Windows.Forms.TextBox txtStudentNumber;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvShowStudents;
        private System.Windows.Forms.Panel panel1;
    }
}

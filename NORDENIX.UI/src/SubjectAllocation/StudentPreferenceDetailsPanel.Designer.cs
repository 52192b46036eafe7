namespace NORDENIX.UI.SubjectAllocation
{
    partial class StudentPreferenceDetailsPanel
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
            this.pnlAllocationDetails = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.lgdExceedQuota = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.lgdWithVancancies = new System.Windows.Forms.Label();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.lgdAllocationWithExceedQuota = new System.Windows.Forms.Label();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.lgdAllocationWithVacancies = new System.Windows.Forms.Label();
            this.borderDgvStudentPreference = new NORDENIX.UI.Common.Control.NORDENIXTableBorder();
            this.dgvStudentPreference = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAllocateSubject = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnWithdrawSubject = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnUnfixSubject = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnAllocateFixSubject = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnFixSubject = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnCancel = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.pnlAllocationDetails.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.borderDgvStudentPreference.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStudentPreference)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAllocationDetails
            // 
            this.pnlAllocationDetails.ColumnCount = 1;
            this.pnlAllocationDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlAllocationDetails.Controls.Add(this.flowLayoutPanel2, 0, 0);
            this.pnlAllocationDetails.Controls.Add(this.flowLayoutPanel3, 0, 1);
            this.pnlAllocationDetails.Controls.Add(this.flowLayoutPanel4, 0, 2);
            this.pnlAllocationDetails.Controls.Add(this.flowLayoutPanel5, 0, 3);
            this.pnlAllocationDetails.Controls.Add(this.borderDgvStudentPreference, 0, 4);
            this.pnlAllocationDetails.Controls.Add(this.tableLayoutPanel2, 0, 6);
            this.pnlAllocationDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAllocationDetails.Location = new System.Drawing.Point(0, 0);
            this.pnlAllocationDetails.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAllocationDetails.MinimumSize = new System.Drawing.Size(610, 650);
            this.pnlAllocationDetails.Name = "pnlAllocationDetails";
            this.pnlAllocationDetails.Padding = new System.Windows.Forms.Padding(0, 0, 14, 0);
            this.pnlAllocationDetails.RowCount = 8;
            this.pnlAllocationDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.pnlAllocationDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.pnlAllocationDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.pnlAllocationDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.pnlAllocationDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlAllocationDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.pnlAllocationDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.pnlAllocationDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.pnlAllocationDetails.Size = new System.Drawing.Size(746, 661);
            this.pnlAllocationDetails.TabIndex = 23;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.label5);
            this.flowLayoutPanel2.Controls.Add(this.lgdExceedQuota);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(732, 30);
            this.flowLayoutPanel2.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.label5.Location = new System.Drawing.Point(457, 10);
            this.label5.Margin = new System.Windows.Forms.Padding(0, 10, 0, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(275, 19);
            this.label5.TabIndex = 6;
            this.label5.Text = "Elective Subject Group with exceeded quota";
            // 
            // lgdExceedQuota
            // 
            this.lgdExceedQuota.AutoSize = true;
            this.lgdExceedQuota.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lgdExceedQuota.ForeColor = System.Drawing.Color.Red;
            this.lgdExceedQuota.Location = new System.Drawing.Point(326, 10);
            this.lgdExceedQuota.Margin = new System.Windows.Forms.Padding(0, 10, 5, 5);
            this.lgdExceedQuota.Name = "lgdExceedQuota";
            this.lgdExceedQuota.Size = new System.Drawing.Size(126, 19);
            this.lgdExceedQuota.TabIndex = 7;
            this.lgdExceedQuota.Text = "<Allocated/quota>";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.label6);
            this.flowLayoutPanel3.Controls.Add(this.lgdWithVancancies);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 30);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(732, 30);
            this.flowLayoutPanel3.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label6.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.label6.Location = new System.Drawing.Point(496, 5);
            this.label6.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(236, 19);
            this.label6.TabIndex = 7;
            this.label6.Text = "Elective Subject Group with vacancies";
            // 
            // lgdWithVancancies
            // 
            this.lgdWithVancancies.AutoSize = true;
            this.lgdWithVancancies.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lgdWithVancancies.ForeColor = System.Drawing.Color.FromArgb(39, 167, 25);
            this.lgdWithVancancies.Location = new System.Drawing.Point(365, 5);
            this.lgdWithVancancies.Margin = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.lgdWithVancancies.Name = "lgdWithVancancies";
            this.lgdWithVancancies.Size = new System.Drawing.Size(126, 19);
            this.lgdWithVancancies.TabIndex = 8;
            this.lgdWithVancancies.Text = "<Allocated/quota>";
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Controls.Add(this.label7);
            this.flowLayoutPanel4.Controls.Add(this.lgdAllocationWithExceedQuota);
            this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(0, 60);
            this.flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(732, 30);
            this.flowLayoutPanel4.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label7.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.label7.Location = new System.Drawing.Point(325, 5);
            this.label7.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(407, 19);
            this.label7.TabIndex = 8;
            this.label7.Text = "Elective Subject Group with exceeded quota allocated to students";
            // 
            // lgdAllocationWithExceedQuota
            // 
            this.lgdAllocationWithExceedQuota.AutoSize = true;
            this.lgdAllocationWithExceedQuota.BackColor = System.Drawing.Color.FromArgb(252, 220, 13);
            this.lgdAllocationWithExceedQuota.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lgdAllocationWithExceedQuota.ForeColor = System.Drawing.Color.Red;
            this.lgdAllocationWithExceedQuota.Location = new System.Drawing.Point(214, 5);
            this.lgdAllocationWithExceedQuota.Margin = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.lgdAllocationWithExceedQuota.Name = "lgdAllocationWithExceedQuota";
            this.lgdAllocationWithExceedQuota.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            this.lgdAllocationWithExceedQuota.Size = new System.Drawing.Size(106, 22);
            this.lgdAllocationWithExceedQuota.TabIndex = 9;
            this.lgdAllocationWithExceedQuota.Text = "Allocated/quota";
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.label8);
            this.flowLayoutPanel5.Controls.Add(this.lgdAllocationWithVacancies);
            this.flowLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel5.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(0, 90);
            this.flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(732, 35);
            this.flowLayoutPanel5.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label8.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.label8.Location = new System.Drawing.Point(362, 5);
            this.label8.Margin = new System.Windows.Forms.Padding(0, 5, 2, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(368, 19);
            this.label8.TabIndex = 9;
            this.label8.Text = "Elective Subject Group with vacancies allocated to students";
            // 
            // lgdAllocationWithVacancies
            // 
            this.lgdAllocationWithVacancies.AutoSize = true;
            this.lgdAllocationWithVacancies.BackColor = System.Drawing.Color.FromArgb(252, 220, 13);
            this.lgdAllocationWithVacancies.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lgdAllocationWithVacancies.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lgdAllocationWithVacancies.Location = new System.Drawing.Point(251, 5);
            this.lgdAllocationWithVacancies.Margin = new System.Windows.Forms.Padding(6, 5, 5, 5);
            this.lgdAllocationWithVacancies.Name = "lgdAllocationWithVacancies";
            this.lgdAllocationWithVacancies.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            this.lgdAllocationWithVacancies.Size = new System.Drawing.Size(106, 22);
            this.lgdAllocationWithVacancies.TabIndex = 10;
            this.lgdAllocationWithVacancies.Text = "Allocated/quota";
            // 
            // borderDgvStudentPreference
            // 
            this.borderDgvStudentPreference.Controls.Add(this.dgvStudentPreference);
            this.borderDgvStudentPreference.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderDgvStudentPreference.Location = new System.Drawing.Point(0, 125);
            this.borderDgvStudentPreference.Name = "borderDgvStudentPreference";
            this.borderDgvStudentPreference.Size = new System.Drawing.Size(732, 469);
            this.borderDgvStudentPreference.TabIndex = 4;
            // 
            // dgvStudentPreference
            // 
            this.dgvStudentPreference.AllowUserToAddRows = false;
            this.dgvStudentPreference.AllowUserToDeleteRows = false;
            this.dgvStudentPreference.AllowUserToResizeColumns = false;
            this.dgvStudentPreference.AllowUserToResizeRows = false;
            this.dgvStudentPreference.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvStudentPreference.ColumnHeadersHeight = 48;
            this.dgvStudentPreference.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStudentPreference.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStudentPreference.Location = new System.Drawing.Point(1, 1);
            this.dgvStudentPreference.MultiSelect = false;
            this.dgvStudentPreference.Name = "dgvStudentPreference";
            this.dgvStudentPreference.ReadOnly = true;
            this.dgvStudentPreference.RowHeadersVisible = false;
            this.dgvStudentPreference.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvStudentPreference.Size = new System.Drawing.Size(730, 467);
            this.dgvStudentPreference.TabIndex = 0;
            this.dgvStudentPreference.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvStudentPreference_CellClick);
            this.dgvStudentPreference.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvStudentPreference_CellFormatting);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 609);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(732, 40);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.Controls.Add(this.btnAllocateSubject);
            this.flowLayoutPanel6.Controls.Add(this.btnWithdrawSubject);
            this.flowLayoutPanel6.Controls.Add(this.btnUnfixSubject);
            this.flowLayoutPanel6.Controls.Add(this.btnAllocateFixSubject);
            this.flowLayoutPanel6.Controls.Add(this.btnFixSubject);
            this.flowLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel6.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new System.Drawing.Size(619, 40);
            this.flowLayoutPanel6.TabIndex = 5;
            // 
            // btnAllocateSubject
            // 
            this.btnAllocateSubject.FlatAppearance.BorderSize = 0;
            this.btnAllocateSubject.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnAllocateSubject.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnAllocateSubject.Location = new System.Drawing.Point(1, 2);
            this.btnAllocateSubject.Margin = new System.Windows.Forms.Padding(1, 2, 10, 1);
            this.btnAllocateSubject.Name = "btnAllocateSubject";
            this.btnAllocateSubject.Size = new System.Drawing.Size(219, 35);
            this.btnAllocateSubject.TabIndex = 0;
            this.btnAllocateSubject.Text = "Allocate Subject / Module";
            this.btnAllocateSubject.UseVisualStyleBackColor = true;
            this.btnAllocateSubject.Visible = false;
            // 
            // btnWithdrawSubject
            // 
            this.btnWithdrawSubject.FlatAppearance.BorderSize = 0;
            this.btnWithdrawSubject.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnWithdrawSubject.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnWithdrawSubject.Location = new System.Drawing.Point(231, 2);
            this.btnWithdrawSubject.Margin = new System.Windows.Forms.Padding(1, 2, 10, 1);
            this.btnWithdrawSubject.Name = "btnWithdrawSubject";
            this.btnWithdrawSubject.Size = new System.Drawing.Size(223, 35);
            this.btnWithdrawSubject.TabIndex = 1;
            this.btnWithdrawSubject.Text = "Withdraw Subject / Module";
            this.btnWithdrawSubject.UseVisualStyleBackColor = true;
            this.btnWithdrawSubject.Visible = false;
            // 
            // btnUnfixSubject
            // 
            this.btnUnfixSubject.FlatAppearance.BorderSize = 0;
            this.btnUnfixSubject.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnUnfixSubject.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnUnfixSubject.Location = new System.Drawing.Point(1, 40);
            this.btnUnfixSubject.Margin = new System.Windows.Forms.Padding(1, 2, 10, 1);
            this.btnUnfixSubject.Name = "btnUnfixSubject";
            this.btnUnfixSubject.Size = new System.Drawing.Size(219, 35);
            this.btnUnfixSubject.TabIndex = 2;
            this.btnUnfixSubject.Text = "Unfix Subject / Module";
            this.btnUnfixSubject.UseVisualStyleBackColor = true;
            this.btnUnfixSubject.Visible = false;
            // 
            // btnAllocateFixSubject
            // 
            this.btnAllocateFixSubject.FlatAppearance.BorderSize = 0;
            this.btnAllocateFixSubject.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnAllocateFixSubject.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnAllocateFixSubject.Location = new System.Drawing.Point(231, 40);
            this.btnAllocateFixSubject.Margin = new System.Windows.Forms.Padding(1, 2, 10, 1);
            this.btnAllocateFixSubject.Name = "btnAllocateFixSubject";
            this.btnAllocateFixSubject.Size = new System.Drawing.Size(270, 35);
            this.btnAllocateFixSubject.TabIndex = 3;
            this.btnAllocateFixSubject.Text = "Allocate and Fix Subject / Module";
            this.btnAllocateFixSubject.UseVisualStyleBackColor = true;
            this.btnAllocateFixSubject.Visible = false;
            // 
            // btnFixSubject
            // 
            this.btnFixSubject.FlatAppearance.BorderSize = 0;
            this.btnFixSubject.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnFixSubject.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnFixSubject.Location = new System.Drawing.Point(1, 78);
            this.btnFixSubject.Margin = new System.Windows.Forms.Padding(1, 2, 10, 1);
            this.btnFixSubject.Name = "btnFixSubject";
            this.btnFixSubject.Size = new System.Drawing.Size(190, 35);
            this.btnFixSubject.TabIndex = 4;
            this.btnFixSubject.Text = "Fix Subject / Module";
            this.btnFixSubject.UseVisualStyleBackColor = true;
            this.btnFixSubject.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnCancel.Location = new System.Drawing.Point(620, 1);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(111, 36);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // StudentPreferenceDetailsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlAllocationDetails);
            this.MinimumSize = new System.Drawing.Size(610, 650);
            this.Name = "StudentPreferenceDetailsPanel";
            this.Size = new System.Drawing.Size(746, 661);
            this.Load += new System.EventHandler(this.StudentAllocationDetailsPanel_Load);
            this.pnlAllocationDetails.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.borderDgvStudentPreference.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvStudentPreference)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel pnlAllocationDetails;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lgdExceedQuota;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lgdWithVancancies;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lgdAllocationWithExceedQuota;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lgdAllocationWithVacancies;
        private NORDENIX.UI.Common.Control.NORDENIXTableBorder borderDgvStudentPreference;
        private NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView dgvStudentPreference;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnAllocateSubject;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnWithdrawSubject;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnCancel;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnUnfixSubject;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnAllocateFixSubject;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnFixSubject;
    }
}

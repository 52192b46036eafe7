namespace NORDENIX.UI.SubjectAllocation
{
    partial class FrmSystemSettings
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.lblNumTimeBlock = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.lblNumSubject = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.txtNumSubject = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSaveMajorSetting = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.nordenixNormalButton1 = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.borderAllocationMethod = new NORDENIX.UI.Common.Control.NORDENIXPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rdoByOverallRanking = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.rdoBySubjectQueue = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.txtNumTimeBlock = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.nordenixInputLabel1 = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.panel1 = new System.Windows.Forms.TableLayoutPanel();
            this.nordenixPanelSettingForm = new NORDENIX.UI.Common.Control.NORDENIXPanel();
            this.toolStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.borderAllocationMethod.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.nordenixPanelSettingForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(1230, 39);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(21, 6, 0, 6);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(139, 27);
            this.toolStripLabel1.Text = "System Settings";
            // 
            // lblNumTimeBlock
            // 
            this.lblNumTimeBlock.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblNumTimeBlock.Location = new System.Drawing.Point(20, 3);
            this.lblNumTimeBlock.Margin = new System.Windows.Forms.Padding(20, 3, 4, 3);
            this.lblNumTimeBlock.Name = "lblNumTimeBlock";
            this.lblNumTimeBlock.Size = new System.Drawing.Size(242, 34);
            this.lblNumTimeBlock.TabIndex = 0;
            this.lblNumTimeBlock.Text = "No. of Time Blocks";
            this.lblNumTimeBlock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNumSubject
            // 
            this.lblNumSubject.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblNumSubject.Location = new System.Drawing.Point(20, 103);
            this.lblNumSubject.Margin = new System.Windows.Forms.Padding(20, 16, 4, 3);
            this.lblNumSubject.Name = "lblNumSubject";
            this.lblNumSubject.Size = new System.Drawing.Size(488, 34);
            this.lblNumSubject.TabIndex = 0;
            this.lblNumSubject.Text = "No. of Elective Subjects to be taken by Students in general";
            this.lblNumSubject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNumSubject
            // 
            this.txtNumSubject.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtNumSubject.IntegerOnly = true;
            this.txtNumSubject.Location = new System.Drawing.Point(20, 144);
            this.txtNumSubject.Margin = new System.Windows.Forms.Padding(20, 4, 3, 3);
            this.txtNumSubject.MaxLength = 1;
            this.txtNumSubject.Name = "txtNumSubject";
            this.txtNumSubject.Size = new System.Drawing.Size(180, 40);
            this.txtNumSubject.TabIndex = 1;
            this.txtNumSubject.InputTextChanged += new System.EventHandler(this.txtNumSubject_InputTextChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblNumSubject, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.borderAllocationMethod, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblNumTimeBlock, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtNumSubject, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtNumTimeBlock, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.nordenixInputLabel1, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(850, 368);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.btnSaveMajorSetting);
            this.flowLayoutPanel2.Controls.Add(this.nordenixNormalButton1);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 276);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(850, 100);
            this.flowLayoutPanel2.TabIndex = 5;
            // 
            // btnSaveMajorSetting
            // 
            this.btnSaveMajorSetting.Location = new System.Drawing.Point(22, 31);
            this.btnSaveMajorSetting.Margin = new System.Windows.Forms.Padding(22, 31, 3, 3);
            this.btnSaveMajorSetting.Name = "btnSaveMajorSetting";
            this.btnSaveMajorSetting.Size = new System.Drawing.Size(73, 37);
            this.btnSaveMajorSetting.TabIndex = 4;
            this.btnSaveMajorSetting.Text = "Save";
            this.btnSaveMajorSetting.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSaveMajorSetting.Click += new System.EventHandler(this.btnSaveMajorSetting_Click);
            // 
            // nordenixNormalButton1
            // 
            this.nordenixNormalButton1.FlatAppearance.BorderSize = 0;
            this.nordenixNormalButton1.Location = new System.Drawing.Point(106, 31);
            this.nordenixNormalButton1.Margin = new System.Windows.Forms.Padding(8, 31, 3, 3);
            this.nordenixNormalButton1.Name = "nordenixNormalButton1";
            this.nordenixNormalButton1.Size = new System.Drawing.Size(73, 37);
            this.nordenixNormalButton1.TabIndex = 5;
            this.nordenixNormalButton1.Text = "Reset";
            this.nordenixNormalButton1.UseVisualStyleBackColor = true;
            this.nordenixNormalButton1.Click += new System.EventHandler(this.nordenixNormalButton1_Click);
            // 
            // borderAllocationMethod
            // 
            this.borderAllocationMethod.BorderColor = System.Drawing.Color.White;
            this.borderAllocationMethod.Controls.Add(this.flowLayoutPanel1);
            this.borderAllocationMethod.Location = new System.Drawing.Point(20, 232);
            this.borderAllocationMethod.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.borderAllocationMethod.Name = "borderAllocationMethod";
            this.borderAllocationMethod.Padding = new System.Windows.Forms.Padding(1);
            this.borderAllocationMethod.Size = new System.Drawing.Size(467, 41);
            this.borderAllocationMethod.TabIndex = 6;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.rdoByOverallRanking);
            this.flowLayoutPanel1.Controls.Add(this.rdoBySubjectQueue);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(465, 39);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // rdoByOverallRanking
            // 
            this.rdoByOverallRanking.Checked = true;
            this.rdoByOverallRanking.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdoByOverallRanking.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rdoByOverallRanking.Location = new System.Drawing.Point(3, 8);
            this.rdoByOverallRanking.MinimumSize = new System.Drawing.Size(0, 21);
            this.rdoByOverallRanking.Name = "rdoByOverallRanking";
            this.rdoByOverallRanking.Size = new System.Drawing.Size(156, 21);
            this.rdoByOverallRanking.TabIndex = 0;
            this.rdoByOverallRanking.TabStop = true;
            this.rdoByOverallRanking.Text = "by Overall Ranking";
            this.rdoByOverallRanking.UseVisualStyleBackColor = false;
            this.rdoByOverallRanking.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoBySubjectQueue
            // 
            this.rdoBySubjectQueue.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdoBySubjectQueue.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rdoBySubjectQueue.Location = new System.Drawing.Point(208, 8);
            this.rdoBySubjectQueue.Margin = new System.Windows.Forms.Padding(46, 3, 3, 3);
            this.rdoBySubjectQueue.MinimumSize = new System.Drawing.Size(0, 21);
            this.rdoBySubjectQueue.Name = "rdoBySubjectQueue";
            this.rdoBySubjectQueue.Size = new System.Drawing.Size(202, 21);
            this.rdoBySubjectQueue.TabIndex = 1;
            this.rdoBySubjectQueue.TabStop = true;
            this.rdoBySubjectQueue.Text = "by Elective Subject Queue";
            this.rdoBySubjectQueue.UseVisualStyleBackColor = false;
            this.rdoBySubjectQueue.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // txtNumTimeBlock
            // 
            this.txtNumTimeBlock.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtNumTimeBlock.IntegerOnly = true;
            this.txtNumTimeBlock.Location = new System.Drawing.Point(20, 44);
            this.txtNumTimeBlock.Margin = new System.Windows.Forms.Padding(20, 4, 3, 3);
            this.txtNumTimeBlock.MaxLength = 1;
            this.txtNumTimeBlock.Name = "txtNumTimeBlock";
            this.txtNumTimeBlock.Size = new System.Drawing.Size(180, 40);
            this.txtNumTimeBlock.TabIndex = 0;
            this.txtNumTimeBlock.InputTextChanged += new System.EventHandler(this.txtNumTimeBlock_InputTextChanged);
            // 
            // nordenixInputLabel1
            // 
            this.nordenixInputLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.nordenixInputLabel1.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.nordenixInputLabel1.Location = new System.Drawing.Point(20, 203);
            this.nordenixInputLabel1.Margin = new System.Windows.Forms.Padding(20, 16, 4, 3);
            this.nordenixInputLabel1.Name = "nordenixInputLabel1";
            this.nordenixInputLabel1.Size = new System.Drawing.Size(325, 23);
            this.nordenixInputLabel1.TabIndex = 5;
            this.nordenixInputLabel1.Text = "Method of Elective Subject Allocation";
            this.nordenixInputLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.ColumnCount = 3;
            this.panel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.panel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 71F));
            this.panel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29F));
            this.panel1.Controls.Add(this.nordenixPanelSettingForm, 1, 0);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 39);
            this.panel1.Name = "panel1";
            this.panel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.panel1.Size = new System.Drawing.Size(1230, 509);
            this.panel1.TabIndex = 5;
            // 
            // nordenixPanelSettingForm
            // 
            this.nordenixPanelSettingForm.BackColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.nordenixPanelSettingForm.BorderColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.nordenixPanelSettingForm.Controls.Add(this.tableLayoutPanel1);
            this.nordenixPanelSettingForm.Dock = System.Windows.Forms.DockStyle.Top;
            this.nordenixPanelSettingForm.Location = new System.Drawing.Point(24, 3);
            this.nordenixPanelSettingForm.Name = "nordenixPanelSettingForm";
            this.nordenixPanelSettingForm.Padding = new System.Windows.Forms.Padding(1);
            this.nordenixPanelSettingForm.Size = new System.Drawing.Size(852, 370);
            this.nordenixPanelSettingForm.TabIndex = 5;
            // 
            // FrmSystemSettings
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(1230, 548);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.MinimumSize = new System.Drawing.Size(452, 548);
            this.Name = "FrmSystemSettings";
            this.Text = "System Settings";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AllocateSubjects_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.borderAllocationMethod.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.nordenixPanelSettingForm.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtNumSubject;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnSaveMajorSetting;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.TableLayoutPanel panel1;
        private NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox txtNumTimeBlock;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton rdoByOverallRanking;
        private NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton rdoBySubjectQueue;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton nordenixNormalButton1;
        private NORDENIX.UI.Common.Control.NORDENIXPanel nordenixPanelSettingForm;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblNumTimeBlock;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel lblNumSubject;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel nordenixInputLabel1;
        private NORDENIX.UI.Common.Control.NORDENIXPanel borderAllocationMethod;
    }
}

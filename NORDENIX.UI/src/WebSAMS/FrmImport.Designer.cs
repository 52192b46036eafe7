namespace NORDENIX.UI.WebSAMS
{
    partial class FrmImport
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
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnOpen = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.lblFileName = new System.Windows.Forms.Label();
            this.flpOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlName = new System.Windows.Forms.Panel();
            this.lblNameSource = new System.Windows.Forms.Label();
            this.rdoEnglish = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.rdoChinese = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.pnlStudentRank = new System.Windows.Forms.Panel();
            this.lblStudentRank = new System.Windows.Forms.Label();
            this.cboStudentRank = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox();
            this.dgvPreview = new NORDENIX.UI.Common.Control.DataGridViews.NORDENIXDataGridView();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pgbProgress = new NORDENIX.UI.Common.Control.ProgressBars.NORDENIXProgressBar();
            this.btnImport = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.btnCancel = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.flpOptions.SuspendLayout();
            this.pnlName.SuspendLayout();
            this.pnlStudentRank.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnOpen);
            this.pnlTop.Controls.Add(this.lblFileName);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(800, 48);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(12, 9);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(110, 32);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "Open...";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(135, 17);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Text = "";
            // 
            // flpOptions
            // 
            this.flpOptions.AutoSize = true;
            this.flpOptions.Controls.Add(this.pnlName);
            this.flpOptions.Controls.Add(this.pnlStudentRank);
            this.flpOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpOptions.Name = "flpOptions";
            // 
            // pnlName
            // 
            this.pnlName.Controls.Add(this.lblNameSource);
            this.pnlName.Controls.Add(this.rdoEnglish);
            this.pnlName.Controls.Add(this.rdoChinese);
            this.pnlName.Name = "pnlName";
            this.pnlName.Size = new System.Drawing.Size(330, 34);
            // 
            // lblNameSource
            // 
            this.lblNameSource.AutoSize = true;
            this.lblNameSource.Location = new System.Drawing.Point(6, 9);
            this.lblNameSource.Name = "lblNameSource";
            this.lblNameSource.Text = "Name";
            // 
            // rdoEnglish
            // 
            this.rdoEnglish.AutoSize = true;
            this.rdoEnglish.Checked = true;
            this.rdoEnglish.Location = new System.Drawing.Point(110, 7);
            this.rdoEnglish.Name = "rdoEnglish";
            this.rdoEnglish.TabIndex = 1;
            this.rdoEnglish.TabStop = true;
            this.rdoEnglish.Text = "English";
            // 
            // rdoChinese
            // 
            this.rdoChinese.AutoSize = true;
            this.rdoChinese.Location = new System.Drawing.Point(210, 7);
            this.rdoChinese.Name = "rdoChinese";
            this.rdoChinese.TabIndex = 2;
            this.rdoChinese.Text = "Chinese";
            // 
            // pnlStudentRank
            // 
            this.pnlStudentRank.Controls.Add(this.lblStudentRank);
            this.pnlStudentRank.Controls.Add(this.cboStudentRank);
            this.pnlStudentRank.Name = "pnlStudentRank";
            this.pnlStudentRank.Size = new System.Drawing.Size(260, 34);
            // 
            // lblStudentRank
            // 
            this.lblStudentRank.AutoSize = true;
            this.lblStudentRank.Location = new System.Drawing.Point(6, 9);
            this.lblStudentRank.Name = "lblStudentRank";
            this.lblStudentRank.Text = "Rank column (ATA)";
            // 
            // cboStudentRank
            // 
            this.cboStudentRank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStudentRank.Location = new System.Drawing.Point(150, 5);
            this.cboStudentRank.Name = "cboStudentRank";
            this.cboStudentRank.Size = new System.Drawing.Size(80, 24);
            this.cboStudentRank.TabIndex = 3;
            // 
            // dgvPreview
            // 
            this.dgvPreview.AllowUserToAddRows = false;
            this.dgvPreview.AllowUserToDeleteRows = false;
            this.dgvPreview.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgvPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPreview.Name = "dgvPreview";
            this.dgvPreview.ReadOnly = true;
            this.dgvPreview.TabIndex = 4;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.pgbProgress);
            this.pnlBottom.Controls.Add(this.btnImport);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(800, 50);
            // 
            // pgbProgress
            // 
            this.pgbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pgbProgress.Location = new System.Drawing.Point(12, 13);
            this.pgbProgress.Name = "pgbProgress";
            this.pgbProgress.Size = new System.Drawing.Size(520, 24);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(552, 9);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(110, 32);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(676, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 32);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // FrmImport
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.dgvPreview);
            this.Controls.Add(this.flpOptions);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.MinimizeBox = false;
            this.Name = "FrmImport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import from CloudSAMS";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.flpOptions.ResumeLayout(false);
            this.pnlName.ResumeLayout(false);
            this.pnlName.PerformLayout();
            this.pnlStudentRank.ResumeLayout(false);
            this.pnlStudentRank.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private Common.Control.Buttons.NORDENIXNormalButton btnOpen;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.FlowLayoutPanel flpOptions;
        private System.Windows.Forms.Panel pnlName;
        private System.Windows.Forms.Label lblNameSource;
        private Common.Control.RadioButtons.NORDENIXRadioButton rdoEnglish;
        private Common.Control.RadioButtons.NORDENIXRadioButton rdoChinese;
        private System.Windows.Forms.Panel pnlStudentRank;
        private System.Windows.Forms.Label lblStudentRank;
        private Common.Control.ComboBoxes.NORDENIXComboBox cboStudentRank;
        private Common.Control.DataGridViews.NORDENIXDataGridView dgvPreview;
        private System.Windows.Forms.Panel pnlBottom;
        private Common.Control.ProgressBars.NORDENIXProgressBar pgbProgress;
        private Common.Control.Buttons.NORDENIXActionButton btnImport;
        private Common.Control.Buttons.NORDENIXNormalButton btnCancel;
    }
}

namespace NORDENIX.UI.SubjectAllocation
{
    partial class FrmBacktrackingAlgorithm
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlInitialSetting = new System.Windows.Forms.TableLayoutPanel();
            this.pnlTimeLimitConfig = new TimeLimitPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton();
            this.btnConfirm = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.pnlInProgress = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblElapsedTime = new System.Windows.Forms.Label();
            this.pnlCompleted = new System.Windows.Forms.TableLayoutPanel();
            this.lblBacktrackingResults = new System.Windows.Forms.Label();
            this.btnOK = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.timerProcess = new System.Windows.Forms.Timer(this.components);
            this.backtrackingWorker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlInitialSetting.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlInProgress.SuspendLayout();
            this.pnlCompleted.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pnlInitialSetting, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlInProgress, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlCompleted, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(513, 311);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pnlInitialSetting
            // 
            this.pnlInitialSetting.ColumnCount = 1;
            this.pnlInitialSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlInitialSetting.Controls.Add(this.pnlTimeLimitConfig, 0, 0);
            this.pnlInitialSetting.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.pnlInitialSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInitialSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlInitialSetting.Margin = new System.Windows.Forms.Padding(0);
            this.pnlInitialSetting.MinimumSize = new System.Drawing.Size(0, 125);
            this.pnlInitialSetting.Name = "pnlInitialSetting";
            this.pnlInitialSetting.Padding = new System.Windows.Forms.Padding(27, 0, 19, 0);
            this.pnlInitialSetting.RowCount = 3;
            this.pnlInitialSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.pnlInitialSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.pnlInitialSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlInitialSetting.Size = new System.Drawing.Size(513, 125);
            this.pnlInitialSetting.TabIndex = 0;
            // 
            // pnlTimeLimitConfig
            // 
            this.pnlTimeLimitConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTimeLimitConfig.Location = new System.Drawing.Point(27, 0);
            this.pnlTimeLimitConfig.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTimeLimitConfig.Name = "pnlTimeLimitConfig";
            this.pnlTimeLimitConfig.ShowBorder = false;
            this.pnlTimeLimitConfig.Size = new System.Drawing.Size(467, 75);
            this.pnlTimeLimitConfig.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnCancel);
            this.flowLayoutPanel1.Controls.Add(this.btnConfirm);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(27, 75);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(467, 50);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.btnCancel.Location = new System.Drawing.Point(392, 3);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 40);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.FlatAppearance.BorderSize = 0;
            this.btnConfirm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnConfirm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnConfirm.Location = new System.Drawing.Point(299, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(80, 40);
            this.btnConfirm.TabIndex = 0;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // pnlInProgress
            // 
            this.pnlInProgress.ColumnCount = 2;
            this.pnlInProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlInProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlInProgress.Controls.Add(this.label1, 0, 0);
            this.pnlInProgress.Controls.Add(this.lblElapsedTime, 1, 0);
            this.pnlInProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInProgress.Location = new System.Drawing.Point(0, 125);
            this.pnlInProgress.Margin = new System.Windows.Forms.Padding(0);
            this.pnlInProgress.MinimumSize = new System.Drawing.Size(0, 50);
            this.pnlInProgress.Name = "pnlInProgress";
            this.pnlInProgress.RowCount = 1;
            this.pnlInProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlInProgress.Size = new System.Drawing.Size(513, 50);
            this.pnlInProgress.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(255, 123, 44);
            this.label1.Location = new System.Drawing.Point(27, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(27, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(229, 50);
            this.label1.TabIndex = 0;
            this.label1.Text = "(Searching for improvement...)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblElapsedTime
            // 
            this.lblElapsedTime.AutoSize = true;
            this.lblElapsedTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblElapsedTime.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblElapsedTime.ForeColor = System.Drawing.Color.FromArgb(255, 123, 44);
            this.lblElapsedTime.Location = new System.Drawing.Point(256, 0);
            this.lblElapsedTime.Margin = new System.Windows.Forms.Padding(0, 0, 19, 0);
            this.lblElapsedTime.Name = "lblElapsedTime";
            this.lblElapsedTime.Size = new System.Drawing.Size(238, 50);
            this.lblElapsedTime.TabIndex = 1;
            this.lblElapsedTime.Text = "Elapsed Time: 0:00";
            this.lblElapsedTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlCompleted
            // 
            this.pnlCompleted.ColumnCount = 2;
            this.pnlCompleted.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85.71429F));
            this.pnlCompleted.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.285714F));
            this.pnlCompleted.Controls.Add(this.lblBacktrackingResults, 0, 1);
            this.pnlCompleted.Controls.Add(this.btnOK, 1, 2);
            this.pnlCompleted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCompleted.Enabled = false;
            this.pnlCompleted.Location = new System.Drawing.Point(0, 175);
            this.pnlCompleted.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCompleted.MinimumSize = new System.Drawing.Size(0, 115);
            this.pnlCompleted.Name = "pnlCompleted";
            this.pnlCompleted.Padding = new System.Windows.Forms.Padding(27, 0, 19, 0);
            this.pnlCompleted.RowCount = 3;
            this.pnlCompleted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.pnlCompleted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.pnlCompleted.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.pnlCompleted.Size = new System.Drawing.Size(513, 115);
            this.pnlCompleted.TabIndex = 2;
            // 
            // lblBacktrackingResults
            // 
            this.lblBacktrackingResults.AutoSize = true;
            this.pnlCompleted.SetColumnSpan(this.lblBacktrackingResults, 2);
            this.lblBacktrackingResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBacktrackingResults.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblBacktrackingResults.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.lblBacktrackingResults.Location = new System.Drawing.Point(27, 10);
            this.lblBacktrackingResults.Margin = new System.Windows.Forms.Padding(0);
            this.lblBacktrackingResults.Name = "lblBacktrackingResults";
            this.lblBacktrackingResults.Size = new System.Drawing.Size(467, 60);
            this.lblBacktrackingResults.TabIndex = 0;
            this.lblBacktrackingResults.Text = "Backtracking algorithm is completed. The overall satisfaction rate is increased.";
            this.lblBacktrackingResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOK
            // 
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(20, 134, 171);
            this.btnOK.Location = new System.Drawing.Point(430, 73);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(61, 38);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // timerProcess
            // 
            this.timerProcess.Interval = 1000;
            this.timerProcess.Tick += new System.EventHandler(this.timerProcess_Tick);
            // 
            // backtrackingWorker
            // 
            this.backtrackingWorker.WorkerReportsProgress = true;
            this.backtrackingWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backtrackingWorker_DoWork);
            this.backtrackingWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backtrackingWorker_ProgressChanged);
            this.backtrackingWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backtrackingWorker_RunWorkerCompleted);
            // 
            // FrmBacktrackingAlgorithm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(513, 311);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FrmBacktrackingAlgorithm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Improve Elective Subject Allocation Result";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlInitialSetting.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pnlInProgress.ResumeLayout(false);
            this.pnlInProgress.PerformLayout();
            this.pnlCompleted.ResumeLayout(false);
            this.pnlCompleted.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel pnlInitialSetting;
        private System.Windows.Forms.TableLayoutPanel pnlInProgress;
        private TimeLimitPanel pnlTimeLimitConfig;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXNormalButton btnCancel;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnConfirm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblElapsedTime;
        private System.Windows.Forms.TableLayoutPanel pnlCompleted;
        private System.Windows.Forms.Label lblBacktrackingResults;
        private NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton btnOK;
        private System.Windows.Forms.Timer timerProcess;
        private System.ComponentModel.BackgroundWorker backtrackingWorker;
    }
}

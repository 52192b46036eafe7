/*
 * Confirms, runs and reports the conversion of an older data file into a new one inside one popup,
 * which shows one of three stacked panels chosen by a status number: 0 for the question, 1 for
 * progress, 2 for the result. The caller sets MigrationMode before OriginalDataFile, because the
 * target path is worked out when the source is set. The Yes button accepts that target or, in
 * NORDENIX mode, asks for one in a save dialog, then hides the form with OK. StartMigrate runs the
 * conversion on a BackgroundWorker that moves the progress bar, and its completion handler shows
 * the result, deleting the new file on failure.
 */
using NORDENIX.BLL;
using NORDENIX.BLL.DBUpgrade;
using NORDENIX.RESOURCE;
using NORDENIX.UI.Common.Control.Buttons;
using NORDENIX.UI.Common.Control.ProgressBars;
using NORDENIX.UI.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NORDENIX.UI.FileOperation
{
    public class FrmMigrateOldDataFile : BaseForm
    {
        /// <summary>
        /// Written only through OriginalDataFile, whose setter also recomputes newDataFile from it.
        /// </summary>
        private string originalDataFile;
		/// <summary>
		/// Holds the path from GetNewFile, or in NORDENIX mode the save-dialog choice made in
		/// btnYes_Click; the completion handler deletes this file when the conversion fails.
		/// </summary>
		private string newDataFile;

		/// <summary>
		/// Panel selector for AdjustPopup; any value other than 0, 1 or 2 changes no panel but
		/// still recenters the form. While it is 1, FormClosing refuses to close.
		/// </summary>
		private int initStatus;
        private string password;
        private MigrateMode migrateMode;
        /// <summary>
        /// Set by the completion handler and read by the OK button to choose between Abort and OK.
        /// </summary>
        private bool hasError;

        private IContainer components;
        private TableLayoutPanel pnlConfirmBox;
        private FlowLayoutPanel flowLayoutPanel1;
        private NORDENIXNormalButton btnNo;
        private NORDENIXActionButton btnYes;
        private Label lblMessage;
        private PictureBox pbIcon;
        private TableLayoutPanel pnlMigrateProgress;
        private TableLayoutPanel pnlCompleted;
        private Label lblMigrationResults;
        private NORDENIXProgressBar pgbMigration;
        private BackgroundWorker bgWorker;
        private NORDENIXActionButton nordenixActionButton1;
        private PictureBox plbMigrationResults;
        private Label label2;

        public string OriginalDataFile
        {
            get => originalDataFile;
            set
            {
                originalDataFile = value;
                // Uses the mode in effect at this moment; in NORDENIX mode this stores "" until
                // the save dialog supplies a path.
                newDataFile = GetNewFile(value);
            }
        }

        public string NewDataFile => newDataFile;

        public int InitStatus
        {
            get => initStatus;
            set
            {
                initStatus = value;
                // Assigning the status resizes and recenters the form at once.
                AdjustPopup(initStatus);
            }
        }

        public string Password
        {
            get => password;
            set
            {
                password = value;
            }
        }

        public MigrateMode MigrationMode
        {
            get => migrateMode;
            set
            {
                migrateMode = value;
                lblMessage.Text = getMsg.getSysMsg(value == MigrateMode.ACCDE ? "Sys0105" : "Sys0105a");
            }
        }

        public FrmMigrateOldDataFile()
        {
            InitializeComponent();
            SetDoubleBuffering();
            // migrateMode is still 0 here, so key "Sys0105a" is shown until MigrationMode is
            // assigned.
            lblMessage.Text = getMsg.getSysMsg(MigrationMode == MigrateMode.ACCDE ? "Sys0105" : "Sys0105a");
            hasError = false;
            // initStatus is 0 at this point, so the form opens on the question panel.
            AdjustPopup(InitStatus);
        }

        /// <summary>
        /// Each case shows one panel and sizes the form to it plus a margin; for status 0 with the
        /// designer's 185-pixel panel that is 205 high and 400 wide.
        /// </summary>
        private void AdjustPopup(int status)
        {
            switch (status)
            {
                case 0:
                    pnlConfirmBox.Visible = true;
                    pnlMigrateProgress.Visible = false;
                    pnlCompleted.Visible = false;
                    Height = pnlConfirmBox.Height + 20;
                    Width = 400;
                    break;
                case 1:
                    pnlConfirmBox.Visible = false;
                    pnlMigrateProgress.Visible = true;
                    pnlCompleted.Visible = false;
                    Height = pnlMigrateProgress.Height + 50;
                    Width = 746;
                    break;
                case 2:
                    pnlConfirmBox.Visible = false;
                    pnlMigrateProgress.Visible = false;
                    pnlCompleted.Visible = true;
                    Height = pnlCompleted.Height + 60;
                    Width = 400;
                    break;
            }

            SetLocationAtCenter();
        }

        /// <summary>
        /// With no owner the form keeps the position it has, which the designer sets to the screen
        /// centre.
        /// </summary>
        private void SetLocationAtCenter()
        {
            if (Owner is null)
            {
                return;
            }
            
            var pos = Owner.Location;
            var pSize = Owner.Size;

            // Integer division centres the form on its owner; an owner at (100, 50) sized 800x600
            // and a 400x205 form give x = 100 + 200 = 300 and y = 50 + 395 / 2 = 247.
            int x = pos.X + (pSize.Width - Size.Width) / 2;
            int y = pos.Y + (pSize.Height - Size.Height) / 2;

            Location = new Point(x, y);
        }

        /// <summary>
        /// Callers must set MigrationMode before OriginalDataFile, because the new path is worked
        /// out here from the current mode. The field defaults to 0, which is neither mode, so that
        /// case also builds a ".nordenix" path.
        /// </summary>
        private string GetNewFile(string fileName)
        {
            // In this mode the target comes from the save dialog in btnYes_Click instead.
            if (MigrationMode == MigrateMode.NORDENIX)
            {
                return "";
            }
            string origFile = System.IO.Path.GetFullPath(fileName);
            string newFile = origFile;
            // Every ".accde" in the full path is replaced, case-insensitively. For example,
            // "C:\d\old.ACCDE" becomes "C:\d\old.nordenix", then "C:\d\old (1).nordenix", then "(2)", until
            // a name is free. The input is expected to contain ".accde".
            newFile = System.Text.RegularExpressions.Regex.Replace(origFile, @"\.accde", ".nordenix", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The first clash gives " (1)", and the number rises until File.Exists reports no such
            // file.
            int fileNumber = 1;
            while (File.Exists(newFile))
            {
                newFile = System.Text.RegularExpressions.Regex.Replace(origFile, @"\.accde", $" ({fileNumber}).nordenix", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                fileNumber++;
            }
            return newFile;
        }

		private void btnYes_Click(object sender, EventArgs e)
        {
            if (MigrationMode == MigrateMode.NORDENIX)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = BaseBLL.NORDENIXFileFilter;
                // The FileOk handler below does its own overwrite check, so the dialog's built-in
                // prompt is turned off.
                sfd.OverwritePrompt = false;
                sfd.FileOk += (c, d) =>
                {
                    // Full paths are compared ignoring case, so picking the source file under any
                    // spelling of its path is refused and the dialog stays open.
                    if (!string.IsNullOrEmpty(OriginalDataFile)
                        && string.Equals(Path.GetFullPath(OriginalDataFile), Path.GetFullPath(sfd.FileName), StringComparison.OrdinalIgnoreCase))
                    {
                        string[] param = { Path.GetFileName(sfd.FileName) };
                        var ex = new NORDENIXExclamationException("Err0802", param);
                        ShowMessageBox(ex);
                        d.Cancel = true;
                        return;
                    }
                    // Declining the overwrite question keeps the dialog open for another choice.
                    if (File.Exists(sfd.FileName))
                    {
                        string[] param = { Path.GetFileName(sfd.FileName) };
                        if (!ShowConfirmationBox("Sys0013", param))
                        {
                            d.Cancel = true;
                        }
                    }
                };
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    newDataFile = sfd.FileName;
                    DialogResult = DialogResult.OK;
                    // The form is hidden rather than closed, so the caller keeps this instance
                    // with its paths and password for StartMigrate.
                    Hide();
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else
            {
                DialogResult = DialogResult.OK;
                Hide();
            }
        }

        /// <summary>
        /// Wired to the No button; at status 0 FormClosing lets this close through.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOkay_Click(object sender, EventArgs e)
        {
            // Abort tells the caller the conversion failed, after the partial file was removed.
            DialogResult = hasError ? DialogResult.Abort : DialogResult.OK;
            Close();
        }

		public void StartMigrate()
        {
            // BackgroundWorker throws InvalidOperationException if it is already running, so this
            // must not be called twice while work is under way.
            bgWorker.RunWorkerAsync();
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The conversion code reports a double percentage; the cast truncates it, so 42.9 is
            // reported as 42.
            Action<double> pgb = pcnt => 
            {
                bgWorker.ReportProgress((int) pcnt); 
            };
            if (MigrationMode == MigrateMode.ACCDE)
            {
                MigrationBLL migration = new MigrationBLL();
                migration.MigrateDataBase(OriginalDataFile, NewDataFile, Password, 0, pgb);
            }
            else
            {
                // This branch also runs when the mode was never set and is still 0.
                new Database1_2BLL("").UpdateDataBase(OriginalDataFile, NewDataFile, Password, pgb);
            }
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this on the thread that started it, so the bar is updated
            // there and not on the worker thread.
            pgbMigration.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// An exception thrown in bgWorker_DoWork arrives here as e.Error rather than being thrown.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Leaving status 1 also lets FormClosing allow the form to close again.
            InitStatus = 2;
            AdjustPopup(InitStatus);
            if (e.Error == null)
            {
                lblMigrationResults.Text = getMsg.getSysMsg("Sys0106");
                plbMigrationResults.BackgroundImage = Resources.msgbox_information;
                hasError = false;
            }
            else
            {
                // Removes the partly written output so that a failed run leaves no new file
                // behind.
                File.Delete(NewDataFile);
                lblMigrationResults.Text = getMsg.getSysMsg("Sys0107");
                plbMigrationResults.BackgroundImage = Resources.msgbox_warning;
                hasError = true;
            }
        }

        /// <summary>
        /// Blocks every close while the status is 1, including the title-bar close button, and
        /// tells the user the conversion is still running.
        /// </summary>
        private void FrmMigrateOldDataFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (InitStatus == 1)
            {
                var ex = new NORDENIXExclamationException("Err0044", "Data file conversion");
                ShowMessageBox(ex);
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three panels are docked to the top in a stack, and AdjustPopup keeps only one
        /// visible; No is wired to btnCancel_Click and the result panel's OK button to
        /// btnOkay_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMigrateOldDataFile));
            pnlConfirmBox = new TableLayoutPanel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btnNo = new NORDENIXNormalButton();
            btnYes = new NORDENIXActionButton();
            lblMessage = new Label();
            pbIcon = new PictureBox();
            pnlMigrateProgress = new TableLayoutPanel();
            pgbMigration = new NORDENIXProgressBar();
            pnlCompleted = new TableLayoutPanel();
            lblMigrationResults = new Label();
            nordenixActionButton1 = new NORDENIXActionButton();
            plbMigrationResults = new PictureBox();
            bgWorker = new BackgroundWorker();
            label2 = new Label();
            pnlConfirmBox.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)pbIcon).BeginInit();
            pnlMigrateProgress.SuspendLayout();
            pnlCompleted.SuspendLayout();
            ((ISupportInitialize)plbMigrationResults).BeginInit();
            SuspendLayout();
            // 
            // pnlConfirmBox
            // 
            pnlConfirmBox.ColumnCount = 4;
            pnlConfirmBox.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            pnlConfirmBox.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            pnlConfirmBox.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            pnlConfirmBox.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            pnlConfirmBox.Controls.Add(flowLayoutPanel1, 1, 3);
            pnlConfirmBox.Controls.Add(lblMessage, 2, 1);
            pnlConfirmBox.Controls.Add(pbIcon, 1, 1);
            pnlConfirmBox.Dock = DockStyle.Top;
            pnlConfirmBox.Location = new Point(0, 0);
            pnlConfirmBox.Name = "pnlConfirmBox";
            pnlConfirmBox.RowCount = 5;
            pnlConfirmBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
            pnlConfirmBox.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            pnlConfirmBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            pnlConfirmBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            pnlConfirmBox.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            pnlConfirmBox.Size = new Size(424, 185);
            pnlConfirmBox.TabIndex = 6;
            // 
            // flowLayoutPanel1
            // 
            pnlConfirmBox.SetColumnSpan(flowLayoutPanel1, 2);
            flowLayoutPanel1.Controls.Add(btnNo);
            flowLayoutPanel1.Controls.Add(btnYes);
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel1.Location = new Point(20, 115);
            flowLayoutPanel1.Margin = new Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Padding = new Padding(1);
            flowLayoutPanel1.Size = new Size(384, 50);
            flowLayoutPanel1.TabIndex = 4;
            // 
            // btnNo
            // 
            btnNo.AutoSize = true;
            btnNo.Location = new Point(329, 4);
            btnNo.Margin = new Padding(6, 3, 6, 3);
            btnNo.MinimumSize = new Size(46, 0);
            btnNo.Name = "btnNo";
            btnNo.Size = new Size(47, 37);
            btnNo.TabIndex = 0;
            btnNo.Text = "No";
            btnNo.UseVisualStyleBackColor = true;
            btnNo.Click += new EventHandler(btnCancel_Click);
            // 
            // btnYes
            // 
            btnYes.AutoSize = true;
            btnYes.Location = new Point(276, 4);
            btnYes.Margin = new Padding(0, 3, 0, 3);
            btnYes.MinimumSize = new Size(47, 0);
            btnYes.Name = "btnYes";
            btnYes.Size = new Size(47, 37);
            btnYes.TabIndex = 1;
            btnYes.Text = "Yes";
            btnYes.UseVisualStyleBackColor = true;
            btnYes.Click += new EventHandler(btnYes_Click);
            // 
            // lblMessage
            // 
            lblMessage.AutoEllipsis = true;
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.FlatStyle = FlatStyle.Flat;
            lblMessage.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Point);
            lblMessage.ForeColor = Color.FromArgb(62, 62, 62);
            lblMessage.Location = new Point(103, 15);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(298, 80);
            lblMessage.TabIndex = 3;
            lblMessage.Text = "The system will migrate the old data file into a new data file. Do you want to continue?";
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pbIcon
            // 
            pbIcon.BackgroundImage = (Image)resources.GetObject("pbIcon.BackgroundImage");
            pbIcon.BackgroundImageLayout = ImageLayout.Center;
            pbIcon.Dock = DockStyle.Fill;
            pbIcon.Location = new Point(20, 15);
            pbIcon.Margin = new Padding(0);
            pbIcon.Name = "pbIcon";
            pbIcon.Size = new Size(80, 80);
            pbIcon.TabIndex = 2;
            pbIcon.TabStop = false;
            // 
            // pnlMigrateProgress
            // 
            pnlMigrateProgress.ColumnCount = 3;
            pnlMigrateProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            pnlMigrateProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            pnlMigrateProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            pnlMigrateProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            pnlMigrateProgress.Controls.Add(pgbMigration, 1, 2);
            pnlMigrateProgress.Controls.Add(label2, 1, 1);
            pnlMigrateProgress.Dock = DockStyle.Top;
            pnlMigrateProgress.Location = new Point(0, 185);
            pnlMigrateProgress.Margin = new Padding(0);
            pnlMigrateProgress.MinimumSize = new Size(0, 50);
            pnlMigrateProgress.Name = "pnlMigrateProgress";
            pnlMigrateProgress.RowCount = 4;
            pnlMigrateProgress.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            pnlMigrateProgress.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            pnlMigrateProgress.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            pnlMigrateProgress.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            pnlMigrateProgress.Size = new Size(424, 130);
            pnlMigrateProgress.TabIndex = 7;
            pnlMigrateProgress.Visible = false;
            // 
            // pgbMigration
            // 
            pgbMigration.Dock = DockStyle.Fill;
            pgbMigration.Location = new Point(23, 63);
            pgbMigration.Name = "pgbMigration";
            pgbMigration.Size = new Size(378, 44);
            pgbMigration.TabIndex = 0;
            // 
            // pnlCompleted
            // 
            pnlCompleted.ColumnCount = 3;
            pnlCompleted.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            pnlCompleted.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            pnlCompleted.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 47F));
            pnlCompleted.Controls.Add(lblMigrationResults, 1, 1);
            pnlCompleted.Controls.Add(nordenixActionButton1, 2, 2);
            pnlCompleted.Controls.Add(plbMigrationResults, 0, 1);
            pnlCompleted.Dock = DockStyle.Top;
            pnlCompleted.Location = new Point(0, 315);
            pnlCompleted.Margin = new Padding(0);
            pnlCompleted.MinimumSize = new Size(0, 115);
            pnlCompleted.Name = "pnlCompleted";
            pnlCompleted.Padding = new Padding(27, 0, 19, 0);
            pnlCompleted.RowCount = 3;
            pnlCompleted.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            pnlCompleted.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            pnlCompleted.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            pnlCompleted.Size = new Size(424, 115);
            pnlCompleted.TabIndex = 8;
            pnlCompleted.Visible = false;
            // 
            // lblMigrationResults
            // 
            lblMigrationResults.AutoSize = true;
            pnlCompleted.SetColumnSpan(lblMigrationResults, 2);
            lblMigrationResults.Dock = DockStyle.Fill;
            lblMigrationResults.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Point);
            lblMigrationResults.ForeColor = Color.FromArgb(62, 62, 62);
            lblMigrationResults.Location = new Point(107, 10);
            lblMigrationResults.Margin = new Padding(0);
            lblMigrationResults.Name = "lblMigrationResults";
            lblMigrationResults.Size = new Size(298, 60);
            lblMigrationResults.TabIndex = 0;
            lblMigrationResults.Text = "Migration Complete";
            lblMigrationResults.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nordenixActionButton1
            // 
            nordenixActionButton1.Dock = DockStyle.Fill;
            nordenixActionButton1.FlatAppearance.BorderSize = 0;
            nordenixActionButton1.FlatAppearance.MouseDownBackColor = Color.FromArgb(20, 134, 171);
            nordenixActionButton1.FlatAppearance.MouseOverBackColor = Color.FromArgb(20, 134, 171);
            nordenixActionButton1.Location = new Point(361, 73);
            nordenixActionButton1.Name = "nordenixActionButton1";
            nordenixActionButton1.Size = new Size(41, 44);
            nordenixActionButton1.TabIndex = 1;
            nordenixActionButton1.Text = "OK";
            nordenixActionButton1.UseVisualStyleBackColor = true;
            nordenixActionButton1.Click += new EventHandler(btnOkay_Click);
            // 
            // plbMigrationResults
            // 
            plbMigrationResults.BackgroundImage = Resources.msgbox_information;
            plbMigrationResults.BackgroundImageLayout = ImageLayout.Center;
            plbMigrationResults.Dock = DockStyle.Fill;
            plbMigrationResults.Location = new Point(27, 10);
            plbMigrationResults.Margin = new Padding(0);
            plbMigrationResults.Name = "plbMigrationResults";
            plbMigrationResults.Size = new Size(80, 60);
            plbMigrationResults.TabIndex = 3;
            plbMigrationResults.TabStop = false;
            // 
            // bgWorker
            // 
            bgWorker.WorkerReportsProgress = true;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = DockStyle.Left;
            label2.Font = new Font("Segoe UI", 14F, FontStyle.Bold, GraphicsUnit.Point);
            label2.ForeColor = Color.FromArgb(62, 62, 62);
            label2.Location = new Point(23, 20);
            label2.Name = "label2";
            label2.Size = new Size(331, 40);
            label2.TabIndex = 1;
            label2.Text = "Data file conversion is in progress. Please wait…";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FrmMigrateOldDataFile
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(424, 433);
            Controls.Add(pnlCompleted);
            Controls.Add(pnlMigrateProgress);
            Controls.Add(pnlConfirmBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FrmMigrateOldDataFile";
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += new FormClosingEventHandler(FrmMigrateOldDataFile_FormClosing);
            pnlConfirmBox.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ((ISupportInitialize)pbIcon).EndInit();
            pnlMigrateProgress.ResumeLayout(false);
            pnlMigrateProgress.PerformLayout();
            pnlCompleted.ResumeLayout(false);
            pnlCompleted.PerformLayout();
            ((ISupportInitialize)plbMigrationResults).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// ACCDE is 1 and NORDENIX is 2, so the default value 0 matches neither.
        /// </summary>
        public enum MigrateMode : ushort
        {
            ACCDE = 1,
            NORDENIX
        }
    }
}

namespace NORDENIX.UI.Timetable
{
    partial class ExportResultsToWebSAMSPanel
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
            this.btnExportToDataFile = new NORDENIX.UI.Common.Control.Buttons.NORDENIXActionButton();
            this.cboClassLevel = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox();
            this.txtSchoolSession = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.txtSchoolYear = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.txtSchoolLevel = new NORDENIX.UI.Common.Control.TextBoxes.NORDENIXTextBox();
            this.lblSchoolYear = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.lblSchoolLevel = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.lblSchoolSession = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.lblClassLevel = new NORDENIX.UI.Common.Control.Labels.NORDENIXInputNullableFieldLabel();
            this.SuspendLayout();
            // 
            // btnExportToDataFile
            // 
            this.btnExportToDataFile.Location = new System.Drawing.Point(26, 208);
            this.btnExportToDataFile.Name = "btnExportToDataFile";
            this.btnExportToDataFile.Size = new System.Drawing.Size(177, 32);
            this.btnExportToDataFile.TabIndex = 9;
            this.btnExportToDataFile.Text = "E&xport to Data File";
            this.btnExportToDataFile.UseVisualStyleBackColor = true;
            this.btnExportToDataFile.Click += new System.EventHandler(this.btnExportToDataFile_Click);
            // 
            // cboClassLevel
            // 
            this.cboClassLevel.ArrowColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.cboClassLevel.ArrowOutlineBorderColor = System.Drawing.Color.Transparent;
            this.cboClassLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboClassLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboClassLevel.FormattingEnabled = true;
            this.cboClassLevel.ItemHeight = 33;
            this.cboClassLevel.Location = new System.Drawing.Point(144, 154);
            this.cboClassLevel.Name = "cboClassLevel";
            this.cboClassLevel.Size = new System.Drawing.Size(95, 39);
            this.cboClassLevel.TabIndex = 8;
            // 
            // txtSchoolSession
            // 
            this.txtSchoolSession.Enabled = false;
            this.txtSchoolSession.Location = new System.Drawing.Point(144, 107);
            this.txtSchoolSession.Name = "txtSchoolSession";
            this.txtSchoolSession.Size = new System.Drawing.Size(168, 40);
            this.txtSchoolSession.TabIndex = 6;
            // 
            // txtSchoolYear
            // 
            this.txtSchoolYear.Location = new System.Drawing.Point(144, 13);
            this.txtSchoolYear.Name = "txtSchoolYear";
            this.txtSchoolYear.Size = new System.Drawing.Size(168, 40);
            this.txtSchoolYear.TabIndex = 2;
            // 
            // txtSchoolLevel
            // 
            this.txtSchoolLevel.Enabled = false;
            this.txtSchoolLevel.Location = new System.Drawing.Point(144, 60);
            this.txtSchoolLevel.Name = "txtSchoolLevel";
            this.txtSchoolLevel.Size = new System.Drawing.Size(168, 40);
            this.txtSchoolLevel.TabIndex = 4;
            // 
            // lblSchoolYear
            // 
            this.lblSchoolYear.AutoSize = true;
            this.lblSchoolYear.Location = new System.Drawing.Point(23, 18);
            this.lblSchoolYear.Name = "lblSchoolYear";
            this.lblSchoolYear.Size = new System.Drawing.Size(91, 21);
            this.lblSchoolYear.TabIndex = 1;
            this.lblSchoolYear.Text = "School Year";
            // 
            // lblSchoolLevel
            // 
            this.lblSchoolLevel.AutoSize = true;
            this.lblSchoolLevel.Location = new System.Drawing.Point(23, 65);
            this.lblSchoolLevel.Name = "lblSchoolLevel";
            this.lblSchoolLevel.Size = new System.Drawing.Size(97, 21);
            this.lblSchoolLevel.TabIndex = 3;
            this.lblSchoolLevel.Text = "School Level";
            // 
            // lblSchoolSession
            // 
            this.lblSchoolSession.AutoSize = true;
            this.lblSchoolSession.Location = new System.Drawing.Point(23, 112);
            this.lblSchoolSession.Name = "lblSchoolSession";
            this.lblSchoolSession.Size = new System.Drawing.Size(114, 21);
            this.lblSchoolSession.TabIndex = 5;
            this.lblSchoolSession.Text = "School Session";
            // 
            // lblClassLevel
            // 
            this.lblClassLevel.AutoSize = true;
            this.lblClassLevel.Location = new System.Drawing.Point(23, 159);
            this.lblClassLevel.Name = "lblClassLevel";
            this.lblClassLevel.Size = new System.Drawing.Size(86, 21);
            this.lblClassLevel.TabIndex = 7;
            this.lblClassLevel.Text = "Class Level";
            // 
            // ExportTimeBlockResultToWebSAMSPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblClassLevel);
            this.Controls.Add(this.lblSchoolSession);
            this.Controls.Add(this.lblSchoolLevel);
            this.Controls.Add(this.lblSchoolYear);
            this.Controls.Add(this.txtSchoolLevel);
            this.Controls.Add(this.txtSchoolYear);
            this.Controls.Add(this.txtSchoolSession);
            this.Controls.Add(this.cboClassLevel);
            this.Controls.Add(this.btnExportToDataFile);
            this.MinimumSize = new System.Drawing.Size(336, 261);
            this.Name = "ExportTimeBlockResultToWebSAMSPanel";
            this.Size = new System.Drawing.Size(336, 261);
            this.Load += new System.EventHandler(this.frmExportTimeblockAllocationResults_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Common.Control.Buttons.NORDENIXActionButton btnExportToDataFile;
        private Common.Control.ComboBoxes.NORDENIXComboBox cboClassLevel;
        private Common.Control.TextBoxes.NORDENIXTextBox txtSchoolSession;
        private Common.Control.TextBoxes.NORDENIXTextBox txtSchoolYear;
        private Common.Control.TextBoxes.NORDENIXTextBox txtSchoolLevel;
        private Common.Control.Labels.NORDENIXInputNullableFieldLabel lblSchoolYear;
        private Common.Control.Labels.NORDENIXInputNullableFieldLabel lblSchoolLevel;
        private Common.Control.Labels.NORDENIXInputNullableFieldLabel lblSchoolSession;
        private Common.Control.Labels.NORDENIXInputNullableFieldLabel lblClassLevel;
    }
}

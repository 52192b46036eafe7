using NORDENIX.RESOURCE;

namespace NORDENIX.UI.SubjectAllocation {
    partial class AllocationAlgorithmChoicesPanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.pnlAlgorithmChoices = new System.Windows.Forms.TableLayoutPanel();
            this.pnlAlgorithmChoiceOptions = new System.Windows.Forms.TableLayoutPanel();
            this.rdoAlgorithmOption3 = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.rdoAlgorithmOption4 = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.rdoAlgorithmOption2 = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.lblAlgorithmOption1 = new NORDENIX.UI.Common.Control.Labels.NORDENIXRichTextLabel();
            this.lblAlgorithmOption2 = new NORDENIX.UI.Common.Control.Labels.NORDENIXRichTextLabel();
            this.lblAlgorithmOption3 = new NORDENIX.UI.Common.Control.Labels.NORDENIXRichTextLabel();
            this.lblAlgorithmOption4 = new NORDENIX.UI.Common.Control.Labels.NORDENIXRichTextLabel();
            this.rdoAlgorithmOption1 = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.lblAlgorithmChoices = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlAlgorithmChoices.SuspendLayout();
            this.pnlAlgorithmChoiceOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAlgorithmChoices
            // 
            this.pnlAlgorithmChoices.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlAlgorithmChoices.BackColor = System.Drawing.Color.Transparent;
            this.pnlAlgorithmChoices.ColumnCount = 1;
            this.pnlAlgorithmChoices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlAlgorithmChoices.Controls.Add(this.pnlAlgorithmChoiceOptions, 0, 1);
            this.pnlAlgorithmChoices.Controls.Add(this.lblAlgorithmChoices, 0, 0);
            this.pnlAlgorithmChoices.Controls.Add(this.panel2, 0, 2);
            this.pnlAlgorithmChoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAlgorithmChoices.Location = new System.Drawing.Point(0, 0);
            this.pnlAlgorithmChoices.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAlgorithmChoices.MinimumSize = new System.Drawing.Size(0, 210);
            this.pnlAlgorithmChoices.Name = "pnlAlgorithmChoices";
            this.pnlAlgorithmChoices.RowCount = 3;
            this.pnlAlgorithmChoices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.pnlAlgorithmChoices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlAlgorithmChoices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.pnlAlgorithmChoices.Size = new System.Drawing.Size(654, 210);
            this.pnlAlgorithmChoices.TabIndex = 7;
            // 
            // pnlAlgorithmChoiceOptions
            // 
            this.pnlAlgorithmChoiceOptions.ColumnCount = 2;
            this.pnlAlgorithmChoiceOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.pnlAlgorithmChoiceOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlAlgorithmChoiceOptions.Controls.Add(this.rdoAlgorithmOption3, 0, 2);
            this.pnlAlgorithmChoiceOptions.Controls.Add(this.rdoAlgorithmOption4, 0, 3);
            this.pnlAlgorithmChoiceOptions.Controls.Add(this.rdoAlgorithmOption2, 0, 0);
            this.pnlAlgorithmChoiceOptions.Controls.Add(this.lblAlgorithmOption1, 1, 1);
            this.pnlAlgorithmChoiceOptions.Controls.Add(this.lblAlgorithmOption2, 1, 0);
            this.pnlAlgorithmChoiceOptions.Controls.Add(this.lblAlgorithmOption3, 1, 2);
            this.pnlAlgorithmChoiceOptions.Controls.Add(this.lblAlgorithmOption4, 1, 3);
            this.pnlAlgorithmChoiceOptions.Controls.Add(this.rdoAlgorithmOption1, 0, 1);
            this.pnlAlgorithmChoiceOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAlgorithmChoiceOptions.Location = new System.Drawing.Point(3, 43);
            this.pnlAlgorithmChoiceOptions.Name = "pnlAlgorithmChoiceOptions";
            this.pnlAlgorithmChoiceOptions.RowCount = 5;
            this.pnlAlgorithmChoiceOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.pnlAlgorithmChoiceOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.pnlAlgorithmChoiceOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.pnlAlgorithmChoiceOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.pnlAlgorithmChoiceOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.pnlAlgorithmChoiceOptions.Size = new System.Drawing.Size(648, 163);
            this.pnlAlgorithmChoiceOptions.TabIndex = 8;
            // 
            // rdoAlgorithmOption3
            // 
            this.rdoAlgorithmOption3.BackColor = System.Drawing.Color.White;
            this.rdoAlgorithmOption3.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoAlgorithmOption3.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rdoAlgorithmOption3.Location = new System.Drawing.Point(0, 78);
            this.rdoAlgorithmOption3.Margin = new System.Windows.Forms.Padding(0);
            this.rdoAlgorithmOption3.Name = "rdoAlgorithmOption3";
            this.rdoAlgorithmOption3.Size = new System.Drawing.Size(25, 28);
            this.rdoAlgorithmOption3.TabIndex = 0;
            this.rdoAlgorithmOption3.UseVisualStyleBackColor = false;
            // 
            // rdoAlgorithmOption4
            // 
            this.rdoAlgorithmOption4.BackColor = System.Drawing.Color.White;
            this.rdoAlgorithmOption4.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoAlgorithmOption4.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rdoAlgorithmOption4.Location = new System.Drawing.Point(0, 112);
            this.rdoAlgorithmOption4.Margin = new System.Windows.Forms.Padding(0);
            this.rdoAlgorithmOption4.Name = "rdoAlgorithmOption4";
            this.rdoAlgorithmOption4.Size = new System.Drawing.Size(25, 21);
            this.rdoAlgorithmOption4.TabIndex = 1;
            this.rdoAlgorithmOption4.UseVisualStyleBackColor = false;
            // 
            // rdoAlgorithmOption2
            // 
            this.rdoAlgorithmOption2.BackColor = System.Drawing.Color.White;
            this.rdoAlgorithmOption2.Checked = true;
            this.rdoAlgorithmOption2.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rdoAlgorithmOption2.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rdoAlgorithmOption2.Location = new System.Drawing.Point(0, 0);
            this.rdoAlgorithmOption2.Margin = new System.Windows.Forms.Padding(0);
            this.rdoAlgorithmOption2.Name = "rdoAlgorithmOption2";
            this.rdoAlgorithmOption2.Size = new System.Drawing.Size(25, 28);
            this.rdoAlgorithmOption2.TabIndex = 0;
            this.rdoAlgorithmOption2.TabStop = true;
            this.rdoAlgorithmOption2.UseVisualStyleBackColor = false;
            // 
            // lblAlgorithmOption1
            // 
            this.lblAlgorithmOption1.BackColor = System.Drawing.Color.White;
            this.lblAlgorithmOption1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblAlgorithmOption1.DetectUrls = false;
            this.lblAlgorithmOption1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlgorithmOption1.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblAlgorithmOption1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.lblAlgorithmOption1.Location = new System.Drawing.Point(25, 34);
            this.lblAlgorithmOption1.Margin = new System.Windows.Forms.Padding(0);
            this.lblAlgorithmOption1.Name = "lblAlgorithmOption1";
            this.lblAlgorithmOption1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblAlgorithmOption1.Size = new System.Drawing.Size(623, 44);
            this.lblAlgorithmOption1.TabIndex = 3;
            this.lblAlgorithmOption1.Text = "Choice 2 - one of each student\'s choices will be fulfilled in the 1st iteration. H" +
    "is/her remaining choices will be allocated in the 2nd  iteration.";
            // 
            // lblAlgorithmOption2
            // 
            this.lblAlgorithmOption2.BackColor = System.Drawing.Color.White;
            this.lblAlgorithmOption2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblAlgorithmOption2.DetectUrls = false;
            this.lblAlgorithmOption2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlgorithmOption2.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAlgorithmOption2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(62)))));
            this.lblAlgorithmOption2.Location = new System.Drawing.Point(25, 5);
            this.lblAlgorithmOption2.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblAlgorithmOption2.Name = "lblAlgorithmOption2";
            this.lblAlgorithmOption2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblAlgorithmOption2.Size = new System.Drawing.Size(623, 29);
            this.lblAlgorithmOption2.TabIndex = 4;
            this.lblAlgorithmOption2.Text = "Choice 1 - one of each student\'s choices will be fulfilled in each iteration. ";
            // 
            // lblAlgorithmOption3
            // 
            this.lblAlgorithmOption3.BackColor = System.Drawing.Color.White;
            this.lblAlgorithmOption3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblAlgorithmOption3.DetectUrls = false;
            this.lblAlgorithmOption3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlgorithmOption3.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblAlgorithmOption3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(62)))));
            this.lblAlgorithmOption3.Location = new System.Drawing.Point(25, 83);
            this.lblAlgorithmOption3.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblAlgorithmOption3.Name = "lblAlgorithmOption3";
            this.lblAlgorithmOption3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblAlgorithmOption3.Size = new System.Drawing.Size(623, 29);
            this.lblAlgorithmOption3.TabIndex = 5;
            this.lblAlgorithmOption3.Text = "Choice 3 - all the choices of each student would be allocated in one iteration";
            // 
            // lblAlgorithmOption4
            // 
            this.lblAlgorithmOption4.BackColor = System.Drawing.Color.White;
            this.lblAlgorithmOption4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblAlgorithmOption4.DetectUrls = false;
            this.lblAlgorithmOption4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlgorithmOption4.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblAlgorithmOption4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(62)))));
            this.lblAlgorithmOption4.Location = new System.Drawing.Point(25, 112);
            this.lblAlgorithmOption4.Margin = new System.Windows.Forms.Padding(0);
            this.lblAlgorithmOption4.Name = "lblAlgorithmOption4";
            this.lblAlgorithmOption4.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblAlgorithmOption4.Size = new System.Drawing.Size(623, 44);
            this.lblAlgorithmOption4.TabIndex = 6;
            this.lblAlgorithmOption4.Text = "Choice 4 - two of each student\'s choices will be fulfilled in the 1st iteration. " +
    "His/her remaining choices will be allocated in the 2nd  iteration.";
            // 
            // rdoAlgorithmOption1
            // 
            this.rdoAlgorithmOption1.BackColor = System.Drawing.Color.White;
            this.rdoAlgorithmOption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoAlgorithmOption1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rdoAlgorithmOption1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rdoAlgorithmOption1.Location = new System.Drawing.Point(0, 34);
            this.rdoAlgorithmOption1.Margin = new System.Windows.Forms.Padding(0);
            this.rdoAlgorithmOption1.Name = "rdoAlgorithmOption1";
            this.rdoAlgorithmOption1.Size = new System.Drawing.Size(25, 21);
            this.rdoAlgorithmOption1.TabIndex = 0;
            this.rdoAlgorithmOption1.UseVisualStyleBackColor = false;
            // 
            // lblAlgorithmChoices
            // 
            this.lblAlgorithmChoices.AutoSize = true;
            this.lblAlgorithmChoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlgorithmChoices.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAlgorithmChoices.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.lblAlgorithmChoices.Location = new System.Drawing.Point(0, 0);
            this.lblAlgorithmChoices.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lblAlgorithmChoices.Name = "lblAlgorithmChoices";
            this.lblAlgorithmChoices.Size = new System.Drawing.Size(654, 30);
            this.lblAlgorithmChoices.TabIndex = 0;
            this.lblAlgorithmChoices.Text = "Allocation Algorithm Choices";
            this.lblAlgorithmChoices.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 209);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(654, 1);
            this.panel2.TabIndex = 3;
            // 
            // AllocationAlgorithmChoicesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlAlgorithmChoices);
            this.Name = "AllocationAlgorithmChoicesPanel";
            this.Size = new System.Drawing.Size(654, 210);
            this.pnlAlgorithmChoices.ResumeLayout(false);
            this.pnlAlgorithmChoices.PerformLayout();
            this.pnlAlgorithmChoiceOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Label lblAlgorithmChoices;
        private System.Windows.Forms.TableLayoutPanel pnlAlgorithmChoices;
        private System.Windows.Forms.TableLayoutPanel pnlAlgorithmChoiceOptions;
        private Common.Control.RadioButtons.NORDENIXRadioButton rdoAlgorithmOption3;
        private Common.Control.RadioButtons.NORDENIXRadioButton rdoAlgorithmOption4;
        private Common.Control.RadioButtons.NORDENIXRadioButton rdoAlgorithmOption2;
        private Common.Control.Labels.NORDENIXRichTextLabel lblAlgorithmOption1;
        private Common.Control.Labels.NORDENIXRichTextLabel lblAlgorithmOption2;
        private Common.Control.Labels.NORDENIXRichTextLabel lblAlgorithmOption3;
        private Common.Control.Labels.NORDENIXRichTextLabel lblAlgorithmOption4;
        private Common.Control.RadioButtons.NORDENIXRadioButton rdoAlgorithmOption1;
        private System.Windows.Forms.Panel panel2;
        #endregion
    }
}

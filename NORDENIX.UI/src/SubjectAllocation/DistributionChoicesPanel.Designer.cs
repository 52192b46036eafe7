namespace NORDENIX.UI.SubjectAllocation
{
    partial class DistributionChoicesPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistributionChoicesPanel));
            this.pnlDistributionChoices = new System.Windows.Forms.TableLayoutPanel();
            this.pnlDistributionChoiceOptions = new System.Windows.Forms.TableLayoutPanel();
            this.rdoStreamingEvenly = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.rdoStreamingByResult = new NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton();
            this.lblStreamingEvenly = new NORDENIX.UI.Common.Control.Labels.NORDENIXRichTextLabel();
            this.lblStreamingByResult = new NORDENIX.UI.Common.Control.Labels.NORDENIXRichTextLabel();
            this.lblDistributionChoices = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlDistributionChoices.SuspendLayout();
            this.pnlDistributionChoiceOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlDistributionChoices
            // 
            this.pnlDistributionChoices.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlDistributionChoices.BackColor = System.Drawing.Color.Transparent;
            this.pnlDistributionChoices.ColumnCount = 1;
            this.pnlDistributionChoices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlDistributionChoices.Controls.Add(this.pnlDistributionChoiceOptions, 0, 1);
            this.pnlDistributionChoices.Controls.Add(this.lblDistributionChoices, 0, 0);
            this.pnlDistributionChoices.Controls.Add(this.panel2, 0, 3);
            this.pnlDistributionChoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDistributionChoices.Location = new System.Drawing.Point(0, 0);
            this.pnlDistributionChoices.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDistributionChoices.MinimumSize = new System.Drawing.Size(0, 135);
            this.pnlDistributionChoices.Name = "pnlDistributionChoices";
            this.pnlDistributionChoices.RowCount = 4;
            this.pnlDistributionChoices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.pnlDistributionChoices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlDistributionChoices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.pnlDistributionChoices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.pnlDistributionChoices.Size = new System.Drawing.Size(679, 145);
            this.pnlDistributionChoices.TabIndex = 7;
            // 
            // pnlDistributionChoiceOptions
            // 
            this.pnlDistributionChoiceOptions.BackColor = System.Drawing.Color.White;
            this.pnlDistributionChoiceOptions.ColumnCount = 2;
            this.pnlDistributionChoiceOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.pnlDistributionChoiceOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlDistributionChoiceOptions.Controls.Add(this.rdoStreamingEvenly, 0, 0);
            this.pnlDistributionChoiceOptions.Controls.Add(this.rdoStreamingByResult, 0, 1);
            this.pnlDistributionChoiceOptions.Controls.Add(this.lblStreamingEvenly, 1, 0);
            this.pnlDistributionChoiceOptions.Controls.Add(this.lblStreamingByResult, 1, 1);
            this.pnlDistributionChoiceOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDistributionChoiceOptions.Location = new System.Drawing.Point(0, 50);
            this.pnlDistributionChoiceOptions.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDistributionChoiceOptions.MinimumSize = new System.Drawing.Size(0, 54);
            this.pnlDistributionChoiceOptions.Name = "pnlDistributionChoiceOptions";
            this.pnlDistributionChoiceOptions.RowCount = 3;
            this.pnlDistributionChoiceOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlDistributionChoiceOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlDistributionChoiceOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.pnlDistributionChoiceOptions.Size = new System.Drawing.Size(679, 84);
            this.pnlDistributionChoiceOptions.TabIndex = 10;
            // 
            // rdoStreamingEvenly
            // 
            this.rdoStreamingEvenly.AutoSize = true;
            this.rdoStreamingEvenly.Checked = true;
            this.rdoStreamingEvenly.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoStreamingEvenly.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rdoStreamingEvenly.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rdoStreamingEvenly.Location = new System.Drawing.Point(0, 0);
            this.rdoStreamingEvenly.Margin = new System.Windows.Forms.Padding(0);
            this.rdoStreamingEvenly.Name = "rdoStreamingEvenly";
            this.rdoStreamingEvenly.Size = new System.Drawing.Size(25, 23);
            this.rdoStreamingEvenly.TabIndex = 0;
            this.rdoStreamingEvenly.TabStop = true;
            this.rdoStreamingEvenly.Text = "    ";
            this.rdoStreamingEvenly.UseVisualStyleBackColor = true;
            // 
            // rdoStreamingByResult
            // 
            this.rdoStreamingByResult.AutoSize = true;
            this.rdoStreamingByResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoStreamingByResult.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rdoStreamingByResult.Location = new System.Drawing.Point(0, 39);
            this.rdoStreamingByResult.Margin = new System.Windows.Forms.Padding(0);
            this.rdoStreamingByResult.Name = "rdoStreamingByResult";
            this.rdoStreamingByResult.Size = new System.Drawing.Size(25, 23);
            this.rdoStreamingByResult.TabIndex = 0;
            this.rdoStreamingByResult.Text = "    ";
            this.rdoStreamingByResult.UseVisualStyleBackColor = true;
            // 
            // lblStreamingEvenly
            // 
            this.lblStreamingEvenly.BackColor = System.Drawing.Color.White;
            this.lblStreamingEvenly.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblStreamingEvenly.DetectUrls = false;
            this.lblStreamingEvenly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStreamingEvenly.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblStreamingEvenly.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblStreamingEvenly.Location = new System.Drawing.Point(25, 0);
            this.lblStreamingEvenly.Margin = new System.Windows.Forms.Padding(0);
            this.lblStreamingEvenly.Name = "lblStreamingEvenly";
            this.lblStreamingEvenly.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblStreamingEvenly.Size = new System.Drawing.Size(654, 39);
            this.lblStreamingEvenly.TabIndex = 1;
            this.lblStreamingEvenly.Text = resources.GetString("lblStreamingEvenly.Text");
            // 
            // lblStreamingByResult
            // 
            this.lblStreamingByResult.BackColor = System.Drawing.Color.White;
            this.lblStreamingByResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblStreamingByResult.DetectUrls = false;
            this.lblStreamingByResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStreamingByResult.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblStreamingByResult.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblStreamingByResult.Location = new System.Drawing.Point(25, 39);
            this.lblStreamingByResult.Margin = new System.Windows.Forms.Padding(0);
            this.lblStreamingByResult.Name = "lblStreamingByResult";
            this.lblStreamingByResult.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblStreamingByResult.Size = new System.Drawing.Size(654, 39);
            this.lblStreamingByResult.TabIndex = 2;
            this.lblStreamingByResult.Text = resources.GetString("lblStreamingByResult.Text");
            // 
            // lblDistributionChoices
            // 
            this.lblDistributionChoices.AutoSize = true;
            this.lblDistributionChoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDistributionChoices.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDistributionChoices.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblDistributionChoices.Location = new System.Drawing.Point(0, 0);
            this.lblDistributionChoices.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lblDistributionChoices.Name = "lblDistributionChoices";
            this.lblDistributionChoices.Size = new System.Drawing.Size(679, 40);
            this.lblDistributionChoices.TabIndex = 0;
            this.lblDistributionChoices.Text = "Subject Group Distribution Choices\r\n(applicable to elective subjects with more than one subject group)";
            this.lblDistributionChoices.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 144);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(679, 1);
            this.panel2.TabIndex = 3;
            // 
            // DistributionChoicesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlDistributionChoices);
            this.MinimumSize = new System.Drawing.Size(0, 145);
            this.Name = "DistributionChoicesPanel";
            this.Size = new System.Drawing.Size(679, 145);
            this.pnlDistributionChoices.ResumeLayout(false);
            this.pnlDistributionChoices.PerformLayout();
            this.pnlDistributionChoiceOptions.ResumeLayout(false);
            this.pnlDistributionChoiceOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel pnlDistributionChoices;
        private System.Windows.Forms.Label lblDistributionChoices;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel pnlDistributionChoiceOptions;
        private NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton rdoStreamingEvenly;
        private NORDENIX.UI.Common.Control.RadioButtons.NORDENIXRadioButton rdoStreamingByResult;
        private System.Windows.Forms.Label label1;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXRichTextLabel lblStreamingEvenly;
        private NORDENIX.UI.Common.Control.Labels.NORDENIXRichTextLabel lblStreamingByResult;
    }
}

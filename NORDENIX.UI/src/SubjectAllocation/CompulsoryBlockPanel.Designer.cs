namespace NORDENIX.UI.SubjectAllocation
{
    partial class CompulsoryBlockPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompulsoryBlockPanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkHasMandatoryBlock = new NORDENIX.UI.Common.Control.CheckBoxes.NORDENIXCheckBox();
            this.cboMandatoryBlock = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXMultiSelectComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(709, 90);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.AutoSize = true;
            this.flowLayoutPanel4.Controls.Add(this.chkHasMandatoryBlock);
            this.flowLayoutPanel4.Controls.Add(this.cboMandatoryBlock);
            this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(0, 40);
            this.flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(709, 45);
            this.flowLayoutPanel4.TabIndex = 5;
            // 
            // chkHasMandatoryBlock
            // 
            this.chkHasMandatoryBlock.AutoSize = true;
            this.chkHasMandatoryBlock.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkHasMandatoryBlock.Checked = false;
            this.chkHasMandatoryBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkHasMandatoryBlock.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkHasMandatoryBlock.ForeColor = System.Drawing.Color.FromArgb(62, 62, 62);
            this.chkHasMandatoryBlock.Image = (System.Drawing.Image)resources.GetObject("chkHasMandatoryBlock.Image");
            this.chkHasMandatoryBlock.Location = new System.Drawing.Point(0, 0);
            this.chkHasMandatoryBlock.Margin = new System.Windows.Forms.Padding(0);
            this.chkHasMandatoryBlock.Name = "chkHasMandatoryBlock";
            this.chkHasMandatoryBlock.Size = new System.Drawing.Size(176, 43);
            this.chkHasMandatoryBlock.TabIndex = 3;
            this.chkHasMandatoryBlock.Text = "Has Compulsory Block";
            this.chkHasMandatoryBlock.UseVisualStyleBackColor = true;
            this.chkHasMandatoryBlock.CheckedChanged += new NORDENIX.UI.Common.Control.CheckBoxes.NORDENIXCheckBox.OnUserCheckedChanged(this.chkHasMandatoryBlock_CheckedChanged);
            // 
            // cboMandatoryBlock
            // 
            this.cboMandatoryBlock.ArrowColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.cboMandatoryBlock.ArrowOutlineBorderColor = System.Drawing.Color.Transparent;
            this.cboMandatoryBlock.BorderColor = System.Drawing.Color.FromArgb(163, 163, 163);
            this.cboMandatoryBlock.BoxBorderRadius = 3;
            this.cboMandatoryBlock.DisplayMemberSingleItem = "";
            this.cboMandatoryBlock.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboMandatoryBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMandatoryBlock.EnableFilterButtons = false;
            this.cboMandatoryBlock.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboMandatoryBlock.FormattingEnabled = true;
            this.cboMandatoryBlock.Location = new System.Drawing.Point(179, 3);
            this.cboMandatoryBlock.MaxDropDownItems = 3;
            this.cboMandatoryBlock.Name = "cboMandatoryBlock";
            this.cboMandatoryBlock.Size = new System.Drawing.Size(280, 37);
            this.cboMandatoryBlock.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.label3.Location = new System.Drawing.Point(0, 10);
            this.label3.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(709, 20);
            this.label3.TabIndex = 3;
            this.label3.Text = "Compulsory Block";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CompulsoryBlockPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(0, 90);
            this.Name = "CompulsoryBlockPanel";
            this.Size = new System.Drawing.Size(709, 90);
            this.Load += new System.EventHandler(this.CompulsoryBlockPanel_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private NORDENIX.UI.Common.Control.CheckBoxes.NORDENIXCheckBox chkHasMandatoryBlock;
        private NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXMultiSelectComboBox cboMandatoryBlock;
    }
}

namespace NORDENIX.UI.Timeblock
{
    partial class TimeTableSelectionBox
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
            this.cboTimetable = new NORDENIX.UI.Common.Control.ComboBoxes.NORDENIXComboBox();
            this.SuspendLayout();
            // 
            // cboTimetable
            // 
            this.cboTimetable.ArrowColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.cboTimetable.ArrowOutlineBorderColor = System.Drawing.Color.Transparent;
            this.cboTimetable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboTimetable.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboTimetable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTimetable.FormattingEnabled = true;
            this.cboTimetable.ItemHeight = 33;
            this.cboTimetable.Location = new System.Drawing.Point(0, 0);
            this.cboTimetable.Name = "cboTimetable";
            this.cboTimetable.Size = new System.Drawing.Size(194, 39);
            this.cboTimetable.TabIndex = 2;
            // 
            // TimeTableSelectionBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cboTimetable);
            this.MaximumSize = new System.Drawing.Size(194, 39);
            this.Name = "TimeTableSelectionBox";
            this.Size = new System.Drawing.Size(194, 39);
            this.ResumeLayout(false);

        }

        private Common.Control.ComboBoxes.NORDENIXComboBox cboTimetable;
    }
}

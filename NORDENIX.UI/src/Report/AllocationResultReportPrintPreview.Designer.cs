namespace NORDENIX.UI.Report
{
    partial class AllocationResultReportPrintPreview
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
            this.nordenixReportViewer = new NORDENIX.UI.Common.Control.NORDENIXReportViewer();
            this.SuspendLayout();
            // 
            // nordenixReportViewer
            // 
            this.nordenixReportViewer.InitializeReportViewer(System.Windows.Forms.DockStyle.Fill, null, "nordenixReportViewer", null, 0);
            // 
            // AllocationResultReportPrintPreview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.nordenixReportViewer);
            this.Name = "AllocationResultReportPrintPreview";
            this.Text = "Allocation Result Report";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AllocationResultReportPrintPreview_FormClosing);
            this.Load += new System.EventHandler(this.AllocationResultReportPrintPreview_Load);
            this.ResumeLayout(false);
        }

        public NORDENIX.UI.Common.Control.NORDENIXReportViewer nordenixReportViewer;
    }
}

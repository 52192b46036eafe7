namespace NORDENIX.UI.Common.Control.ProgressBars
{
    /// <summary>
    /// Modal box that shows the progress of a background job; the job's owner feeds it through
    /// ReportProgress, calls Completed at the end and then closes it.
    /// </summary>
    public class NORDENIXProgressMessageBox : Form
    {
        private readonly Label lblMessage = new Label();
        private readonly NORDENIXProgressBar pgbProgress = new NORDENIXProgressBar();

        public NORDENIXProgressMessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            ClientSize = new Size(420, 120);
            lblMessage.Text = "In progress. Please wait…";
            lblMessage.Font = new Font("Segoe UI", 14, FontStyle.Regular, GraphicsUnit.Pixel);
            lblMessage.SetBounds(20, 15, 380, 30);
            pgbProgress.SetBounds(20, 55, 380, 30);
            Controls.Add(lblMessage);
            Controls.Add(pgbProgress);
        }

        public void ReportProgress(int percent)
        {
            pgbProgress.Value = Math.Max(0, Math.Min(100, percent));
        }

        public void Completed()
        {
            pgbProgress.Value = 100;
            lblMessage.Text = "Completed.";
        }
    }
}

/*
 * Builds a labelled drop-down whose entries come from one minute table, so the item at index i
 * always stands for LimitMinutes[i]. The first entry starts selected.
 */
namespace NORDENIX.UI.SubjectAllocation
{
    /// <summary>
    /// The time limit of the backtracking run: the user picks one of the listed limits, and
    /// SelectedValue gives it in seconds.
    /// </summary>
    public class TimeLimitPanel : UserControl
    {
        /// <summary>
        /// The combo items are added in this order, and SelectedValue reads this array by the
        /// combo's SelectedIndex, so the two stay aligned.
        /// </summary>
        private static readonly int[] LimitMinutes = { 1, 2, 5, 10, 30, 60 };

        private readonly Label lblTimeLimit = new Label();
        private readonly Common.Control.ComboBoxes.NORDENIXComboBox cboTimeLimit = new Common.Control.ComboBoxes.NORDENIXComboBox();

        public bool ShowBorder
        {
            // A Fixed3D border also reads as false here.
            get { return BorderStyle == BorderStyle.FixedSingle; }
            set { BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
        }

        public int SelectedValue
        {
            // Math.Max turns a missing selection (-1) into index 0. For example, index 2 gives 5
            // minutes, which is 300 seconds.
            get { return LimitMinutes[Math.Max(cboTimeLimit.SelectedIndex, 0)] * 60; }
        }

        public TimeLimitPanel()
        {
            lblTimeLimit.Text = "Time Limit:";
            lblTimeLimit.AutoSize = true;
            lblTimeLimit.Location = new Point(0, 27);
            lblTimeLimit.Font = new Font("Segoe UI", 14, FontStyle.Regular, GraphicsUnit.Pixel);
            cboTimeLimit.DropDownStyle = ComboBoxStyle.DropDownList;
            cboTimeLimit.DrawMode = DrawMode.OwnerDrawFixed;
            cboTimeLimit.Font = lblTimeLimit.Font;
            cboTimeLimit.Location = new Point(110, 23);
            cboTimeLimit.Size = new Size(160, 28);
            foreach (int minutes in LimitMinutes)
            {
                // Only the 1-minute entry uses the singular word.
                cboTimeLimit.Items.Add(minutes == 1 ? "1 minute" : minutes + " minutes");
            }
            cboTimeLimit.SelectedIndex = 0;
            Controls.Add(lblTimeLimit);
            Controls.Add(cboTimeLimit);
        }
    }
}

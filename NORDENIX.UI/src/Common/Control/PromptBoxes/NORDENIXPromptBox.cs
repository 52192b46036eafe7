/*
 * Builds a fixed-layout dialog but adds its icon and buttons only when it loads, from
 * MessageBoxIcon and MessageBoxButtons, so both must be set before ShowDialog. The buttons go into
 * a bottom panel that flows right to left, and AddButtons picks the Enter and Escape buttons from
 * the order in which it adds them.
 */
using NORDENIX.UI.Common.Control.Buttons;

namespace NORDENIX.UI.Common.Control.PromptBoxes
{
    /// <summary>
    /// The program's message box: an icon, the message and one button per answer of
    /// MessageBoxButtons; ShowDialog returns the pressed button's DialogResult.
    /// </summary>
    public class NORDENIXPromptBox : Form
    {
        private readonly PictureBox pbIcon = new PictureBox();
        private readonly Label lblMessage = new Label();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();

        public string Message { get { return lblMessage.Text; } set { lblMessage.Text = value; } }
        public MessageBoxButtons MessageBoxButtons { get; set; }
        public MessageBoxIcon MessageBoxIcon { get; set; }

        public NORDENIXPromptBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(460, 190);
            pbIcon.Location = new Point(20, 25);
            pbIcon.Size = new Size(32, 32);
            lblMessage.Location = new Point(70, 20);
            lblMessage.Size = new Size(370, 100);
            lblMessage.Font = new Font("Segoe UI", 14, FontStyle.Regular, GraphicsUnit.Pixel);
            lblMessage.ForeColor = Color.FromArgb(62, 62, 62);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 60;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Padding = new Padding(10);
            Controls.Add(pbIcon);
            Controls.Add(lblMessage);
            Controls.Add(pnlButtons);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Icons other than these four, such as None, leave the picture box empty.
            switch (MessageBoxIcon)
            {
                case MessageBoxIcon.Information: pbIcon.Image = SystemIcons.Information.ToBitmap(); break;
                case MessageBoxIcon.Warning: pbIcon.Image = SystemIcons.Warning.ToBitmap(); break;
                case MessageBoxIcon.Error: pbIcon.Image = SystemIcons.Error.ToBitmap(); break;
                case MessageBoxIcon.Question: pbIcon.Image = SystemIcons.Question.ToBitmap(); break;
            }
            switch (MessageBoxButtons)
            {
                // Each list is in reverse of the on-screen order: for YesNo, No is added first and
                // shows at the right, with Yes to its left. OK, and any value not listed here,
                // gets a single OK button.
                case MessageBoxButtons.YesNo: AddButtons(DialogResult.No, DialogResult.Yes); break;
                case MessageBoxButtons.YesNoCancel: AddButtons(DialogResult.Cancel, DialogResult.No, DialogResult.Yes); break;
                case MessageBoxButtons.OKCancel: AddButtons(DialogResult.Cancel, DialogResult.OK); break;
                case MessageBoxButtons.RetryCancel: AddButtons(DialogResult.Cancel, DialogResult.Retry); break;
                case MessageBoxButtons.AbortRetryIgnore: AddButtons(DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort); break;
                default: AddButtons(DialogResult.OK); break;
            }
            // base.OnLoad runs after the buttons exist, so Load handlers can already find them.
            base.OnLoad(e);
        }

        /// <summary>
        /// Buttons are given right to left; the last one (the affirmative answer) is the default.
        /// </summary>
        private void AddButtons(params DialogResult[] results)
        {
            foreach (DialogResult result in results)
            {
                // The match is by value, so the last answer gets NORDENIXActionButton and the rest
                // get NORDENIXNormalButton.
                Button button = result == results[results.Length - 1] ? new NORDENIXActionButton() : new NORDENIXNormalButton();
                button.Text = result.ToString();
                button.DialogResult = result;
                button.Size = new Size(80, 37);
                pnlButtons.Controls.Add(button);
                // This is set on every pass, so after the loop AcceptButton is the last button
                // added.
                AcceptButton = button;
            }
            // Controls[0] is the first answer given, e.g. No for YesNo or OK when it stands alone,
            // and Escape then triggers it.
            CancelButton = (IButtonControl)pnlButtons.Controls[0];
        }
    }
}

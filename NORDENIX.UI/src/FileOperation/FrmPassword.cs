/*
 * Builds its whole layout in code, sizing the dialog for one or two password rows, and validates
 * only when OK is clicked. OK carries no DialogResult of its own, so the form closes with OK only
 * after btnOK_Click accepts the entry, while Cancel closes directly. Callers then read Password.
 */
using NORDENIX.UI.Common.Control.Buttons;
using NORDENIX.UI.Common.Control.TextBoxes;

namespace NORDENIX.UI.FileOperation
{
    /// <summary>
    /// Asks for a data file's password. With retype (a new file or a new password) the password
    /// is typed twice, the reminders are shown and UserPasswordUtils checks it; otherwise only an
    /// empty entry is refused. Password holds the entry when the dialog returns OK.
    /// </summary>
    public class FrmPassword : BaseForm
    {
        /// <summary>
        /// Chooses both the layout (second row plus reminder) and which validation btnOK_Click
        /// runs.
        /// </summary>
        private readonly bool retype;
        /// <summary>
        /// Changes only the first caption and is passed on to PasswordChecker.
        /// </summary>
        private readonly bool isChangingPassword;
        private readonly NORDENIXTextBox txtPassword = new NORDENIXTextBox();
        private readonly NORDENIXTextBox txtRetypePassword = new NORDENIXTextBox();

        public string Password => txtPassword.Text;

        protected override bool IsInEditMode => false;

        public FrmPassword(string title, bool retype, bool isChangingPassword)
        {
            this.retype = retype;
            this.isChangingPassword = isChangingPassword;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // 330 px leaves room for the second row at 90 and the reminder at 160-260, while 170
            // fits one row. Buttons sit 55 px above the bottom, at 275 or 115.
            ClientSize = new Size(480, retype ? 330 : 170);
            Font font = new Font("Segoe UI Semibold", 16, FontStyle.Regular, GraphicsUnit.Pixel);
            AddRow(isChangingPassword ? "New Password" : "Password", txtPassword, 20, font);
            if (retype)
            {
                AddRow("Re-type Password", txtRetypePassword, 90, font);
                RichTextBox rtxtReminder = new RichTextBox { Rtf = UserPasswordUtils.PasswordReminderRTF(), ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = Color.White, TabStop = false };
                rtxtReminder.SetBounds(20, 160, 440, 100);
                Controls.Add(rtxtReminder);
            }
            NORDENIXNormalButton btnCancel = new NORDENIXNormalButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(80, 37) };
            // Unlike Cancel it has no DialogResult, so clicking OK keeps the dialog open until
            // btnOK_Click sets one.
            NORDENIXActionButton btnOK = new NORDENIXActionButton { Text = "OK", Size = new Size(80, 37) };
            btnCancel.Location = new Point(380, ClientSize.Height - 55);
            btnOK.Location = new Point(290, ClientSize.Height - 55);
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            // Enter runs the OK validation and Escape cancels.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Places the caption at top and the masked box 28 px below it; top 20, for example, puts
        /// the box at 48-78.
        /// </summary>
        private void AddRow(string caption, NORDENIXTextBox textBox, int top, Font font)
        {
            Label label = new Label { Text = caption, Font = font, ForeColor = Color.FromArgb(54, 54, 54) };
            label.SetBounds(20, top, 440, 25);
            textBox.UseSystemPasswordChar = true;
            textBox.SetBounds(20, top + 28, 440, 30);
            Controls.Add(label);
            Controls.Add(textBox);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Clears marks left by an earlier failed attempt before checking again.
            txtPassword.SetAsError = false;
            txtRetypePassword.SetAsError = false;
            try
            {
                if (retype)
                {
                    // On false the handler returns before DialogResult is set, so the dialog stays
                    // open.
                    if (!UserPasswordUtils.PasswordChecker(this, txtPassword, txtRetypePassword, isChangingPassword))
                        return;
                }
                else if (txtPassword.Text == "")
                {
                    txtPassword.SetAsError = true;
                    // Caught just below, which shows the message and skips setting DialogResult.
                    throw new NORDENIXExclamationException("Err0807");
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex);
            }
        }
    }
}

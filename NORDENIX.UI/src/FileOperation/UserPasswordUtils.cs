/*
 * Supplies password-entry support for forms: RTF reminder text to show beside password fields, and
 * a validator for a password and its retyped copy. The validator runs its checks in a fixed order.
 * At the first failure it marks the offending text box as an error and throws an exclamation
 * exception carrying a message code. A password that passes every hard check but fails the
 * strength pattern is accepted only if the user confirms through the form.
 */
using System.Text.RegularExpressions;
using NORDENIX.BLL;
using NORDENIX.MODEL;
using NORDENIX.UI.Common.Control.TextBoxes;

namespace NORDENIX.UI.FileOperation
{
    class UserPasswordUtils
    {
        /// <summary>
        /// The colour table's first entry is the automatic colour, so \cf1 selects the grey text
        /// and \cf2 the red used for the unrecoverable-password line.
        /// </summary>
        public static string PasswordReminderRTF()
        {
            return @"{\rtf1\ansi\sb12\sa12 {\colortbl;\red54\green54\blue54;\red228\green43\blue43;} \cf1 Reminders:\par" +
@"\cf1 \1. The password is case-sensitive and must contain \b at least 8 characters.\b0 \par" +
@"\cf1 \2. Please use a \b strong password \b0 " + @"with a combination of numbers, alphabets and special characters. \par" +
@"\cf2 \3. If you lose or forget the password, the password cannot be recovered.}";
        }

        /// <summary>
        /// Check the type and length of the input password.
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="txtPassword"></param>
        /// <param name="txtRetypePassword"></param>
        /// <param name="isChangingPassword">To decide whether shows message of "password changed succeed", when function operation is about changing password.</param>
        /// <returns></returns>
        public static bool PasswordChecker(BaseForm frm, NORDENIXTextBox txtPassword, NORDENIXTextBox txtRetypePassword, bool isChangingPassword)
        {
            string password = txtPassword.Text;
            if (password == "")
            {
                txtPassword.SetAsError = true;
                throw new NORDENIXExclamationException(isChangingPassword ? "Err0812" : "Err0807");
            }
            // Checked after the empty test so an empty box gets its own message; 8 matches the
            // {8,} minimum in the strength pattern.
            if (password.Length < 8)
            {
                txtPassword.SetAsError = true;
                throw new NORDENIXExclamationException("Err0808", new object[] { 8 });
            }
            if (txtRetypePassword.Text == "")
            {
                txtRetypePassword.SetAsError = true;
                throw new NORDENIXExclamationException(isChangingPassword ? "Err0811" : "Err0813");
            }
            // Runs only once both boxes are non-empty, and a mismatch marks both boxes.
            if (txtPassword.Text != txtRetypePassword.Text)
            {
                txtPassword.SetAsError = true;
                txtRetypePassword.SetAsError = true;
                throw new NORDENIXExclamationException("Err0806");
            }
            // When changing, a password that CheckUserPassword accepts for the current main
            // database is rejected.
            if (isChangingPassword && BaseBLL.CheckUserPassword(BaseBLL.CurrentMainDataBasePath, txtPassword.Text))
            {
                txtPassword.SetAsError = true;
                throw new NORDENIXExclamationException("Err0803");
            }

            // Password strong test.
            if (!Regex.IsMatch(txtPassword.Text, @"^(?=.*[A-Za-z])(?=.*\d)(?=.*[@$!%*#?&])[A-Za-z\d@$!%*#?&]{8,}$"))
            {
                // The pattern needs a letter, a digit and one of @$!%*#?&, with no other
                // characters; "abcdefg1" lacks a special character, so the user is asked, and
                // declining returns false without marking any box.
                if (!frm.ShowConfirmationBox(isChangingPassword ? "Sys0805" : "Sys0802"))
                {
                    return false;
                }
            }
            return true;
        }
    }
}

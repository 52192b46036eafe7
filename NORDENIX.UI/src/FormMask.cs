namespace NORDENIX.UI
{
    /// <summary>
    /// Dark, half-transparent borderless form laid over its owner while a prompt is shown.
    /// </summary>
    public class FormMask : Form
    {
        public FormMask(Form owner)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            Opacity = 0.3;
            Bounds = owner.Bounds;
        }

        /// <summary>
        /// Disposes the mask: a modal dialog opened after it disables it, and Mono ignores Close on
        /// a disabled form, which would leave the mask over the window.
        /// </summary>
        public new void Close()
        {
            Dispose();
        }
    }
}

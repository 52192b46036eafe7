namespace NORDENIX.UI.Common.Control.TextBoxes
{
    /// <summary>
    /// Text box that can accept digits only (IntegerOnly), be marked as wrong (SetAsError, shown
    /// in a light red) and report changes of its text through InputTextChanged.
    /// </summary>
    public class NORDENIXTextBox : TextBox
    {
        private static readonly Color ErrorBackColor = Color.FromArgb(253, 226, 226);
        private bool setAsError;

        public bool IntegerOnly { get; set; }

        public bool SetAsError
        {
            get { return setAsError; }
            set
            {
                setAsError = value;
                BackColor = value ? ErrorBackColor : Color.White;
            }
        }

        public event EventHandler InputTextChanged;

        public NORDENIXTextBox()
        {
            Font = new Font("Segoe UI", 14, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (IntegerOnly && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            InputTextChanged?.Invoke(this, e);
        }
    }
}

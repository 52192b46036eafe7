namespace NORDENIX.UI.Common.Control.ComboBoxes
{
    /// <summary>
    /// Drop-down that hosts one control (the check-box list of NORDENIXMultiSelectComboBox).
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        public Popup(System.Windows.Forms.Control content)
        {
            AutoSize = false;
            Padding = Padding.Empty;
            Size = content.Size;
            Items.Add(new ToolStripControlHost(content) { AutoSize = false, Size = content.Size, Margin = Padding.Empty, Padding = Padding.Empty });
        }

        /// <summary>
        /// The hosted list is not resizable, so no message is taken over.
        /// </summary>
        public bool ProcessResizing(ref Message m)
        {
            return false;
        }
    }
}

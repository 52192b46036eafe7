namespace NORDENIX.UI.Common.Control.ComboBoxes
{
    /// <summary>
    /// Combo box whose items are drawn by the control itself (the designers set
    /// DrawMode.OwnerDrawFixed), with the colours of its drop-down arrow.
    /// </summary>
    public class NORDENIXComboBox : ComboBox
    {
        public Color ArrowColor { get; set; }
        public Color ArrowOutlineBorderColor { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }
}

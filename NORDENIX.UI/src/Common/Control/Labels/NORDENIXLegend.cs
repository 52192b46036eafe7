namespace NORDENIX.UI.Common.Control.Labels
{
    /// <summary>
    /// One entry of a colour legend: a small swatch in BackColor next to the text.
    /// </summary>
    public class NORDENIXLegend : Label
    {
        public NORDENIXLegend()
        {
            AutoSize = true;
            Padding = new Padding(20, 0, 0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Parent != null ? Parent.BackColor : Color.White);
            using (Brush swatch = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(swatch, 2, (Height - 12) / 2, 12, 12);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(Padding.Left, 0, Width - Padding.Left, Height), ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
}

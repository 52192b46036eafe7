namespace NORDENIX.UI.Common.Control.Buttons
{
    /// <summary>
    /// A toolbar button that stands out: orange with white text.
    /// </summary>
    public class NORDENIXHighlightedButton : NORDENIXBaseButton
    {
        private static readonly Font BtnFont = new Font("Segoe UI Semibold", 14, FontStyle.Regular, GraphicsUnit.Pixel);

        public NORDENIXHighlightedButton() : base(Color.FromArgb(242, 142, 43), Color.FromArgb(185, 185, 185), Color.White, Color.White, Color.FromArgb(242, 142, 43), Color.FromArgb(185, 185, 185), Color.FromArgb(214, 118, 24), BtnFont) { }
    }
}

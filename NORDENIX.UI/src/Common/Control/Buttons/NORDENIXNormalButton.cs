namespace NORDENIX.UI.Common.Control.Buttons
{
    /// <summary>
    /// The secondary button: white with a grey border and dark text.
    /// </summary>
    public class NORDENIXNormalButton : NORDENIXBaseButton
    {
        private static readonly Font BtnFont = new Font("Segoe UI Semibold", 16, FontStyle.Regular, GraphicsUnit.Pixel);

        public NORDENIXNormalButton() : base(Color.White, Color.FromArgb(239, 239, 239), Color.FromArgb(54, 54, 54), Color.FromArgb(156, 156, 156), Color.FromArgb(163, 163, 163), Color.FromArgb(222, 222, 222), Color.FromArgb(222, 222, 222), BtnFont) { }
    }
}

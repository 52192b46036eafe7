namespace NORDENIX.UI.Common.Control.Buttons
{
    /// <summary>
    /// A toolbar button; when Menu is set, a click drops that menu down below the button instead
    /// of raising Click.
    /// </summary>
    public class NORDENIXFunctionButton : NORDENIXBaseButton
    {
        private static readonly Font BtnFont = new Font("Segoe UI", 14, FontStyle.Regular, GraphicsUnit.Pixel);

        public ContextMenuStrip Menu { get; set; }

        public NORDENIXFunctionButton() : base(Color.White, Color.White, Color.FromArgb(54, 54, 54), Color.FromArgb(185, 185, 185), Color.White, Color.White, Color.FromArgb(234, 246, 250), BtnFont) { }

        protected override void OnClick(EventArgs e)
        {
            if (Menu != null)
                Menu.Show(this, new Point(0, Height));
            else
                base.OnClick(e);
        }
    }
}

/*
 * A button whose enabled, disabled and hover colors and font are fixed, passed once to the base
 * button constructor.
 */
using System.Drawing;

namespace NORDENIX.UI.Common.Control.Buttons
{
    public class NORDENIXActionButton : NORDENIXBaseButton
    {
        #region Members

        private static readonly Color EnableBackColor = Color.FromArgb(31, 156, 197);
        private static readonly Color DisableBackColor = Color.FromArgb(185, 185, 185);
        /// <summary>
        /// Same as the enabled back color, so the border blends into the fill; the disabled pair
        /// matches the same way.
        /// </summary>
        private static readonly Color EnableBorderColor = Color.FromArgb(31, 156, 197);
        private static readonly Color DisableBorderColor = Color.FromArgb(185, 185, 185);
        private static readonly Color EnableTextColor = Color.White;
        private static readonly Color DisableTextColor = Color.White;
        private static readonly Color MouseOverBackColor = Color.FromArgb(20, 134, 171);
        /// <summary>
        /// One static font shared by all instances, sized 16 in pixels rather than points.
        /// </summary>
        private static readonly Font BtnFont = new Font("Segoe UI Semibold", 16, FontStyle.Regular, GraphicsUnit.Pixel);

        #endregion Members

        #region Constructor

        /// <summary>
        /// Arguments go by position, so this order must match the base constructor's parameter
        /// order.
        /// </summary>
        public NORDENIXActionButton() : base(EnableBackColor, DisableBackColor, EnableTextColor, DisableTextColor, EnableBorderColor, DisableBorderColor, MouseOverBackColor, BtnFont) { }

        #endregion Constructor
    }
}

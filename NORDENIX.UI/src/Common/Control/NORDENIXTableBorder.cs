/*
 * Gray frame panel: background and border share one light gray, and the 1-pixel default padding
 * insets docked child content so that gray shows as a thin table edge. The zero margin lets frames
 * sit flush against neighbours.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control
{
    public class NORDENIXTableBorder : NORDENIXPanel
    {
        [DefaultValue(typeof(Color), "223, 223, 223")]
        public new Color BorderColor { get => base.BorderColor; set => base.BorderColor = value; }

        /// <summary>
        /// The DefaultValue attributes match the constructor's colors, so the designer writes these
        /// properties only when they are changed from that gray.
        /// </summary>
        [DefaultValue(typeof(Color), "223, 223, 223")]
        public new Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value;
        }

        protected override Padding DefaultPadding
        {
            get
            {
                return new Padding(1);
            }
        }

        protected override Padding DefaultMargin
        {
            get
            {
                return new Padding(0);
            }
        }

        /// <summary>
        /// Both colors are set explicitly because the base panel's own defaults would otherwise
        /// apply.
        /// </summary>
        public NORDENIXTableBorder() : base()
        {
            BackColor = Color.FromArgb(223, 223, 223);
            BorderColor = Color.FromArgb(223, 223, 223);
        }
    }
}

/*
 * Label that acts as a link: it shows a fixed blue text and underlines itself while the mouse is
 * over it. Setting LinkFont stores the normal font and builds an underlined copy, and the mouse
 * enter and leave handlers swap Font between the two. The Reset and ShouldSerialize methods follow
 * the designer's naming convention, so LinkFont is the font that gets saved and Font never is.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control.TextLinks
{
    /// <summary>
    /// Label that behaves like a link.
    /// </summary>
    public class NORDENIXTextLink : Label
    {
        /// <summary>
        /// Text color.
        /// </summary>
        private static readonly Color TextColor = Color.FromArgb(31, 156, 197);
        /// <summary>
        /// Shared by every instance as the starting and reset value of LinkFont.
        /// </summary>
        private static readonly Font DefaultTextFont = new Font("Segoe UI", 14, FontStyle.Regular, GraphicsUnit.Pixel);

        private Font normalFont;
        private Font mouseOverFont;

        /// <summary>
        /// Overridden so that the ForeColor Reset and ShouldSerialize pair below applies to it.
        /// </summary>
        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        /// <summary>
        /// Gets or sets the font used with the link label.
        /// </summary>
        public Font LinkFont { get => normalFont; set {
                base.Font = value;
                normalFont = value;
                mouseOverFont = new Font(value, FontStyle.Underline);
            } }

        protected override Padding DefaultPadding
        {
            get
            {
                return new Padding(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Initializes a new instance of the NORDENIXTextLink class. 
        /// </summary>
        public NORDENIXTextLink() : base()
        {
            ForeColor = TextColor;
            LinkFont = DefaultTextFont;
        }

        public override void ResetForeColor()
        {
            ForeColor = TextColor;
        }

        public bool ShouldSerializeForeColor()
        {
            return !ForeColor.Equals(TextColor);
        }

        /// <summary>
        /// Empty so that a designer reset of Font cannot replace the font chosen through LinkFont.
        /// </summary>
        public override void ResetFont()
        {
            // do nothing;
        }

        public bool ShouldSerializeFont()
        {
            return false;
        }

        public void ResetLinkFont()
        {
            LinkFont = DefaultTextFont;
        }

        public bool ShouldSerializeLinkFont()
        {
            // True for any font other than the shared default, so the designer saves only a
            // changed LinkFont.
            return !LinkFont.Equals(DefaultTextFont);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // mouseOverFont is built in the LinkFont setter, which the constructor calls, so it is
            // set before any mouse event arrives.
            Font = mouseOverFont;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Font = normalFont;
            Invalidate();
        }
    }
}

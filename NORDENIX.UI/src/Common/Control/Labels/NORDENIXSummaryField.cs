/*
 * Displays a summary value in a borderless, read-only, centered text box with a fixed bold font
 * and dark gray text on WhiteSmoke. The constructor applies defaults held in three static fields.
 * Each overridden or hidden property is paired with a DefaultValue attribute or with Reset and
 * ShouldSerialize methods, so the Windows Forms designer writes a property into generated code
 * only when it differs from those defaults. The accessors themselves just pass through to TextBox.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control.Labels
{
    /// <summary>
    /// Read-only summary field
    /// </summary>
    public class NORDENIXSummaryField : TextBox
    {
        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        public NORDENIXSummaryField()
        {
            // These values must match the DefaultValue attributes and ShouldSerialize checks
            // below; if they drift, the designer skips a changed value or serializes an unchanged
            // one.
            base.BackColor = NORDENIXSummaryField.BoxBackgroundColor;
            base.BorderStyle = BorderStyle.None;
            base.TabStop = false;
            base.Font = NORDENIXSummaryField.TextFont;
            base.ForeColor = NORDENIXSummaryField.TextColor;
            base.ReadOnly = true;
            base.TextAlign = HorizontalAlignment.Center;
            base.Width = 30;
        }

        #endregion

        #region backcolor

        /// <summary>
        /// set backcolor to default
        /// </summary>
        public override void ResetBackColor()
        {
            // Goes through the overridden setter, so a designer reset returns to WhiteSmoke rather
            // than the TextBox default.
            BackColor = NORDENIXSummaryField.BoxBackgroundColor;
        }

        /// <summary>
        /// set backcolor
        /// </summary>
        public override System.Drawing.Color BackColor
        {
            set
            {
                base.BackColor = value;
            }
            get
            {
                return base.BackColor;
            }
        }

        /// <summary>
        /// return if backcolor need to be set to designer
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeBackColor()
        {
            // For example, after BackColor is set to Color.White this returns true and the
            // designer emits the assignment; for WhiteSmoke it returns false.
            return !base.BackColor.Equals(NORDENIXSummaryField.BoxBackgroundColor);
        }

        #endregion

        #region border style

        /// <summary>
        /// border style
        /// </summary>
        [DefaultValue(BorderStyle.None)]
        public new BorderStyle BorderStyle
        {
            // The property exists only to carry DefaultValue(None); because it hides rather than
            // overrides, code holding a plain TextBox reference reaches the base property
            // directly, with the same effect.
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        #endregion

        #region tab stop

        /// <summary>
        /// tab stop
        /// </summary>
        [DefaultValue(false)]
        public new bool TabStop
        {
            // Hidden only to declare false as the designer default, matching the constructor.
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        #endregion

        #region font

        /// <summary>
        /// reset to default font
        /// </summary>
        public override void ResetFont()
        {
            // Restores the shared 14 point bold font rather than the ambient font of the parent.
            Font = NORDENIXSummaryField.TextFont;
        }

        /// <summary>
        /// set font
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// return if the font need to be set to designer
        /// </summary>
        public bool ShouldSerializeFont()
        {
            // Font.Equals compares the font's values, so a separately created font with the same
            // family, size and style counts as the default.
            return !this.Font.Equals(NORDENIXSummaryField.TextFont);
        }

        #endregion

        #region fore color

        /// <summary>
        /// reset to default color
        /// </summary>
        public override void ResetForeColor()
        {
            // Restores the shared dark gray text color.
            ForeColor = NORDENIXSummaryField.TextColor;
        }

        /// <summary>
        /// set fore color
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// return if fore color need to be set to designer
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeForeColor()
        {
            // True only when the text color differs from the shared default.
            return !ForeColor.Equals(NORDENIXSummaryField.TextColor);
        }

        #endregion

        #region read only

        /// <summary>
        /// read only
        /// </summary>
        [DefaultValue(true)]
        [Browsable(false)]
        public new bool ReadOnly
        {
            // Browsable(false) removes the property from the Properties window; code can still set
            // it.
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }

        #endregion

        #region text align

        /// <summary>
        /// text align
        /// </summary>
        [DefaultValue(HorizontalAlignment.Center)]
        public new HorizontalAlignment TextAlign
        {
            // Hidden only to declare Center as the designer default.
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
            }
        }

        #endregion

        #region width

        /// <summary>
        /// width
        /// </summary>
        [DefaultValue(30)]
        public new int Width
        {
            // A width of 30 pixels is treated as the default and is not serialized.
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        #endregion

        #region default margin

        /// <summary>
        /// margin
        /// </summary>
        protected override Padding DefaultMargin
        {
            get
            {
                // Zero on all four sides, so layout containers place the field flush against its
                // neighbours.
                return new Padding(0);
            }
        }

        #endregion

        #region static variables

        /// <summary>
        /// Static initializers run before the first instance is constructed, so the constructor can
        /// read these; all instances share the same Font object.
        /// </summary>
        private static readonly Font TextFont = new("Segoe UI", 14, FontStyle.Bold);
        private static readonly Color TextColor = Color.FromArgb(54, 54, 54);
        private static readonly Color BoxBackgroundColor = Color.WhiteSmoke;
        #endregion
    }
}

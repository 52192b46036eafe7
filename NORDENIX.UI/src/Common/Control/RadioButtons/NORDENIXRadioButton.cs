/*
 * A WinForms radio button that paints itself: an 18-pixel circle vertically centred at the left
 * edge, a 10-pixel dot inside it when checked, and the text 8 pixels past the circle. The enabled
 * colours come from CheckedColor and UnCheckedColor, and setting either one invalidates the
 * control so the next paint uses it. The disabled look uses fixed colours. Each
 * Reset/ShouldSerialize pair restores a default and reports whether the value differs from it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control.RadioButtons {
    public class NORDENIXRadioButton: RadioButton {
        private static readonly Color DefaultCheckColor = Color.FromArgb(62, 62, 62);
        private static readonly Color DefaultUncheckColor = Color.FromArgb(222, 222, 222);
        private static readonly Color EnableColor = Color.White;
        private static readonly Color DisableBorderColor = Color.FromArgb(222, 222, 222);
        private static readonly Color DisableColor = Color.FromArgb(239, 239, 239);
        private static readonly Color DisableCheckColor = Color.FromArgb(156, 156, 156);
        private static readonly Color DefaultTextColor = Color.FromArgb(54, 54, 54);
        private static readonly Font TextFont = new Font("Segoe UI", 14, FontStyle.Regular, GraphicsUnit.Pixel);

       
        /// <summary>
        /// Used for the border and the inner dot when checked and enabled, and as the starting
        /// colour of the pen and brush in OnPaint.
        /// </summary>
        private Color checkedColor;
        public Color CheckedColor {
            get => checkedColor;
            set {
                checkedColor = value;
                Invalidate();
            }
        }

        
        /// <summary>
        /// Only drawn as the border of an enabled, unchecked button; a disabled button ignores both
        /// custom colours.
        /// </summary>
        private Color unCheckedColor;
        public Color UnCheckedColor {
            get => unCheckedColor;
            set {
                unCheckedColor = value;
                Invalidate();
            }
        }

        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }
        public override Size MinimumSize { get => base.MinimumSize; set => base.MinimumSize = value; }

        /// <summary>
        /// Hides Font from code typed as this class; references typed as a base class still reach
        /// the base property.
        /// </summary>
        protected new Font Font { get => base.Font; set => base.Font = value; }

        public NORDENIXRadioButton() {
            CheckedColor = DefaultCheckColor;
            UnCheckedColor = DefaultUncheckColor;
            Font = TextFont;
            ForeColor = DefaultTextColor;
            // OnPaint clears and redraws the whole surface each time, so buffering keeps that from
            // flickering.
            DoubleBuffered = true;
        }
        public void ResetCheckedColor() => CheckedColor = DefaultCheckColor;
        /// <summary>
        /// True only when the colour differs from the default, so values equal to the default are
        /// left out.
        /// </summary>
        public bool ShouldSerializeCheckedColor() => !CheckedColor.Equals(DefaultCheckColor);

        public void ResetUnCheckedColor() => UnCheckedColor = DefaultUncheckColor;
        public bool ShouldSerializeUnCheckedColor() => !UnCheckedColor.Equals(DefaultUncheckColor);

        public override void ResetForeColor() => ForeColor = DefaultTextColor;
        public bool ShouldSerializeForeColor() => !ForeColor.Equals(DefaultTextColor);

        public override void ResetFont() => Font = TextFont;
        public bool ShouldSerializeFont() => !Font.Equals(TextFont);

        protected override void OnPaint(PaintEventArgs pevent) {
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            float radio = 18f;
            float smallRadio = 10f;
            // Example with Height 30: the outer circle gets Y = 6 and spans 6 to 24. The inner
            // circle gets Y = 10 and X = 0.5 + 4 = 4.5, so it sits in the centre of the outer one.
            RectangleF rectangle = new RectangleF {
                X = 0.5f,
                Y = (Height - radio) / 2,
                Width = radio,
                Height = radio
            };
            RectangleF rectangle2 = new RectangleF {
                X = rectangle.X + (rectangle.Width - smallRadio) / 2,
                Y = (Height - smallRadio) / 2,
                Width = smallRadio,
                Height = smallRadio
            };
            using (Pen mPen = new Pen(checkedColor, 1.6f))
            using (SolidBrush mBrush = new SolidBrush(checkedColor))
            using (SolidBrush tBrush = new SolidBrush(ForeColor)) {
                // The base painting is not called, so the background must be cleared here before
                // drawing.
                g.Clear(BackColor);
                if (Enabled) {
                    // The white fill goes first so the border and dot are drawn over it.
                    mBrush.Color = EnableColor;
                    g.FillEllipse(mBrush, rectangle);
                    if (Checked) {
                        mBrush.Color = checkedColor;
                        g.DrawEllipse(mPen, rectangle);
                        g.FillEllipse(mBrush, rectangle2);
                    } else {
                        mPen.Color = unCheckedColor;
                        g.DrawEllipse(mPen, rectangle);
                    }

                } else {
                    mBrush.Color = DisableColor;
                    g.FillEllipse(mBrush, rectangle);
                    mPen.Color = DisableBorderColor;
                    g.DrawEllipse(mPen, rectangle);
                    if (Checked) {
                        mBrush.Color = DisableCheckColor;
                        g.FillEllipse(mBrush, rectangle2);
                    }
                }
                // The text starts at x = 26. Its y uses integer division, so with Height 30 and a
                // measured height of 19, y = 5.
                g.DrawString(Text, Font, tBrush, radio + 8, (Height - TextRenderer.MeasureText(Text, Font).Height) / 2);
            }
        }
    }
}

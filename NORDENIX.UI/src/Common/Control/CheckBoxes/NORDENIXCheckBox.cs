using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control.CheckBoxes
{
    /// <summary>
    /// Custom NORDENIX CheckBox supporting Alignent Text on CheckBox Image
    /// </summary>
    public class NORDENIXCheckBox : System.Windows.Forms.Button
    {
        public delegate void OnUserCheckedChanged(object sender, EventArgs e);
        private static readonly Color ErrorBorderColor    = Color.FromArgb(225, 112, 112);
        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Windows.Forms.Button" /> class.
        /// </summary>
        public NORDENIXCheckBox()
        {
            AutoSize                    = true;
            AutoSizeMode                = AutoSizeMode.GrowAndShrink;
            BackColor                   = Color.Transparent;
            FlatAppearance.BorderSize   = 0;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            FlatStyle                   = FlatStyle.Flat;
            TextImageRelation           = TextImageRelation.ImageBeforeText;
            UseVisualStyleBackColor     = false;

            // Picks the first icon. Checked is false here and Enabled is true by default, so the
            // unchecked icon is shown.
            UpdatedCheckerImg();

        }

        #region Instance Variables
        private bool         isChecked       = false;
        private bool         setAsError      = false;
        private void UpdatedCheckerImg()
        {
            if (Enabled)
            {
                if (Checked)
                {
                    Image = NORDENIX.UI.Properties.Resources.icon_checked;
                }
                else
                {
                    Image = NORDENIX.UI.Properties.Resources.icon_unchecked;
                }
            }
            else
            {
                if (Checked)
                {
                    Image = NORDENIX.UI.Properties.Resources.icon_checked_disabled;
                }
                else
                {
                    Image = NORDENIX.UI.Properties.Resources.icon_unchecked_disabled;
                }
            }

        }

        #endregion

        #region Overriding Base Button Events
        /// <summary>
        /// On add the base paint, adds an error border
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            //paint the controller as normal(handles the icon and text rendering)
            base.OnPaint(pevent);

            //add a border drawing only if the control is highlighted indicating and error
            if (SetAsError)
            {
                int penWidth = 1;
                //set to prevent a blur draw issue(on the outer border of the draw)
                pevent.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                //widen the pen to be inside the draw bounds
                using (Pen p = new Pen(NORDENIXCheckBox.ErrorBorderColor, penWidth))
                {
                    // Inset keeps the pen stroke within the rectangle so no part is clipped at the
                    // control edge.
                    p.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                    // DrawRectangle covers width + 1 pixels, so a 100x20 control gets a border
                    // from 0..99 and 0..19, the last visible pixels.
                    pevent.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
                }
            }
        }
        /// <summary>
        /// Makes sure the inner image is updated when the enabled state changes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Swaps the icon before base raises EnabledChanged, so handlers already see the
            // matching image.
            UpdatedCheckerImg();
            base.OnEnabledChanged(e);
        }
        /// <summary>
        /// On click, toggle the icon and check state before notifying the parent it has been changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            //toggle check, then send base on click
            Checked     = !Checked;
            UpdatedCheckerImg();
            // Click is raised first, then CheckedChanged. Both fire after Checked has flipped.
            base.OnClick(e);
            CheckedChanged?.Invoke(this, e);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The checked state of the check box
        /// </summary>
        public bool Checked
        {
            // Setting Checked in code refreshes the icon but never raises CheckedChanged. Only a
            // click does.
            set
            {
                isChecked               = value;
                UpdatedCheckerImg();

            }
            get
            {
                return isChecked;
            }
        }
        /// <summary>
        /// Used to determine if the control needs to be flaged as invalid with a border around the outside
        /// </summary>
        [DefaultValue(false)]
        public bool SetAsError
        {
            set
            {
                setAsError                  = value;
                // Repaints so OnPaint adds or removes the error border.
                this.Invalidate();
            }
            get
            {
                return setAsError;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// User On Clicked event handler
        /// </summary>
        [Category("Action"), Browsable(true)]
        public event OnUserCheckedChanged CheckedChanged;

        #endregion

        #region Hidden Properties and Methods
        /// <summary>
        /// Re-declared only to give the designer defaults that match the constructor, so these
        /// values are not written out unless changed.
        /// </summary>
        [DefaultValue(typeof(FlatStyle), "Flat")]
        public new FlatStyle FlatStyle
        {
            get { return base.FlatStyle; }
            set { base.FlatStyle = value; }
        }
        [DefaultValue(false)]
        public new bool UseVisualStyleBackColor
        {
            get { return base.UseVisualStyleBackColor; }
            set { base.UseVisualStyleBackColor = value; }
        }
        [DefaultValue(typeof(TextImageRelation), "ImageBeforeText")]
        public new TextImageRelation TextImageRelation
        {
            get { return base.TextImageRelation; }
            set { base.TextImageRelation = value; }
        }


        public void ResetFlatAppearance()
        {
            //hide
        }
        /// <summary>
        /// The designer never writes FlatAppearance, so the constructor's flat settings always
        /// apply.
        /// </summary>
        public bool ShouldSerializeFlatAppearance()
        {
            return false;
        }

        public new void ResetImage()
        {
            //hide
        }
        /// <summary>
        /// Image is never serialized because it always follows Checked and Enabled.
        /// </summary>
        public new bool ShouldSerializeImage()
        {
            return false;
        }



        //Hide the back color system, use the base back color intially
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        public override void ResetBackColor()
        {
            this.BackColor          = Color.Transparent;
        }
        /// <summary>
        /// Serialized only when it differs from Transparent, the value set in the constructor and
        /// restored by ResetBackColor.
        /// </summary>
        public bool ShouldSerializeBackColor()
        {
            return (!BackColor.Equals(Color.Transparent));
        }
        #endregion
    }
}

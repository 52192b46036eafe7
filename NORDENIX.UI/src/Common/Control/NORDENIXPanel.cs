namespace NORDENIX.UI.Common.Control
{
    /// <summary>
    /// NORDENIXPanel adds support for border color. 
    /// </summary>
    public class NORDENIXPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Color of the border
        /// </summary>
        private System.Drawing.Color colorBorder = System.Drawing.Color.Black;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public NORDENIXPanel()
        {
            // you *must* enable user paint, in order to control the message of the window
            base.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// OnPaint override
        /// </summary>
        /// <param name="e">paint event arguments</param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The built-in border is turned off so that only the coloured border drawn below is
            // visible.
            base.BorderStyle = System.Windows.Forms.BorderStyle.None;

            // call the base class method
            base.OnPaint(e);

            // draw the border
            System.Drawing.Pen pen = new System.Drawing.Pen(new System.Drawing.SolidBrush(colorBorder), 4F);

            // The edges are pushed one pixel outside the client rectangle, so the 4-pixel pen shows
            // about half its width inside the panel.
            int top = base.ClientRectangle.Top - 1;
            int left = base.ClientRectangle.Left - 1;
            int bottom = base.ClientRectangle.Bottom + 1;
            int right = base.ClientRectangle.Right + 1;

            // The lines follow the client area rather than the clip rectangle, so a partial
            // repaint still draws its border around the panel's edges.
            e.Graphics.DrawLine(pen, left, top, right, top);
            e.Graphics.DrawLine(pen, left, bottom, right, bottom);
            e.Graphics.DrawLine(pen, left, top, left, bottom);
            e.Graphics.DrawLine(pen, right, top, right, bottom);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Color of the border
        /// </summary>
        public System.Drawing.Color BorderColor
        {
            get { return colorBorder; }
            set
            {
                // Invalidate forces a full repaint, so the new colour reaches every edge at once.
                colorBorder = value;
                Invalidate();
            }
        }
        #endregion
    }
}

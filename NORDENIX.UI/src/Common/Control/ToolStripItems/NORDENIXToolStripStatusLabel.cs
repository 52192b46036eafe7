/*
 * Status bar label that shows its own tooltip above the cursor. On hover it shows ToolTipText for
 * five seconds if the text is not empty, and it hides the tooltip when the mouse leaves.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control.ToolStripItems
{
    public class NORDENIXToolStripStatusLabel : ToolStripStatusLabel
    {
        private const int ToolTipOffset = 40;

        private ToolTip m_Tooltip;

        public NORDENIXToolStripStatusLabel()
            : base()
        {
            m_Tooltip = new ToolTip();
            m_Tooltip.InitialDelay = 1000;
            m_Tooltip.UseFading = false;
        }
        protected override void OnMouseHover(System.EventArgs e)
        {
            // The point is taken 40 pixels above the cursor in screen coordinates, then converted
            // to the parent's client coordinates that ToolTip.Show expects.
            Point point = new Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y - ToolTipOffset);
            point = Parent.PointToClient(point);

            if (ToolTipText != "")
            {
                m_Tooltip.Show(ToolTipText, Parent, point, 5000);
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            // The tooltip is hidden against Parent because that is the window it was shown on.
            m_Tooltip.Hide(Parent);
            base.OnMouseLeave(e);
        }
    }
}

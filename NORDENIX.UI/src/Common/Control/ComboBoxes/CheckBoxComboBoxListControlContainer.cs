/*
 * White, borderless UserControl whose window messages go first to a parent Popup's resizing logic,
 * so that popup can resize it between fixed size limits.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control.ComboBoxes
{
    /// <summary>
    /// Contining UserControl handling resizing and overlaying the ComboBox
    /// </summary>
    [ToolboxItem(false)]
    public class CheckBoxComboBoxListControlContainer : UserControl
    {
        public CheckBoxComboBoxListControlContainer()
        {
            BackColor               = Color.White;
            BorderStyle             = BorderStyle.None;
            AutoScaleMode           = AutoScaleMode.Inherit;
            ResizeRedraw            = true;
            MinimumSize             = new Size(1, 1);
            // Resizing is held between 1x1 and 500x500.
            MaximumSize             = new Size(500, 500);
        }
        protected override void WndProc(ref Message m)
        {
            var popupContainer = (Parent as Popup);
            // When ProcessResizing reports a message handled, returning skips base.WndProc so it
            // isn't processed twice. Without a Popup parent, every message gets default handling.
            if (popupContainer != null && popupContainer.ProcessResizing(ref m)) return;
            base.WndProc(ref m);
        }
    }
}

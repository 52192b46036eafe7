/*
 * Replaces the native drop-down list with a popup of check boxes, one per item, and paints the
 * ticked items' texts as the box's own text. Opening the combo box closes its native list and
 * shows the popup instead; when the popup closes, the check boxes are detached and the event is
 * raised.
 */
using System.ComponentModel;

namespace NORDENIX.UI.Common.Control.ComboBoxes
{
    /// <summary>
    /// Combo box whose items are ticked in a drop-down list of check boxes. CheckBoxItems[i]
    /// belongs to Items[i]; the box shows the ticked items' texts. Closing the list raises
    /// CheckBoxConfirmChanged.
    /// </summary>
    public class NORDENIXMultiSelectComboBox : ComboBox
    {
        private readonly List<CheckBox> checkBoxItems = new List<CheckBox>();

        public Color ArrowColor { get; set; }
        public Color ArrowOutlineBorderColor { get; set; }
        public Color BorderColor { get; set; }
        public int BoxBorderRadius { get; set; }
        public string DisplayMemberSingleItem { get; set; }
        public bool EnableFilterButtons { get; set; }
        public int SelectAllItemIndex { get; set; }

        public event CancelEventHandler CheckBoxConfirmChanged;

        /// <summary>
        /// Check boxes are added for items added since the last read.
        /// </summary>
        public List<CheckBox> CheckBoxItems
        {
            get
            {
                // The next check box takes the current count as its item index, so box i always
                // mirrors Items[i]. Ticking a box repaints the combo box so the summary text
                // follows.
                while (checkBoxItems.Count < Items.Count)
                {
                    CheckBox checkBox = new CheckBox { Text = GetItemText(Items[checkBoxItems.Count]).Trim(), AutoSize = true, Font = Font };
                    checkBox.CheckedChanged += (s, e) => Invalidate();
                    checkBoxItems.Add(checkBox);
                }
                return checkBoxItems;
            }
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            // Deferred with BeginInvoke so that the native list has finished opening before
            // ShowCheckBoxList closes it again.
            BeginInvoke((Action)ShowCheckBoxList);
        }

        private void ShowCheckBoxList()
        {
            DroppedDown = false;
            FlowLayoutPanel list = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Dock = DockStyle.Fill };
            list.Controls.AddRange(CheckBoxItems.ToArray());
            CheckBoxComboBoxListControlContainer container = new CheckBoxComboBoxListControlContainer();
            // The popup is at most MaxDropDownItems rows high (at least one), each Font.Height +
            // 12 pixels, plus 4. For example, 20 items, MaxDropDownItems 8 and Font.Height 19 give
            // 8 × 31 + 4 = 252.
            container.Size = new Size(Width, Math.Min(Items.Count, Math.Max(MaxDropDownItems, 1)) * (Font.Height + 12) + 4);
            container.Controls.Add(list);
            Popup popup = new Popup(container);
            popup.Closed += (s, e) =>
            {
                // Each opening adds the same check boxes to a new panel, so they are taken off
                // this one first and keep their ticks.
                list.Controls.Clear();
                CheckBoxConfirmChanged?.Invoke(this, new CancelEventArgs());
                Invalidate();
            };
            popup.Show(this, new Point(0, Height));
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The edit area, or a paint with no item index, shows the ticked texts joined, e.g.
            // "Math, Art", cut with an ellipsis when too long.
            string text = (e.State & DrawItemState.ComboBoxEdit) != 0 || e.Index < 0
                ? string.Join(", ", CheckBoxItems.Where(c => c.Checked).Select(c => c.Text))
                : GetItemText(Items[e.Index]);
            TextRenderer.DrawText(e.Graphics, text, Font, e.Bounds, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            base.OnDrawItem(e);
        }
    }
}

namespace NORDENIX.UI.Common.Control.DataGridViews
{
    /// <summary>
    /// Cell of NORDENIXComboBoxColumn: a combo-box cell framed in its column's CellBorderColor.
    /// NORDENIXDataGridView leaves these cells out of its own painting and highlighting.
    /// </summary>
    public class DataGridViewComboBoxExCell : DataGridViewComboBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (OwningColumn is NORDENIXComboBoxColumn column)
            {
                using (Pen pen = new Pen(column.CellBorderColor))
                    graphics.DrawRectangle(pen, cellBounds.X + 4, cellBounds.Y + 4, cellBounds.Width - 9, cellBounds.Height - 9);
            }
        }
    }
}

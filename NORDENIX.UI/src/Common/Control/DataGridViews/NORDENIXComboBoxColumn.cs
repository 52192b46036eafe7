namespace NORDENIX.UI.Common.Control.DataGridViews
{
    /// <summary>
    /// Combo-box column of DataGridViewComboBoxExCell cells, drawn with a border of
    /// CellBorderColor.
    /// </summary>
    public class NORDENIXComboBoxColumn : DataGridViewComboBoxColumn
    {
        public Color CellBorderColor { get; set; }

        public NORDENIXComboBoxColumn()
        {
            CellTemplate = new DataGridViewComboBoxExCell();
            FlatStyle = FlatStyle.Flat;
        }
    }
}

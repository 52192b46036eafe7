namespace NORDENIX.UI.Common.Control.DataGridViews
{
    /// <summary>
    /// Grid whose filter is applied by its host: TriggerFilterStringChanged asks the host to
    /// filter again; CleanFilter and CleanSort drop the current filter and sort.
    /// </summary>
    public class NORDENIXAdvancedDataGridView : NORDENIXDataGridView
    {
        public event EventHandler FilterStringChanged;

        public void CleanFilter()
        {
            TriggerFilterStringChanged();
        }

        public void CleanSort()
        {
            foreach (DataGridViewColumn column in Columns)
                column.HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        public void TriggerFilterStringChanged()
        {
            FilterStringChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

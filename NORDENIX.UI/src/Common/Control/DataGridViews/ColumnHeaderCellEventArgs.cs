namespace NORDENIX.UI.Common.Control.DataGridViews
{
    /// <summary>
    /// Event data of ColumnHeaderCellEventHandler; carries nothing yet.
    /// </summary>
    internal class ColumnHeaderCellEventArgs : EventArgs
    {
    }
}

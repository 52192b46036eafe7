namespace NORDENIX.UI
{
    /// <summary>
    /// Event data for DataChangeEventHandler: which kind of data changed.
    /// </summary>
    public class DataChangeEventArgs : EventArgs
    {
        public DataChangeType DataChangeType { get; set; }
    }
}

// Stand-in for the ReportViewer's collection of a report's data sources. ReportStart marks where the
// current report's data sources begin (LocalReport moves it when another report path is set).
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        internal int ReportStart { get; set; }

        protected override void ClearItems()
        {
            base.ClearItems();
            ReportStart = 0;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (index < ReportStart)
                ReportStart--;
        }
    }
}

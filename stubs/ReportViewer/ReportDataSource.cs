// Stand-in for the ReportViewer control's ReportDataSource type: only the constructor the report
// generators call. No renderer is rebuilt; the UI will add the viewer and local report later.
using System.Collections;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, IEnumerable dataSourceValue)
        {
        }
    }
}

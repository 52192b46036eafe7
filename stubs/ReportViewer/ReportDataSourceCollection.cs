// Stand-in for the ReportViewer's collection of a report's data sources.
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }
}

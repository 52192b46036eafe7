// Stand-in for the event data of LocalReport.SubreportProcessing: the subreport's parameters in,
// its data sources out.
using System;

namespace Microsoft.Reporting.WinForms
{
    public sealed class SubreportProcessingEventArgs : EventArgs
    {
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        public ReportParameterInfoCollection Parameters { get; } = new ReportParameterInfoCollection();
    }
}

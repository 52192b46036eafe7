// Stand-in for the event data of LocalReport.SubreportProcessing: the subreport's parameters in (the
// selected row's values by column name), its data sources out.
using System;

namespace Microsoft.Reporting.WinForms
{
    public sealed class SubreportProcessingEventArgs : EventArgs
    {
        internal SubreportProcessingEventArgs(ReportParameterInfoCollection parameters)
        {
            Parameters = parameters;
        }

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        public ReportParameterInfoCollection Parameters { get; }
    }
}

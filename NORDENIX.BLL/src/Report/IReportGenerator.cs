using Microsoft.Reporting.WinForms;
using System.Collections.Generic;

namespace NORDENIX.BLL.Report
{

    /// <summary>
    /// A report the viewer can show; filtering is opt-in through RequiredFiltering.
    /// </summary>
    public interface IReportGenerator
    {
        string ReportName { get; }
        string ReportPath { get; }

        /// <summary>
        /// Reports without filters return false here and ignore SetFilter.
        /// </summary>
        bool RequiredFiltering { get; }
        void SetFilter(IDictionary<string, string> filters);
        IEnumerable<ReportDataSource> DataSources { get; }
        IEnumerable<ReportParameter> ReportParameters { get; }
    }
}

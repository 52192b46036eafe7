using Microsoft.Reporting.WinForms;
using System.Collections.Generic;

namespace NORDENIX.BLL.Report
{

    /// <summary>
    /// A report the viewer can show; filtering is opt-in through the default members.
    /// </summary>
    public interface IReportGenerator
    {
        string ReportName { get; }
        string ReportPath { get; }

        /// <summary>
        /// Reports without filters keep these defaults: no filter step and SetFilter does nothing.
        /// </summary>
        bool RequiredFiltering => false;
        void SetFilter(IDictionary<string, string> filters) { }
        IEnumerable<ReportDataSource> DataSources { get; }
        IEnumerable<ReportParameter> ReportParameters { get; }
    }
}

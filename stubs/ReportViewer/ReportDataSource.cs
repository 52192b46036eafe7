// Stand-in for the ReportViewer control's ReportDataSource type: a named set of report rows. No
// renderer is rebuilt; the viewer stand-in shows the rows it is given.
using System.Collections;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, IEnumerable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; }

        public object Value { get; }
    }
}

// Stand-in for the ReportViewer control's ReportParameter type: only the constructor the report
// generators call. No report layout is rendered, so LocalReport.SetParameters takes them unused.
namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
        }
    }
}

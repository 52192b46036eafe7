// Stand-in for the ReportViewer control's ReportParameter type: only the constructor the report
// generators call. No renderer is rebuilt; the UI will add the viewer and local report later.
namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
        }
    }
}

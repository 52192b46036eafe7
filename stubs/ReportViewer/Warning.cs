// Stand-in for the ReportViewer's rendering warning; Render gives none.
namespace Microsoft.Reporting.WinForms
{
    public sealed class Warning
    {
    }
}

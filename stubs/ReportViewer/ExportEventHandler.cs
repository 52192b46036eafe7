// Stand-in for the delegate of the viewer's ReportExport event.
namespace Microsoft.Reporting.WinForms
{
    public delegate void ExportEventHandler(object sender, ReportExportEventArgs e);
}

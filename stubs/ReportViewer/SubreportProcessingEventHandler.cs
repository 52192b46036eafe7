// Stand-in for the delegate of LocalReport.SubreportProcessing.
namespace Microsoft.Reporting.WinForms
{
    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);
}

// Stand-in for the delegate of the viewer's RenderingComplete event.
namespace Microsoft.Reporting.WinForms
{
    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);
}

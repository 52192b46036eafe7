// Stand-in for a ReportViewer export format; m_isVisible is the flag the program switches by
// reflection to hide formats from the viewer's export menu.
namespace Microsoft.Reporting.WinForms
{
    public sealed class RenderingExtension
    {
        private bool m_isVisible = true;

        internal RenderingExtension(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool Visible => m_isVisible;
    }
}

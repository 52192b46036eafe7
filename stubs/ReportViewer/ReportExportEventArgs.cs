// Stand-in for the event data of the viewer's ReportExport event.
using System.ComponentModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportExportEventArgs : CancelEventArgs
    {
        public ReportExportEventArgs(RenderingExtension extension)
        {
            Extension = extension;
        }

        public RenderingExtension Extension { get; }

        public string DeviceInfo { get; set; }
    }
}

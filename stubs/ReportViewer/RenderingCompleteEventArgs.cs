// Stand-in for the event data of the viewer's RenderingComplete event.
using System;

namespace Microsoft.Reporting.WinForms
{
    public sealed class RenderingCompleteEventArgs : EventArgs
    {
    }
}

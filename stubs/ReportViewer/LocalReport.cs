// Stand-in for the ReportViewer's LocalReport: keeps the report path and data sources; there is
// no report renderer, so Render refuses with a message (the program's CSV export still works).
using System;
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    public sealed class LocalReport
    {
        public string ReportPath { get; set; }

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        public event SubreportProcessingEventHandler SubreportProcessing;

        /// <summary>
        /// Parameters are taken and not used: there is no renderer to give them to.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
        }

        /// <summary>
        /// The export formats the real viewer offers; none of them renders here.
        /// </summary>
        public RenderingExtension[] ListRenderingExtensions()
        {
            return new[] { new RenderingExtension("Excel"), new RenderingExtension("EXCELOPENXML"), new RenderingExtension("PDF"), new RenderingExtension("WORD"), new RenderingExtension("WORDOPENXML") };
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            throw new NotSupportedException("The " + format + " format cannot be rendered here (no report renderer). Please save as CSV.");
        }
    }
}

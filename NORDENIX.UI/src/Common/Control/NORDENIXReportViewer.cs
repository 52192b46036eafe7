using Microsoft.Reporting.WinForms;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NORDENIX.UI.Common.Control
{
    /// <summary>
    /// This shadows MS ReportViewer and add few custom definition specific
    /// to NORDENIX.
    /// </summary>
    public class NORDENIXReportViewer : ReportViewer
    {
        #region Properties
        public static int MillisecondsTimeout { get => 3000; }
        #endregion
        #region Methods
        /// <summary>
        /// Report path is always shared between all the report.
        /// Importantly this path is within the target folder structure.
        /// </summary>
        public static string GetReportPath(string reportName)
        {
            // The ".rdlc" extension replaces any extension the name already has, so "Orders" and
            // "Orders.rdl" both resolve to "Report\Orders.rdlc" beside the executing assembly.
            return Path.ChangeExtension(Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Report"), reportName), "rdlc");
        }

        /// <summary>
        /// Initialize report viewer with common infrastructure to viewer and display
        /// </summary>
        /// <param name="viewerDockerStyle">Viewer dock setting</param>
        /// <param name="viewerLocation">Viewer location within the host</param>
        /// <param name="viewerName">Viewer in as appearance in the designer</param>
        /// <param name="viewerSize">Viewer dimensions</param>
        /// <param name="viewerTabIndex">Viewer Tab Index</param>
        public void InitializeReportViewer(DockStyle viewerDockerStyle = DockStyle.Fill, Point? viewerLocation = null, string viewerName = "nordenixReportViewer", Size? viewerSize = null, int viewerTabIndex = 0)
        {
            // Each setting has a default, so a call with no arguments fills the host from (0,0) at
            // 292 by 273.
            Dock = viewerDockerStyle;
            Location = viewerLocation ?? new Point(0, 0);
            Name = viewerName;
            ShowRefreshButton = false;
            Size = viewerSize ?? new Size(292, 273);
            TabIndex = viewerTabIndex;
            // This runs last so that export is restricted whenever the viewer is set up through
            // this method.
            DisableUnwantedExportFormats();
        }

        private void DisableUnwantedExportFormats()
        {
            List<string> allowedFormats = new() { "Excel", "EXCELOPENXML", "PDF", "WORD", "WORDOPENXML" };
            foreach (RenderingExtension availableFormat in LocalReport.ListRenderingExtensions())
            {
                // The visibility flag is set through the private field "m_isVisible"; if that
                // field is absent, GetField returns null and SetValue throws.
                FieldInfo fieldInfo = availableFormat.GetType().GetField("m_isVisible", BindingFlags.Instance | BindingFlags.NonPublic);
                // Names are compared case-sensitively against the list, so every format not
                // listed, including those added later, is hidden.
                fieldInfo.SetValue(availableFormat, allowedFormats.Contains(availableFormat.Name));
            }
        }
        #endregion
    }
}

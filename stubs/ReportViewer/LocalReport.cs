// Stand-in for the ReportViewer's LocalReport: keeps the report path and data sources, renders no
// report layout (.rdlc). Render writes each data source of the report as one sheet of an Excel
// workbook (NPOI): "Excel" as .xls, "EXCELOPENXML" as .xlsx; these are the only formats it lists.
// SubreportProcessing is raised by the viewer when the user selects a row of the main data.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class LocalReport
    {
        private readonly RenderingExtension[] renderingExtensions = { new RenderingExtension("Excel"), new RenderingExtension("EXCELOPENXML") };
        private string reportPath;

        /// <summary>
        /// Another report starts here: the data sources added for the report before are not its own.
        /// </summary>
        public string ReportPath
        {
            get => reportPath;
            set
            {
                if (value != reportPath)
                    DataSources.ReportStart = DataSources.Count;
                reportPath = value;
            }
        }

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        public event SubreportProcessingEventHandler SubreportProcessing;

        /// <summary>
        /// Parameters are taken and not used: there is no layout to show them in.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
        }

        /// <summary>
        /// The export formats this stand-in renders.
        /// </summary>
        public RenderingExtension[] ListRenderingExtensions()
        {
            return renderingExtensions;
        }

        /// <summary>
        /// The current report's data sources, the last added under each name (a report reads each of
        /// its data sets by name).
        /// </summary>
        internal IEnumerable<ReportDataSource> ReportDataSources()
        {
            List<ReportDataSource> dataSources = DataSources.Skip(DataSources.ReportStart).ToList();
            return dataSources.Where((dataSource, i) => !dataSources.Skip(i + 1).Any(later => later.Name == dataSource.Name));
        }

        internal bool HasSubreport => SubreportProcessing != null;

        internal void OnSubreportProcessing(SubreportProcessingEventArgs e)
        {
            SubreportProcessing?.Invoke(this, e);
        }

        internal static string FileNameExtension(string format)
        {
            return format == "Excel" ? "xls" : format == "EXCELOPENXML" ? "xlsx" : throw new NotSupportedException("The " + format + " format cannot be rendered here: only Excel (.xls, .xlsx).");
        }

        /// <summary>
        /// Writes each data source as one sheet: a header row of its column names, then its rows.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            fileNameExtension = FileNameExtension(format);
            mimeType = format == "Excel" ? "application/vnd.ms-excel" : "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            encoding = null;
            streams = new string[0];
            warnings = new Warning[0];
            IWorkbook workbook = format == "Excel" ? new HSSFWorkbook() : new XSSFWorkbook();
            foreach (ReportDataSource dataSource in ReportDataSources())
            {
                DataTable table = dataSource.ToTable();
                ISheet sheet = workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(dataSource.Name));
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < table.Columns.Count; c++)
                    header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        object value = table.Rows[r][c];
                        if (value is bool flag)
                            row.CreateCell(c).SetCellValue(flag);
                        else if (value is IConvertible && !(value is string || value is DateTime || value is char || value is DBNull))
                            row.CreateCell(c).SetCellValue(Convert.ToDouble(value));
                        else if (value != DBNull.Value)
                            row.CreateCell(c).SetCellValue(value.ToString());
                    }
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                workbook.Write(stream);
                return stream.ToArray();
            }
        }
    }
}

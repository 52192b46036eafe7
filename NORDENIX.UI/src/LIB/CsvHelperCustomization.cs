using CsvHelper;
using CsvHelper.Configuration;
using NORDENIX.UI.Common;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace NORDENIX.LIB.CsvHelperCustomization
{
    /// <summary>
    /// Reads a CSV file into a DataTable: the header row gives the columns (all text), each further
    /// line a row; empty cells are DBNull. The encoding is the one EncodingChecker detects (UTF-8
    /// when it finds none).
    /// </summary>
    public static class CsvDataTableReader
    {
        public static DataTable Read(string fileName)
        {
            Encoding encoding = new EncodingChecker().DetectEncoding(fileName) ?? Encoding.UTF8;
            DataTable dataTable = new DataTable(Path.GetFileNameWithoutExtension(fileName));
            using (StreamReader reader = new StreamReader(fileName, encoding))
            using (CsvReader csv = new CsvReader(reader, new CsvConfiguration(CultureInfo.InvariantCulture) { MissingFieldFound = null, BadDataFound = null }))
            {
                if (!csv.Read() || !csv.ReadHeader())
                {
                    return dataTable;
                }
                foreach (string header in csv.HeaderRecord)
                {
                    dataTable.Columns.Add(header.Trim());
                }
                while (csv.Read())
                {
                    DataRow row = dataTable.NewRow();
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        string value = csv.TryGetField(i, out string field) ? field : null;
                        row[i] = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
                    }
                    dataTable.Rows.Add(row);
                }
            }
            return dataTable;
        }
    }
}

// Stand-in for the ReportViewer control's ReportDataSource type: a named set of report rows. No
// renderer is rebuilt; the viewer stand-in shows the rows in a grid and Render writes them to a sheet,
// both through ToTable, which reads the rows once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, IEnumerable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; }

        public object Value { get; }

        private DataTable table;

        /// <summary>
        /// The rows as a table: a DataTable as it is, other rows by the public instance properties of
        /// their element type (of the first row where the sequence names no class), numbers, dates and
        /// flags kept as they are and other values as their text (the table converts them). The rows are read
        /// on the first call only: the grid and every export show what was read then.
        /// </summary>
        internal DataTable ToTable() => table ?? (table = ReadTable());

        private DataTable ReadTable()
        {
            if (Value is DataTable dataTable)
                return dataTable;
            Type elementType = Value?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
            DataTable table = new DataTable(Name);
            PropertyInfo[] properties = elementType == null || elementType == typeof(object) || elementType.IsInterface ? null : Columns(table, elementType);
            foreach (object row in Value as IEnumerable ?? new object[0])
            {
                properties = properties ?? Columns(table, row.GetType());
                table.Rows.Add(properties.Select(p => p.GetValue(row) ?? DBNull.Value).ToArray());
            }
            return table;
        }

        private static PropertyInfo[] Columns(DataTable table, Type type)
        {
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToArray();
            foreach (PropertyInfo property in properties)
            {
                Type columnType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                table.Columns.Add(property.Name, columnType.IsPrimitive || columnType == typeof(decimal) || columnType == typeof(DateTime) ? columnType : typeof(string));
            }
            return properties;
        }
    }
}

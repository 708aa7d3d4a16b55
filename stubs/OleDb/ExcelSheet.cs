// Part of the stand-in for the Jet/ACE OLE DB provider: Jet's Excel ISAM (Extended Properties
// "Excel 8.0; HDR=No; IMEX=1;"). "select * from [<sheet>$]" gives every cell of the sheet as text
// in columns F1, F2, ...; the workbook (.xls or .xlsx) is read through ExcelDataReader.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace Stubs.OleDb
{
    internal static class ExcelSheet
    {
        public static DataTable Read(string path, string sql)
        {
            Match m = Regex.Match(sql, @"^\s*select\s+\*\s+from\s+\[(.*)\$\]\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new OleDbException("Excel 数据源只接受 SELECT * FROM [工作表$]。");
            string sheet = m.Groups[1].Value;
            using (FileStream file = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(file))
            {
                do
                {
                    if (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                        continue;
                    var rows = new List<object[]>();
                    var table = new DataTable(sheet + "$");
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = Text(reader.GetValue(i));
                        rows.Add(row);
                        while (table.Columns.Count < row.Length)
                            table.Columns.Add("F" + (table.Columns.Count + 1), typeof(string));
                    }
                    foreach (object[] row in rows)
                        table.Rows.Add(row);
                    return table;
                } while (reader.NextResult());
            }
            throw new OleDbException("工作簿里没有工作表 " + sheet + "，[" + sheet + "$] 不是有效名称。");
        }

        // IMEX=1 reads mixed columns as text; an empty cell stays null.
        private static object Text(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}

// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): the Excel path. A Jet or
// ACE connection string (Provider=Microsoft.Jet.OLEDB.4.0;Data Source=<file>;Extended
// Properties="Excel 8.0;HDR=Yes") names an .xls or .xlsx file, which is read with ExcelDataReader
// (NuGet). Only what the program sends is answered: `select * from [Sheet$]` and the list of
// sheets (GetOleDbSchemaTable(Tables)); the file is read-only here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace Stubs.OleDb
{
    internal sealed class ExcelFile
    {
        static readonly Regex s_select = new Regex(@"^\s*select\s+\*\s+from\s+\[([^\]]*)\]\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        readonly string m_path;
        readonly bool m_header;

        /// <summary>A Jet or ACE provider: the data source is a file.</summary>
        public static bool IsFileProvider(string connectionString)
        {
            string provider = ConnectionStrings.Provider(connectionString);
            return provider.IndexOf("Jet", StringComparison.OrdinalIgnoreCase) >= 0
                || provider.IndexOf("ACE", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public ExcelFile(string connectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            object value;
            m_path = b.TryGetValue("Data Source", out value) ? Convert.ToString(value) : string.Empty;
            string extended = b.TryGetValue("Extended Properties", out value) ? Convert.ToString(value) : string.Empty;
            // Jet reads the first row as the column names unless HDR=No.
            m_header = !Regex.IsMatch(extended, @"HDR\s*=\s*No", RegexOptions.IgnoreCase);
        }

        public void Open()
        {
            if (!File.Exists(m_path))
                throw new OleDbException("The Excel file '" + m_path + "' does not exist.", null);
        }

        delegate bool SheetAction(IExcelDataReader reader);

        /// <summary>Runs the action on each sheet in turn until it returns false.</summary>
        void ForEachSheet(SheetAction action)
        {
            try
            {
                using (FileStream stream = File.Open(m_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                {
                    do
                    {
                        if (!action(reader))
                            return;
                    } while (reader.NextResult());
                }
            }
            catch (OleDbException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new OleDbException("The Excel file '" + m_path + "' cannot be read: " + e.Message, e);
            }
        }

        /// <summary>The sheets as tables: TABLE_NAME is the sheet name with '$', quoted when it holds a space.</summary>
        public DataTable Tables(object[] restrictions)
        {
            string type = restrictions != null && restrictions.Length > 3 ? restrictions[3] as string : null;
            DataTable dt = new DataTable("Tables");
            dt.Columns.Add("TABLE_CATALOG", typeof(string));
            dt.Columns.Add("TABLE_SCHEMA", typeof(string));
            dt.Columns.Add("TABLE_NAME", typeof(string));
            dt.Columns.Add("TABLE_TYPE", typeof(string));
            if (type != null && string.Compare(type, "TABLE", StringComparison.OrdinalIgnoreCase) != 0)
                return dt;
            ForEachSheet(delegate (IExcelDataReader reader)
            {
                string name = reader.Name + "$";
                dt.Rows.Add(null, null, name.IndexOf(' ') >= 0 ? "'" + name + "'" : name, "TABLE");
                return true;
            });
            return dt;
        }

        /// <summary>
        /// `select * from [Sheet$]`: the sheet's rows, the first one as column names (HDR=Yes; a blank
        /// name becomes F&lt;n&gt;). A column whose cells are all numbers, dates or booleans gets that type,
        /// any other column is text; trailing blank rows are left out.
        /// </summary>
        public DataTable Select(string sql)
        {
            Match m = s_select.Match(sql ?? string.Empty);
            if (!m.Success)
                throw new OleDbException("Only `select * from [Sheet$]` is read from an Excel file: " + sql, null);
            string sheet = m.Groups[1].Value.Trim().Trim('\'');
            if (!sheet.EndsWith("$"))
                throw new OleDbException("The Excel table '" + sheet + "' is not a whole sheet (name$).", null);
            sheet = sheet.Substring(0, sheet.Length - 1);

            List<object[]> rows = null;
            ForEachSheet(delegate (IExcelDataReader reader)
            {
                if (string.Compare(reader.Name, sheet, StringComparison.OrdinalIgnoreCase) != 0)
                    return true;
                rows = new List<object[]>();
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = reader.GetValue(i);
                    rows.Add(values);
                }
                return false;
            });
            if (rows == null)
                throw new OleDbException("The Excel file has no sheet '" + sheet + "'.", null);

            while (rows.Count > 0 && IsBlank(rows[rows.Count - 1]))
                rows.RemoveAt(rows.Count - 1);
            int width = 0;
            foreach (object[] row in rows)
                for (int i = row.Length - 1; i >= width; i--)
                    if (!IsBlank(row[i])) { width = i + 1; break; }

            DataTable table = new DataTable(sheet);
            int first = m_header && rows.Count > 0 ? 1 : 0;
            for (int c = 0; c < width; c++)
            {
                string name = m_header && rows.Count > 0 && c < rows[0].Length && !IsBlank(rows[0][c]) ? Convert.ToString(rows[0][c]).Trim() : "F" + (c + 1);
                while (table.Columns.Contains(name))
                    name = "F" + (c + 1);
                Type type = null;
                for (int r = first; r < rows.Count; r++)
                {
                    object v = c < rows[r].Length ? rows[r][c] : null;
                    if (IsBlank(v)) continue;
                    Type t = v is double || v is int || v is decimal ? typeof(double) : v.GetType();
                    type = type == null || type == t ? t : typeof(string);
                }
                table.Columns.Add(name, type == null || (type != typeof(double) && type != typeof(DateTime) && type != typeof(bool)) ? typeof(string) : type);
            }
            for (int r = first; r < rows.Count; r++)
            {
                DataRow dr = table.NewRow();
                for (int c = 0; c < width; c++)
                {
                    object v = c < rows[r].Length ? rows[r][c] : null;
                    dr[c] = IsBlank(v) ? DBNull.Value : table.Columns[c].DataType == typeof(string) ? Convert.ToString(v) : Convert.ChangeType(v, table.Columns[c].DataType);
                }
                table.Rows.Add(dr);
            }
            table.AcceptChanges();
            return table;
        }

        static bool IsBlank(object value)
        {
            return value == null || value is DBNull || (value is string && ((string)value).Trim().Length == 0);
        }

        static bool IsBlank(object[] row)
        {
            foreach (object v in row)
                if (!IsBlank(v)) return false;
            return true;
        }
    }
}

using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Xunit;

namespace Attendance.Tests
{
    public class ExcelImportTests
    {
        /// <summary>A workbook with one sheet of inline-text and number cells (xlsx parts written by hand).</summary>
        private static void WriteWorkbook(string path, string sheet, object[][] rows)
        {
            StringBuilder data = new StringBuilder();
            for (int r = 0; r < rows.Length; r++)
            {
                data.Append("<row r=\"").Append(r + 1).Append("\">");
                for (int c = 0; c < rows[r].Length; c++)
                {
                    string cell = (char)('A' + c) + (r + 1).ToString();
                    data.Append(rows[r][c] is string
                        ? "<c r=\"" + cell + "\" t=\"inlineStr\"><is><t>" + rows[r][c] + "</t></is></c>"
                        : "<c r=\"" + cell + "\"><v>" + Convert.ToString(rows[r][c], System.Globalization.CultureInfo.InvariantCulture) + "</v></c>");
                }
                data.Append("</row>");
            }
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Add(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                Add(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Add(zip, "xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + rel + "\"><sheets><sheet name=\"" + sheet + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Add(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Add(zip, "xl/worksheets/sheet1.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + data + "</sheetData></worksheet>");
            }
        }

        private static void Add(ZipArchive zip, string name, string xml)
        {
            using (StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml);
        }

        // The attendance import steps (AttendanceInfoLoadStep1): the uploaded workbook's sheets are
        // listed, then the chosen sheet is read with its first row as column names and the file
        // is removed.
        [Fact]
        public void Uploaded_workbook_sheet_is_listed_and_read()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            WriteWorkbook(path, "考勤", new[] { new object[] { "Code", "Days" }, new object[] { "E001", 21.5 }, new object[] { "E002", 20 } });

            DataTable sheets = ExcelLoader.GetExcelSchema(path);
            Assert.Equal(new[] { "", "考勤$" }, new[] { sheets.Rows[0][0].ToString(), sheets.Rows[1][0].ToString() });

            DataTable data = ExcelLoader.GetDataFromExcel(path, "考勤");
            Assert.Equal(2, data.Rows.Count);
            Assert.Equal("E002", data.Rows[1]["Code"].ToString());
            Assert.Equal(21.5, Convert.ToDouble(data.Rows[0]["Days"]));
            Assert.False(File.Exists(path));
        }
    }
}

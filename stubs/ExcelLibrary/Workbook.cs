// Замена ExcelLibrary (ExcelLibrary.SpreadSheet.Workbook): Save пишет настоящий .xls (BIFF8) через NPOI (HSSF).
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace ExcelLibrary.SpreadSheet
{
    public class Workbook
    {
        public List<Worksheet> Worksheets = new List<Worksheet>();

        /// <summary>
        /// записывает книгу в файл .xls: по листу на каждый Worksheet, в том же порядке.
        /// Недопустимое значение ячейки (DBNull и прочие объекты) — Exception("Invalid cell value."), как в ExcelLibrary.
        /// </summary>
        public void Save(string path)
        {
            var wb = new HSSFWorkbook();
            var styles = new Dictionary<string, ICellStyle>(); // один стиль на формат: у HSSF предел ~4000 стилей
            foreach (Worksheet ws in Worksheets)
            {
                ISheet sheet = wb.CreateSheet(SheetName(wb, ws.Name));
                foreach (var row in ws.Cells.Rows)
                {
                    IRow xrow = sheet.CreateRow(row.Key);
                    foreach (var col in row.Value)
                        if (col.Value != null && col.Value.Value != null)
                            Fill(xrow.CreateCell(col.Key), col.Value, wb, styles);
                }
                foreach (var w in ws.Cells.ColumnWidth.Widths)
                    sheet.SetColumnWidth(w.Key, Math.Min((int)w.Value, 255 * 256)); // больше 255 символов HSSF не принимает
            }
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                wb.Write(fs);
        }

        private static void Fill(ICell xcell, Cell cell, HSSFWorkbook wb, Dictionary<string, ICellStyle> styles)
        {
            object v = cell.Value;
            string format = cell.FormatString;
            if (v is string s) xcell.SetCellValue(s);
            else if (v is DateTime d) { xcell.SetCellValue(d); if (string.IsNullOrEmpty(format)) format = "DD.MM.YYYY HH:MM"; }
            else if (v is bool b) xcell.SetCellValue(b);
            else if (v is double || v is float || v is decimal || v is int || v is short || v is long || v is byte
                     || v is sbyte || v is ushort || v is uint || v is ulong)
                xcell.SetCellValue(Convert.ToDouble(v));
            else throw new Exception("Invalid cell value.");

            if (string.IsNullOrEmpty(format)) return;
            ICellStyle style;
            if (!styles.TryGetValue(format, out style))
            {
                style = wb.CreateCellStyle();
                style.DataFormat = wb.CreateDataFormat().GetFormat(format);
                styles[format] = style;
            }
            xcell.CellStyle = style;
        }

        // имя листа HSSF: 1..31 символ, без : \ / ? * [ ], без повторов; иначе — ближайшее допустимое
        private static string SheetName(HSSFWorkbook wb, string name)
        {
            string safe = WorkbookUtil.CreateSafeSheetName(string.IsNullOrEmpty(name) ? "Sheet" : name);
            string result = safe;
            for (int n = 2; wb.GetSheetIndex(result) >= 0; n++)
            {
                string suffix = " (" + n + ")";
                result = safe.Substring(0, Math.Min(safe.Length, 31 - suffix.Length)) + suffix;
            }
            return result;
        }
    }
}

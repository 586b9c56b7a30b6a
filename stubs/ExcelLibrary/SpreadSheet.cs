// Замена ExcelLibrary (ExcelLibrary.SpreadSheet): та же модель книги, а запись .xls (BIFF8) идёт через NPOI (HSSF).
// Только те члены, которые вызывает программа (экспорт в Excel, MainForm.Excel.cs).
using System;
using System.Collections.Generic;

namespace ExcelLibrary.SpreadSheet
{
    /// <summary>
    /// ячейка: значение и (необязательно) строка формата Excel, например @"DD\.MM\.YYYY HH:MM"
    /// </summary>
    public class Cell
    {
        public object Value;
        public string FormatString;

        public Cell(object value) { Value = value; }

        public Cell(object value, string format) { Value = value; FormatString = format; }
    }

    /// <summary>
    /// ширины столбцов в 1/256 ширины символа; пересекающиеся диапазоны: для каждого столбца побеждает последняя запись
    /// </summary>
    public class ColumnWidth
    {
        internal readonly SortedDictionary<int, ushort> Widths = new SortedDictionary<int, ushort>();

        public ushort this[ushort col]
        {
            get { ushort w; return Widths.TryGetValue(col, out w) ? w : (ushort)2340; } // 2340 — ширина по умолчанию, как в ExcelLibrary
        }

        public ushort this[ushort firstCol, ushort lastCol]
        {
            set { for (int c = firstCol; c <= lastCol; c++) Widths[c] = value; }
        }
    }

    /// <summary>
    /// ячейки листа; FirstColIndex/LastColIndex — наименьший и наибольший заданный номер столбца (как в ExcelLibrary)
    /// </summary>
    public class CellCollection
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, Cell>> Rows = new SortedDictionary<int, SortedDictionary<int, Cell>>();

        public int FirstRowIndex = int.MaxValue;
        public int FirstColIndex = int.MaxValue;
        public int LastRowIndex = 0;
        public int LastColIndex = 0;

        public ColumnWidth ColumnWidth = new ColumnWidth();

        public Cell this[int row, int col]
        {
            get
            {
                SortedDictionary<int, Cell> r; Cell c;
                return Rows.TryGetValue(row, out r) && r.TryGetValue(col, out c) ? c : null;
            }
            set
            {
                FirstRowIndex = Math.Min(FirstRowIndex, row);
                FirstColIndex = Math.Min(FirstColIndex, col);
                LastRowIndex = Math.Max(LastRowIndex, row);
                LastColIndex = Math.Max(LastColIndex, col);
                SortedDictionary<int, Cell> r;
                if (!Rows.TryGetValue(row, out r)) Rows[row] = r = new SortedDictionary<int, Cell>();
                r[col] = value;
            }
        }
    }

    public class Worksheet
    {
        public string Name;
        public CellCollection Cells = new CellCollection();

        public Worksheet(string name) { Name = name; }
    }
}

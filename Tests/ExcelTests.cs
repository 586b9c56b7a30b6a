/*
 * Exports imported archives to .xls through the conversion dialog and the save dialog, then reads
 * the written workbook back with NPOI to check sheet names, headers, dates and values. Export
 * queues two actions, one to fill the conversion form and one to type a path into the save dialog,
 * before it clicks the menu item. It also keeps the conversion form in a field, so a test can
 * check afterwards that the form was closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Keeper.Tests
{
    /// <summary>«Конвертация в Excel»: excelForm → листы → SaveFileDialog → .xls (ExcelLibrary поверх NPOI)</summary>
    public class ExcelTests : AppTest
    {
        static readonly string[] names = { "Отклонение частоты", "Отклонение напряжения", "Энергия", "Несинусоидальность U",
            "Несинусоидальность I", "Обратная последовательность", "U и I по основной частоте", "U и I с учетом искажений",
            "Мощн. по осн. частоте", "Нулевая последовательность", "Гармоники напряжения", "Гармоники токов",
            "Гармоники мощностей", "Минутные значения U и I", "Минутные значения P и Q", "Мощн. с учетом искажений" };

        /// <summary>
        /// Set by the first dialog action, so that after the export a test can check whether the
        /// conversion window was disposed.
        /// </summary>
        Form dialog;

        /// <summary>экспорт архива archive: листы sheets (без них — «Все»), сохранение в .xls; книга, прочитанная NPOI</summary>
        HSSFWorkbook Export(int archive, params int[] sheets)
        {
            // A subfolder of the test folder keeps the export apart from the database and the
            // measurement file.
            string file = Path.Combine(dir, "xls", "export.xls");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            OnDialogs(f =>
            {
                dialog = f;
                Control<ComboBox>(f, "interval_cmb").SelectedIndex = archive;
                // all_chb is checked only when no sheet index is given, so Export(0) writes every
                // sheet.
                Control<CheckBox>(f, "all_chb").Checked = sheets.Length == 0;
                foreach (int i in sheets) Control<CheckedListBox>(f, "param_clb").SetItemChecked(i, true);
                Control<Button>(f, "agree_button").PerformClick();
            }, FileDialog(file, "Save"));
            Menu("Конвертация в Excel");
            // The file is opened once the menu click has returned, which is after both modal
            // dialogs have closed.
            using (var s = File.OpenRead(file)) return new HSSFWorkbook(s);
        }

        /// <summary>
        /// Row and column are zero-based, and row 0 holds the headers. NPOI gives null for a cell
        /// that was never created.
        /// </summary>
        static ICell Cell(HSSFWorkbook wb, string sheet, int row, int col)
        {
            return wb.GetSheet(sheet).GetRow(row).GetCell(col);
        }

        [Fact]
        public void Export_of_an_imported_archive_writes_every_sheet_with_values_of_the_file()
        {
            Imported();
            HSSFWorkbook wb = Export(0);
            Assert.True(dialog.IsDisposed);
            // A trailing sheet named by a single space follows the chosen sheets.
            Assert.Equal(names.Concat(new[] { " " }), Enumerable.Range(0, wb.NumberOfSheets).Select(i => wb.GetSheetName(i)));
            foreach (string name in names)
            {
                Assert.StartsWith("Дата/", Cell(wb, name, 0, 0).StringCellValue);
                // The minute sheets start at 10:01 and all the others at 10:10.
                Assert.Equal(new DateTime(2024, 1, 15, 10, name.StartsWith("Минутные") ? 1 : 10, 0), Cell(wb, name, 1, 0).DateCellValue);
            }
            ICell date = Cell(wb, "Отклонение частоты", 1, 0);
            Assert.True(DateUtil.IsCellDateFormatted(date));
            //средняя частота, ее отклонение (округлены до 0,001) и доли времени вне ±0,2 и ±0,4 Гц
            Assert.Equal(new[] { 50.02, 0.02, 0, 0, 0, 0 }, Enumerable.Range(1, 6).Select(c => Cell(wb, "Отклонение частоты", 1, c).NumericCellValue));
            // The second row has 49.98 Hz and a deviation of −0.02, on the other side of 50.
            Assert.Equal(new[] { 49.98, -0.02 }, Enumerable.Range(1, 2).Select(c => Cell(wb, "Отклонение частоты", 2, c).NumericCellValue));
            Assert.Equal("max (фаза А), %", Cell(wb, "Отклонение напряжения", 0, 1).StringCellValue);
            Assert.Equal(5, Cell(wb, "Отклонение напряжения", 1, 1).NumericCellValue);
            Assert.Equal("Ua, В", Cell(wb, "Минутные значения U и I", 0, 1).StringCellValue);
            Assert.Equal(221, Cell(wb, "Минутные значения U и I", 1, 1).NumericCellValue);
            // Current is written scaled by Sample.KTT, so a 3 A reading shows as 3·KTT. The
            // comparison uses six decimals.
            Assert.Equal(3 * Sample.KTT, Cell(wb, "Минутные значения U и I", 1, 4).NumericCellValue, 6);
            // LastRowNum is zero-based, so 78 means the header plus 78 data rows: 39 harmonics (2
            // to 40) for each of 2 records.
            Assert.Equal(2 * 39, wb.GetSheet("Гармоники напряжения").LastRowNum);//гармоники 2..40 двух записей
            // Row 1 is harmonic 2, so row 2 is harmonic 3 of the first record. Column 2 holds that
            // harmonic as a percent, Harm3·100.
            Assert.Equal(3, Cell(wb, "Гармоники напряжения", 2, 1).NumericCellValue);
            Assert.Equal(Sample.Harm3 * 100, Cell(wb, "Гармоники напряжения", 2, 2).NumericCellValue, 4);
        }

        [Fact]
        public void A_delta_scheme_gives_line_to_line_headers()
        {
            // Sample scheme 2 makes the headers name phase pairs (AB, BC, CA) instead of single
            // phases.
            Imported(2);
            HSSFWorkbook wb = Export(0);
            Assert.Equal("max (фаза АB), %", Cell(wb, "Отклонение напряжения", 0, 1).StringCellValue);
            Assert.Equal("W_P (Фаза АB), кВт*ч", Cell(wb, "Энергия", 0, 1).StringCellValue);
            Assert.Equal("KU (Фаза CA), %", Cell(wb, "Несинусоидальность U", 0, 3).StringCellValue);
            Assert.Equal("Iab, A", Cell(wb, "Минутные значения U и I", 0, 4).StringCellValue);
            Assert.Equal("Pab+Pbc+Pca, Вт", Cell(wb, "Минутные значения P и Q", 0, 1).StringCellValue);
            Assert.Equal("Q (фаза CA), вар", Cell(wb, "Мощн. с учетом искажений", 0, 6).StringCellValue);
        }

        [Fact]
        public void Only_the_chosen_sheets_and_the_chosen_archive_are_written()
        {
            Imported();
            // Archive 1 with sheets 0 and 13 only. The frequency sheet holds the records of 16.01
            // and 17.01 at noon.
            HSSFWorkbook wb = Export(1, 0, 13);
            Assert.Equal(new[] { names[0], names[13], " " }, Enumerable.Range(0, wb.NumberOfSheets).Select(i => wb.GetSheetName(i)));
            Assert.Equal(new[] { new DateTime(2024, 1, 16, 12, 0, 0), new DateTime(2024, 1, 17, 12, 0, 0) },
                new[] { 1, 2 }.Select(r => Cell(wb, names[0], r, 0).DateCellValue.Value));
            Assert.Equal(2, wb.GetSheet(names[0]).LastRowNum);
            // LastRowNum 0 means the sheet has only its header row.
            Assert.Equal(0, wb.GetSheet(names[13]).LastRowNum);//минутных записей во втором архиве нет
        }

        [Fact]
        public void An_interval_with_the_meter_off_leaves_its_frequency_cells_empty()
        {
            // The MeterOff file gives archive 1 a third interval, at 17.01 16:00.
            Imported(file: Sample.MeterOff());
            HSSFWorkbook wb = Export(1, 0);
            Assert.Equal(new DateTime(2024, 1, 17, 16, 0, 0), Cell(wb, names[0], 3, 0).DateCellValue);
            // Every frequency cell of that row is null, so these cells were never created rather
            // than written as zero.
            Assert.All(Enumerable.Range(1, 6), c => Assert.Null(Cell(wb, names[0], 3, c)));
        }

        [Fact]
        public void Without_archives_the_export_only_warns()
        {
            Start();
            AddDevice(0, 5, Answer(DialogResult.OK));
            // A device exists but no file has been imported, so the first modal window after the
            // click is a warning titled "Внимание!".
            var boxes = OnDialogs(Answer(DialogResult.OK));
            Menu("Конвертация в Excel");
            Assert.Equal(new[] { "Внимание!" }, boxes);
        }
    }
}

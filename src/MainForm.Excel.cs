/*
 * Builds an .xls workbook of mains measurements for a time interval the user picks, then saves it
 * to a file the user chooses. The click handler fills excelForm's static timeIntervals from tnd,
 * shows that dialog, and then reads back the static selectedInterval and parameters fields. The
 * first data_10m row inside the interval supplies two values shared by the later sheets: the shema
 * flag, which picks the phase labels (A/B/C or AB/BC/CA), and ktt, which scales the minute
 * currents. Each true entry in parameters adds one sheet built from the data_10m, data_anpar,
 * data_anfur or data_min rows dated within the interval. A filler sheet is then appended, and the
 * workbook is written only if the save dialog is confirmed.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using ZedGraph;
using ExcelLibrary.SpreadSheet;
using ExcelLibrary.CompoundDocumentFormat;

namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs the whole export synchronously on the UI thread. The interval choice, the building
        /// of every sheet and the saving all happen inside this one call, so a long interval keeps
        /// the form busy until the save dialog appears.
        /// </summary>
        private void конвертацияВExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no tree nodes the export stops here with a warning, before excelForm is created
            // or any table is read.
            if (treeView1.Nodes.Count == 0)
            {
                MessageBox.Show("Нет ни одной записи", "Внимание!");
                return;
            }
            else
            {
                // excelForm exchanges data through static fields, so timeIntervals is assigned on
                // the class rather than on ef, and the results are later read from the class as
                // well.
                excelForm ef = new excelForm();
                // The array is rebuilt on every export, with one string per element of tnd's first
                // dimension, so the dialog never sees entries left over from an earlier run.
                excelForm.timeIntervals = new string[tnd.GetLength(0)];
                for (int i=0;i<tnd.GetLength(0);i++)
                {
                    // Each entry carries the Text of the matching tnd element, in the same order,
                    // and becomes one interval the dialog can offer.
                    excelForm.timeIntervals[i] = tnd[i].Text; 
                }
                // ef can be disposed straight after ShowDialog because selectedInterval and
                // parameters, read below, are static and outlive the instance.
                DialogResult res = ef.ShowDialog();
                ef.Dispose();
                // Any result other than OK, such as closing or cancelling the dialog, ends the
                // handler without building or saving anything.
                if (res == DialogResult.OK) //если пользователь выбрал интервал
                {
                    this.Cursor = Cursors.WaitCursor;
                    // selectedInterval must hold two date texts joined by '-': part 0 becomes the
                    // start d1 and part 1 the end d2, both parsed by Convert.ToDateTime with the
                    // current culture. Every filter below keeps rows with d1 <= date <= d2, so
                    // both ends are inclusive.
                    DateTime d1 = Convert.ToDateTime(excelForm.selectedInterval.Split('-')[0]);
                    DateTime d2 = Convert.ToDateTime(excelForm.selectedInterval.Split('-')[1]);

                    // These defaults remain in force when no data_10m row falls in the interval:
                    // ktt 1 leaves the minute currents unscaled and shema true selects the star
                    // labels on every sheet.
                    double ktt = 1;
                    bool shema = true;
                    // The scan is only a lookup. It stops at the first data_10m row dated inside
                    // the interval, so a scheme or KTT change later in the interval never reaches
                    // the sheets.
                    for (int i=0; i < data_10m.Rows.Count; i++)
                    {
                        // Column 1 of the row is compared with both bounds, the same test each
                        // sheet loop below repeats on its own table.
                        if (Convert.ToDateTime(data_10m.Rows[i][1]) >= d1 && Convert.ToDateTime(data_10m.Rows[i][1]) <= d2)
                        {
                            // Shema is matched in bands around whole numbers. A value between 0.5
                            // and 1.5 (for example 1) gives true, and a value between 1.5 and 2.5
                            // (for example 2) gives false. Any other value, such as 0 or 3, leaves
                            // shema at its default of true.
                            if (Convert.ToDouble(data_10m.Rows[i]["Shema"]) > 0.5 && Convert.ToDouble(data_10m.Rows[i]["Shema"]) < 1.5)
                                shema = true; //Звезда
                            else if (Convert.ToDouble(data_10m.Rows[i]["Shema"]) > 1.5 && Convert.ToDouble(data_10m.Rows[i]["Shema"]) < 2.5)
                                shema = false; //Треугольник
                            // KTT is taken from the same row whatever Shema held. Its only later
                            // use is multiplying the three current columns of the minute sheet.
                            ktt = Convert.ToDouble(data_10m.Rows[i]["KTT"]);
                            // Leaving after the first match means the remaining rows are not
                            // converted at all.
                            break;
                        }
                    }

                    // The sheets are appended in the order parameters[0] through parameters[15]
                    // are tested, so the sheet order never depends on which boxes were ticked,
                    // only on which ones are absent.
                    Workbook workbook = new Workbook();
                    //Лист 1
                   
                    if (excelForm.parameters[0])
                    {
                        // The frequency sheet is the only one whose values are computed from raw
                        // samples rather than copied. Each data_10m row in the interval yields
                        // exactly one output row.
                        Worksheet sheet1 = new Worksheet("Отклонение частоты");
                        // Row 0 holds the seven headers: date, mean frequency, deviation, and four
                        // band percentages.
                        sheet1.Cells[0, 0] = new Cell("Дата/Время");
                        sheet1.Cells[0, 1] = new Cell("f, Гц");
                        sheet1.Cells[0, 2] = new Cell("Δf, Гц");
                        sheet1.Cells[0, 3] = new Cell("T1н, %");
                        sheet1.Cells[0, 4] = new Cell("T1в, %");
                        sheet1.Cells[0, 5] = new Cell("T2н, %");
                        sheet1.Cells[0, 6] = new Cell("T2в, %");
                        int k;
                        // j is the next free sheet row. It starts at 1 because row 0 holds the
                        // headers, and it advances once for every row inside the interval.
                        int j = 1;
                        for (int i = 0; i < data_10m.Rows.Count; i++)
                        {
                            
                            // Rows outside d1..d2 are skipped without advancing j, so the sheet
                            // has no gaps for them.
                            if (Convert.ToDateTime(data_10m.Rows[i][1]) >= d1 && Convert.ToDateTime(data_10m.Rows[i][1]) <= d2)
                            {
                                // The date cell is written before any sample is checked, so a row
                                // with no valid samples still shows its timestamp.
                                sheet1.Cells[j, 0] = new Cell(data_10m.Rows[i][1], @"DD\.MM\.YYYY HH:MM");
                                double fd = 0; //среднее значение частоты(Гц)
                                double T1d = 0, T2d = 0, T1u = 0, T2u = 0; //счетчики	
                                // count counts only the samples that pass the validity check; it
                                // is the divisor for both the mean and the percentages.
                                int count = 0;
                                // Columns 2 through 61 of the row (k + 2 for k = 0..59) are read
                                // as its 60 frequency samples.
                                k = 0;
                                for (; k < 60; k++)
                                {
                                    // A sample below 40 is skipped entirely. It adds nothing to
                                    // the sum, the band counters or count, so averages and
                                    // percentages are taken over the remaining samples only.
                                    if (Convert.ToDouble(data_10m.Rows[i][k + 2]) < 40.0) continue; //проверка валидности данных
                                    fd += Convert.ToDouble(data_10m.Rows[i][k + 2]);
                                    // Bands are measured on the deviation from 50. A deviation
                                    // strictly between -0.4 and -0.2 goes to T1d, one below -0.4
                                    // to T2d, and the mirrored ranges go to T1u and T2u. The
                                    // comparisons are strict, so a deviation exactly equal to an
                                    // edge lands in no band. For example, 49.7 counts in T1d, 49.5
                                    // in T2d, 50.1 in none.
                                    if (Convert.ToDouble(data_10m.Rows[i][k + 2]) - 50.0 < -0.2000 && Convert.ToDouble(data_10m.Rows[i][k+2]) - 50.0 > -0.4000) T1d++;
                                    if (Convert.ToDouble(data_10m.Rows[i][k + 2]) - 50.0 < -0.4000) T2d++;
                                    if (Convert.ToDouble(data_10m.Rows[i][k + 2]) - 50.0 > +0.2000 && Convert.ToDouble(data_10m.Rows[i][k+2]) - 50.0 < +0.4000) T1u++;
                                    if (Convert.ToDouble(data_10m.Rows[i][k + 2]) - 50.0 > +0.4000) T2u++;
                                    count++;
                                }
                                // When no sample passes, the row keeps only its date. j still
                                // advances so the next row in the interval doesn't overwrite it,
                                // and the divisions by count below are never reached with zero.
                                if (count == 0) { j++; continue; } //прибор без сети: значений частоты нет

                                // Example: 57 valid samples summing to 2841.45 give fd = 49.85 and
                                // df = -0.15.
                                fd = fd / count; //Средняя частота

                                double df = fd - 50; //Откл частоты
                                // Each counter becomes a percentage of the valid samples, so it
                                // lies in 0..100. Continuing the example, 6 samples in the T1d
                                // band give 6 / 57 * 100 ≈ 10.526. The T1 and T2 bands don't
                                // overlap, so T1d + T2d never exceeds 100.
                                T1d = T1d / count * 100.0; //Доля ниже -0.2
                                T1u = T1u / count * 100.0;// доля выше 0.2													
                                T2d = T2d / count * 100.0;//доля ниже -0.4
                                T2u = T2u / count * 100.0; // доля выше 0.4
                                // Formatting to 0.000 and parsing back rounds each value to three
                                // decimals, so 10.5263 is stored as 10.526. Both steps use the
                                // current culture, so the decimal separator survives the round
                                // trip.
                                sheet1.Cells[j, 1] = new Cell(Convert.ToDouble(String.Format("{0:0.000}",fd)));
                                sheet1.Cells[j, 2] = new Cell(Convert.ToDouble(string.Format("{0:0.000}",df)));
                                sheet1.Cells[j, 3] = new Cell(Convert.ToDouble(string.Format("{0:0.000}",T1d)));
                                sheet1.Cells[j, 4] = new Cell(Convert.ToDouble(string.Format("{0:0.000}",T1u)));
                                sheet1.Cells[j, 5] = new Cell(Convert.ToDouble(string.Format("{0:0.000}",T2d)));
                                sheet1.Cells[j, 6] = new Cell(Convert.ToDouble(string.Format("{0:0.000}",T2u)));
                                // j moves on only after all six values are written, keeping each
                                // sheet row tied to one source row.
                                j++;
                            }
                        }
                        // This is the only width the frequency sheet sets, and its index is 0, the
                        // date column.
                        sheet1.Cells.ColumnWidth[0, 0] = 5000;
                        // The sheet is added only after all its rows are filled.
                        workbook.Worksheets.Add(sheet1);
                    }

                    //Лист 2
                    if (excelForm.parameters[1])
                    {
                        // The voltage deviation sheet copies precomputed values from data_10m. It
                        // has 22 columns: the date, then seven values for each of three phases in
                        // the order max, min, average, T1 low, T1 high, T2 low, T2 high.
                        Worksheet sheet2 = new Worksheet("Отклонение напряжения");
                        sheet2.Cells[0, 0] = new Cell("Дата/Время");
                        // Only the header text depends on shema. The same A, B and C fields fill
                        // the rows in both cases, so for shema false the AB, BC and CA headers sit
                        // over the A, B and C fields. The same holds on every later sheet that
                        // tests shema.
                        if (shema)
                        {
                            sheet2.Cells[0, 1] = new Cell("max (фаза А), %");
                            sheet2.Cells[0, 2] = new Cell("min (фаза А), %");
                            sheet2.Cells[0, 3] = new Cell("сред. (фаза А), %");
                            sheet2.Cells[0, 4] = new Cell("Т1н (фаза А), %");
                            sheet2.Cells[0, 5] = new Cell("Т1в (фаза А), %");
                            sheet2.Cells[0, 6] = new Cell("Т2н (фаза А), %");
                            sheet2.Cells[0, 7] = new Cell("Т2в (фаза А), %");
                            sheet2.Cells[0, 8] = new Cell("max (фаза B), %");
                            sheet2.Cells[0, 9] = new Cell("min (фаза B), %");
                            sheet2.Cells[0, 10] = new Cell("сред. (фаза B), %");
                            sheet2.Cells[0, 11] = new Cell("Т1н (фаза B), %");
                            sheet2.Cells[0, 12] = new Cell("Т1в (фаза B), %");
                            sheet2.Cells[0, 13] = new Cell("Т2н (фаза B), %");
                            sheet2.Cells[0, 14] = new Cell("Т2в (фаза B), %");
                            sheet2.Cells[0, 15] = new Cell("max (фаза C), %");
                            sheet2.Cells[0, 16] = new Cell("min (фаза C), %");
                            sheet2.Cells[0, 17] = new Cell("сред. (фаза C), %");
                            sheet2.Cells[0, 18] = new Cell("Т1н (фаза C), %");
                            sheet2.Cells[0, 19] = new Cell("Т1в (фаза C), %");
                            sheet2.Cells[0, 20] = new Cell("Т2н (фаза C), %");
                            sheet2.Cells[0, 21] = new Cell("Т2в (фаза C), %");
                        }
                        else
                        {
                            sheet2.Cells[0, 1] = new Cell("max (фаза АB), %");
                            sheet2.Cells[0, 2] = new Cell("min (фаза АB), %");
                            sheet2.Cells[0, 3] = new Cell("сред. (фаза АB), %");
                            sheet2.Cells[0, 4] = new Cell("Т1н (фаза АB), %");
                            sheet2.Cells[0, 5] = new Cell("Т1в (фаза АB), %");
                            sheet2.Cells[0, 6] = new Cell("Т2н (фаза АB), %");
                            sheet2.Cells[0, 7] = new Cell("Т2в (фаза АB), %");
                            sheet2.Cells[0, 8] = new Cell("max (фаза BC), %");
                            sheet2.Cells[0, 9] = new Cell("min (фаза BC), %");
                            sheet2.Cells[0, 10] = new Cell("сред. (фаза BC), %");
                            sheet2.Cells[0, 11] = new Cell("Т1н (фаза BC), %");
                            sheet2.Cells[0, 12] = new Cell("Т1в (фаза BC), %");
                            sheet2.Cells[0, 13] = new Cell("Т2н (фаза BC), %");
                            sheet2.Cells[0, 14] = new Cell("Т2в (фаза BC), %");
                            sheet2.Cells[0, 15] = new Cell("max (фаза CA), %");
                            sheet2.Cells[0, 16] = new Cell("min (фаза CA), %");
                            sheet2.Cells[0, 17] = new Cell("сред. (фаза CA), %");
                            sheet2.Cells[0, 18] = new Cell("Т1н (фаза CA), %");
                            sheet2.Cells[0, 19] = new Cell("Т1в (фаза CA), %");
                            sheet2.Cells[0, 20] = new Cell("Т2н (фаза CA), %");
                            sheet2.Cells[0, 21] = new Cell("Т2в (фаза CA), %");
                        }

                        // Each sheet block declares its own j, so row numbering restarts at 1 on
                        // every sheet.
                        int j = 1;
                        for (int i = 0; i < data_10m.Rows.Count; i++)
                        {
                            
                            // Rows are selected by column 1, while the date cell below is taken
                            // from the date_time column by name.
                            if (Convert.ToDateTime(data_10m.Rows[i][1]) >= d1 && Convert.ToDateTime(data_10m.Rows[i][1]) <= d2)
                            {
                                

                                sheet2.Cells[j, 0] = new Cell(data_10m.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");
                                sheet2.Cells[j, 1] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UmaxA"]));
                                sheet2.Cells[j, 2] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UminA"]));
                                sheet2.Cells[j, 3] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UupA"]));
                                sheet2.Cells[j, 4] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T1downA"]));
                                sheet2.Cells[j, 5] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T1upA"]));
                                sheet2.Cells[j, 6] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T2downA"]));
                                sheet2.Cells[j, 7] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T2upA"]));

                                // Columns 8..14 repeat the phase A layout for the B fields, and
                                // columns 15..21 repeat it for the C fields.
                                sheet2.Cells[j, 8] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UmaxB"]));
                                sheet2.Cells[j, 9] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UminB"]));
                                sheet2.Cells[j, 10] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UupB"]));
                                sheet2.Cells[j, 11] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T1downB"]));
                                sheet2.Cells[j, 12] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T1upB"]));
                                sheet2.Cells[j, 13] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T2downB"]));
                                sheet2.Cells[j, 14] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T2upB"]));

                                sheet2.Cells[j, 15] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UmaxC"]));
                                sheet2.Cells[j, 16] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UminC"]));
                                sheet2.Cells[j, 17] = new Cell(Convert.ToDouble(data_10m.Rows[i]["UupC"]));
                                sheet2.Cells[j, 18] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T1downC"]));
                                sheet2.Cells[j, 19] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T1upC"]));
                                sheet2.Cells[j, 20] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T2downC"]));
                                sheet2.Cells[j, 21] = new Cell(Convert.ToDouble(data_10m.Rows[i]["T2upC"]));

                               
                                j++;
                            }
                        }
                        // Width entries are set with index 0 and each used column index from the
                        // second used one to the last. The cast to ushort matches the ColumnWidth
                        // indexer's parameter type.
                        for (int i = sheet2.Cells.FirstColIndex+1; i <= sheet2.Cells.LastColIndex; i++)
                        {
                            sheet2.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        // Entry 0 is set after the loop, giving the date column the same 4000 as
                        // the value columns on this sheet.
                        sheet2.Cells.ColumnWidth[0, 0] = 4000;
                        workbook.Worksheets.Add(sheet2);
                    }

                    //Лист 3
                    if (excelForm.parameters[2])
                    {
                        // The energy sheet is built from data_anpar rather than data_10m, so its
                        // row count follows that table's rows in the interval.
                        Worksheet sheet3 = new Worksheet("Энергия");
                        sheet3.Cells[0, 0] = new Cell("Дата/время");
                        if (shema)
                        {
                            sheet3.Cells[0, 1] = new Cell("W_P (Фаза А), кВт*ч");
                            sheet3.Cells[0, 2] = new Cell("W_Q (Фаза A), квар*ч");
                            sheet3.Cells[0, 3] = new Cell("W_P (Фаза B), кВт*ч");
                            sheet3.Cells[0, 4] = new Cell("W_Q (Фаза B), квар*ч");
                            sheet3.Cells[0, 5] = new Cell("W_P (Фаза C), кВт*ч");
                            sheet3.Cells[0, 6] = new Cell("W_Q (Фаза C), квар*ч");
                        }
                        else
                        {
                            sheet3.Cells[0, 1] = new Cell("W_P (Фаза АB), кВт*ч");
                            sheet3.Cells[0, 2] = new Cell("W_Q (Фаза AB), квар*ч");
                            sheet3.Cells[0, 3] = new Cell("W_P (Фаза BC), кВт*ч");
                            sheet3.Cells[0, 4] = new Cell("W_Q (Фаза BC), квар*ч");
                            sheet3.Cells[0, 5] = new Cell("W_P (Фаза CA), кВт*ч");
                            sheet3.Cells[0, 6] = new Cell("W_Q (Фаза CA), квар*ч");
                        }

                        // j again starts below the headers, and the three per-phase pairs fill
                        // columns 1..6.
                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                            if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                            {
                                // The date cell keeps the row's own date_time value, formatted as
                                // day, month, year, hours and minutes.
                                sheet3.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                // Per phase, P = U·I·cos and Q = U·I·√(1 − cos²). Because of the
                                // square root, Q is never negative whatever the sign of cos, and a
                                // cos whose magnitude exceeds 1 makes Math.Sqrt return NaN.
                                double Pd = Convert.ToDouble(data_anpar.Rows[i]["UA"]) * Convert.ToDouble(data_anpar.Rows[i]["IA"]) * Convert.ToDouble(data_anpar.Rows[i]["cosA"]);
                                double Qd = Convert.ToDouble(data_anpar.Rows[i]["UA"]) * Convert.ToDouble(data_anpar.Rows[i]["IA"]) * Math.Sqrt(1 - Convert.ToDouble(data_anpar.Rows[i]["cosA"]) * Convert.ToDouble(data_anpar.Rows[i]["cosA"]));
                                // Both values are divided by 6000 before they are written.
                                // Example: U 230, I 5 and cos 0.8 give P 920 and Q 690 (√0.36 =
                                // 0.6), written as about 0.1533 and 0.115.
                                sheet3.Cells[j, 1] = new Cell(Pd / 6000);
                                sheet3.Cells[j, 2] = new Cell(Qd / 6000);
                                // Pd and Qd are reused for phases B and C, so each pair must be
                                // written before the variables are overwritten.
                                Pd = Convert.ToDouble(data_anpar.Rows[i]["UB"]) * Convert.ToDouble(data_anpar.Rows[i]["IB"]) * Convert.ToDouble(data_anpar.Rows[i]["cosB"]);
                                Qd = Convert.ToDouble(data_anpar.Rows[i]["UB"]) * Convert.ToDouble(data_anpar.Rows[i]["IB"]) * Math.Sqrt(1 - Convert.ToDouble(data_anpar.Rows[i]["cosB"]) * Convert.ToDouble(data_anpar.Rows[i]["cosB"]));
                                sheet3.Cells[j, 3] = new Cell(Pd / 6000);
                                sheet3.Cells[j, 4] = new Cell(Qd / 6000);
                                Pd = Convert.ToDouble(data_anpar.Rows[i]["UC"]) * Convert.ToDouble(data_anpar.Rows[i]["IC"]) * Convert.ToDouble(data_anpar.Rows[i]["cosC"]);
                                Qd = Convert.ToDouble(data_anpar.Rows[i]["UC"]) * Convert.ToDouble(data_anpar.Rows[i]["IC"]) * Math.Sqrt(1 - Convert.ToDouble(data_anpar.Rows[i]["cosC"]) * Convert.ToDouble(data_anpar.Rows[i]["cosC"]));
                                sheet3.Cells[j, 5] = new Cell(Pd / 6000);
                                sheet3.Cells[j, 6] = new Cell(Qd / 6000);
                                j++;
                            }
                        }
                        // Unlike the voltage sheet, this loop starts at the first used column, so
                        // the date column gets 5000 too.
                        for (int i = sheet3.Cells.FirstColIndex; i <= sheet3.Cells.LastColIndex; i++)
                        {
                            sheet3.Cells.ColumnWidth[0, (ushort)i] = 5000;
                        }
                        workbook.Worksheets.Add(sheet3);
                    }

                    //Лист 4
                    if (excelForm.parameters[3])
                    {
                        // The voltage distortion sheet copies KuA, KuB and KuC from data_anpar as
                        // stored. No arithmetic is applied.
                        Worksheet sheet4 = new Worksheet("Несинусоидальность U");
                        sheet4.Cells[0, 0] = new Cell("Дата/время");
                        if (shema)
                        {
                            sheet4.Cells[0, 1] = new Cell("KU (Фаза А), %");
                            sheet4.Cells[0, 2] = new Cell("KU (Фаза B), %");
                            sheet4.Cells[0, 3] = new Cell("KU (Фаза C), %");
                        }
                        else
                        {
                            sheet4.Cells[0, 1] = new Cell("KU (Фаза АB), %");
                            sheet4.Cells[0, 2] = new Cell("KU (Фаза BC), %");
                            sheet4.Cells[0, 3] = new Cell("KU (Фаза CA), %");
                        }

                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                          
                            // This uses the same inclusive interval test on column 1 as the other
                            // data_anpar sheets, so all of them list the same set of rows.
                            if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                            {
                                sheet4.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                sheet4.Cells[j, 1] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["KuA"]));
                                sheet4.Cells[j, 2] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["KuB"]));
                                sheet4.Cells[j, 3] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["KuC"]));
                                j++;
                            }
                        }
                        // Every used column, the date column included, gets width 4000.
                        for (int i = sheet4.Cells.FirstColIndex; i <= sheet4.Cells.LastColIndex; i++)
                        {
                            sheet4.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet4);
                    }

                    //Лист 5
                    if (excelForm.parameters[4])
                    {
                        // The current distortion sheet mirrors the voltage one, taking the
                        // KiA..KiC fields instead.
                        Worksheet sheet5 = new Worksheet("Несинусоидальность I");
                        sheet5.Cells[0, 0] = new Cell("Дата/время");
                        if (shema)
                        {
                            sheet5.Cells[0, 1] = new Cell("KI (Фаза А), %");
                            sheet5.Cells[0, 2] = new Cell("KI (Фаза B), %");
                            sheet5.Cells[0, 3] = new Cell("KI (Фаза C), %");
                        }
                        else
                        {
                            sheet5.Cells[0, 1] = new Cell("KI (Фаза АB), %");
                            sheet5.Cells[0, 2] = new Cell("KI (Фаза BC), %");
                            sheet5.Cells[0, 3] = new Cell("KI (Фаза CA), %");
                        }

                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                            if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                            {
                                
                                sheet5.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                sheet5.Cells[j, 1] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["KiA"]));
                                sheet5.Cells[j, 2] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["KiB"]));
                                sheet5.Cells[j, 3] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["KiC"]));
                                j++;
                            }
                        }
                        for (int i = sheet5.Cells.FirstColIndex; i <= sheet5.Cells.LastColIndex; i++)
                        {
                            sheet5.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet5);
                    }

                    //Лист 6
                    if (excelForm.parameters[5])
                    {
                        // This sheet has a single value column, K2u. It never tests shema because
                        // it has no per-phase headers.
                        Worksheet sheet6 = new Worksheet("Обратная последовательность");
                        sheet6.Cells[0, 0] = new Cell("Дата/время");
                        sheet6.Cells[0, 1] = new Cell("К2U, %");

                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                          if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                          {
                                
                            sheet6.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                            // The value is copied unchanged from the row.
                            sheet6.Cells[j, 1] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["K2u"]));
                            j++;
                          }
                        }
                        for (int i = sheet6.Cells.FirstColIndex; i <= sheet6.Cells.LastColIndex; i++)
                        {
                            sheet6.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet6);
                    }

                    //Лист 7
                    if (excelForm.parameters[6])
                    {
                        Worksheet sheet7 = new Worksheet("U и I по основной частоте");
                        sheet7.Cells[0, 0] = new Cell("Дата/время");
                        if (shema)
                        {
                            sheet7.Cells[0, 1] = new Cell("Ua, В");
                            sheet7.Cells[0, 2] = new Cell("Ub, В");
                            sheet7.Cells[0, 3] = new Cell("Uc, В");
                            sheet7.Cells[0, 4] = new Cell("Ia, В");
                            sheet7.Cells[0, 5] = new Cell("Ib, В");
                            sheet7.Cells[0, 6] = new Cell("Ic, В");
                        }
                        else
                        {
                            sheet7.Cells[0, 1] = new Cell("Uab, В");
                            sheet7.Cells[0, 2] = new Cell("Ubc, В");
                            sheet7.Cells[0, 3] = new Cell("Uca, В");
                            sheet7.Cells[0, 4] = new Cell("Iab, В");
                            sheet7.Cells[0, 5] = new Cell("Ibc, В");
                            sheet7.Cells[0, 6] = new Cell("Ica, В");
                        }
                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                            if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                            {
                              
                                sheet7.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                // The columns run voltages A, B, C and then currents A, B, C,
                                // matching the header order above.
                                sheet7.Cells[j, 1] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["UA"]));
                                sheet7.Cells[j, 2] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["UB"]));
                                sheet7.Cells[j, 3] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["UC"]));
                                sheet7.Cells[j, 4] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["IA"]));
                                sheet7.Cells[j, 5] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["IB"]));
                                sheet7.Cells[j, 6] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["IC"]));
                                j++;
                            }
                        }
                        for (int i = sheet7.Cells.FirstColIndex; i <= sheet7.Cells.LastColIndex; i++)
                        {
                            sheet7.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet7);
                    }

                    //Лист 8
                    if (excelForm.parameters[7])
                    {
                        // This sheet copies the fields ending in s (UAs..ICs), the same fields the
                        // next sheet multiplies to get its P and Q.
                        Worksheet sheet8 = new Worksheet("U и I с учетом искажений");
                        sheet8.Cells[0, 0] = new Cell("Дата/время");
                        if (shema)
                        {
                            sheet8.Cells[0, 1] = new Cell("Ua, В");
                            sheet8.Cells[0, 2] = new Cell("Ub, В");
                            sheet8.Cells[0, 3] = new Cell("Uc, В");
                            sheet8.Cells[0, 4] = new Cell("Ia, В");
                            sheet8.Cells[0, 5] = new Cell("Ib, В");
                            sheet8.Cells[0, 6] = new Cell("Ic, В");
                        }
                        else
                        {
                            sheet8.Cells[0, 1] = new Cell("Uab, В");
                            sheet8.Cells[0, 2] = new Cell("Ubc, В");
                            sheet8.Cells[0, 3] = new Cell("Uca, В");
                            sheet8.Cells[0, 4] = new Cell("Iab, В");
                            sheet8.Cells[0, 5] = new Cell("Ibc, В");
                            sheet8.Cells[0, 6] = new Cell("Ica, В");
                        }
                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                           
                            if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                            {
                                
                                sheet8.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                // The values are taken directly from the row, with no rounding or
                                // unit conversion.
                                sheet8.Cells[j, 1] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["UAs"]));
                                sheet8.Cells[j, 2] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["UBs"]));
                                sheet8.Cells[j, 3] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["UCs"]));
                                sheet8.Cells[j, 4] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["IAs"]));
                                sheet8.Cells[j, 5] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["IBs"]));
                                sheet8.Cells[j, 6] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["ICs"]));
                                j++;
                            }
                        }
                        for (int i = sheet8.Cells.FirstColIndex; i <= sheet8.Cells.LastColIndex; i++)
                        {
                            sheet8.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet8);
                    }

                    //Лист 9
                    if (excelForm.parameters[8])
                    {
                        // Uses the same P and Q formula as the energy sheet, but on the UAs..ICs
                        // fields with the cosA..cosC fields. Nothing is divided, so U 230, I 5 and
                        // cos 0.8 are written as 920 and 690.
                        Worksheet sheet9 = new Worksheet("Мощн. по осн. частоте");
                        sheet9.Cells[0, 0] = new Cell("Дата/время");
                        if (shema)
                        {
                            sheet9.Cells[0, 1] = new Cell("P (Фаза А), кВт");
                            sheet9.Cells[0, 2] = new Cell("Q (Фаза A), квар");
                            sheet9.Cells[0, 3] = new Cell("P (Фаза B), кВт");
                            sheet9.Cells[0, 4] = new Cell("Q (Фаза B), квар");
                            sheet9.Cells[0, 5] = new Cell("P (Фаза C), кВт");
                            sheet9.Cells[0, 6] = new Cell("Q (Фаза C), квар");
                        }
                        else
                        {
                            sheet9.Cells[0, 1] = new Cell("P (Фаза АB), кВт");
                            sheet9.Cells[0, 2] = new Cell("Q (Фаза AB), квар");
                            sheet9.Cells[0, 3] = new Cell("P (Фаза BC), кВт");
                            sheet9.Cells[0, 4] = new Cell("Q (Фаза BC), квар");
                            sheet9.Cells[0, 5] = new Cell("P (Фаза CA), кВт");
                            sheet9.Cells[0, 6] = new Cell("Q (Фаза CA), квар");
                        }
                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                           
                            if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                            {
                                
                                sheet9.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                double Pd = Convert.ToDouble(data_anpar.Rows[i]["UAs"]) * Convert.ToDouble(data_anpar.Rows[i]["IAs"]) * Convert.ToDouble(data_anpar.Rows[i]["cosA"]);
                                double Qd = Convert.ToDouble(data_anpar.Rows[i]["UAs"]) * Convert.ToDouble(data_anpar.Rows[i]["IAs"]) * Math.Sqrt(1 - Convert.ToDouble(data_anpar.Rows[i]["cosA"]) * Convert.ToDouble(data_anpar.Rows[i]["cosA"]));
                                // Each phase's P and Q are written to adjacent columns before Pd
                                // and Qd are recomputed for the next phase.
                                sheet9.Cells[j, 1] = new Cell(Pd);
                                sheet9.Cells[j, 2] = new Cell(Qd);
                                Pd = Convert.ToDouble(data_anpar.Rows[i]["UBs"]) * Convert.ToDouble(data_anpar.Rows[i]["IBs"]) * Convert.ToDouble(data_anpar.Rows[i]["cosB"]);
                                Qd = Convert.ToDouble(data_anpar.Rows[i]["UBs"]) * Convert.ToDouble(data_anpar.Rows[i]["IBs"]) * Math.Sqrt(1 - Convert.ToDouble(data_anpar.Rows[i]["cosB"]) * Convert.ToDouble(data_anpar.Rows[i]["cosB"]));
                                sheet9.Cells[j, 3] = new Cell(Pd);
                                sheet9.Cells[j, 4] = new Cell(Qd);
                                Pd = Convert.ToDouble(data_anpar.Rows[i]["UCs"]) * Convert.ToDouble(data_anpar.Rows[i]["ICs"]) * Convert.ToDouble(data_anpar.Rows[i]["cosC"]);
                                Qd = Convert.ToDouble(data_anpar.Rows[i]["UCs"]) * Convert.ToDouble(data_anpar.Rows[i]["ICs"]) * Math.Sqrt(1 - Convert.ToDouble(data_anpar.Rows[i]["cosC"]) * Convert.ToDouble(data_anpar.Rows[i]["cosC"]));
                                sheet9.Cells[j, 5] = new Cell(Pd);
                                sheet9.Cells[j, 6] = new Cell(Qd);
                                j++;
                            }
                        }
                        // Width 5000 matches the energy sheet, which has the same six-value
                        // layout.
                        for (int i = sheet9.Cells.FirstColIndex; i <= sheet9.Cells.LastColIndex; i++)
                        {
                            sheet9.Cells.ColumnWidth[0, (ushort)i] = 5000;
                        }
                        workbook.Worksheets.Add(sheet9);
                    }

                    //Лист 10
                    if (excelForm.parameters[9])
                    {
                        // This sheet has a single K0u column and, like the K2u sheet, no per-phase
                        // headers.
                        Worksheet sheet10 = new Worksheet("Нулевая последовательность");
                        sheet10.Cells[0, 0] = new Cell("Дата/время");
                        sheet10.Cells[0, 1] = new Cell("К0U, %");
                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                         
                            if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                            {
                                
                                sheet10.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                sheet10.Cells[j, 1] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["K0u"]));
                                j++;
                            }

                        }
                        for (int i = sheet10.Cells.FirstColIndex; i <= sheet10.Cells.LastColIndex; i++)
                        {
                            sheet10.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet10);
                    }

                    //Лист 11
                    if (excelForm.parameters[10])
                    {
                        // The voltage harmonics sheet draws on data_anfur and adds a harmonic
                        // number column, so the value columns shift to 2..4.
                        Worksheet sheet11 = new Worksheet("Гармоники напряжения");
                        sheet11.Cells[0, 0] = new Cell("Дата/время");
                        sheet11.Cells[0, 1] = new Cell("№ гарм.");
                        if (shema)
                        {
                            sheet11.Cells[0, 2] = new Cell("Kn (Фаза А), %");
                            sheet11.Cells[0, 3] = new Cell("Kn (Фаза B), %");
                            sheet11.Cells[0, 4] = new Cell("Kn (Фаза C), %");
                        }
                        else
                        {
                            sheet11.Cells[0, 2] = new Cell("Kn (Фаза АB), %");
                            sheet11.Cells[0, 3] = new Cell("Kn (Фаза BC), %");
                            sheet11.Cells[0, 4] = new Cell("Kn (Фаза CA), %");
                        }

                        int j = 1;
                        for (int i = 0; i < data_anfur.Rows.Count; i++)
                        {
                            // Rows whose harm_nom is 1 are left out. Every other harmonic row in
                            // the interval becomes its own sheet row, so one timestamp repeats
                            // across consecutive rows, one per harmonic, in table order.
                            if (Convert.ToDateTime(data_anfur.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anfur.Rows[i][1]) <= d2 && Convert.ToInt32(data_anfur.Rows[i]["harm_nom"])!=1)
                            {
                                
                                sheet11.Cells[j, 0] = new Cell(data_anfur.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                // The harmonic number is written as an integer cell, so
                                // Convert.ToInt32 rounds any fractional stored value.
                                sheet11.Cells[j, 1] = new Cell( Convert.ToInt32(data_anfur.Rows[i]["harm_nom"]) );
                                sheet11.Cells[j, 2] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["KuA"]));
                                sheet11.Cells[j, 3] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["KuB"]));
                                sheet11.Cells[j, 4] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["KuC"]));
                                j++;
                            }
                        }
                        for (int i = sheet11.Cells.FirstColIndex; i <= sheet11.Cells.LastColIndex; i++)
                        {
                            sheet11.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet11);
                    }

                    //Лист 12
                    if (excelForm.parameters[11])
                    {
                        // The current harmonics sheet uses the same filter and layout as the
                        // voltage harmonics sheet, reading KiA..KiC.
                        Worksheet sheet12 = new Worksheet("Гармоники токов");
                        sheet12.Cells[0, 0] = new Cell("Дата/время");
                        sheet12.Cells[0, 1] = new Cell("№ гарм.");
                        if (shema)
                        {
                            sheet12.Cells[0, 2] = new Cell("Kn (Фаза А), %");
                            sheet12.Cells[0, 3] = new Cell("Kn (Фаза B), %");
                            sheet12.Cells[0, 4] = new Cell("Kn (Фаза C), %");
                        }
                        else
                        {
                            sheet12.Cells[0, 2] = new Cell("Kn (Фаза АB), %");
                            sheet12.Cells[0, 3] = new Cell("Kn (Фаза BC), %");
                            sheet12.Cells[0, 4] = new Cell("Kn (Фаза CA), %");
                        }

                        int j = 1;
                        for (int i = 0; i < data_anfur.Rows.Count; i++)
                        {
                            // This is the same three-part test as on the voltage harmonics sheet,
                            // so both sheets list identical row sets.
                            if (Convert.ToDateTime(data_anfur.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anfur.Rows[i][1]) <= d2 && Convert.ToInt32(data_anfur.Rows[i]["harm_nom"]) != 1)
                            {
                                sheet12.Cells[j, 0] = new Cell(data_anfur.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                sheet12.Cells[j, 1] = new Cell(Convert.ToInt32(data_anfur.Rows[i]["harm_nom"]));
                                sheet12.Cells[j, 2] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["KiA"]));
                                sheet12.Cells[j, 3] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["KiB"]));
                                sheet12.Cells[j, 4] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["KiC"]));
                                j++;
                            }
                        }
                        for (int i = sheet12.Cells.FirstColIndex; i <= sheet12.Cells.LastColIndex; i++)
                        {
                            sheet12.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet12);
                    }

                    //Лист 13
                    if (excelForm.parameters[12])
                    {
                        // The power harmonics sheet writes three values per phase, P, Q and S, in
                        // columns 2..10 after the date and the harmonic number.
                        Worksheet sheet13 = new Worksheet("Гармоники мощностей");
                        sheet13.Cells[0, 0] = new Cell("Дата/время");
                        sheet13.Cells[0, 1] = new Cell("№ гарм.");
                        if (shema)
                        {
                            sheet13.Cells[0, 2] = new Cell("P (Фаза А), %");
                            sheet13.Cells[0, 3] = new Cell("Q (Фаза A), %");
                            sheet13.Cells[0, 4] = new Cell("S (Фаза A), %");
                            sheet13.Cells[0, 5] = new Cell("P (Фаза B), %");
                            sheet13.Cells[0, 6] = new Cell("Q (Фаза B), %");
                            sheet13.Cells[0, 7] = new Cell("S (Фаза B), %");
                            sheet13.Cells[0, 8] = new Cell("P (Фаза C), %");
                            sheet13.Cells[0, 9] = new Cell("Q (Фаза C), %");
                            sheet13.Cells[0, 10] = new Cell("S (Фаза C), %");
                        }
                        else
                        {
                            sheet13.Cells[0, 2] = new Cell("P (Фаза АB), %");
                            sheet13.Cells[0, 3] = new Cell("Q (Фаза AB), %");
                            sheet13.Cells[0, 4] = new Cell("S (Фаза AB), %");
                            sheet13.Cells[0, 5] = new Cell("P (Фаза BC), %");
                            sheet13.Cells[0, 6] = new Cell("Q (Фаза BC), %");
                            sheet13.Cells[0, 7] = new Cell("S (Фаза BC), %");
                            sheet13.Cells[0, 8] = new Cell("P (Фаза CA), %");
                            sheet13.Cells[0, 9] = new Cell("Q (Фаза CA), %");
                            sheet13.Cells[0, 10] = new Cell("S (Фаза CA), %");
                        }

                        int j = 1;
                        for (int i = 0; i < data_anfur.Rows.Count; i++)
                        {
                            if (Convert.ToDateTime(data_anfur.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anfur.Rows[i][1]) <= d2 && Convert.ToInt32(data_anfur.Rows[i]["harm_nom"]) != 1)
                            {
                               
                                sheet13.Cells[j, 0] = new Cell(data_anfur.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");
                                sheet13.Cells[j, 1] = new Cell(Convert.ToInt32(data_anfur.Rows[i]["harm_nom"]));
                                sheet13.Cells[j, 2] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["PA"]));
                                sheet13.Cells[j, 3] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["QA"]));
                                // S is derived as P / cos, so P 3 with cos 0.6 gives 5. A cos of 0
                                // doesn't throw with doubles: the cell gets infinity, or NaN when
                                // P is also 0.
                                sheet13.Cells[j, 4] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["PA"]) / Convert.ToDouble(data_anfur.Rows[i]["cosA"]));
                                sheet13.Cells[j, 5] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["PB"]));
                                sheet13.Cells[j, 6] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["QB"]));
                                sheet13.Cells[j, 7] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["PB"]) / Convert.ToDouble(data_anfur.Rows[i]["cosB"]));
                                sheet13.Cells[j, 8] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["PC"]));
                                sheet13.Cells[j, 9] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["QC"]));
                                sheet13.Cells[j, 10] = new Cell(Convert.ToDouble(data_anfur.Rows[i]["PC"]) / Convert.ToDouble(data_anfur.Rows[i]["cosC"]));
                                j++;
                            }
                        }
                        // As on the other harmonic sheets, every used column, the harmonic number
                        // column included, gets width 4000.
                        for (int i = sheet13.Cells.FirstColIndex; i <= sheet13.Cells.LastColIndex; i++)
                        {
                            sheet13.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet13);
                    }

                    //Лист 14
                    if (excelForm.parameters[13])
                    {
                        // The minute sheet is the only one drawn from data_min, so its rows are
                        // the minute records inside the interval.
                        Worksheet sheet14 = new Worksheet("Минутные значения U и I");
                        sheet14.Cells[0, 0] = new Cell("Дата/время");
                        if(shema)
                        {
                            sheet14.Cells[0, 1] = new Cell("Ua, В");
                            sheet14.Cells[0, 2] = new Cell("Ub, В");
                            sheet14.Cells[0, 3] = new Cell("Uc, В");
                            sheet14.Cells[0, 4] = new Cell("Ia, A");
                            sheet14.Cells[0, 5] = new Cell("Ib, A");
                            sheet14.Cells[0, 6] = new Cell("Ic, A");
                        }
                        else
                        {
                            sheet14.Cells[0, 1] = new Cell("Uab, В");
                            sheet14.Cells[0, 2] = new Cell("Ubc, В");
                            sheet14.Cells[0, 3] = new Cell("Uca, В");
                            sheet14.Cells[0, 4] = new Cell("Iab, A");
                            sheet14.Cells[0, 5] = new Cell("Ibc, A");
                            sheet14.Cells[0, 6] = new Cell("Ica, A");
                        }
                        int j = 1;
                        for(int i = 0; i < data_min.Rows.Count; i++)
                        {
                            // The interval test is applied to data_min's column 1, with the same
                            // inclusive bounds.
                            if (Convert.ToDateTime(data_min.Rows[i][1]) >= d1 && Convert.ToDateTime(data_min.Rows[i][1]) <= d2 )
                            {
                               
                                sheet14.Cells[j, 0] = new Cell(data_min.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                sheet14.Cells[j, 1] = new Cell(Convert.ToDouble(data_min.Rows[i]["Ua"]));
                                sheet14.Cells[j, 2] = new Cell(Convert.ToDouble(data_min.Rows[i]["Ub"]));
                                sheet14.Cells[j, 3] = new Cell(Convert.ToDouble(data_min.Rows[i]["Uc"]));
                                // Only the currents are multiplied by ktt, so a stored 2.5 with
                                // KTT 40 becomes 100. The voltages are copied as stored. ktt comes
                                // from the first data_10m row in the interval, not from data_min.
                                sheet14.Cells[j, 4] = new Cell(Convert.ToDouble(data_min.Rows[i]["Ia"]) * ktt);
                                sheet14.Cells[j, 5] = new Cell(Convert.ToDouble(data_min.Rows[i]["Ib"]) * ktt);
                                sheet14.Cells[j, 6] = new Cell(Convert.ToDouble(data_min.Rows[i]["Ic"]) * ktt);
                                j++;
                            }
                        }
                        for(int i = sheet14.Cells.FirstColIndex; i <= sheet14.Cells.LastColIndex; i++)
                        {
                            sheet14.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet14);
                    }

                    //Лист 15
                    if (excelForm.parameters[14])
                    {
                        // This sheet writes one total P column and one total Q column, copied from
                        // data_min's P and Q fields without further arithmetic.
                        Worksheet sheet15 = new Worksheet("Минутные значения P и Q");
                        sheet15.Cells[0, 0] = new Cell("Дата/время");
                        if (shema)
                        {
                            sheet15.Cells[0, 1] = new Cell("Pa+Pb+Pc, Вт");
                            sheet15.Cells[0, 2] = new Cell("Qa+Qb+Qc, вар");
                        }
                        else
                        {
                            sheet15.Cells[0, 1] = new Cell("Pab+Pbc+Pca, Вт");
                            sheet15.Cells[0, 2] = new Cell("Qab+Qbc+Qca, вар");
                        }
                        int j = 1;
                        for (int i = 0; i < data_min.Rows.Count; i++)
                        {
                            if (Convert.ToDateTime(data_min.Rows[i][1]) >= d1 && Convert.ToDateTime(data_min.Rows[i][1]) <= d2)
                            {
                                sheet15.Cells[j, 0] = new Cell(data_min.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                // No ktt scaling is applied here, unlike the minute currents on
                                // the previous sheet.
                                sheet15.Cells[j, 1] = new Cell(Convert.ToDouble(data_min.Rows[i]["P"]));
                                sheet15.Cells[j, 2] = new Cell(Convert.ToDouble(data_min.Rows[i]["Q"])); 
                                j++;
                            }
                        }
                        for (int i = sheet15.Cells.FirstColIndex; i <= sheet15.Cells.LastColIndex; i++)
                        {
                            sheet15.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet15);
                    }

                    //Лист 16 
                    if (excelForm.parameters[15])
                    {
                        // This sheet copies the per-phase PsA..QsC fields from data_anpar in P, Q
                        // pairs, with the same layout as the computed power sheets.
                        Worksheet sheet16 = new Worksheet("Мощн. с учетом искажений");
                        sheet16.Cells[0, 0] = new Cell("Дата/время");
                        if (shema)
                        {
                            sheet16.Cells[0, 1] = new Cell("P (фаза А), Вт");
                            sheet16.Cells[0, 2] = new Cell("Q (фаза А), вар");
                            sheet16.Cells[0, 3] = new Cell("P (фаза B), Вт");
                            sheet16.Cells[0, 4] = new Cell("Q (фаза B), вар");
                            sheet16.Cells[0, 5] = new Cell("P (фаза C), Вт");
                            sheet16.Cells[0, 6] = new Cell("Q (фаза C), вар");
                        }
                        else
                        {
                            sheet16.Cells[0, 1] = new Cell("P (фаза АB), Вт");
                            sheet16.Cells[0, 2] = new Cell("Q (фаза АB), вар");
                            sheet16.Cells[0, 3] = new Cell("P (фаза BC), Вт");
                            sheet16.Cells[0, 4] = new Cell("Q (фаза BC), вар");
                            sheet16.Cells[0, 5] = new Cell("P (фаза CA), Вт");
                            sheet16.Cells[0, 6] = new Cell("Q (фаза CA), вар");
                        }

                        int j = 1;
                        for (int i = 0; i < data_anpar.Rows.Count; i++)
                        {
                               
                            if (Convert.ToDateTime(data_anpar.Rows[i][1]) >= d1 && Convert.ToDateTime(data_anpar.Rows[i][1]) <= d2)
                            {
                                
                                sheet16.Cells[j, 0] = new Cell(data_anpar.Rows[i]["date_time"], @"DD\.MM\.YYYY HH:MM");

                                sheet16.Cells[j, 1] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["PsA"]));
                                sheet16.Cells[j, 2] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["QsA"]));
                                sheet16.Cells[j, 3] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["PsB"]));
                                sheet16.Cells[j, 4] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["QsB"]));
                                sheet16.Cells[j, 5] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["PsC"]));
                                sheet16.Cells[j, 6] = new Cell(Convert.ToDouble(data_anpar.Rows[i]["QsC"]));
                                j++;
                            }
                        }
                        // Width 4000 applies to all seven used columns.
                        for (int i = sheet16.Cells.FirstColIndex; i <= sheet16.Cells.LastColIndex; i++)
                        {
                            sheet16.Cells.ColumnWidth[0, (ushort)i] = 4000;
                        }
                        workbook.Worksheets.Add(sheet16);
                    }


                    //Последний лист
                    Worksheet sheet100 = new Worksheet(" ");
                    // The filler sheet is appended on every export, so the workbook holds at least
                    // one sheet even when no parameter is ticked. It gets a single space in column
                    // 0 of rows 0..199.
                    for (int i = 0; i < 200; i++)
                    {
                        sheet100.Cells[i, 0] = new Cell(" ");
                    }
                    // It is added last, after all the selected data sheets.
                    workbook.Worksheets.Add(sheet100);

                    // The cursor returns to normal before the save dialog, so the user chooses the
                    // file with the usual pointer.
                    this.Cursor = Cursors.Default;
                    //Сохраняем
                    SaveFileDialog sf = new SaveFileDialog(); //Диалоговое окно для выбора файла
                    // The filter shows only .xls files, the format this workbook object writes.
                    sf.Filter = "Excel files (*.xls) | *.xls"; // Фильтр выбора файлов 
                    // Cancelling the dialog drops the finished workbook; nothing is written and
                    // the handler ends.
                    if (sf.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // The whole workbook is written in this single call. Any exception it
                            // raises is shown as its message and the handler returns, leaving no
                            // saved file behind.
                            workbook.Save(sf.FileName);
                        }
                        catch (Exception er)
                        {
                            MessageBox.Show(er.Message);
                        }
                    }
                }
            }
        }
    }
}

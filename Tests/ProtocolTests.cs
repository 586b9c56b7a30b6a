/*
 * Builds measurement protocols from imported archives and checks the report text: its parameters,
 * the verdict strings and the rows of its data sets. Protocol queues one action that fills the
 * wordForm dialog, clicks the menu item, and then reads ReportText from the last open window
 * titled "Протокол измерений". Param, Lines and Rows parse that text. A parameter line is two
 * spaces, the name, " = " and the value; a data-set row is an indent, "[k] " and "field=value"
 * pairs joined by "; ". Several tests write their own files or edit the database so that a value
 * falls below, between or above the normal and maximum limits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace Keeper.Tests
{
    /// <summary>Протокол измерений: «Создать протокол» → wordForm → ReportForm (CalcResults, temp_rasch_prot) → Report</summary>
    public class ProtocolTests : AppTest
    {
        /// <summary>
        /// wordForm: архив, номер 1, «разбить по суткам», верхние границы отклонения напряжения (норм., пред.), «Принять»;
        /// возвращает текст открытого окна «Протокол измерений»
        /// </summary>
        string Protocol(int archive, bool byDays, string dgnv1, string dgnv2, Action<Form> fill = null)
        {
            // Menu returns after this dialog has closed, and the report window is looked up at
            // that point.
            OnDialogs(f =>
            {
                Control<ComboBox>(f, "cmb_period").SelectedIndex = archive;
                Control<NumericUpDown>(f, "nompr_nud").Value = 1;
                Control<CheckBox>(f, "razb_chb").Checked = byDays;
                Control<TextBox>(f, "dgnv1_txt").Text = dgnv1;
                Control<TextBox>(f, "dgnv2_txt").Text = dgnv2;
                // fill runs just before the accept click, so it can read or override any field set
                // above.
                fill?.Invoke(f);
                Control<Button>(f, "agree_button").PerformClick();
            });
            Menu("Создать протокол");
            // Last is used because report windows from earlier calls in the same test stay open
            // until Dispose.
            Form report = Application.OpenForms.Cast<Form>().Last(f => f.Text == "Протокол измерений");
            return Control<ReportViewer>(report, "reportViewer1").ReportText;
        }

        static string Param(string text, string name)
        {
            // Cuts off the indent, the name and " = ", that is name.Length + 5 characters. For "
            // nompr = 1" that is 10 characters, which leaves "1".
            return Lines(text).Single(l => l.StartsWith("  " + name + " = ")).Substring(name.Length + 5);
        }

        static string[] Lines(string text)
        {
            // Lines are split on CRLF only.
            return text.Split(new[] { "\r\n" }, StringSplitOptions.None);
        }

        /// <summary>строки набора данных с отступом indent: "[k] A=1; B=2" → {A:1, B:2}</summary>
        static List<Dictionary<string, string>> Rows(IEnumerable<string> lines, string indent)
        {
            // Only lines starting with exactly this indent followed by "[" match; deeper lines
            // have more spaces before "[". So "  " selects the periods and eight spaces select the
            // harmonics. Only the text between the first and second '=' is kept, and a field name
            // repeated within one row throws.
            return lines.Where(l => l.StartsWith(indent + "[")).Select(l => l.Substring(l.IndexOf("] ") + 2)
                .Split(new[] { "; " }, StringSplitOptions.None).Select(f => f.Split('=')).ToDictionary(f => f[0], f => f[1])).ToList();
        }

        [Fact]
        public void Protocol_split_by_days_shows_header_verdicts_periods_and_harmonics()
        {
            Imported();
            object[] offered = null;
            // Archive 1, split by days, with a normal bound of 5 % and a maximum of 10 % for
            // voltage deviation.
            string text = Protocol(1, true, "5", "10", f =>
            {
                offered = Control<ComboBox>(f, "cmb_period").Items.Cast<object>().ToArray();
                Control<TextBox>(f, "orgkr_txt").Text = "ЭТЛ";
                Control<TextBox>(f, "zakname_txt").Text = "Заказчик";
            });
            // The archive combo box offers the same texts as the root nodes of the tree, in the
            // same order.
            Assert.Equal(Get<TreeView>("treeView1").Nodes.Cast<TreeNode>().Select(n => n.Text), offered);

            Assert.Equal("1", Param(text, "nompr"));
            Assert.Equal("ЭТЛ", Param(text, "orgkr"));
            Assert.Equal("Заказчик", Param(text, "zakname"));
            Assert.Equal("16.01.2024 0:00:00", Param(text, "perizm_start").Trim());
            Assert.Equal("5", Param(text, "devNumber"));
            //звезда, частота 50,02/49,98 Гц, Ku 5 % ≤ 8 %, 3-я гармоника 5 % в пределах нормы
            foreach (string verdict in new[] { "dU_Result", "dF_Result", "kU_Result", "kUn_Result", "k2_Result", "k0_Result" })
                Assert.Equal("Соответствует", Param(text, verdict));

            string[] lines = Lines(text);
            var periods = Rows(lines, "  ");
            // Archive 1 runs from 16.01 to 18.01, so splitting by days gives two periods, numbered
            // 1 and 2.
            Assert.Equal(2, periods.Count);
            Assert.Equal(new[] { "16.01.2024 0:00:00", "17.01.2024 0:00:00" }, periods.Select(p => p["DateBegin"]));
            Assert.Equal(new[] { "17.01.2024 0:00:00", "18.01.2024 0:00:00" }, periods.Select(p => p["DateEnd"]));
            Assert.Equal(new[] { "1", "2" }, periods.Select(p => p["AppNum"]));
            Assert.All(periods, p => Assert.Equal("5", p["KUav"]));
            Assert.All(periods, p => Assert.Equal("0", p["Uav"]));

            //вложенный отчет каждого периода: гармоники 2…40, 3-я 5 % во всех фазах, нормы 5 и 7,5 %
            int second = Array.FindIndex(lines, l => l.StartsWith("  [2] "));
            // Lines before the second period's row belong to the first period's nested report; the
            // rest belong to the second.
            foreach (var harm in new[] { Rows(lines.Take(second), "        "), Rows(lines.Skip(second), "        ") })
            {
                Assert.Equal(Enumerable.Range(2, 39).Select(n => n.ToString()), harm.Select(h => h["n"]));
                // The list starts at harmonic 2, so harm[1] is harmonic 3.
                var h3 = harm[1];
                Assert.Equal(new[] { "5", "5", "5", "0", "0", "5", "7,5" },
                    new[] { h3["KnAv"], h3["KnBv"], h3["KnCv"], h3["KnAT1"], h3["KnAT2"], h3["KnNorm"], h3["KnPred"] });
            }
        }

        [Fact]
        public void Voltage_6_percent_above_nominal_is_inside_between_or_above_the_limits_of_the_dialog()
        {
            Start();
            AddDevice(0, 5, Answer(DialogResult.OK));
            // Phase A voltage is set to 1.06·Unom in the sample records.
            ImFile f = Sample.File(ua: Sample.Unom * 1.06);
            Sample.Interval(f, new DateTime(2024, 1, 17, 16, 0, 0), Sample.Freq2, 1, Sample.Unom);//последняя запись второго архива — номинальная
            f.Save(Path.Combine(dir, "5.IM2"));
            Import(Path.Combine(dir, "5.IM2"));
            // Against 10/20 the 6 % stays below both bounds. Against 5/10 it lies between them for
            // the whole time (the T1 shares become 100). Against 2/4 it moves to Uavv with UaT2 at
            // 100, and the verdict turns to not conforming.
            var cases = new[]
            {//норм., пред.: U1v, U1T1, Uav, UaT1, Uavv, UaT2, вывод
                new[] { "10", "20", "6", "0", "6", "0", "0", "0", "Соответствует" },
                new[] { "5", "10", "6", "100", "6", "100", "0", "0", "Соответствует" },
                new[] { "2", "4", "0", "0", "0", "0", "6", "100", "Не соответствует" },
            };
            foreach (string[] c in cases)
            {
                string text = Protocol(0, false, c[0], c[1]);
                // Archive 0 without splitting gives a single data-set row.
                var p = Rows(Lines(text), "  ").Single();
                Assert.Equal(c.Skip(2), new[] { p["U1v"], p["U1T1"], p["Uav"], p["UaT1"], p["Uavv"], p["UaT2"], Param(text, "dU_Result") });
            }
            Assert.Equal("6", Rows(Lines(Protocol(1, false, "5", "10")), "  ").Single()["U1v"]);//наибольшее за все записи периода
        }

        [Fact]
        public void Protocol_split_by_days_keeps_the_last_part_of_a_day()
        {
            Start();
            AddDevice(0, 5, Answer(DialogResult.OK));
            // The added record at 17.01 18:00 ends archive 1, so the second day period ends at
            // 18:00 rather than at midnight.
            Sample.File(stop: false).Add(ImFile.Osn, new DateTime(2024, 1, 17, 18, 0, 0), 3, 3, 0, 0, 0).Save(Path.Combine(dir, "5.IM2"));
            Import(Path.Combine(dir, "5.IM2"));
            var periods = Rows(Lines(Protocol(1, true, "5", "10")), "  ");
            Assert.Equal(new[] { "17.01.2024 0:00:00", "17.01.2024 18:00:00" }, periods.Select(p => p["DateEnd"]));
            Assert.Equal("5", periods[1]["KUav"]);//запись 17.01 12:00
        }

        [Fact]
        public void A_harmonic_above_its_maximum_in_one_interval_of_fourteen_does_not_conform()
        {
            Start();
            AddDevice(0, 5, Answer(DialogResult.OK));
            ImFile f = Sample.File();
            for (int h = 1; h <= 12; h++)//3-я гармоника 8 % > 7,5 % в 1 из 14 интервалов второго архива (7 % времени)
                Sample.Interval(f, new DateTime(2024, 1, 16, 12, 0, 0).AddHours(h), Sample.Freq1, 1, Sample.Ua, h == 1 ? 0.08 : Sample.Harm3);
            f.Save(Path.Combine(dir, "5.IM2"));
            Import(Path.Combine(dir, "5.IM2"));
            // Fourteen intervals: the sample's records at 16.01 12:00 and 17.01 12:00 plus the
            // twelve hourly ones from 13:00 written above. Only the first of the added records has
            // 8 %.
            Assert.Equal("Не соответствует", Param(Protocol(1, false, "5", "10"), "kUn_Result"));
        }

        [Fact]
        public void Unbalance_of_exactly_4_percent_lies_between_the_normal_and_the_maximum_limit()
        {
            Imported();
            // The form is closed before the database is edited directly, and Start then creates a
            // new form.
            form.Close();
            var db = new SqlCeConnection("Data Source=" + dir + "\\DataBase.sdf");
            db.Open();
            // Both unbalance factors are set to exactly 4 in every analysed row.
            new SqlCeCommand { Connection = db, CommandText = "UPDATE dbAn_par SET K2u = 4, K0u = 4" }.ExecuteNonQuery();
            db.Close();
            Start();//программа снова читает базу
            string text = Protocol(1, false, "5", "10");
            var p = Rows(Lines(text), "  ").Single();
            // 4 counts as above the normal bound (share 100) and not above the maximum (share 0),
            // yet the k2 verdict is still "Не соответствует".
            Assert.Equal(new[] { "4", "100", "0", "0", "4", "100", "0", "0" },
                new[] { p["K2v"], p["K2T1"], p["K2vv"], p["K2T2"], p["K0v"], p["K0T1"], p["K0vv"], p["K0T2"] });
            Assert.Equal("Не соответствует", Param(text, "k2_Result"));
        }

        [Fact]
        public void An_archive_without_records_gets_no_verdicts_and_one_without_frequency_no_frequency_verdict()
        {
            ImFile f = Sample.File();
            f.Add(ImFile.Osn, new DateTime(2024, 1, 18, 1, 0, 0), 3, 2, 0, 0, 0);//архив 01:00–01:05 без 10-минутных записей
            f.Add(ImFile.Osn, new DateTime(2024, 1, 18, 1, 5, 0), 3, 3, 0, 0, 0);
            f.Add(ImFile.Osn, new DateTime(2024, 1, 18, 2, 0, 0), 3, 2, 0, 0, 0);//архив с одной записью, где частота 0
            // This ten-minute record has frequency 0.
            Sample.Interval(f, new DateTime(2024, 1, 18, 2, 10, 0), 0, 1, Sample.Ua);
            f.Add(ImFile.Osn, new DateTime(2024, 1, 18, 2, 20, 0), 3, 3, 0, 0, 0);
            Imported(file: f);
            // Archive 2 is the one without ten-minute records, and each of its verdicts reads
            // "Отсутствует".
            string text = Protocol(2, false, "5", "10");
            foreach (string verdict in new[] { "dU_Result", "dF_Result", "kU_Result", "kUn_Result", "k2_Result", "k0_Result" })
                Assert.Equal("Отсутствует", Param(text, verdict));
            // Archive 3 holds the single record with frequency 0: voltage still conforms, but the
            // frequency verdict reads "Отсутствует".
            text = Protocol(3, false, "5", "10");
            Assert.Equal(new[] { "Соответствует", "Отсутствует" }, new[] { Param(text, "dU_Result"), Param(text, "dF_Result") });
        }
    }
}

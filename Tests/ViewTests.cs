using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

namespace Keeper.Tests
{
    /// <summary>Просмотр архива: второй список (вид данных), третий (параметр), узел архива или записи</summary>
    public class ViewTests : AppTest
    {
        TreeNode Archive(int i)
        {
            return Get<TreeView>("treeView1").Nodes[i];
        }

        ListView List(int k)
        {
            return Get<ListView>("listView" + k);
        }

        /// <summary>выбор вида данных и узла дерева, как пользователем; графики перед этим очищаются</summary>
        void Show(int kind, TreeNode node)
        {
            for (int k = 1; k <= 3; k++) Get<ZedGraphControl>("zedGraphControl" + k).GraphPane.CurveList.Clear();
            Get<TreeView>("treeView1").SelectedNode = Archive(0);
            Get<ToolStripComboBox>("toolStripComboBox2").SelectedIndex = kind;
            Get<TreeView>("treeView1").SelectedNode = node ?? Archive(0);
        }

        /// <summary>строки с графиком, где есть точки, среди видимых строк label/list/график</summary>
        int[] Drawn()
        {
            return new[] { 1, 2, 3 }.Where(k => Get<SplitContainer>("splitContainer" + (k + 1)).Visible
                && Get<ZedGraphControl>("zedGraphControl" + k).GraphPane.CurveList.Any(c => c.Points.Any(p => p.Y != PointPair.Missing))).ToArray();
        }

        string Cell(int list, int row, int col)
        {
            return List(list).Items[row].SubItems[col].Text;
        }

        /// <summary>каждый параметр третьего списка для архива и для его записи показывает список и график</summary>
        void AllParameters(int count)
        {
            ToolStripComboBox parameters = Get<ToolStripComboBox>("toolStripComboBox3");
            foreach (TreeNode node in new[] { Archive(0), Archive(0).Nodes[1] })
            {
                Show(0, node);
                Assert.Equal(count, parameters.Items.Count);
                foreach (int p in Enumerable.Range(1, count - 1).Concat(new[] { 0 }))//выбор каждого, 0 уже выбран
                {
                    for (int k = 1; k <= 3; k++) Get<ZedGraphControl>("zedGraphControl" + k).GraphPane.CurveList.Clear();
                    parameters.SelectedIndex = p;
                    if (parameters.Text == "Энергия") continue;//вид прячет все строки
                    if (parameters.Text != "Фазовый угол сдвига") Assert.True(Drawn().Length > 0, parameters.Text);//углы — только список
                    Assert.True(List(1).Items.Count > 0, parameters.Text);
                }
            }
        }

        [Fact]
        public void Ten_minute_data_of_KE02_show_each_parameter_and_the_buttons_step_through_them()
        {
            Imported();
            AllParameters(21);
            Show(0, null);
            ToolStripComboBox parameters = Get<ToolStripComboBox>("toolStripComboBox3");
            parameters.SelectedIndex = 0;
            Assert.Equal(new[] { "100,0", "0,0" }, new[] { 4, 3 }.Select(c => Cell(1, 0, c)));//50,02 Гц: 50..50,2
            Assert.Equal("100,0", Cell(1, 1, 3));//49,98 Гц: 49,8..50
            Get<ToolStrip>("toolStrip1").Items["toolStripButton5"].PerformClick();
            Get<ToolStrip>("toolStrip1").Items["toolStripButton5"].PerformClick();
            Get<ToolStrip>("toolStrip1").Items["toolStripButton5"].PerformClick();
            Get<ToolStrip>("toolStrip1").Items["toolStripButton5"].PerformClick();
            Get<ToolStrip>("toolStrip1").Items["toolStripButton4"].PerformClick();
            Assert.Equal("Положительные отклонения напряжения", parameters.Text);
            parameters.SelectedIndex = 4;
            Assert.Equal("220,00", Cell(1, 0, 1));
        }

        GraphPane Pane(int k)
        {
            return Get<ZedGraphControl>("zedGraphControl" + k).GraphPane;
        }

        [Fact]
        public void Neutral_curves_of_KE02_lie_with_the_phases_and_a_record_draws_its_own_chart()
        {
            Imported();
            ToolStripComboBox parameters = Get<ToolStripComboBox>("toolStripComboBox3");
            Show(0, null);
            foreach (var p in new[] { Tuple.Create(4, "Un, B"), Tuple.Create(7, "Фаза N"), Tuple.Create(16, "Фаза N"), Tuple.Create(17, "Фаза N") })
            {
                parameters.SelectedIndex = p.Item1;
                Assert.Equal(AxisType.Date, Pane(1).XAxis.Type);
                Assert.Equal(2, Pane(1).CurveList.Single(c => c.Label.Text == p.Item2).Points.Count);
            }
            Show(0, Archive(0).Nodes[1]);
            parameters.SelectedIndex = 8;//мощности одной записи — одна точка
            Assert.Equal(1, Pane(1).CurveList[0].Points.Count);
            parameters.SelectedIndex = 18;
            Assert.Equal("Ku n-й гарм составляющей", Pane(1).Title.Text);
            parameters.SelectedIndex = 19;
            Assert.Equal("Ki n-й гарм составляющей", Pane(1).Title.Text);
        }

        [Fact]
        public void Single_phase_current_distortion_of_KE03_draws_one_record()
        {
            Imported(0, 1);
            Show(0, Archive(1).Nodes[1]);
            Get<ToolStripComboBox>("toolStripComboBox3").SelectedIndex = 17;
            Assert.Equal(1, Pane(1).CurveList[0].Points.Count);
        }

        [Fact]
        public void Delta_scheme_of_KE03_shows_line_values_and_the_two_wattmeter_power()
        {
            Imported(2, 1);
            ToolStripComboBox parameters = Get<ToolStripComboBox>("toolStripComboBox3");
            Show(0, null);
            parameters.SelectedIndex = 16;
            Assert.Equal(new[] { "Дата/время", "Ku AB", "Ku BC", "Ku CA" }, List(1).Columns.Cast<ColumnHeader>().Select(c => c.Text));
            parameters.SelectedIndex = 8;//P = Uab·Ia + Ucb·Ic: 2·(220·5·cos 30°)·КТТ = 19052,56 и 5,5 от 3-й гармоники
            Assert.Equal("19058,06", Cell(1, 0, 1));
            Show(0, Archive(0).Nodes[0]);
            parameters.SelectedIndex = 18;
            Assert.Equal(new[] { "№ гарм. сост.", "Knu AB", "Knu BC", "Knu CA" }, List(1).Columns.Cast<ColumnHeader>().Select(c => c.Text));
        }

        [Fact]
        public void Ten_minute_data_of_KE05_show_its_seven_parameters()
        {
            Start();
            AddDevice(3, 5, Answer(DialogResult.OK));
            Sample.File().Save(Path.Combine(dir, "5.IM5"));
            Import(Path.Combine(dir, "5.IM5"));
            AllParameters(7);
        }

        [Fact]
        public void An_archive_without_a_stop_event_shows_its_records()
        {
            Start();
            AddDevice(0, 5, Answer(DialogResult.OK));
            Sample.File(stop: false).Save(Path.Combine(dir, "5.IM2"));
            Import(Path.Combine(dir, "5.IM2"));
            Assert.Equal("16.01.2024 0:00:00 -", Archive(1).Text);
            Show(0, Archive(1));
            Assert.Equal(new[] { 2, 2 }, new[] { Archive(1).Nodes.Count, List(1).Items.Count });
        }

        [Fact]
        public void A_record_with_the_meter_off_shows_no_frequency_shares()
        {
            Imported(file: Sample.MeterOff());
            Show(0, Archive(1));
            Assert.Equal(new[] { "", "", "", "", "", "" }, Enumerable.Range(1, 6).Select(c => Cell(1, 2, c)));
            Show(0, Archive(1).Nodes[2]);
            Assert.Equal(new[] { "", "", "", "", "", "" }, Enumerable.Range(1, 6).Select(c => Cell(1, 0, c)));
        }

        [Fact]
        public void Minute_data_show_voltages_currents_and_powers()
        {
            Imported();
            Show(1, null);
            Assert.Equal(new[] { "221,00", "222,00" }, new[] { 0, 1 }.Select(r => Cell(1, r, 1)));
            Assert.Equal(new[] { 1, 2, 3 }, Drawn());
        }

        [Fact]
        public void Dips_show_the_event_list_and_one_dip_of_3000_samples()
        {
            Imported();
            Show(2, null);
            Assert.Equal(new[] { "15.01.2024 10:15:00", "Провал Фаза B", "70" }, new[] { 0, 1, 2 }.Select(c => Cell(1, 0, c)));
            Show(2, Archive(0).Nodes[0]);
            Assert.Equal(3000, List(1).Items.Count);
            Assert.Equal(new[] { "150,00", "179,99" }, new[] { 0, 2999 }.Select(r => Cell(1, r, 2)));
            Assert.Equal(new[] { 1, 2 }, Drawn());
        }

        [Fact]
        public void Impulses_show_the_event_list_and_the_samples_of_one_impulse()
        {
            Imported();
            Show(3, null);
            Assert.Equal("Импульс", Cell(1, 0, 1));
            Show(3, Archive(0).Nodes[0]);
            Assert.Equal(50, List(1).Items.Count);
            Assert.Equal("147,00", Cell(1, 49, 3));
            Assert.Equal(new[] { 1 }, Drawn());
            Show(3, Archive(0).Nodes[1]);
            Assert.Equal(new[] { 10, -9.0 }, new[] { List(1).Items.Count, Get<ZedGraphControl>("zedGraphControl1").GraphPane.CurveList[0].Points[9].Y });
        }

        [Fact]
        public void Oscillograms_list_the_records_and_show_the_samples_of_one()
        {
            Imported();
            Show(4, null);
            Assert.Equal(new[] { "15.01.2024 10:17:00", "15.01.2024 10:19:00" }, Archive(0).Nodes.Cast<TreeNode>().Select(n => n.Text));
            Show(4, Archive(0).Nodes[0]);
            Assert.Equal(100, List(1).Items.Count);
            Assert.Equal(new[] { "201,00", "4,00" }, new[] { Cell(1, 99, 1), Cell(2, 0, 1) });
            Assert.Equal(new[] { 1, 2 }, Drawn());
            Show(4, Archive(0).Nodes[1]);
            Assert.Equal(new[] { 20, 20 }, new[] { List(1).Items.Count, List(2).Items.Count });
        }

        [Fact]
        public void Flicker_shows_Pst_and_Plt_in_their_own_lists_and_charts()
        {
            Imported();
            Show(5, null);
            Assert.Equal(new[] { "0,5", "0,7" }, new[] { 1, 3 }.Select(c => Cell(1, 0, c)));
            Assert.Equal(new[] { 2, 2 }, new[] { List(1).Items.Count, List(2).Items.Count });
            Assert.Equal("1,25", Cell(2, 0, 3));
            Assert.Equal(new[] { 1, 2 }, Drawn());
        }

        [Fact]
        public void Events_list_start_power_off_reboot_and_stop()
        {
            Imported();
            Show(6, null);
            Assert.Equal(new[] { "Начало измерения", "Выключение", "Перезагрузка", "Окончание измерения" },
                List(1).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        }

        [Fact]
        public void Measurement_settings_show_the_archive_settings_record()
        {
            Imported();
            Get<TreeView>("treeView1").SelectedNode = Archive(0);
            Get<ContextMenuStrip>("Menu_param_node").Items[0].PerformClick();
            Form izm = Application.OpenForms.Cast<Form>().Single(f => f.Name == "Izm_data");
            Assert.Equal(new[] { "Звезда", "10", "90 %", "110 %", "5 A", "3 раз(а)" },
                new[] { "sh_lbl", "ktt_lbl", "prov_down_lbl", "prov_up_lbl", "osc_I_lbl", "imp_lbl" }.Select(n => Control<System.Windows.Forms.Label>(izm, n).Text));
            izm.Close();
        }

        [Fact]
        public void Measurement_settings_without_a_record_warn_and_a_later_record_is_shown()
        {
            Start();
            AddDevice(0, 5, Answer(DialogResult.OK));
            ImFile f = new ImFile().Add(ImFile.Osn, Sample.T0, 3, 2, 0, 0, 0);//начало, запись, окончание; уставок нет
            Sample.Interval(f, Sample.T0.AddMinutes(10), Sample.Freq1, 1, Sample.Ua);
            f.Add(ImFile.Osn, Sample.T0.AddMinutes(30), 3, 3, 0, 0, 0).Save(Path.Combine(dir, "5.IM2"));
            Import(Path.Combine(dir, "5.IM2"));
            Get<TreeView>("treeView1").SelectedNode = Archive(0);
            var boxes = OnDialogs(Answer(DialogResult.OK));
            Get<ContextMenuStrip>("Menu_param_node").Items[0].PerformClick();
            Assert.Equal(new[] { "Внимание!" }, boxes);
            new ImFile().Add(ImFile.Osn, Sample.T0.AddMinutes(5), 4, 10, 20, 5, 90, 110, 3, 2, 50, -Sample.KTT, 7).Save(Path.Combine(dir, "5.IM2"));
            Import(Path.Combine(dir, "5.IM2"));
            Get<TreeView>("treeView1").SelectedNode = Archive(0);
            Get<ContextMenuStrip>("Menu_param_node").Items[0].PerformClick();
            Form izm = Application.OpenForms.Cast<Form>().Single(x => x.Name == "Izm_data");
            Assert.Equal("Треугольник", Control<System.Windows.Forms.Label>(izm, "sh_lbl").Text);
            izm.Close();
        }
    }
}

/*
 * Shows the archive of the main form. When a tree node is selected, the method loads the record
 * tables for the current dbid once, refills the period branches (tnd) for the chosen archive kind,
 * then fills up to three list views and passes the same rows to a Zedgraf_* routine for the chart.
 * toolStripComboBox2 picks the archive kind, and for the ten-minute archive toolStripComboBox3
 * picks the quality indicator. Selecting a branch shows every record under it. Selecting a leaf
 * shows one record, found by matching the leaf's timestamp text against column 1 of a table. State
 * shared with the rest of the form: dataRead, fl_arh_change, work_type, flInStop and the data_*
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using ZedGraph;
using System.Resources;
using System.Data.Odbc;
using Microsoft.Win32;

using ExcelLibrary;
using System.Data.SqlServerCe;

namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Реализует отображение компонентов для работы с архивом
        /// </summary>
        /// <param name="selectednode">Выделенный элемент архива</param>
        private void TreeView_open_show(int selectednode)
        {
            // db holds each SQL text in turn. The same variable is reused for all eight queries
            // below and is not read after the last dt_sel call.
            string db = @"";
            // The instrument combo text is split at spaces and dots into the shared device array.
            // For example, "X 1.2" gives the three parts "X", "1" and "2".
            device = toolStripComboBox1.Text.Split(' ', '.');

            // All eight tables are read only while dataRead is false. After that, every call
            // reuses the cached rows, so a different dbid is picked up only once dataRead has been
            // cleared again.
            if (!dataRead)
            {
                // New empty tables replace the previous ones before loading, so rows of an earlier
                // dbid cannot mix with the new selection. dt_sel fills each table through its ref
                // argument.
                data_10m = new DataTable();
                data_sost = new DataTable();
                data_min = new DataTable();
                data_pp = new DataTable();
                data_imp = new DataTable();
                data_osc = new DataTable();
                data_anpar = new DataTable();
                data_anfur = new DataTable();

                // Every query filters on ins_nom = dbid and sorts by date_time. The display code
                // depends on that order: the records of one period are read as a run of
                // consecutive rows starting at the first matching timestamp.
                db = " SELECT * FROM dbIns_10m WHERE ins_nom = " + dbid.ToString() + " ORDER BY date_time";
                dt_sel(db, ref data_10m);
                // data_anpar is indexed by the same leaf timestamps as data_10m. Most indicators
                // from index 4 on read their values here rather than from the ten-minute table.
                db = " SELECT * FROM dbAn_par WHERE ins_nom = " + dbid.ToString() + " ORDER BY date_time";
                dt_sel(db, ref data_anpar);
                // Harmonic rows are sorted by date_time and then harm_nom, so each record forms a
                // contiguous block in harmonic order. The harmonic views below walk these blocks
                // 40 rows at a time, starting at the row whose harm_nom is 1.
                db = " SELECT * FROM dbAn_kn WHERE ins_nom = " + dbid.ToString() + " ORDER BY date_time, harm_nom ";
                dt_sel(db, ref data_anfur);
                // data_min feeds only archive index 1. Its rows become the leaves of that archive
                // and are read in the same timestamp order.
                db = " SELECT * FROM dbIns_min WHERE ins_nom = " + dbid.ToString() + " ORDER BY date_time";
                dt_sel(db, ref data_min);
                // The table dbIns_pp-osc holds three kinds of sample series, told apart by type: 1
                // goes to data_pp, 0 to data_imp and 2 to data_osc. Sorting by date_time and then
                // nom keeps the samples of one recording consecutive, which the leaf views rely on
                // when reading a run of rows.
                db = " SELECT * FROM [dbIns_pp-osc] WHERE ins_nom = " + dbid.ToString() + " AND type = " + 1 + " ORDER BY date_time, nom";
                dt_sel(db, ref data_pp);
                db = " SELECT * FROM [dbIns_pp-osc] WHERE ins_nom = " + dbid.ToString() + " AND type = " + 0 + " ORDER BY date_time, nom";
                dt_sel(db, ref data_imp);
                db = " SELECT * FROM [dbIns_pp-osc] WHERE ins_nom = " + dbid.ToString() + " AND type = " + 2 + " ORDER BY date_time, nom";
                dt_sel(db, ref data_osc);
                // data_sost holds coded state rows. Column 2 carries the code (0/1 flicker, 2–5
                // log events, 6 impulse, 7/8 overvoltage or dip), as the views for archive indexes
                // 2, 3, 5 and 6 show.
                db = " SELECT * FROM dbIns_sost WHERE ins_nom = " + dbid.ToString() + " ORDER BY date_time ";
                dt_sel(db, ref data_sost);
                // Marks the cache as filled. The tables then stay in memory for every later
                // selection.
                dataRead = true;
            }

            // Progress bar 3 counts the records of the selected branch, starting at 1. Bars 1 and
            // 2 are only reset to their minimum here and are not advanced in this method.
            toolStripProgressBar3.Minimum = 1;
            toolStripProgressBar3.Value = toolStripProgressBar3.Minimum;
            toolStripProgressBar2.Value = toolStripProgressBar2.Minimum;
            toolStripProgressBar1.Value = toolStripProgressBar1.Minimum;

            // Archive index 0 is the ten-minute archive. It is the only kind that uses the second
            // selector, toolStripComboBox3, to choose among quality indicators.
            if (toolStripComboBox2.SelectedIndex == 0)
            {
                // Branches are refilled only when fl_arh_change is set. Clearing the flag first
                // means later selections within the same archive keep the leaves already built
                // instead of scanning data_10m again.
                if (fl_arh_change)
                {
                    fl_arh_change = false;
                    for (int i = 0; i < tnd.Count(); i++) //Очистка каждой ветки дерева
                        tnd[i].Nodes.Clear();
                    // Any exception while building the tree, such as a date that
                    // Convert.ToDateTime cannot parse or a branch text without '-', ends the
                    // filling for all remaining rows. The exception is swallowed without a
                    // message, so the branches filled so far stay as they are.
                    try
                    {
                        foreach (DataRow n in data_10m.Rows) //Добавление в дерево данных из базы данных
                            for (int j = 0; j < tnd.GetLength(0); j++)
                            {
                                // A branch text has the form start-end and is split at '-', so the
                                // dates inside it must not themselves contain '-'. Part 0 is the
                                // start of the period.
                                string date1 = tnd[j].Text.Split('-')[0];
                                string date2 = "";
                                // An empty end means an open period. It closes at the next
                                // branch's start or, for the last branch, at the timestamp of the
                                // final data_10m row; that timestamp is also appended to that
                                // branch's Name.
                                if (tnd[j].Text.Split('-')[1] == "")
                                {
                                    if (j == tnd.GetLength(0) - 1)
                                    {
                                        date2 = data_10m.Rows[data_10m.Rows.Count - 1][1].ToString();
                                        tnd[j].Name += date2;
                                    }
                                    else date2 = tnd[j + 1].Text.Split('-')[0];
                                }
                                else date2 = tnd[j].Text.Split('-')[1];

                                // A row goes into the first branch whose closed range date1..date2
                                // contains its time, and the break stops the search. A row stamped
                                // exactly on a boundary shared by two branches therefore lands
                                // only in the earlier one. Dates are compared as DateTime, so the
                                // text format only has to be parseable.
                                if (Convert.ToDateTime(n[1]) >= Convert.ToDateTime(date1) && Convert.ToDateTime(n[1]) <= Convert.ToDateTime(date2))
                                {
                                    TreeNode tn = new TreeNode();
                                    // The leaf text is the row's own column 1 string. The views
                                    // below find the row again by comparing this text with column
                                    // 1 through ToString, so both sides must produce the same
                                    // format.
                                    tn.Text = n[1].ToString();
                                    tnd[j].Nodes.Add(tn);
                                    tnd[j].ImageIndex = 0;
                                    break;
                                }
                            }
                    }
                    catch { }
                }

                try
                {
                    // The maximum is the number of leaves under the selected branch. If
                    // selectednode is outside tnd, or the branch has no leaves, the exception is
                    // swallowed and the bar keeps its previous range.
                    toolStripProgressBar3.Maximum = tnd[selectednode].GetNodeCount(true);
                    toolStripProgressBar3.Step = 1;
                    toolStripProgressBar3.Value = toolStripProgressBar3.Minimum;
                }
                catch { }

                #region ComboToeAdd

                // The indicator combo is enabled only in this archive. Indexes 1 to 6 disable it,
                // because their layouts do not depend on an indicator.
                toolStripComboBox3.Enabled = true;
                // chg1 is the full list of 21 indicators, chg2 has 16 entries without the current
                // coefficients and current or power harmonics, and chg3 has 7 voltage-only
                // entries. Each list's order defines the SelectedIndex values tested below, so the
                // same index means different indicators for different work_type values.
                string[] chg1 = new string[]{
                        "Отклонение частоты",
                        "Отклонение напряжения",
                        "Отрицательные отклонения напряжения",
                         "Положительные отклонения напряжения",
                         "Напряжения",
                         "Токи",
                         "Фазовый угол сдвига",
                         "Cos Fi",
                         "Мощности",
                        "Энергия",
                         "Коэффициент несимметрии К2 напряжения",
                         "Коэффициент несимметрии К2 тока",
                         "фазовый угол сдвига К2",
                         "Коэффициент несимметрии К0 напряжения",
                         "Коэффициент несимметрии К2 тока",
                         "фазовый угол сдвига К0",
                         "Коэффициент несинусоидальности напряжения",
                         "Коэффициент несинусоидальности тока",
                         "Гармоники напряжения",
                         "Гармоники тока",
                         "Гармоники мощности"};

                string[] chg2 = new string[]{
                        "Отклонение частоты",
                        "Отклонение напряжения",
                        "Отрицательные отклонения напряжения",
                         "Положительные отклонения напряжения",
                         "Напряжения",
                         "Токи",
                         "Фазовый угол сдвига",
                         "Cos Fi",
                         "Мощности",
                        "Энергия",
                         "Коэффициент несимметрии К2 напряжения",
                         "фазовый угол сдвига К2",
                         "Коэффициент несимметрии К0 напряжения",
                         "фазовый угол сдвига К0",
                         "Коэффициент несинусоидальности напряжения",
                         "Гармоники напряжения"};

                string[] chg3 = new string[]{
                        "Отклонение частоты",
                        "Отклонение напряжения",
                        "Отрицательные отклонения напряжения",
                         "Положительные отклонения напряжения",
                         "Напряжения",
                         "Коэффициент несинусоидальности напряжения",
                         "Гармоники напряжения"};

                // Work types 2 and 3 use chg1. It is appended only while the combo holds fewer
                // than 16 items, so an empty combo receives all 21 entries once and later calls
                // leave it unchanged.
                if (work_type == 2 || work_type == 3)
                {
                    if (toolStripComboBox3.Items.Count < chg2.Length)
                    {
                        toolStripComboBox3.Items.AddRange(chg1);
                        // flInStop is true only while SelectedIndex is forced to 0, so any code
                        // that reads the flag can tell this reset apart from a user's choice. The
                        // same bracketing is repeated for chg2 and chg3.
                        flInStop = true;
                        toolStripComboBox3.SelectedIndex = 0;
                        flInStop = false;
                    }
                }
                // Work type 4 uses chg2. The test "more than 16 or fewer than 7 items" is true for
                // an empty combo (0 items) and false when it holds exactly 16 or any count from 7
                // to 16.
                if (work_type == 4)
                {
                    if (toolStripComboBox3.Items.Count > chg2.Length || toolStripComboBox3.Items.Count < chg3.Length)
                    {
                        toolStripComboBox3.Items.AddRange(chg2);
                        flInStop = true;
                        toolStripComboBox3.SelectedIndex = 0;
                        flInStop = false;
                    }
                }
                // Work type 5 uses chg3, added when the combo is empty or holds more than 7 items.
                // With exactly 7 items nothing is added and the current selection is kept.
                if (work_type == 5)
                {
                    if (toolStripComboBox3.Items.Count > chg3.Length || toolStripComboBox3.Items.Count == 0)
                    {
                        toolStripComboBox3.Items.AddRange(chg3);
                        flInStop = true;
                        toolStripComboBox3.SelectedIndex = 0;
                        flInStop = false;
                    }
                }
                #endregion
                #region Отклонение частоты
                // Index 0 is frequency deviation for every work type. Each ten-minute row carries
                // 60 frequency samples in columns 2..61. Each sample is sorted into one of six
                // bands, and each band is reported as a percentage of the valid samples.
                if (toolStripComboBox3.SelectedIndex == 0)
                {
                    // f_cnt holds the band counts of one record and is cleared after each one.
                    // summ accumulates those counts over all records of a branch and is what
                    // Zedgraf_F draws for a branch.
                    int[] f_cnt = new int[6];
                    Array.Clear(f_cnt, 0, 6);

                    int[] summ = new int[6];
                    Array.Clear(summ, 0, 6);

                    // Only the first container is used for frequency. The other two are hidden so
                    // their contents from a previous indicator do not remain visible.
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Отклонение частоты Δf";
                    // Columns are appended, never replaced, so the fixed header positions used
                    // later (Columns[1] to Columns[4]) assume every list view has no columns on
                    // entry.
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("T2min, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T1min, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T0min, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T0max, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T1max, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T2max, %", 70, HorizontalAlignment.Center);

                    // The whole frequency view runs inside a try with an empty catch. A missing
                    // row or a cell that is not a boxed float ends it silently, keeping whatever
                    // items were already added.
                    try
                    {
                        // tnd.Contains(SelectedNode) tells a branch from a leaf. A branch shows
                        // every record under it; a leaf shows only its own record. Every indicator
                        // below repeats this split with the same two lookups.
                        if (tnd.Contains(treeView1.SelectedNode))
                        {
                            // The first leaf of a branch holds the earliest timestamp of its
                            // period. Leaf text contains no '-', so Split('-')[0] returns the
                            // whole text.
                            string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                            int i_in_table = 0;
                            // i_in_table becomes the index of the first row whose column 1 text
                            // equals that timestamp. If no row matches, the counter ends at
                            // Rows.Count and the first row access below throws, which here lands
                            // in the empty catch.
                            foreach (DataRow n in data_10m.Rows)
                            {
                                if (n[1].ToString() == date)
                                    break;
                                i_in_table++;
                            }

                            // The leaves were added in table order, so the branch's records are
                            // rows i_in_table, i_in_table + 1, and so on, one row per leaf. For
                            // example, a first match at row 12 with 6 leaves reads rows 12 to 17.
                            for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                            {
                                // pok counts valid samples. Every sample increments it, and a
                                // sample outside all bands first decrements it, so invalid samples
                                // leave pok unchanged.
                                int pok = 0;
                                for (int p = 0; p < 60; p++)
                                {
                                    // The direct (float) unboxing needs cells stored as float. A
                                    // cell of any other numeric type throws InvalidCastException,
                                    // which ends the view through the outer catch.
                                    float f = (float)data_10m.Rows[i_in_table + j][p + 2];
                                    // Bands are (45, 49.6), [49.6, 49.8), [49.8, 50), [50, 50.2],
                                    // (50.2, 50.4) and above 50.4. Values of 45 or less, and
                                    // exactly 50.4, reach the final else and are not counted.
                                    if (f < 49.6 && f > 45f)
                                        f_cnt[0] += 1;
                                    else if (f >= 49.6 && f < 49.8)
                                        f_cnt[1] += 1;
                                    else if (f >= 49.8 && f < 50f)
                                        f_cnt[2] += 1;
                                    else if (f >= 50f && f <= 50.2)
                                        f_cnt[3] += 1;
                                    else if (f > 50.2 && f < 50.4)
                                        f_cnt[4] += 1;
                                    else if (f > 50.4)
                                        f_cnt[5] += 1;
                                    else pok--;
                                    pok++;
                                }

                                // Each list row is labelled with the record's timestamp from
                                // column 1, the same text the leaf carries.
                                ListViewItem itm = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                                // Each band's count is added to the branch total, then shown as
                                // count / pok × 100 with one decimal. For example, 19 of 57 valid
                                // samples gives 33.3.
                                for (int h = 0; h < 6; h++)
                                {
                                    summ[h] += f_cnt[h];
                                    itm.SubItems.Add(pok == 0 ? "" : string.Format("{0:0.0}", f_cnt[h] * 1d / pok * 100d));//без верных значений частоты долей нет
                                }
                                listView1.Items.Add(itm);
                                // Counts are cleared after each record, so the next record's
                                // shares use only its own 60 samples while summ keeps the running
                                // total.
                                Array.Clear(f_cnt, 0, 6);

                                // One progress step per record, so the bar reaches its maximum
                                // exactly when every leaf of the branch has been listed.
                                toolStripProgressBar3.PerformStep();
                            }
                            // The chart receives the branch totals and the number of records. For
                            // example, 6 records contribute up to 360 samples to summ.
                            Zedgraf_F(summ, tnd[selectednode].GetNodeCount(true));
                        }
                        else
                        {
                            // A leaf's text is a single timestamp, so the lookup below targets
                            // exactly one row of data_10m.
                            string date = treeView1.SelectedNode.Text.Split('-')[0];
                            int i_in_table = 0;
                            foreach (DataRow n in data_10m.Rows)
                            {
                                if (n[1].ToString() == date)
                                    break;
                                i_in_table++;
                            }
                            // Same banding as the branch path, applied to the 60 samples of one
                            // row only.
                            int pok = 0;
                            for (int p = 0; p < 60; p++)
                            {
                                float f = (float)data_10m.Rows[i_in_table][p + 2];
                                if (f < 49.6 && f > 45f)
                                    f_cnt[0] += 1;
                                else if (f >= 49.6 && f < 49.8)
                                    f_cnt[1] += 1;
                                else if (f >= 49.8 && f < 50f)
                                    f_cnt[2] += 1;
                                else if (f >= 50f && f <= 50.2)
                                    f_cnt[3] += 1;
                                else if (f > 50.2 && f < 50.4)
                                    f_cnt[4] += 1;
                                else if (f > 50.4)
                                    f_cnt[5] += 1;
                                else pok--;
                                pok++;
                            }
                            ListViewItem itm = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                            for (int h = 0; h < 6; h++)
                                itm.SubItems.Add(pok == 0 ? "" : string.Format("{0:0.0}", f_cnt[h] * 1d / pok * 100d));
                            listView1.Items.Add(itm);
                            // For a leaf the chart receives that record's own counts and a record
                            // count of 1.
                            Zedgraf_F(f_cnt, 1);
                        }
                    }
                    catch { }
                }
                #endregion

                // Index 1 is voltage deviation for three phases. The fields of phases A, B and C
                // sit in blocks 13 columns apart in data_10m (starting at 62, 75 and 88), so the
                // same offsets plus 13 and 26 recur in every phase-wise view.
                if (toolStripComboBox3.SelectedIndex == 1)
                {
                    // All three containers are shown first; the layout test further down hides B
                    // and C again when column 103 is below 0.5.
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = true;
                    splitContainer4.Visible = true;
                    label1.Text = "Отклонение напряжения ΔU Фаза А";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("ΔUmax A, В", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("ΔUmin A, В", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("ΔUmax A, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("ΔUmin A, %", 70, HorizontalAlignment.Center);
                    label2.Text = "Отклонение напряжения ΔU Фаза B";
                    listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView2.Columns.Add("ΔUmax B, В", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("ΔUmin B, В", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("ΔUmax B, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("ΔUmin B, %", 70, HorizontalAlignment.Center);
                    label3.Text = "Отклонение напряжения ΔU Фаза C";
                    listView3.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView3.Columns.Add("ΔUmax C, В", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("ΔUmin C, В", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("ΔUmax C, %", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("ΔUmin C, %", 70, HorizontalAlignment.Center);

                    // Branch path: every leaf's record is listed in three parallel tables, one per
                    // phase or line pair.
                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_10m.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            // All three items share the record timestamp as their first cell, so
                            // rows at the same position in the three tables belong to the same
                            // record.
                            ListViewItem itm1 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm2 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm3 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());

                            double dU1 = 0, dU2 = 0, dU3 = 0, dU4 = 0, dU5 = 0, dU6 = 0;

                            // Columns 62 and 63 are shown as stored, with two decimals. The next
                            // two cells show the same values as percentages.
                            itm1.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][62]));
                            itm1.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][63]));

                            // Percent is value / column 104 × 100; for example, 11.5 and 230 give
                            // 5.00. The division is in double, so a zero in column 104 yields
                            // Infinity or NaN in the cell instead of an exception.
                            dU1 = Convert.ToDouble(data_10m.Rows[i_in_table + j][62]) / Convert.ToDouble(data_10m.Rows[i_in_table + j][104]) * 100;
                            dU2 = Convert.ToDouble(data_10m.Rows[i_in_table + j][63]) / Convert.ToDouble(data_10m.Rows[i_in_table + j][104]) * 100;
                            itm1.SubItems.Add(dU1.ToString("0.00"));
                            itm1.SubItems.Add(dU2.ToString("0.00"));

                            // Phase B uses columns 75 and 76, which are the phase A offsets plus
                            // 13, with the same percentage rule.
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][75]));
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][76]));

                            dU3 = Convert.ToDouble(data_10m.Rows[i_in_table + j][75]) / Convert.ToDouble(data_10m.Rows[i_in_table + j][104]) * 100;
                            dU4 = Convert.ToDouble(data_10m.Rows[i_in_table + j][76]) / Convert.ToDouble(data_10m.Rows[i_in_table + j][104]) * 100;

                            itm2.SubItems.Add(dU3.ToString("0.00"));
                            itm2.SubItems.Add(dU4.ToString("0.00"));

                            // Phase C uses columns 88 and 89, which are the phase A offsets plus
                            // 26.
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][88]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][89]));

                            dU5 = Convert.ToDouble(data_10m.Rows[i_in_table + j][88]) / Convert.ToDouble(data_10m.Rows[i_in_table + j][104]) * 100;
                            dU6 = Convert.ToDouble(data_10m.Rows[i_in_table + j][89]) / Convert.ToDouble(data_10m.Rows[i_in_table + j][104]) * 100;

                            itm3.SubItems.Add(dU5.ToString("0.00"));
                            itm3.SubItems.Add(dU6.ToString("0.00"));

                            listView1.Items.Add(itm1);
                            listView2.Items.Add(itm2);
                            listView3.Items.Add(itm3);
                            toolStripProgressBar3.PerformStep();
                        }

                        // Column 103 of the first record picks the layout. Below 0.5 only the
                        // first table and its chart stay. Between 0.5 and 1.5 three phase tables
                        // are kept. Between 1.5 and 2.5 they are relabelled as line pairs AB, BC
                        // and CA. Exactly 0.5 or 1.5, or 2.5 and above, match no test, so no chart
                        // is drawn.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            // Zedgraf_dU's first argument is 1 for both phase layouts and 2 for
                            // the line-pair layout. The rows passed (start index and count) are
                            // the same in all cases.
                            Zedgraf_dU(1, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                        {
                            Zedgraf_dU(1, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            // Only the label and header texts change. The values already listed
                            // came from the same phase A, B and C blocks, which this layout
                            // presents as AB, BC and CA.
                            label1.Text = "Отклонение напряжения ΔU Фаза АB";
                            listView1.Columns[1].Text = "ΔUmax AB, В";
                            listView1.Columns[2].Text = "ΔUmin AB, В";
                            listView1.Columns[3].Text = "ΔUmax AB, %";
                            listView1.Columns[4].Text = "ΔUmin AB, %";
                            label2.Text = "Отклонение напряжения ΔU Фаза BC";
                            listView2.Columns[1].Text = "ΔUmax BC, В";
                            listView2.Columns[2].Text = "ΔUmin BC, В";
                            listView2.Columns[3].Text = "ΔUmax BC, %";
                            listView2.Columns[4].Text = "ΔUmin BC, %";
                            label3.Text = "Отклонение напряжения ΔU Фаза CA";
                            listView3.Columns[1].Text = "ΔUmax CA, В";
                            listView3.Columns[2].Text = "ΔUmin CA, В";
                            listView3.Columns[3].Text = "ΔUmax CA, %";
                            listView3.Columns[4].Text = "ΔUmin CA, %";
                            Zedgraf_dU(2, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                    }
                    else
                    {
                        // Leaf path: the same lookup and fill for one record. No progress step is
                        // taken, and each chart call passes a count of 1.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_10m.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm1 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        ListViewItem itm2 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        ListViewItem itm3 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());

                        double dU1 = 0, dU2 = 0, dU3 = 0, dU4 = 0, dU5 = 0, dU6 = 0;

                        itm1.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][62]));
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][63]));
                        dU1 = Convert.ToDouble(data_10m.Rows[i_in_table][62]) / Convert.ToDouble(data_10m.Rows[i_in_table][104]) * 100;
                        dU2 = Convert.ToDouble(data_10m.Rows[i_in_table][63]) / Convert.ToDouble(data_10m.Rows[i_in_table][104]) * 100;
                        itm1.SubItems.Add(dU1.ToString("0.00"));
                        itm1.SubItems.Add(dU2.ToString("0.00"));

                        itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][75]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][76]));
                        dU3 = Convert.ToDouble(data_10m.Rows[i_in_table][75]) / Convert.ToDouble(data_10m.Rows[i_in_table][104]) * 100;
                        dU4 = Convert.ToDouble(data_10m.Rows[i_in_table][76]) / Convert.ToDouble(data_10m.Rows[i_in_table][104]) * 100;
                        itm2.SubItems.Add(dU3.ToString("0.00"));
                        itm2.SubItems.Add(dU4.ToString("0.00"));

                        itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][88]));
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][89]));
                        dU5 = Convert.ToDouble(data_10m.Rows[i_in_table][88]) / Convert.ToDouble(data_10m.Rows[i_in_table][104]) * 100;
                        dU6 = Convert.ToDouble(data_10m.Rows[i_in_table][89]) / Convert.ToDouble(data_10m.Rows[i_in_table][104]) * 100;
                        itm3.SubItems.Add(dU5.ToString("0.00"));
                        itm3.SubItems.Add(dU6.ToString("0.00"));

                        listView1.Items.Add(itm1);
                        listView2.Items.Add(itm2);
                        listView3.Items.Add(itm3);

                        // The same column-103 bands as the branch path decide the layout, tested
                        // on the single row found.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_dU(1, data_10m, i_in_table, 1);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                        {
                            Zedgraf_dU(1, data_10m, i_in_table, 1);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            label1.Text = "Отклонение напряжения ΔU Фаза АB";
                            listView1.Columns[1].Text = "ΔUmax AB, В";
                            listView1.Columns[2].Text = "ΔUmin AB, В";
                            listView1.Columns[3].Text = "ΔUmax AB, %";
                            listView1.Columns[4].Text = "ΔUmin AB, %";
                            label2.Text = "Отклонение напряжения ΔU Фаза BC";
                            listView2.Columns[1].Text = "ΔUmax BC, В";
                            listView2.Columns[2].Text = "ΔUmin BC, В";
                            listView2.Columns[3].Text = "ΔUmax BC, %";
                            listView2.Columns[4].Text = "ΔUmin BC, %";
                            label3.Text = "Отклонение напряжения ΔU Фаза CA";
                            listView3.Columns[1].Text = "ΔUmax CA, В";
                            listView3.Columns[2].Text = "ΔUmin CA, В";
                            listView3.Columns[3].Text = "ΔUmax CA, %";
                            listView3.Columns[4].Text = "ΔUmin CA, %";
                            Zedgraf_dU(2, data_10m, i_in_table, 1);
                        }
                    }
                }
                // Index 2 is negative deviation δU(-). The first value cell shows UminA, UminB or
                // UminC only when it is below zero and "0" otherwise, followed by three stored
                // fields of the phase block.
                if (toolStripComboBox3.SelectedIndex == 2)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = true;
                    splitContainer4.Visible = true;
                    label1.Text = "Отрицательное отклонение напряжения δU(-) Фаза А";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("δU(-) max A, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("δU(-) ср A, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T1(-) A, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T2(-) A, %", 70, HorizontalAlignment.Center);

                    label2.Text = "Отрицательное отклонение напряжения δU(-) Фаза B";
                    listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView2.Columns.Add("δU(-) max B, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("δU(-) ср B, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("T1(-) B, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("T2(-) B, %", 70, HorizontalAlignment.Center);

                    label3.Text = "Отрицательное отклонение напряжения δU(-) Фаза C";
                    listView3.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView3.Columns.Add("δU(-) max C, %", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("δU(-) ср C, %", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("T1(-) C, %", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("T2(-) C, %", 70, HorizontalAlignment.Center);

                    // Branch path: one row per leaf in each of the three tables, with the same
                    // start lookup as the other ten-minute indicators.
                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_10m.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm2 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm3 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());

                            // UminA is read by column name while the other fields use fixed
                            // indexes. A table without that column throws ArgumentException here,
                            // and this block has no catch.
                            if (Convert.ToDouble(data_10m.Rows[i_in_table + j]["UminA"]) < 0)
                                itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j]["UminA"]));
                            else itm.SubItems.Add("0");
                            // Phase A columns 65, 69 and 67 feed the mean, T1 and T2 headers in
                            // that order. Phases B and C use the same offsets plus 13 and 26.
                            itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][65]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][69]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][67]));

                            if (Convert.ToDouble(data_10m.Rows[i_in_table + j]["UminB"]) < 0)
                                itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j]["UminB"]));
                            else itm2.SubItems.Add("0");
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][78]));
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][82]));
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][80]));

                            if (Convert.ToDouble(data_10m.Rows[i_in_table + j]["UminC"]) < 0)
                                itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j]["UminC"]));
                            else itm3.SubItems.Add("0");
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][91]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][95]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][93]));

                            listView1.Items.Add(itm);
                            listView2.Items.Add(itm2);
                            listView3.Items.Add(itm3);

                            toolStripProgressBar3.PerformStep();
                        }

                        // Same layout choice by column 103 as the deviation view; Zedgraf_dU_minus
                        // draws the chart.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_dU_minus(1, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                        {
                            Zedgraf_dU_minus(1, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            // The line-pair headers keep the same column count, so indexes 1 to 4
                            // stay valid and the values already added line up with the new titles.
                            label1.Text = "Отрицательное отклонение напряжения δU(-) Фаза АB";
                            listView1.Columns[1].Text = "δU(-) max AB, %";
                            listView1.Columns[2].Text = "δU(-) ср AB, %";
                            listView1.Columns[3].Text = "T1(-) AB, %";
                            listView1.Columns[4].Text = "T2(-) AB, %";
                            label2.Text = "Отрицательное отклонение напряжения δU(-) Фаза BC";
                            listView2.Columns[1].Text = "δU(-) max BC, %";
                            listView2.Columns[2].Text = "δU(-) ср BC, %";
                            listView2.Columns[3].Text = "T1(-) BC, %";
                            listView2.Columns[4].Text = "T2(-) BC, %";
                            label3.Text = "Отрицательное отклонение напряжения δU(-) Фаза CA";
                            listView3.Columns[1].Text = "δU(-) max CA, %";
                            listView3.Columns[2].Text = "δU(-) ср CA, %";
                            listView3.Columns[3].Text = "T1(-) CA, %";
                            listView3.Columns[4].Text = "T2(-) CA, %";
                            Zedgraf_dU_minus(2, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                    }
                    else
                    {
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_10m.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        // Leaf path: one record, using the same name-based minima and fixed
                        // offsets as the branch path.
                        ListViewItem itm = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        ListViewItem itm2 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        ListViewItem itm3 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());

                        if (Convert.ToDouble(data_10m.Rows[i_in_table]["UminA"]) < 0)
                            itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table]["UminA"]));
                        else itm.SubItems.Add("0");
                        itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][65]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][69]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][67]));

                        if (Convert.ToDouble(data_10m.Rows[i_in_table]["UminB"]) < 0)
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table]["UminB"]));
                        else itm2.SubItems.Add("0");
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][78]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][82]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][80]));

                        if (Convert.ToDouble(data_10m.Rows[i_in_table]["UminC"]) < 0)
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table]["UminC"]));
                        else itm3.SubItems.Add("0");
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][91]));
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][95]));
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][93]));

                        listView1.Items.Add(itm);
                        listView2.Items.Add(itm2);
                        listView3.Items.Add(itm3);

                        // Same three bands decide visibility and the Zedgraf_dU_minus mode, with a
                        // count of 1.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_dU_minus(1, data_10m, i_in_table, 1);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                        {
                            Zedgraf_dU_minus(1, data_10m, i_in_table, 1);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            label1.Text = "Отрицательное отклонение напряжения δU(-) Фаза АB";
                            listView1.Columns[1].Text = "δU(-) max AB, %";
                            listView1.Columns[2].Text = "δU(-) ср AB, %";
                            listView1.Columns[3].Text = "T1(-) AB, %";
                            listView1.Columns[4].Text = "T2(-) AB, %";
                            label2.Text = "Отрицательное отклонение напряжения δU(-) Фаза BC";
                            listView2.Columns[1].Text = "δU(-) max BC, %";
                            listView2.Columns[2].Text = "δU(-) ср BC, %";
                            listView2.Columns[3].Text = "T1(-) BC, %";
                            listView2.Columns[4].Text = "T2(-) BC, %";
                            label3.Text = "Отрицательное отклонение напряжения δU(-) Фаза CA";
                            listView3.Columns[1].Text = "δU(-) max CA, %";
                            listView3.Columns[2].Text = "δU(-) ср CA, %";
                            listView3.Columns[3].Text = "T1(-) CA, %";
                            listView3.Columns[4].Text = "T2(-) CA, %";
                            Zedgraf_dU_minus(2, data_10m, i_in_table, 1);
                        }
                    }
                }
                // Index 3 is positive deviation δU(+), the mirror of the negative view. UmaxA,
                // UmaxB and UmaxC are shown only when above zero, and columns 64, 68 and 66 (plus
                // 13 per phase) fill the remaining cells.
                if (toolStripComboBox3.SelectedIndex == 3)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = true;
                    splitContainer4.Visible = true;
                    label1.Text = "Положительное отклонение напряжения δU(+) Фаза А";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("δU(+) max A, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("δU(+) ср A, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T1(+) A, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("T2(+) A, %", 70, HorizontalAlignment.Center);
                    label2.Text = "Положительное отклонение напряжения δU(+) Фаза B";
                    listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView2.Columns.Add("δU(+) max B, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("δU(+) ср B, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("T1(+) B, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("T2(+) B, %", 70, HorizontalAlignment.Center);
                    label3.Text = "Положительное отклонение напряжения δU(+) Фаза C";
                    listView3.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView3.Columns.Add("δU(+) max C, %", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("δU(+) ср C, %", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("T1(+) C, %", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("T2(+) C, %", 70, HorizontalAlignment.Center);

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_10m.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }

                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm2 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm3 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            // Zero or negative maxima are printed as the plain text "0", without
                            // decimals, unlike the formatted positive values.
                            if (Convert.ToDouble(data_10m.Rows[i_in_table + j]["UmaxA"]) > 0)
                                itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j]["UmaxA"]));
                            else itm.SubItems.Add("0");
                            itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][64]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][68]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][66]));
                            if (Convert.ToDouble(data_10m.Rows[i_in_table + j]["UmaxB"]) > 0)
                                itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j]["UmaxB"]));
                            else itm2.SubItems.Add("0");
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][77]));
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][81]));
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][79]));
                            if (Convert.ToDouble(data_10m.Rows[i_in_table + j]["UmaxC"]) > 0)
                                itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j]["UmaxC"]));
                            else itm3.SubItems.Add("0");
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][90]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][94]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table + j][92]));
                            listView1.Items.Add(itm);
                            listView2.Items.Add(itm2);
                            listView3.Items.Add(itm3);
                            toolStripProgressBar3.PerformStep();
                        }

                        // Same layout bands as the other deviation views; Zedgraf_dU_plus draws
                        // the chart.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_dU_plus(1, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                        {
                            Zedgraf_dU_plus(1, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            label1.Text = "Положительное отклонение напряжения δU(+) Фаза АB";
                            listView1.Columns[1].Text = "δU(+) max AB, %";
                            listView1.Columns[2].Text = "δU(+) ср AB, %";
                            listView1.Columns[3].Text = "T1(+) AB, %";
                            listView1.Columns[4].Text = "T2(+) AB, %";
                            label2.Text = "Положительное отклонение напряжения δU(+) Фаза BC";
                            listView2.Columns[1].Text = "δU(+) max BC, %";
                            listView2.Columns[2].Text = "δU(+) ср BC, %";
                            listView2.Columns[3].Text = "T1(+) BC, %";
                            listView2.Columns[4].Text = "T2(+) BC, %";
                            label3.Text = "Положительное отклонение напряжения δU(+) Фаза CA";
                            listView3.Columns[1].Text = "δU(+) max CA, %";
                            listView3.Columns[2].Text = "δU(+) ср CA, %";
                            listView3.Columns[3].Text = "T1(+) CA, %";
                            listView3.Columns[4].Text = "T2(+) CA, %";
                            Zedgraf_dU_plus(2, data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                    }
                    else
                    {
                        // Leaf path: one record with the same column map and a chart count of 1.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_10m.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        ListViewItem itm2 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        ListViewItem itm3 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        if (Convert.ToDouble(data_10m.Rows[i_in_table]["UmaxA"]) > 0)
                            itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table]["UmaxA"]));
                        else itm.SubItems.Add("0");
                        itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][64]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][68]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][66]));
                        if (Convert.ToDouble(data_10m.Rows[i_in_table]["UmaxB"]) > 0)
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table]["UmaxB"]));
                        else itm2.SubItems.Add("0");
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][77]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][81]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][79]));
                        if (Convert.ToDouble(data_10m.Rows[i_in_table]["UmaxC"]) > 0)
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table]["UmaxC"]));
                        else itm3.SubItems.Add("0");
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][90]));
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][94]));
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_10m.Rows[i_in_table][92]));
                        listView1.Items.Add(itm);
                        listView2.Items.Add(itm2);
                        listView3.Items.Add(itm3);

                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_dU_plus(1, data_10m, i_in_table, 1);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                        {
                            Zedgraf_dU_plus(1, data_10m, i_in_table, 1);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            label1.Text = "Положительное отклонение напряжения δU(+) Фаза АB";
                            listView1.Columns[1].Text = "δU(+) max AB, %";
                            listView1.Columns[2].Text = "δU(+) ср AB, %";
                            listView1.Columns[3].Text = "T1(+) AB, %";
                            listView1.Columns[4].Text = "T2(+) AB, %";
                            label2.Text = "Положительное отклонение напряжения δU(+) Фаза BC";
                            listView2.Columns[1].Text = "δU(+) max BC, %";
                            listView2.Columns[2].Text = "δU(+) ср BC, %";
                            listView2.Columns[3].Text = "T1(+) BC, %";
                            listView2.Columns[4].Text = "T2(+) BC, %";
                            label3.Text = "Положительное отклонение напряжения δU(+) Фаза CA";
                            listView3.Columns[1].Text = "δU(+) max CA, %";
                            listView3.Columns[2].Text = "δU(+) ср CA, %";
                            listView3.Columns[3].Text = "T1(+) CA, %";
                            listView3.Columns[4].Text = "T2(+) CA, %";
                            Zedgraf_dU_plus(2, data_10m, i_in_table, 1);
                        }
                    }
                }
                // Index 4 is voltages from data_anpar columns 44–46, plus column 47 as a fourth
                // value when work_type is 2. Only the first container is used.
                if (toolStripComboBox3.SelectedIndex == 4)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Напряжение U";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("U A, В", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("U B, В", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("U C, В", 70, HorizontalAlignment.Center);
                    if (work_type == 2)
                        listView1.Columns.Add("U N, В", 70, HorizontalAlignment.Center);

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        // This lookup uses an indexed loop and leaves i_in_table at 0 when no row
                        // matches. The foreach lookups elsewhere end at Rows.Count in that case.
                        for (int j = 0; j < data_anpar.Rows.Count; j++)
                        {
                            if (data_anpar.Rows[j][1].ToString() == date)
                            {
                                i_in_table = j;
                                break;
                            }
                        }
                        // Rows are read from data_anpar starting at the matched index, one per
                        // leaf, in the same timestamp order as the tree.
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][44]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][45]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][46]));
                            if (work_type == 2)
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][47]));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }
                        // Below 0.5 the B and C columns are removed. Disposing a ColumnHeader
                        // removes it from its ListView, so disposing index 2 twice drops what were
                        // columns 2 and 3.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            listView1.Columns[1].Text = "U A, В";
                            listView1.Columns[2].Dispose();
                            listView1.Columns[2].Dispose();
                            // The last Zedgraf_U argument carries the layout: 0, 1 or 2 for the
                            // three bands of column 103.
                            Zedgraf_U(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true), 0);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                            Zedgraf_U(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true), 1);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            // The line-pair layout renames the three value columns. For work_type
                            // 2 it also removes the N column, so the header count shrinks by one.
                            listView1.Columns[1].Text = "U AB, В";
                            listView1.Columns[2].Text = "U BC, В";
                            listView1.Columns[3].Text = "U CA, В";
                            if (work_type == 2)
                                listView1.Columns[4].Dispose();
                            Zedgraf_U(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true), 2);
                        }
                    }
                    else
                    {
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        // Leaf path: the row is located by a foreach, so a missing timestamp
                        // leaves the index at Rows.Count.
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][44]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][45]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][46]));
                        if (work_type == 2)
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][47]));
                        listView1.Items.Add(itm);
                        // Same bands and chart modes as the branch path, with a count of 1.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            listView1.Columns[1].Text = "U A, В";
                            listView1.Columns[2].Dispose();
                            listView1.Columns[2].Dispose();
                            Zedgraf_U(data_anpar, i_in_table, 1, 0);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                            Zedgraf_U(data_anpar, i_in_table, 1, 1);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            listView1.Columns[1].Text = "U AB, В";
                            listView1.Columns[2].Text = "U BC, В";
                            listView1.Columns[3].Text = "U CA, В";
                            if (work_type == 2)
                                listView1.Columns[4].Dispose();
                            Zedgraf_U(data_anpar, i_in_table, 1, 2);
                        }
                    }
                }
                // Indexes 5 to 10 mean current-related items only in chg1 and chg2. chg3 has other
                // indicators at 5 and 6, so work_type 5 is excluded here and reaches those later
                // through its own conditions.
                if (work_type != 5 && toolStripComboBox3.SelectedIndex == 5)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = true;
                    splitContainer4.Visible = true;
                    label1.Text = "Ток I Фаза А";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Imax A, А", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Imin A, А", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Iср A, А", 70, HorizontalAlignment.Center);
                    label2.Text = "Ток I Фаза B";
                    listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView2.Columns.Add("Imax B, А", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Imin B, А", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Iср B, А", 70, HorizontalAlignment.Center);
                    label3.Text = "Ток I Фаза C";
                    listView3.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView3.Columns.Add("Imax C, А", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("Imin C, А", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("Iср C, А", 70, HorizontalAlignment.Center);

                    // Branch path: three tables of maxima, minima and means of current per phase.
                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_10m.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm1 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm2 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm3 = new ListViewItem(data_10m.Rows[i_in_table + j][1].ToString());
                            // Each current is the stored value times |KTT|; for example, 2.5 with
                            // KTT −40 gives 100.00. Phase A uses columns 70–72 (max, min, mean),
                            // phase B 83–85 and phase C 96–98.
                            itm1.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][70]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            itm1.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][71]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            itm1.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][72]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            itm2.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][83]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            itm2.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][84]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            itm2.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][85]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            itm3.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][96]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            itm3.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][97]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            itm3.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table + j][98]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table + j]["KTT"]))).ToString("0.00"));
                            listView1.Items.Add(itm1);
                            listView2.Items.Add(itm2);
                            listView3.Items.Add(itm3);
                            toolStripProgressBar3.PerformStep();
                        }

                        // Both branches of this test draw the same chart. The test only decides
                        // whether the B and C containers are hidden.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_I(data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        else
                            Zedgraf_I(data_10m, i_in_table, tnd[selectednode].GetNodeCount(true));
                    }
                    else
                    {
                        // Leaf path: one record, with the same KTT scaling and column map.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_10m.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm1 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        ListViewItem itm2 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        ListViewItem itm3 = new ListViewItem(data_10m.Rows[i_in_table][1].ToString());
                        itm1.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][70]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        itm1.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][71]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        itm1.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][72]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        itm2.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][83]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        itm2.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][84]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        itm2.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][85]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        itm3.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][96]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        itm3.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][97]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        itm3.SubItems.Add((Convert.ToDouble(data_10m.Rows[i_in_table][98]) * Math.Abs(Convert.ToDouble(data_10m.Rows[i_in_table]["KTT"]))).ToString("0.00"));
                        listView1.Items.Add(itm1);
                        listView2.Items.Add(itm2);
                        listView3.Items.Add(itm3);

                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_I(data_10m, i_in_table, 1);
                        }
                        else
                            Zedgraf_I(data_10m, i_in_table, 1);
                    }
                }
                // Index 8 is power per phase from data_anpar: columns 32–34 hold P, 36–38 Q and
                // 40–42 S for phases A, B and C, matching the headers.
                if (work_type != 5 && toolStripComboBox3.SelectedIndex == 8)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = true;
                    splitContainer4.Visible = true;
                    label1.Text = "Мощность Фаза А";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("P, Вт", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Q, вар", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("S, ВА", 70, HorizontalAlignment.Center);
                    label2.Text = "Мощность Фаза B";
                    listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView2.Columns.Add("P, Вт", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Q, вар", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("S, ВА", 70, HorizontalAlignment.Center);
                    label3.Text = "Мощность Фаза C";
                    listView3.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView3.Columns.Add("P, Вт", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("Q, вар", 70, HorizontalAlignment.Center);
                    listView3.Columns.Add("S, ВА", 70, HorizontalAlignment.Center);

                    // Branch path: three tables of P, Q and S, one row per leaf.
                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm1 = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm2 = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            ListViewItem itm3 = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            itm1.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][32]));
                            itm1.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][36]));
                            itm1.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][40]));
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][33]));
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][37]));
                            itm2.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][41]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][34]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][38]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][42]));
                            listView1.Items.Add(itm1);
                            listView2.Items.Add(itm2);
                            listView3.Items.Add(itm3);
                            toolStripProgressBar3.PerformStep();
                        }
                        // Below 0.5, and between 1.5 and 2.5, only the first container stays; the
                        // latter also retitles it as total power. Only these two bands and the
                        // 0.5–1.5 band call Zedgraf_P.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_P(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            label1.Text = "Мощность суммарная";
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_P(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                        {
                            Zedgraf_P(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                    }
                    else
                    {
                        // Leaf path: the same three tables for one record, with the same three
                        // bands deciding the chart.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm1 = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        ListViewItem itm2 = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        ListViewItem itm3 = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][32]));
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][36]));
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][40]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][33]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][37]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][41]));
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][34]));
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][38]));
                        itm3.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][42]));
                        listView1.Items.Add(itm1);
                        listView2.Items.Add(itm2);
                        listView3.Items.Add(itm3);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_P(data_anpar, i_in_table, 1);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            label1.Text = "Мощность суммарная";
                            splitContainer3.Visible = false;
                            splitContainer4.Visible = false;
                            Zedgraf_P(data_anpar, i_in_table, 1);
                        }
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 1.5)
                        {
                            Zedgraf_P(data_anpar, i_in_table, 1);
                        }
                    }
                }
                // Index 7 is cos φ from data_anpar columns 68–70, plus column 71 when work_type is
                // 2.
                if (work_type != 5 && toolStripComboBox3.SelectedIndex == 7)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Cos(φ)";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Cos(φ), A", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Cos(φ), B", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Cos(φ), C", 70, HorizontalAlignment.Center);
                    if (work_type == 2)
                        listView1.Columns.Add("Cos(φ), N", 70, HorizontalAlignment.Center);

                    // Branch path: one row per leaf, then the layout decides between hiding,
                    // trimming or charting.
                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][68]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][69]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][70]));
                            if (work_type == 2)
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][71]));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }
                        // The line-pair layout hides the whole first container. The single-phase
                        // layout keeps the table but drops the B and C columns (and N for
                        // work_type 2, which has moved to index 2) without a chart. Only the
                        // remaining case calls Zedgraf_Cos.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            splitContainer2.Visible = false;
                        }
                        else if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            listView1.Columns[2].Dispose();
                            listView1.Columns[2].Dispose();
                            if (work_type == 2)
                                listView1.Columns[2].Dispose();
                        }
                        else
                        {
                            Zedgraf_Cos(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                    }
                    else
                    {
                        // Leaf path: one record with the same columns.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][68]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][69]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][70]));
                        if (work_type == 2)
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][71]));
                        listView1.Items.Add(itm);
                        // For a leaf, both the line-pair and single-phase layouts hide the table
                        // container; any other value draws the chart with a count of 1.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5 || Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            splitContainer2.Visible = false;
                        }
                        else
                        {
                            Zedgraf_Cos(data_anpar, i_in_table, 1);
                        }
                    }
                }
                // Index 6 is phase shift. Each cell pairs two radian columns converted to degrees
                // and joined as "first/second"; for example, 0.5236 rad gives 30.00.
                if (work_type != 5 && toolStripComboBox3.SelectedIndex == 6)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Фазовый угол сдвига U/I";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза A/A", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза B/B", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза C/C", 70, HorizontalAlignment.Center);
                    if (work_type == 2)
                        listView1.Columns.Add("Cos(φ), N", 70, HorizontalAlignment.Center);

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }

                        // Branch path: one row per leaf, no chart for this indicator.
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            // Phase A pairs columns 60 and 64, B pairs 61 and 65, C pairs 62 and
                            // 66, and N pairs 63 and 67. Multiplying by 180/π turns radians into
                            // degrees.
                            itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table + j][60]) * 180 / Math.PI).ToString("0.00") + "/" + (Convert.ToDouble(data_anpar.Rows[i_in_table + j][64]) * 180 / Math.PI).ToString("0.00"));
                            itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table + j][61]) * 180 / Math.PI).ToString("0.00") + "/" + (Convert.ToDouble(data_anpar.Rows[i_in_table + j][65]) * 180 / Math.PI).ToString("0.00"));
                            itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table + j][62]) * 180 / Math.PI).ToString("0.00") + "/" + (Convert.ToDouble(data_anpar.Rows[i_in_table + j][66]) * 180 / Math.PI).ToString("0.00"));
                            if (work_type == 2)
                                itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table + j][63]) * 180 / Math.PI).ToString("0.00") + "/" + (Convert.ToDouble(data_anpar.Rows[i_in_table + j][67]) * 180 / Math.PI).ToString("0.00"));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }
                        // Only the headers change for the line-pair layout, plus removal of the
                        // fourth column for work_type 2.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            listView1.Columns[1].Text = "Фаза AB/A";
                            listView1.Columns[2].Text = "Фаза BC/B";
                            listView1.Columns[3].Text = "Фаза CA/C";
                            if (work_type == 2)
                                listView1.Columns[4].Dispose();
                        }
                    }
                    else
                    {
                        // Leaf path: the same paired degree values for one record.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table][60]) * 180 / Math.PI).ToString("0.00") + "/" + (Convert.ToDouble(data_anpar.Rows[i_in_table][64]) * 180 / Math.PI).ToString("0.00"));
                        itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table][61]) * 180 / Math.PI).ToString("0.00") + "/" + (Convert.ToDouble(data_anpar.Rows[i_in_table][65]) * 180 / Math.PI).ToString("0.00"));
                        itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table][62]) * 180 / Math.PI).ToString("0.00") + "/" + (Convert.ToDouble(data_anpar.Rows[i_in_table][66]) * 180 / Math.PI).ToString("0.00"));
                        if (work_type == 2)
                            itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table][63]) * 180 / Math.PI).ToString("0.00") + "/" + (Convert.ToDouble(data_anpar.Rows[i_in_table][67]) * 180 / Math.PI).ToString("0.00"));
                        listView1.Items.Add(itm);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            listView1.Columns[1].Text = "Фаза AB/A";
                            listView1.Columns[2].Text = "Фаза BC/B";
                            listView1.Columns[3].Text = "Фаза CA/C";
                            if (work_type == 2)
                                listView1.Columns[4].Dispose();
                        }
                    }
                }
                // Index 9 is energy. All three containers are hidden and the label is set, and
                // only a branch selection enters the loop below.
                if (work_type != 5 && toolStripComboBox3.SelectedIndex == 9)
                {
                    splitContainer2.Visible = false;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Энергия";

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        double P = 0, Q = 0;
                        // j steps by 40 from the start index. P and Q each add PA+PB+PC and
                        // QA+QB+QC divided by 6 from data_anfur; for example, phase values of 600,
                        // 600 and 600 add 300.
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j += 40)
                        {
                            P += (Convert.ToDouble(data_anfur.Rows[i_in_table + j]["PA"])) / 6 + (Convert.ToDouble(data_anfur.Rows[i_in_table + j]["PB"])) / 6 + (Convert.ToDouble(data_anfur.Rows[i_in_table + j]["PC"])) / 6;
                            Q += (Convert.ToDouble(data_anfur.Rows[i_in_table + j]["QA"])) / 6 + (Convert.ToDouble(data_anfur.Rows[i_in_table + j]["QB"])) / 6 + (Convert.ToDouble(data_anfur.Rows[i_in_table + j]["QC"])) / 6;
                        }
                    }
                }
                // Index 10 is negative-sequence unbalance: K2U comes from data_anpar column 10 and
                // K2I from column 12.
                if (work_type != 5 && toolStripComboBox3.SelectedIndex == 10)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Коэффициент несимметрии по обратной последовательности";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("K2U", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("K2I", 70, HorizontalAlignment.Center);

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        // Branch path: one row per leaf, one progress step per record.
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][10]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][12]));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }

                        // Zedgraf_K2 draws the same run of rows shown in the table.
                        Zedgraf_K2(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                    }
                    else
                    {
                        // Leaf path: one record and a chart count of 1.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][10]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][12]));
                        listView1.Items.Add(itm);
                        Zedgraf_K2(data_anpar, i_in_table, 1);
                    }
                }
                // For work types 2 and 3, index 11 lists the same K2U and K2I columns 10 and 12 as
                // index 10.
                if (work_type == 2 || work_type == 3)
                {
                    if (toolStripComboBox3.SelectedIndex == 11)
                    {
                        splitContainer2.Visible = true;
                        splitContainer3.Visible = false;
                        splitContainer4.Visible = false;
                        label1.Text = "Коэффициент несимметрии по обратной последовательности";
                        listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                        listView1.Columns.Add("K2U", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("K2I", 70, HorizontalAlignment.Center);

                        if (tnd.Contains(treeView1.SelectedNode))
                        {
                            string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                            int i_in_table = 0;
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == date)
                                    break;
                                i_in_table++;
                            }
                            for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                            {
                                ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][10]));
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][12]));
                                listView1.Items.Add(itm);
                                toolStripProgressBar3.PerformStep();
                            }

                            Zedgraf_K2(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                        }
                        else
                        {
                            string date = treeView1.SelectedNode.Text.Split('-')[0];
                            int i_in_table = 0;
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == date)
                                    break;
                                i_in_table++;
                            }
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][10]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][12]));
                            listView1.Items.Add(itm);
                            Zedgraf_K2(data_anpar, i_in_table, 1);
                        }
                    }
                }
                // The K2 phase angle is index 12 in chg1 and index 11 in chg2, hence the paired
                // conditions. Column 14 is shown in degrees.
                if ((work_type == 2 || work_type == 3) && toolStripComboBox3.SelectedIndex == 12 || work_type == 4 && toolStripComboBox3.SelectedIndex == 11)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Фазовый угол сдвига K2";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Fi K2, град", 70, HorizontalAlignment.Center);

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        // Branch path: one converted angle per leaf; Zedgraf_K2y then draws the
                        // same rows.
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table + j][14]) * 180 / Math.PI).ToString("0.00"));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }

                        Zedgraf_K2y(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                    }
                    else
                    {
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table][14]) * 180 / Math.PI).ToString("0.00"));
                        listView1.Items.Add(itm);
                        Zedgraf_K2y(data_anpar, i_in_table, 1);
                    }
                }
                // K0 unbalance is index 13 in chg1 and index 12 in chg2. K0U comes from column 11
                // and K0I from column 13. In the line-pair layout the table container is hidden
                // after the chart is drawn.
                if ((work_type == 2 || work_type == 3) && toolStripComboBox3.SelectedIndex == 13 || work_type == 4 && toolStripComboBox3.SelectedIndex == 12)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Коэффициент несимметрии по нулевой последовательности";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("K0U", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("K0I", 70, HorizontalAlignment.Center);

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][11]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][13]));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }

                        // The chart is drawn before the band test, so Zedgraf_K0 runs for every
                        // layout even when the container is then hidden.
                        Zedgraf_K0(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            splitContainer2.Visible = false;
                        }
                    }
                    else
                    {
                        // Leaf path: the same columns and the same hiding rule for one record.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][11]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][13]));
                        listView1.Items.Add(itm);
                        Zedgraf_K0(data_anpar, i_in_table, 1);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            splitContainer2.Visible = false;
                        }
                    }
                }
                // For work types 2 and 3, index 14 lists the same K0 columns 11 and 13 with the
                // same hiding rule.
                if (work_type == 2 || work_type == 3)
                {
                    if (toolStripComboBox3.SelectedIndex == 14)
                    {
                        splitContainer2.Visible = true;
                        splitContainer3.Visible = false;
                        splitContainer4.Visible = false;
                        label1.Text = "Коэффициент несимметрии по нулевой последовательности";
                        listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                        listView1.Columns.Add("K0U", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("K0I", 70, HorizontalAlignment.Center);

                        if (tnd.Contains(treeView1.SelectedNode))
                        {
                            string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                            int i_in_table = 0;
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == date)
                                    break;
                                i_in_table++;
                            }
                            for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                            {
                                ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][11]));
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][13]));
                                listView1.Items.Add(itm);
                                toolStripProgressBar3.PerformStep();
                            }

                            Zedgraf_K0(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));
                            if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                            {
                                splitContainer2.Visible = false;
                            }
                        }
                        else
                        {
                            string date = treeView1.SelectedNode.Text.Split('-')[0];
                            int i_in_table = 0;
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == date)
                                    break;
                                i_in_table++;
                            }
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][11]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][13]));
                            listView1.Items.Add(itm);
                            Zedgraf_K0(data_anpar, i_in_table, 1);
                            if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                            {
                                splitContainer2.Visible = false;
                            }
                        }
                    }
                }
                // The K0 phase angle is index 15 in chg1 and index 13 in chg2. Column 15 is shown
                // in degrees, and Zedgraf_K0y draws it.
                if ((work_type == 2 || work_type == 3) && toolStripComboBox3.SelectedIndex == 15 || work_type == 4 && toolStripComboBox3.SelectedIndex == 13)
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Фазовый угол сдвига K0";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Fi K0, град", 70, HorizontalAlignment.Center);

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table + j][15]) * 180 / Math.PI).ToString("0.00"));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }

                        Zedgraf_K0y(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true));

                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            splitContainer2.Visible = false;
                        }
                    }
                    else
                    {
                        // Leaf path: one angle value and a chart count of 1.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm.SubItems.Add((Convert.ToDouble(data_anpar.Rows[i_in_table][15]) * 180 / Math.PI).ToString("0.00"));
                        listView1.Items.Add(itm);
                        Zedgraf_K0y(data_anpar, i_in_table, 1);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            splitContainer2.Visible = false;
                        }
                    }
                }
                // Voltage distortion Ku is index 16 in chg1, 14 in chg2 and 5 in chg3, so all
                // three lists reach this block. Phase values come from data_anpar columns 2–4, and
                // N from column 8.
                if ((work_type == 2 || work_type == 3) && toolStripComboBox3.SelectedIndex == 16 || (work_type == 4 && toolStripComboBox3.SelectedIndex == 14 || work_type == 5 && toolStripComboBox3.SelectedIndex == 5))
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Коэффициент несинусоидальности напряжения";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Ku A", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Ku B", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Ku C", 70, HorizontalAlignment.Center);
                    if (work_type == 2)
                        listView1.Columns.Add("Ku N", 70, HorizontalAlignment.Center);

                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        // Branch path: one row per leaf, before the layout adjusts columns and
                        // draws the chart.
                        for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                        {
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][2]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][3]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][4]));
                            if (work_type == 2)
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][8]));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }
                        // In the single-phase layout the chart is drawn in mode 0 and the B and C
                        // columns are removed. Any other value draws mode 1, and the line-pair
                        // band additionally renames the headers.
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            Zedgraf_Ku(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true), 0);
                            listView1.Columns[2].Dispose();
                            listView1.Columns[2].Dispose();
                        }
                        else Zedgraf_Ku(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true), 1);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            listView1.Columns[1].Text = "Ku AB";
                            listView1.Columns[2].Text = "Ku BC";
                            listView1.Columns[3].Text = "Ku CA";
                            if (work_type == 2)
                                listView1.Columns[4].Dispose();
                        }
                    }
                    else
                    {
                        // Leaf path: for work_type 2 the single-phase layout also removes the N
                        // column, which has moved to index 2 after two removals.
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0;
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][2]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][3]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][4]));
                        if (work_type == 2)
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][8]));
                        listView1.Items.Add(itm);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                        {
                            Zedgraf_Ku(data_anpar, i_in_table, 1, 0);
                            listView1.Columns[2].Dispose();
                            listView1.Columns[2].Dispose();
                            if (work_type == 2)
                                listView1.Columns[2].Dispose();
                        }
                        else Zedgraf_Ku(data_anpar, i_in_table, 1, 1);
                        if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                        {
                            listView1.Columns[1].Text = "Ku AB";
                            listView1.Columns[2].Text = "Ku BC";
                            listView1.Columns[3].Text = "Ku CA";
                            if (work_type == 2)
                                listView1.Columns[4].Dispose();
                        }
                    }
                }
                // Index 17, for work types 2 and 3, is current distortion Ki from columns 5–7,
                // with N from column 9. The layout rules are the same as for Ku.
                if (work_type == 2 || work_type == 3)
                {
                    if (toolStripComboBox3.SelectedIndex == 17)
                    {
                        splitContainer2.Visible = true;
                        splitContainer3.Visible = false;
                        splitContainer4.Visible = false;
                        label1.Text = "Коэффициент несинусоидальности тока";
                        listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                        listView1.Columns.Add("Ki A", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Ki B", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Ki C", 70, HorizontalAlignment.Center);
                        if (work_type == 2)
                            listView1.Columns.Add("Ki N", 70, HorizontalAlignment.Center);

                        if (tnd.Contains(treeView1.SelectedNode))
                        {
                            string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                            int i_in_table = 0;
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == date)
                                    break;
                                i_in_table++;
                            }
                            for (int j = 0; j < tnd[selectednode].GetNodeCount(true); j++)
                            {
                                ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table + j][1].ToString());
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][5]));
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][6]));
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][7]));
                                if (work_type == 2)
                                    itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table + j][9]));
                                listView1.Items.Add(itm);
                                toolStripProgressBar3.PerformStep();
                            }
                            // Single-phase layout: chart mode 0 and removal of columns B, C and,
                            // for work_type 2, N. Otherwise mode 1.
                            if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                            {
                                Zedgraf_Ki(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true), 0);
                                listView1.Columns[2].Dispose();
                                listView1.Columns[2].Dispose();
                                if (work_type == 2)
                                    listView1.Columns[2].Dispose();
                            }
                            else Zedgraf_Ki(data_anpar, i_in_table, tnd[selectednode].GetNodeCount(true), 1);
                            if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                            {
                                listView1.Columns[1].Text = "Ki AB";
                                listView1.Columns[2].Text = "Ki BC";
                                listView1.Columns[3].Text = "Ki CA";
                                if (work_type == 2)
                                    listView1.Columns[4].Dispose();
                            }
                        }
                        else
                        {
                            // Leaf path: the same Ki columns for one record, with a chart count of
                            // 1.
                            string date = treeView1.SelectedNode.Text.Split('-')[0];
                            int i_in_table = 0;
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == date)
                                    break;
                                i_in_table++;
                            }
                            ListViewItem itm = new ListViewItem(data_anpar.Rows[i_in_table][1].ToString());
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][5]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][6]));
                            itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][7]));
                            if (work_type == 2)
                                itm.SubItems.Add(string.Format("{0:0.00}", data_anpar.Rows[i_in_table][9]));
                            listView1.Items.Add(itm);
                            if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 0.5)
                            {
                                Zedgraf_Ki(data_anpar, i_in_table, 1, 0);
                                listView1.Columns[2].Dispose();
                                listView1.Columns[2].Dispose();
                                if (work_type == 2)
                                    listView1.Columns[2].Dispose();
                            }
                            else Zedgraf_Ki(data_anpar, i_in_table, 1, 1);
                            if (Convert.ToDouble(data_10m.Rows[i_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[i_in_table][103]) < 2.5)
                            {
                                listView1.Columns[1].Text = "Ki AB";
                                listView1.Columns[2].Text = "Ki BC";
                                listView1.Columns[3].Text = "Ki CA";
                                if (work_type == 2)
                                    listView1.Columns[4].Dispose();
                            }
                        }
                    }
                }
                // Voltage harmonics are index 18 in chg1, 15 in chg2 and 6 in chg3. data_anfur
                // rows are used in blocks of 40 per record, one row per harmonic number.
                if ((work_type == 2 || work_type == 3) && toolStripComboBox3.SelectedIndex == 18 || (work_type == 4 && toolStripComboBox3.SelectedIndex == 15 || work_type == 5 && toolStripComboBox3.SelectedIndex == 6))
                {
                    splitContainer2.Visible = true;
                    splitContainer3.Visible = false;
                    splitContainer4.Visible = false;
                    label1.Text = "Коэффициент n-ой гармонической составляющей напряжения";
                    if (tnd.Contains(treeView1.SelectedNode))
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0, j_in_table = 0;
                        // i_in_table is the row with this timestamp whose column 2 equals 1, which
                        // is the start of the record's 40-row block.
                        foreach (DataRow n in data_anfur.Rows)
                        {
                            if (n[1].ToString() == date && Convert.ToInt32(n[2]) == 1)
                                break;
                            i_in_table++;
                        }
                        // j_in_table is the data_anpar row with the same time, compared as
                        // DateTime values. It is then used as the row index into data_10m for the
                        // layout tests.
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            if (Convert.ToDateTime(n[1]) == Convert.ToDateTime(data_anfur.Rows[i_in_table][1]))
                                break;
                            j_in_table++;
                        }

                        // The first column is the harmonic number rather than a timestamp. The
                        // branch view lists harmonics as rows and aggregates over records.
                        listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu max A", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu max B", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu max C", 70, HorizontalAlignment.Center);
                        // The N columns appear only for work_type 2 with column 103 between 0.5
                        // and 1.5. Every later N test repeats this exact condition, so header and
                        // cell counts stay equal.
                        if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                            listView1.Columns.Add("Knu max N", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu ср A", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu ср B", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu ср C", 70, HorizontalAlignment.Center);
                        if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                            listView1.Columns.Add("Knu ср N", 70, HorizontalAlignment.Center);
                        // This test reads the column named Shema with the same 1.5–2.5 band and
                        // renames the six phase headers to line pairs.
                        if (Convert.ToDouble(data_10m.Rows[j_in_table]["Shema"]) > 1.5 && Convert.ToDouble(data_10m.Rows[j_in_table]["Shema"]) < 2.5)
                        {
                            listView1.Columns[1].Text = "Knu max AB";
                            listView1.Columns[2].Text = "Knu max BC";
                            listView1.Columns[3].Text = "Knu max CA";
                            listView1.Columns[4].Text = "Knu ср AB";
                            listView1.Columns[5].Text = "Knu ср BC";
                            listView1.Columns[6].Text = "Knu ср CA";
                        }
                        // datafur rows 0–3 hold per-harmonic maxima for A, B, C and N, and rows
                        // 4–7 hold their sums, later turned into means. Column j is harmonic
                        // number j+1; column 0 is never filled.
                        double[,] datafur = new double[8, 40];
                        for (int i = 0; i < 6; i++)
                            for (int j = 0; j < 40; j++)
                                datafur[i, j] = 0;

                        // Record i's block starts at i_in_table + i×40, so row i_in_table + i×40 +
                        // j is harmonic j+1 of that record. j starts at 1, skipping the first row
                        // of each block. The layout assumes every record has exactly 40 rows.
                        for (int i = 0; i < tnd[selectednode].GetNodeCount(true); i++)
                        {
                            for (int j = 1; j < 40; j++)
                            {
                                // Maxima start from 0, so a harmonic whose values are all zero or
                                // negative reports 0.00.
                                if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][3]) > datafur[0, j])
                                    datafur[0, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][3]);
                                if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][4]) > datafur[1, j])
                                    datafur[1, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][4]);
                                if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][5]) > datafur[2, j])
                                    datafur[2, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][5]);
                                if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5 && Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][18]) > datafur[3, j])
                                    datafur[3, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][18]);
                                // The sums collect every record's value for the mean,
                                // independently of the maxima.
                                datafur[4, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][3]);
                                datafur[5, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][4]);
                                datafur[6, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][5]);
                                if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                    datafur[7, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][18]);
                            }
                            toolStripProgressBar3.PerformStep();
                        }

                        // Sums are divided by the record count. For example, values 1.0, 2.0 and
                        // 3.0 over three records give max 3.00 and mean 2.00. Each row is labelled
                        // i+1, so the table runs from harmonic 2 to 40.
                        for (int i = 1; i < 40; i++)
                        {
                            datafur[4, i] /= tnd[selectednode].GetNodeCount(true);

                            datafur[5, i] /= tnd[selectednode].GetNodeCount(true);

                            datafur[6, i] /= tnd[selectednode].GetNodeCount(true);
                            if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                datafur[7, i] /= tnd[selectednode].GetNodeCount(true);
                            ListViewItem itm = new ListViewItem((i + 1).ToString());
                            itm.SubItems.Add(datafur[0, i].ToString("0.00"));
                            itm.SubItems.Add(datafur[1, i].ToString("0.00"));
                            itm.SubItems.Add(datafur[2, i].ToString("0.00"));
                            if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                itm.SubItems.Add(datafur[3, i].ToString("0.00"));
                            itm.SubItems.Add(datafur[4, i].ToString("0.00"));
                            itm.SubItems.Add(datafur[5, i].ToString("0.00"));
                            itm.SubItems.Add(datafur[6, i].ToString("0.00"));
                            if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                itm.SubItems.Add(datafur[7, i].ToString("0.00"));
                            listView1.Items.Add(itm);
                        }
                        // Mode 1 tells Zedgraf_Knu that datafur holds maxima and means. Mode 2
                        // below passes single-record values in rows 0–3.
                        Zedgraf_Knu(datafur, 1);
                    }

                    else
                    {
                        string date = treeView1.SelectedNode.Text.Split('-')[0];
                        int i_in_table = 0, j_in_table = 0;
                        foreach (DataRow n in data_anfur.Rows)
                        {
                            if (n[1].ToString() == date && Convert.ToInt32(n[2]) == 1)
                                break;
                            i_in_table++;
                        }
                        foreach (DataRow n in data_anpar.Rows)
                        {
                            // In this leaf path the data_anpar match compares timestamp strings
                            // instead of DateTime values.
                            if (n[1].ToString() == data_anfur.Rows[i_in_table][1].ToString())
                                break;
                            j_in_table++;
                        }
                        listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu A", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu B", 70, HorizontalAlignment.Center);
                        listView1.Columns.Add("Knu C", 70, HorizontalAlignment.Center);
                        if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                            listView1.Columns.Add("Knu N", 70, HorizontalAlignment.Center);
                        // The N column is removed in the line-pair layout only if it was actually
                        // added, as checked by the column count.
                        if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 2.5)
                        {
                            listView1.Columns[1].Text = "Knu AB";
                            listView1.Columns[2].Text = "Knu BC";
                            listView1.Columns[3].Text = "Knu CA";
                            if (listView1.Columns.Count > 4)
                                listView1.Columns[4].Dispose();
                        }
                        double[,] datafur = new double[8, 40];
                        for (int i = 0; i < 6; i++)
                            for (int j = 0; j < 40; j++)
                                datafur[i, j] = 0;

                        // For one record, the values of harmonics 2 to 40 are copied straight from
                        // its block without averaging.
                        for (int j = 1; j < 40; j++)
                        {
                            datafur[0, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][3]);
                            datafur[1, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][4]);
                            datafur[2, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][5]);
                            if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                datafur[3, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][18]);
                            ListViewItem itm = new ListViewItem((j + 1).ToString());
                            itm.SubItems.Add(datafur[0, j].ToString("0.00"));
                            itm.SubItems.Add(datafur[1, j].ToString("0.00"));
                            itm.SubItems.Add(datafur[2, j].ToString("0.00"));
                            if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                itm.SubItems.Add(datafur[3, j].ToString("0.00"));
                            listView1.Items.Add(itm);
                        }
                        Zedgraf_Knu(datafur, 2);
                    }
                }
                // Current harmonics (index 19, work types 2 and 3 only) follow the voltage scheme,
                // using columns 6–8 and column 19 for N.
                if (work_type == 2 || work_type == 3)
                {
                    if (toolStripComboBox3.SelectedIndex == 19)
                    {
                        splitContainer2.Visible = true;
                        splitContainer3.Visible = false;
                        splitContainer4.Visible = false;
                        label1.Text = "Коэффициент n-ой гармонической составляющей тока";
                        if (tnd.Contains(treeView1.SelectedNode))
                        {
                            string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                            int i_in_table = 0, j_in_table = 0;
                            foreach (DataRow n in data_anfur.Rows)
                            {
                                if (n[1].ToString() == date && Convert.ToInt32(n[2]) == 1)
                                    break;
                                i_in_table++;
                            }
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == data_anfur.Rows[i_in_table][1].ToString())
                                    break;
                                j_in_table++;
                            }

                            listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni max A", 70, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni max B", 70, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni max C", 70, HorizontalAlignment.Center);
                            if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                listView1.Columns.Add("Kni max N", 70, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni ср A", 70, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni ср B", 70, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni ср C", 70, HorizontalAlignment.Center);
                            if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                listView1.Columns.Add("Kni ср N", 70, HorizontalAlignment.Center);

                            double[,] datafur = new double[8, 40];
                            for (int i = 0; i < 6; i++)
                                for (int j = 0; j < 40; j++)
                                    datafur[i, j] = 0;

                            // Same 40-row block walk as the voltage harmonics: maxima from 0 and
                            // sums for means over all records of the branch.
                            for (int i = 0; i < tnd[selectednode].GetNodeCount(true); i++)
                            {
                                for (int j = 1; j < 40; j++)
                                {
                                    if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][6]) > datafur[0, j])
                                        datafur[0, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][6]);
                                    if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][7]) > datafur[1, j])
                                        datafur[1, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][7]);
                                    if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][8]) > datafur[2, j])
                                        datafur[2, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][8]);
                                    if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5 && Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][19]) > datafur[3, j])
                                        datafur[3, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][19]);
                                    datafur[4, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][6]);
                                    datafur[5, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][7]);
                                    datafur[6, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][8]);
                                    if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                        datafur[7, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][19]);
                                }
                                toolStripProgressBar3.PerformStep();
                            }

                            // Means are taken over the branch's record count. Rows are labelled
                            // with harmonic numbers 2 to 40.
                            for (int i = 1; i < 40; i++)
                            {
                                datafur[4, i] /= tnd[selectednode].GetNodeCount(true);

                                datafur[5, i] /= tnd[selectednode].GetNodeCount(true);

                                datafur[6, i] /= tnd[selectednode].GetNodeCount(true);
                                if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                    datafur[7, i] /= tnd[selectednode].GetNodeCount(true);
                                ListViewItem itm = new ListViewItem((i + 1).ToString());
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[0, i]));
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[1, i]));
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[2, i]));
                                if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[3, i]));
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[4, i]));
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[5, i]));
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[6, i]));
                                if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[7, i]));
                                listView1.Items.Add(itm);
                            }
                            Zedgraf_Kni(datafur, 1);
                        }

                        else
                        {
                            // Leaf path: single-record values from one 40-row block, drawn in mode
                            // 2.
                            string date = treeView1.SelectedNode.Text.Split('-')[0];
                            int i_in_table = 0, j_in_table = 0;
                            foreach (DataRow n in data_anfur.Rows)
                            {
                                if (n[1].ToString() == date && Convert.ToInt32(n[2]) == 1)
                                    break;
                                i_in_table++;
                            }
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == data_anfur.Rows[i_in_table][1].ToString())
                                    break;
                                j_in_table++;
                            }
                            listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni A", 70, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni B", 70, HorizontalAlignment.Center);
                            listView1.Columns.Add("Kni C", 70, HorizontalAlignment.Center);
                            if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                listView1.Columns.Add("Kni N", 70, HorizontalAlignment.Center);
                            double[,] datafur = new double[8, 40];
                            for (int i = 0; i < 6; i++)
                                for (int j = 0; j < 40; j++)
                                    datafur[i, j] = 0;

                            for (int j = 1; j < 40; j++)
                            {
                                datafur[0, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][6]);
                                datafur[1, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][7]);
                                datafur[2, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][8]);
                                if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                    datafur[3, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][19]);
                                ListViewItem itm = new ListViewItem((j + 1).ToString());
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[0, j]));
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[1, j]));
                                itm.SubItems.Add(string.Format("{0:0.00}", datafur[2, j]));
                                if (work_type == 2 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[3, j]));
                                listView1.Items.Add(itm);
                            }
                            Zedgraf_Kni(datafur, 2);
                        }
                    }
                }
                // Harmonic power (index 20) uses columns 9–11 and column 20 for N. Here the N
                // column depends on work_type 2 alone, and the table shape follows the band of
                // column 103.
                if (work_type == 2 || work_type == 3)
                {
                    if (toolStripComboBox3.SelectedIndex == 20)
                    {
                        splitContainer2.Visible = true;
                        splitContainer3.Visible = false;
                        splitContainer4.Visible = false;
                        label1.Text = "Значение n-ой гармонической составляющей мощности";
                        if (tnd.Contains(treeView1.SelectedNode))
                        {
                            string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                            int i_in_table = 0, j_in_table = 0;
                            // These indexed lookups leave i_in_table and j_in_table at 0 when no
                            // row matches.
                            for (int i = 0; i < data_anfur.Rows.Count; i++)
                            {
                                if (data_anfur.Rows[i][1].ToString() == date && Convert.ToInt32(data_anfur.Rows[i][2]) == 1)
                                {
                                    i_in_table = i;
                                    break;
                                }
                            }
                            for (int i = 0; i < data_anpar.Rows.Count; i++)
                            {
                                if (data_anpar.Rows[i][1].ToString() == data_anfur.Rows[i_in_table][1].ToString())
                                {
                                    j_in_table = i;
                                    break;
                                }
                            }

                            if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                            {
                                listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn max A", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn max B", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn max C", 70, HorizontalAlignment.Center);
                                if (work_type == 2)
                                    listView1.Columns.Add("Pn max N", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn ср A", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn ср B", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn ср C", 70, HorizontalAlignment.Center);
                                if (work_type == 2)
                                    listView1.Columns.Add("Pn ср N", 70, HorizontalAlignment.Center);
                            }

                            // The single-phase and line-pair layouts show only two value columns:
                            // the maximum and the mean, held in datafur rows 0 and 4.
                            if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 0.5)
                            {
                                listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn max A", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn ср A", 70, HorizontalAlignment.Center);
                            }
                            if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 2.5)
                            {
                                listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn max", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn ср", 70, HorizontalAlignment.Center);
                            }
                            double[,] datafur = new double[8, 40];
                            for (int i = 0; i < 6; i++)
                                for (int j = 0; j < 40; j++)
                                    datafur[i, j] = 0;

                            // Block walk over all records of the branch, as in the other harmonic
                            // views, with columns 9–11 for the phases.
                            for (int i = 0; i < tnd[selectednode].GetNodeCount(true); i++)
                            {
                                for (int j = 1; j < 40; j++)
                                {
                                    if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][9]) > datafur[0, j])
                                        datafur[0, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][9]);
                                    if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][10]) > datafur[1, j])
                                        datafur[1, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][10]);
                                    if (Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][11]) > datafur[2, j])
                                        datafur[2, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][11]);
                                    // N maxima and sums are collected whenever work_type is 2,
                                    // even when the layout does not show them.
                                    if (work_type == 2 && Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][20]) > datafur[3, j])
                                        datafur[3, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][20]);
                                    datafur[4, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][9]);
                                    datafur[5, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][10]);
                                    datafur[6, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][11]);
                                    if (work_type == 2)
                                        datafur[7, j] += Convert.ToDouble(data_anfur.Rows[i_in_table + i * 40 + j][20]);
                                }
                                toolStripProgressBar3.PerformStep();
                            }

                            for (int i = 1; i < 40; i++)
                            {
                                datafur[4, i] /= tnd[selectednode].GetNodeCount(true);
                                datafur[5, i] /= tnd[selectednode].GetNodeCount(true);
                                datafur[6, i] /= tnd[selectednode].GetNodeCount(true);
                                if (work_type == 2)
                                    datafur[7, i] /= tnd[selectednode].GetNodeCount(true);
                                ListViewItem itm = new ListViewItem((i + 1).ToString());
                                // The cells written must match the headers added above. The full
                                // set is written only in the 0.5–1.5 band; otherwise only the
                                // phase-A maximum and mean are written.
                                if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                {
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[0, i]));
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[1, i]));
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[2, i]));
                                    if (work_type == 2)
                                        itm.SubItems.Add(string.Format("{0:0.00}", datafur[3, i]));
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[4, i]));
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[5, i]));
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[6, i]));
                                    if (work_type == 2)
                                        itm.SubItems.Add(string.Format("{0:0.00}", datafur[7, i]));
                                }
                                else
                                {
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[0, i]));
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[4, i]));
                                }
                                listView1.Items.Add(itm);
                            }
                            Zedgraf_Knp(datafur, 1);
                        }

                        else
                        {
                            // Leaf path: one record's block, with headers and cells chosen by the
                            // same three bands.
                            string date = treeView1.SelectedNode.Text.Split('-')[0];
                            int i_in_table = 0, j_in_table = 0;
                            foreach (DataRow n in data_anfur.Rows)
                            {
                                if (n[1].ToString() == date && Convert.ToInt32(n[2]) == 1)
                                    break;
                                i_in_table++;
                            }
                            foreach (DataRow n in data_anpar.Rows)
                            {
                                if (n[1].ToString() == data_anfur.Rows[i_in_table][1].ToString())
                                    break;
                                j_in_table++;
                            }

                            if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                            {
                                listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn A", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn B", 70, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn C", 70, HorizontalAlignment.Center);
                                if (work_type == 2)
                                    listView1.Columns.Add("Pn N", 70, HorizontalAlignment.Center);
                            }
                            if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 0.5)
                            {
                                listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn A", 70, HorizontalAlignment.Center);
                            }
                            if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 1.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 2.5)
                            {
                                listView1.Columns.Add("№ гарм. сост.", 120, HorizontalAlignment.Center);
                                listView1.Columns.Add("Pn", 70, HorizontalAlignment.Center);
                            }
                            double[,] datafur = new double[8, 40];
                            for (int i = 0; i < 6; i++)
                                for (int j = 0; j < 40; j++)
                                    datafur[i, j] = 0;

                            // Single values for harmonics 2 to 40. Layouts outside 0.5–1.5 list
                            // only datafur row 0, matching their one value column.
                            for (int j = 1; j < 40; j++)
                            {
                                datafur[0, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][9]);
                                datafur[1, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][10]);
                                datafur[2, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][11]);
                                if (work_type == 2)
                                    datafur[3, j] = Convert.ToDouble(data_anfur.Rows[i_in_table + j][20]);
                                ListViewItem itm = new ListViewItem((j + 1).ToString());
                                if (Convert.ToDouble(data_10m.Rows[j_in_table][103]) > 0.5 && Convert.ToDouble(data_10m.Rows[j_in_table][103]) < 1.5)
                                {
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[0, j]));
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[1, j]));
                                    itm.SubItems.Add(string.Format("{0:0.00}", datafur[2, j]));
                                    if (work_type == 2)
                                        itm.SubItems.Add(string.Format("{0:0.00}", datafur[3, j]));
                                }
                                else itm.SubItems.Add(string.Format("{0:0.00}", datafur[0, j]));
                                listView1.Items.Add(itm);
                            }
                            Zedgraf_Knp(datafur, 2);
                        }
                    }
                }
            }
            // Archive index 1 is minute values from data_min. The tree is refilled from data_min
            // by the same period rules as the ten-minute archive, but without a try, so a bad date
            // here leaves the method with an exception.
            if (toolStripComboBox2.SelectedIndex == 1)
            {
                if (fl_arh_change)
                {
                    fl_arh_change = false;
                    for (int i = 0; i < tnd.Count(); i++) //Очистка каждой ветки дерева
                        tnd[i].Nodes.Clear();
                    foreach (DataRow n in data_min.Rows) //Добавление в дерево данных из базы данных
                        for (int j = 0; j < tnd.GetLength(0); j++)
                        {
                            string date1 = tnd[j].Text.Split('-')[0];
                            string date2 = "";
                            if (tnd[j].Text.Split('-')[1] == "")
                            {
                                if (j == tnd.GetLength(0) - 1)
                                {
                                    // An open last period ends at the last data_min timestamp,
                                    // which is also appended to the branch's Name.
                                    date2 = data_min.Rows[data_min.Rows.Count - 1][1].ToString();
                                    tnd[j].Name += date2;
                                }
                                else date2 = tnd[j + 1].Text.Split('-')[0];
                            }
                            else date2 = tnd[j].Text.Split('-')[1];
                            // A row goes to the first branch whose closed range contains its time;
                            // break keeps it in one branch only.
                            if (Convert.ToDateTime(n[1]) >= Convert.ToDateTime(date1) && Convert.ToDateTime(n[1]) <= Convert.ToDateTime(date2))
                            {
                                TreeNode tn = new TreeNode();
                                tn.Text = n[1].ToString();
                                tnd[j].Nodes.Add(tn);
                                tnd[j].ImageIndex = 0;
                                break;
                            }
                        }
                }

                splitContainer2.Visible = true;
                splitContainer3.Visible = true;
                splitContainer4.Visible = true;
                // The indicator combo is disabled, because this archive has one fixed layout of
                // voltages, currents and power.
                toolStripComboBox3.Enabled = false;
                label1.Text = "Напряжения, В";
                listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                listView1.Columns.Add("Фаза A (AB), В", 70, HorizontalAlignment.Center);
                listView1.Columns.Add("Фаза B (BC), B", 70, HorizontalAlignment.Center);
                listView1.Columns.Add("Фаза C (CA), B", 70, HorizontalAlignment.Center);
                label2.Text = "Токи, А";
                listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                listView2.Columns.Add("Фаза A (AB), A", 70, HorizontalAlignment.Center);
                listView2.Columns.Add("Фаза B (BC), A", 70, HorizontalAlignment.Center);
                listView2.Columns.Add("Фаза C (CA), A", 70, HorizontalAlignment.Center);
                label3.Text = "Мощности";
                listView3.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                listView3.Columns.Add("P, Вт", 70, HorizontalAlignment.Center);
                listView3.Columns.Add("Q, вар", 70, HorizontalAlignment.Center);
                // For work_type 2 an N column is added to the voltage and current tables only. The
                // power table keeps just P and Q.
                if (work_type == 2)
                {
                    listView1.Columns.Add("Фаза N, B", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза N, A", 70, HorizontalAlignment.Center);
                }

                if (tnd.Contains(treeView1.SelectedNode))
                {
                    try
                    {
                        // The maximum is the branch's leaf count. An out-of-range index is
                        // swallowed as in the ten-minute view.
                        toolStripProgressBar3.Maximum = tnd[selectednode].GetNodeCount(true);
                        toolStripProgressBar3.Step = 1;
                        toolStripProgressBar3.Value = toolStripProgressBar3.Minimum;
                    }
                    catch { }
                    // An empty branch is skipped, since FirstNode would be null and nothing could
                    // be listed.
                    if (tnd[selectednode].Nodes.Count != 0)
                    {
                        string date = tnd[selectednode].FirstNode.Text.Split('-')[0];
                        int i_in_table = 0; // показатель строки относящейся к текущей ноде
                        // ktt defaults to 1. It is taken from the data_10m row with the same
                        // timestamp when one exists and work_type is not 5, and it scales the
                        // currents only.
                        double ktt = 1;
                        foreach (DataRow n in data_min.Rows)
                        {
                            if (n[1].ToString() == date)
                                break;
                            i_in_table++;
                        }
                        if (work_type != 5)
                        {
                            foreach (DataRow n in data_10m.Rows)
                            {
                                if (n[1].ToString() == date)
                                {
                                    ktt = Convert.ToDouble(n["KTT"]);
                                    break;
                                }
                            }
                        }

                        // One row per leaf, read as a consecutive run of data_min rows from the
                        // matched start.
                        for (int i = 0; i < tnd[selectednode].GetNodeCount(true); i++)
                        {
                            ListViewItem itm1 = new ListViewItem(data_min.Rows[i_in_table + i][1].ToString());
                            ListViewItem itm2 = new ListViewItem(data_min.Rows[i_in_table + i][1].ToString());
                            ListViewItem itm3 = new ListViewItem(data_min.Rows[i_in_table + i][1].ToString());

                            itm1.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table + i][2]));
                            itm1.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table + i][3]));
                            itm1.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table + i][4]));

                            // Currents are data_min columns 6–8 times ktt; for example, 0.8 × 50
                            // gives 40.00. Voltages come from columns 2–4, and P and Q from
                            // columns 9 and 10, unscaled.
                            itm2.SubItems.Add((Convert.ToDouble(data_min.Rows[i_in_table + i][6]) * ktt).ToString("0.00"));
                            itm2.SubItems.Add((Convert.ToDouble(data_min.Rows[i_in_table + i][7]) * ktt).ToString("0.00"));
                            itm2.SubItems.Add((Convert.ToDouble(data_min.Rows[i_in_table + i][8]) * ktt).ToString("0.00"));

                            itm3.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table + i][9]));
                            itm3.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table + i][10]));
                            if (work_type == 2)
                            {
                                // The N values (column 5 for voltage, column 11 for current) are
                                // appended last, matching the header order.
                                itm1.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table + i][5]));
                                itm2.SubItems.Add((Convert.ToDouble(data_min.Rows[i_in_table + i][11]) * ktt).ToString("0.00"));
                            }
                            listView1.Items.Add(itm1);
                            listView2.Items.Add(itm2);
                            listView3.Items.Add(itm3);
                            toolStripProgressBar3.PerformStep();
                        }
                        // Zedgraf_minut draws the same start row and record count as the tables.
                        Zedgraf_minut(data_min, i_in_table, tnd[selectednode].GetNodeCount(true));
                    }
                }
                else
                {
                    string date = treeView1.SelectedNode.Text.Split('-')[0];
                    int i_in_table = 0;
                    foreach (DataRow n in data_min.Rows)
                    {
                        if (n[1].ToString() == date)
                            break;
                        i_in_table++;
                    }

                    // The leaf path always looks up ktt from data_10m, without the work_type test
                    // of the branch path.
                    double ktt = 1;
                    foreach (DataRow n in data_10m.Rows)
                    {
                        if (n[1].ToString() == date)
                        {
                            ktt = Convert.ToDouble(n["KTT"]);
                            break;
                        }
                    }

                    ListViewItem itm1 = new ListViewItem(data_min.Rows[i_in_table][1].ToString());
                    ListViewItem itm2 = new ListViewItem(data_min.Rows[i_in_table][1].ToString());
                    ListViewItem itm3 = new ListViewItem(data_min.Rows[i_in_table][1].ToString());
                    itm1.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table][2]));
                    itm1.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table][3]));
                    itm1.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table][4]));
                    itm2.SubItems.Add((Convert.ToDouble(data_min.Rows[i_in_table][6]) * ktt).ToString("0.00"));
                    itm2.SubItems.Add((Convert.ToDouble(data_min.Rows[i_in_table][7]) * ktt).ToString("0.00"));
                    itm2.SubItems.Add((Convert.ToDouble(data_min.Rows[i_in_table][8]) * ktt).ToString("0.00"));
                    itm3.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table][9]));
                    itm3.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table][10]));
                    if (work_type == 2)
                    {
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_min.Rows[i_in_table][5]));
                        itm2.SubItems.Add((Convert.ToDouble(data_min.Rows[i_in_table][11]) * ktt).ToString("0.00"));
                    }
                    listView1.Items.Add(itm1);
                    listView2.Items.Add(itm2);
                    listView3.Items.Add(itm3);
                    Zedgraf_minut(data_min, i_in_table, 1);
                }
            }
            // Archive index 2 (dips and overvoltages). Branch leaves come from data_pp rows whose
            // column 9 is 0; each such row inside a period adds one leaf.
            if (toolStripComboBox2.SelectedIndex == 2)//провалы/перенапряжения
            {
                if (fl_arh_change)
                {
                    fl_arh_change = false;
                    for (int i = 0; i < tnd.Count(); i++) //Очистка каждой ветки дерева
                        tnd[i].Nodes.Clear();
                    foreach (DataRow n in data_pp.Rows) //Добавление в дерево данных из базы данных
                        for (int j = 0; j < tnd.GetLength(0); j++)
                        {
                            string date1 = tnd[j].Text.Split('-')[0];
                            string date2 = "";
                            if (tnd[j].Text.Split('-')[1] == "")
                            {
                                if (j == tnd.GetLength(0) - 1)
                                {
                                    date2 = data_pp.Rows[data_pp.Rows.Count - 1][1].ToString();
                                    tnd[j].Name += date2;
                                }
                                else date2 = tnd[j + 1].Text.Split('-')[0];
                            }
                            else date2 = tnd[j].Text.Split('-')[1];
                            // Besides the period range, column 9 must equal 0, so only those rows
                            // of each series become leaves.
                            if (Convert.ToDateTime(n[1]) >= Convert.ToDateTime(date1) && Convert.ToDateTime(n[1]) <= Convert.ToDateTime(date2) && Convert.ToInt32(n[9]) == 0)
                            {
                                TreeNode tn = new TreeNode();
                                tn.Text = n[1].ToString();
                                tnd[j].Nodes.Add(tn);
                                tnd[j].ImageIndex = 0;
                                break;
                            }
                        }
                }
                try
                {
                    // Expanding the selected branch shows its leaves. An invalid index is ignored
                    // by the empty catch.
                    tnd[selectednode].Expand();
                }
                catch { }
                splitContainer2.Visible = true;
                splitContainer3.Visible = true;
                splitContainer4.Visible = false;
                toolStripComboBox3.Enabled = false;
                double ktt = 1;
                if (tnd.Contains(treeView1.SelectedNode))
                {
                    try
                    {
                        toolStripProgressBar3.Maximum = tnd[selectednode].GetNodeCount(true);
                        toolStripProgressBar3.Step = 1;
                        toolStripProgressBar3.Value = toolStripProgressBar3.Minimum;
                    }
                    catch { }
                    splitContainer3.Visible = false;
                    label1.Text = "Провалы/перенапряжения";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Событие", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Глубина, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Длительность, с", 100, HorizontalAlignment.Center);
                    // The branch text must contain both ends here. An empty end makes
                    // Convert.ToDateTime throw, and this path has no catch.
                    DateTime date1 = Convert.ToDateTime(tnd[selectednode].Text.Split('-')[0]);
                    DateTime date2 = Convert.ToDateTime(tnd[selectednode].Text.Split('-')[1]);
                    // Items are cleared before the event rows are added. Columns are still
                    // appended as in the other views.
                    listView1.Items.Clear();

                    // ktt comes from the first ten-minute row inside the period and stays 1 if
                    // there is none.
                    foreach (DataRow n in data_10m.Rows)
                    {
                        if (Convert.ToDateTime(n[1]) >= date1 && Convert.ToDateTime(n[1]) <= date2)
                        {
                            ktt = Convert.ToDouble(n["KTT"]);
                            break;
                        }
                    }

                    // Events are the data_sost rows inside the period with code 7 (overvoltage) or
                    // code 8 (dip), as the labels below name them.
                    foreach (DataRow n in data_sost.Rows)
                    {
                        if (Convert.ToDateTime(n[1]) >= date1 && Convert.ToDateTime(n[1]) <= date2)
                        {
                            if (Convert.ToInt32(n[2]) == 7 || Convert.ToInt32(n[2]) == 8)
                            {
                                ListViewItem itm = new ListViewItem(n[1].ToString());
                                // Column 3 packs phase and value: below 10000 is phase A; below
                                // 20000 is phase B after subtracting 10000; otherwise phase C
                                // after subtracting 20000. For example, 10045 gives phase B, 45. A
                                // remainder below 1 is shown as 100.
                                if (Convert.ToDouble(n[3]) < 10000)
                                {
                                    if (Convert.ToInt32(n[2]) == 7)
                                        itm.SubItems.Add("Перенапряжение Фаза А");
                                    else if (Convert.ToInt32(n[2]) == 8)
                                        itm.SubItems.Add("Провал Фаза А");
                                    if (Convert.ToDouble(n[3]) < 1)
                                        itm.SubItems.Add(100.ToString("0"));
                                    else itm.SubItems.Add(Convert.ToDouble(n[3]).ToString("0"));
                                }
                                else if (Convert.ToDouble(n[3]) < 20000)
                                {
                                    if (Convert.ToInt32(n[2]) == 7)
                                        itm.SubItems.Add("Перенапряжение Фаза B");
                                    else if (Convert.ToInt32(n[2]) == 8)
                                        itm.SubItems.Add("Провал Фаза B");
                                    if (Convert.ToDouble(n[3]) - 10000 < 1)
                                        itm.SubItems.Add(100.ToString("0"));
                                    else itm.SubItems.Add((Convert.ToDouble(n[3]) - 10000).ToString("0"));
                                }
                                else
                                {
                                    if (Convert.ToInt32(n[2]) == 7)
                                        itm.SubItems.Add("Перенапряжение Фаза C");
                                    else if (Convert.ToInt32(n[2]) == 8)
                                        itm.SubItems.Add("Провал Фаза C");
                                    if (Convert.ToDouble(n[3]) - 20000 < 1)
                                        itm.SubItems.Add(100.ToString("0"));
                                    else itm.SubItems.Add((Convert.ToDouble(n[3]) - 20000).ToString("0"));
                                }
                                // Column 4 fills the duration column with two decimals.
                                itm.SubItems.Add(string.Format("{0:0.00}", n[4]));
                                listView1.Items.Add(itm);
                                toolStripProgressBar3.PerformStep();
                            }
                        }
                    }
                }
                else
                {
                    // A leaf shows the event's sample series: voltages in the first table,
                    // labelled by elapsed time, and currents in the second, labelled by row
                    // timestamp.
                    splitContainer3.Visible = true;
                    label1.Text = "Напряжения, В";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза A, В", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза B, B", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза C, B", 70, HorizontalAlignment.Center);
                    label2.Text = "Токи, А";
                    listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза A, А", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза B, А", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза C, А", 70, HorizontalAlignment.Center);
                    DateTime date = Convert.ToDateTime(treeView1.SelectedNode.Text.Split('-')[0]);
                    int i_in_table = 0;
                    int i_in_table2 = 0;
                    // i_in_table counts rows until the first one with this DateTime and column 9
                    // equal to 0. A row whose conversion throws is passed over without being
                    // counted.
                    foreach (DataRow n in data_pp.Rows)
                    {
                        try
                        {
                            if (Convert.ToDateTime(n[1]) != date || Convert.ToInt32(n[9]) != 0) i_in_table++; else break;
                        }
                        catch { }
                    }

                    toolStripProgressBar3.Maximum = i_in_table2;
                    toolStripProgressBar3.Step = 1;
                    // Exactly 3000 consecutive rows are read from that start. Time labels step
                    // 0.02 s, so row 150 shows "3.00 сек" and the last row shows "59.98 сек".
                    for (int i = 0; i < 3000; i++)
                    {
                        ListViewItem itm1 = new ListViewItem(string.Format("{0:0.00} сек", i * 0.02));
                        ListViewItem itm2 = new ListViewItem(data_pp.Rows[i_in_table + i][1].ToString());
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_pp.Rows[i_in_table + i][3]));
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_pp.Rows[i_in_table + i][4]));
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_pp.Rows[i_in_table + i][5]));
                        // Currents in columns 6–8 are multiplied by ktt, while voltages in columns
                        // 3–5 are shown as stored.
                        itm2.SubItems.Add(string.Format("{0:0.00}", Convert.ToDouble(data_pp.Rows[i_in_table + i][6]) * ktt));
                        itm2.SubItems.Add(string.Format("{0:0.00}", Convert.ToDouble(data_pp.Rows[i_in_table + i][7]) * ktt));
                        itm2.SubItems.Add(string.Format("{0:0.00}", Convert.ToDouble(data_pp.Rows[i_in_table + i][8]) * ktt));
                        listView1.Items.Add(itm1);
                        listView2.Items.Add(itm2);
                        toolStripProgressBar3.PerformStep();
                    }

                    // Zedgraf_pp draws the same 3000 rows from the same start.
                    Zedgraf_pp(data_pp, i_in_table, 3000);
                }
            }
            // Archive index 3 is impulses. The tree is refilled from data_imp with the same
            // column-9 filter as for dips.
            if (toolStripComboBox2.SelectedIndex == 3)
            {
                if (fl_arh_change)
                {
                    fl_arh_change = false;
                    for (int i = 0; i < tnd.Count(); i++) //Очистка каждой ветки дерева
                        tnd[i].Nodes.Clear();
                    foreach (DataRow n in data_imp.Rows) //Добавление в дерево данных из базы данных
                        for (int j = 0; j < tnd.GetLength(0); j++)
                        {
                            string date1 = tnd[j].Text.Split('-')[0];
                            string date2 = "";
                            if (tnd[j].Text.Split('-')[1] == "")
                            {
                                if (j == tnd.GetLength(0) - 1)
                                {
                                    date2 = data_imp.Rows[data_imp.Rows.Count - 1][1].ToString();
                                    tnd[j].Name += date2;
                                }
                                else date2 = tnd[j + 1].Text.Split('-')[0];
                            }
                            else date2 = tnd[j].Text.Split('-')[1];
                            if (Convert.ToDateTime(n[1]) >= Convert.ToDateTime(date1) && Convert.ToDateTime(n[1]) <= Convert.ToDateTime(date2) && Convert.ToInt32(n[9]) == 0)
                            {
                                TreeNode tn = new TreeNode();
                                tn.Text = n[1].ToString();
                                tnd[j].Nodes.Add(tn);
                                tnd[j].ImageIndex = 0;
                                break;
                            }
                        }
                }

                try
                {
                    tnd[selectednode].Expand();
                }
                catch { }
                splitContainer2.Visible = true;
                splitContainer3.Visible = false;
                splitContainer4.Visible = false;
                toolStripComboBox3.Enabled = false;
                if (tnd.Contains(treeView1.SelectedNode))
                {
                    try
                    {
                        toolStripProgressBar3.Maximum = tnd[selectednode].GetNodeCount(true);
                        toolStripProgressBar3.Step = 1;
                        toolStripProgressBar3.Value = toolStripProgressBar3.Minimum;
                    }
                    catch { }
                    label1.Text = "Импульсы";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Событие", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Глубина, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Длительность, с", 100, HorizontalAlignment.Center);
                    DateTime date1 = Convert.ToDateTime(tnd[selectednode].Text.Split('-')[0]);
                    DateTime date2 = Convert.ToDateTime(tnd[selectednode].Text.Split('-')[1]);
                    // Impulse events are data_sost rows in the period with code 6. Columns 3 and 4
                    // are passed as strings, so the {0:0.00} format has no effect and they appear
                    // as stored.
                    foreach (DataRow n in data_sost.Rows)
                    {
                        if (Convert.ToDateTime(n[1]) >= date1 && Convert.ToDateTime(n[1]) <= date2 && Convert.ToInt32(n[2]) == 6)
                        {
                            ListViewItem itm = new ListViewItem(n[1].ToString());
                            itm.SubItems.Add("Импульс");
                            itm.SubItems.Add(string.Format("{0:0.00}", n[3].ToString()));
                            itm.SubItems.Add(string.Format("{0:0.00}", n[4].ToString()));
                            listView1.Items.Add(itm);
                            toolStripProgressBar3.PerformStep();
                        }
                    }
                }
                else
                {
                    label1.Text = "Напряжения, В";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза A, В", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза B, B", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза C, B", 70, HorizontalAlignment.Center);
                    string ts = treeView1.SelectedNode.Text.Split('-')[0];
                    int i_in_table = 0; // показатель строки относящейся к текущей ноде
                    int i_in_table2 = 0;
                    bool fltrue = false;

                    // i_in_table advances until the first row with this timestamp text and column
                    // 9 equal to 0. From there fltrue stays true, and i_in_table2 counts every
                    // later row with the same text. For example, 5 earlier rows followed by 200
                    // samples give 5 and 200.
                    foreach (DataRow n in data_imp.Rows)
                    {
                        if ((n[1].ToString() != ts || Convert.ToInt32(n[9]) != 0) && !fltrue)
                            i_in_table++;
                        else
                            fltrue = true;
                        if (fltrue && n[1].ToString() == ts)
                            i_in_table2++;
                    }

                    // The progress range is the number of samples found, so the bar finishes with
                    // the last listed sample.
                    toolStripProgressBar3.Maximum = i_in_table2;
                    toolStripProgressBar3.Step = 1;
                    toolStripProgressBar3.Value = toolStripProgressBar3.Minimum;
                    for (int i = 0; i < i_in_table2; i++)
                    {
                        // Labels step 0.08 ms per sample, so row 25 shows "2.00 мс".
                        ListViewItem itm = new ListViewItem(string.Format("{0:0.00} мс", i * 0.08));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_imp.Rows[i_in_table + i][3]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_imp.Rows[i_in_table + i][4]));
                        itm.SubItems.Add(string.Format("{0:0.00}", data_imp.Rows[i_in_table + i][5]));
                        listView1.Items.Add(itm);
                        toolStripProgressBar3.PerformStep();
                    }
                    // Zedgraf_imp gets the same start row and sample count as the table.
                    Zedgraf_imp(data_imp, i_in_table, i_in_table2);
                }
            }
            // Archive index 4 is oscillograms from data_osc, located like impulses but compared as
            // DateTime values, with currents in a second table.
            if (toolStripComboBox2.SelectedIndex == 4)
            {
                if (fl_arh_change)
                {
                    fl_arh_change = false;
                    for (int i = 0; i < tnd.Count(); i++) //Очистка каждой ветки дерева
                        tnd[i].Nodes.Clear();
                    foreach (DataRow n in data_osc.Rows) //Добавление в дерево данных из базы данных
                        for (int j = 0; j < tnd.GetLength(0); j++)
                        {
                            string date1 = tnd[j].Text.Split('-')[0];
                            string date2 = "";
                            if (tnd[j].Text.Split('-')[1] == "")
                            {
                                if (j == tnd.GetLength(0) - 1)
                                {
                                    date2 = data_osc.Rows[data_osc.Rows.Count - 1][1].ToString();
                                    tnd[j].Name += date2;
                                }
                                else date2 = tnd[j + 1].Text.Split('-')[0];
                            }
                            else date2 = tnd[j].Text.Split('-')[1];
                            if (Convert.ToDateTime(n[1]) >= Convert.ToDateTime(date1) && Convert.ToDateTime(n[1]) <= Convert.ToDateTime(date2) && Convert.ToInt32(n[9]) == 0)
                            {
                                TreeNode tn = new TreeNode();
                                tn.Text = n[1].ToString();
                                tnd[j].Nodes.Add(tn);
                                tnd[j].ImageIndex = 0;
                                break;
                            }
                        }
                }

                try
                {
                    tnd[selectednode].Expand();
                }
                catch { }
                splitContainer2.Visible = true;
                splitContainer3.Visible = true;
                splitContainer4.Visible = false;
                toolStripComboBox3.Enabled = false;
                double ktt = 1;
                // Selecting a branch hides both tables and only looks up ktt; nothing is listed
                // for a branch.
                if (tnd.Contains(treeView1.SelectedNode))
                {
                    splitContainer3.Visible = false;
                    splitContainer2.Visible = false;

                    DateTime date1 = Convert.ToDateTime(treeView1.SelectedNode.Text.Split('-')[0]);
                    DateTime date2 = Convert.ToDateTime(treeView1.SelectedNode.Text.Split('-')[1]);
                    foreach (DataRow n in data_10m.Rows)
                    {
                        if (Convert.ToDateTime(n[1]) >= date1 && Convert.ToDateTime(n[1]) <= date2)
                        {
                            ktt = Convert.ToDouble(n["KTT"]);
                            break;
                        }
                    }
                }
                else
                {
                    splitContainer3.Visible = true;
                    splitContainer2.Visible = true;
                    label1.Text = "Напряжения, В";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза A, В", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза B, B", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза C, B", 70, HorizontalAlignment.Center);
                    label2.Text = "Токи, А";
                    listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза A, А", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза B, А", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза C, А", 70, HorizontalAlignment.Center);
                    DateTime ts = Convert.ToDateTime(treeView1.SelectedNode.Text.Split('-')[0]);
                    int i_in_table = 0, i_in_table2 = 0;
                    bool fltrue = false;

                    // Same two-counter scan as for impulses: rows before the first match with
                    // column 9 equal to 0, then every later row with the same time.
                    foreach (DataRow n in data_osc.Rows)
                    {
                        if ((Convert.ToDateTime(n[1]) != ts || Convert.ToInt32(n[9]) != 0) && !fltrue)
                            i_in_table++;
                        else
                            fltrue = true;
                        if (fltrue && Convert.ToDateTime(n[1]) == ts)
                            i_in_table2++;
                    }

                    toolStripProgressBar3.Maximum = i_in_table2;
                    toolStripProgressBar3.Step = 1;
                    toolStripProgressBar3.Value = toolStripProgressBar3.Minimum;
                    for (int i = 0; i < i_in_table2; i++)
                    {
                        // Time labels step 0.02 ms per row. Currents in columns 6–8 are scaled by
                        // ktt, as in the dips view.
                        ListViewItem itm1 = new ListViewItem(string.Format("{0:0.00} мс", i * 0.02));
                        ListViewItem itm2 = new ListViewItem(data_osc.Rows[i_in_table + i][1].ToString());
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_osc.Rows[i_in_table + i][3]));
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_osc.Rows[i_in_table + i][4]));
                        itm1.SubItems.Add(string.Format("{0:0.00}", data_osc.Rows[i_in_table + i][5]));
                        itm2.SubItems.Add(string.Format("{0:0.00}", Convert.ToDouble(data_osc.Rows[i_in_table + i][6]) * ktt));
                        itm2.SubItems.Add(string.Format("{0:0.00}", Convert.ToDouble(data_osc.Rows[i_in_table + i][7]) * ktt));
                        itm2.SubItems.Add(string.Format("{0:0.00}", Convert.ToDouble(data_osc.Rows[i_in_table + i][8]) * ktt));
                        listView1.Items.Add(itm1);
                        listView2.Items.Add(itm2);
                        toolStripProgressBar3.PerformStep();
                    }
                    // Zedgraf_osc draws the run of rows counted above.
                    Zedgraf_osc(data_osc, i_in_table, i_in_table2);
                }
            }
            // Archive index 5 is flicker. Branches are cleared but not refilled, so only branch
            // selections reach the lists below.
            if (toolStripComboBox2.SelectedIndex == 5)
            {
                if (fl_arh_change)
                {
                    fl_arh_change = false;
                    for (int i = 0; i < tnd.Count(); i++) //Очистка каждой ветки дерева
                        tnd[i].Nodes.Clear();
                }

                try
                {
                    tnd[selectednode].Expand();
                }
                catch { }
                splitContainer2.Visible = true;
                splitContainer3.Visible = true;
                splitContainer4.Visible = false;
                toolStripComboBox3.Enabled = false;
                if (tnd.Contains(treeView1.SelectedNode))
                {
                    splitContainer3.Visible = true;
                    label1.Text = "Кратковременный фликер, Pst";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза A, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза B, %", 70, HorizontalAlignment.Center);
                    listView1.Columns.Add("Фаза C, %", 70, HorizontalAlignment.Center);
                    label2.Text = "Длительный фликер, Plt";
                    listView2.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза A, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза B, %", 70, HorizontalAlignment.Center);
                    listView2.Columns.Add("Фаза C, %", 70, HorizontalAlignment.Center);
                    // Both ends of the branch text must be valid dates, or Convert.ToDateTime
                    // throws outside any catch.
                    DateTime date1 = Convert.ToDateTime(tnd[selectednode].Text.Split('-')[0]);
                    DateTime date2 = Convert.ToDateTime(tnd[selectednode].Text.Split('-')[1]);

                    foreach (DataRow n in data_sost.Rows)
                    {
                        if (Convert.ToDateTime(n[1]) >= date1 && Convert.ToDateTime(n[1]) <= date2)
                        {
                            // Code 0 rows go to the short-term table and code 1 rows to the
                            // long-term table. Columns 3–5 are phases A, B and C, passed as
                            // strings, so the format leaves them unchanged.
                            if ((Convert.ToInt32(n[2])) == 0 || Convert.ToInt32(n[2]) == 1)
                            {
                                if ((Convert.ToInt32(n[2])) == 0)
                                {
                                    ListViewItem itm = new ListViewItem(n[1].ToString());
                                    itm.SubItems.Add(string.Format("{0:0.00}", n[3].ToString()));
                                    itm.SubItems.Add(string.Format("{0:0.00}", n[4].ToString()));
                                    itm.SubItems.Add(string.Format("{0:0.00}", n[5].ToString()));
                                    listView1.Items.Add(itm);
                                }
                                if ((Convert.ToInt32(n[2])) == 1)
                                {
                                    ListViewItem itm = new ListViewItem(n[1].ToString());
                                    itm.SubItems.Add(string.Format("{0:0.00}", n[3].ToString()));
                                    itm.SubItems.Add(string.Format("{0:0.00}", n[4].ToString()));
                                    itm.SubItems.Add(string.Format("{0:0.00}", n[5].ToString()));
                                    listView2.Items.Add(itm);
                                }
                            }
                        }
                    }

                    // Zedgraf_flik receives the whole state table together with the period bounds.
                    Zedgraf_flik(data_sost, date1, date2);
                }
            }
            // Archive index 6 is the event list from data_sost. Again no leaves are built, so only
            // a branch selection lists anything.
            if (toolStripComboBox2.SelectedIndex == 6)
            {
                if (fl_arh_change)
                {
                    fl_arh_change = false;
                    for (int i = 0; i < tnd.Count(); i++) //Очистка каждой ветки дерева
                        tnd[i].Nodes.Clear();
                }

                try
                {
                    tnd[selectednode].Expand();
                }
                catch { }
                splitContainer2.Visible = true;
                splitContainer3.Visible = false;
                splitContainer4.Visible = false;
                toolStripComboBox3.Enabled = false;
                if (tnd.Contains(treeView1.SelectedNode))
                {
                    label1.Text = "Список событий";
                    listView1.Columns.Add("Дата/время", 120, HorizontalAlignment.Center);
                    listView1.Columns.Add("События", 150, HorizontalAlignment.Center);
                    DateTime date1 = Convert.ToDateTime(tnd[selectednode].Text.Split('-')[0]);
                    DateTime date2 = Convert.ToDateTime(tnd[selectednode].Text.Split('-')[1]);
                    foreach (DataRow n in data_sost.Rows)
                    {
                        // The period is widened by 10 seconds on each side, so events stamped just
                        // outside the branch range are still listed.
                        if (Convert.ToDateTime(n[1]) >= date1.AddSeconds(-10) && Convert.ToDateTime(n[1]) <= date2.AddSeconds(10))
                        {
                            // Codes 2–5 map to start of measurement, end of measurement, power-off
                            // and restart. Rows with other codes are skipped.
                            if (Convert.ToInt32(n[2]) == 2 || Convert.ToInt32(n[2]) == 3 || Convert.ToInt32(n[2]) == 4 || Convert.ToInt32(n[2]) == 5)
                            {
                                ListViewItem itm = new ListViewItem(n[1].ToString());
                                if ((Convert.ToInt32(n[2])) == 2)
                                {
                                    itm.SubItems.Add("Начало измерения");
                                }
                                if ((Convert.ToInt32(n[2])) == 3)
                                {
                                    itm.SubItems.Add("Окончание измерения");
                                }
                                if ((Convert.ToInt32(n[2])) == 4)
                                {
                                    itm.SubItems.Add("Выключение");
                                }
                                if ((Convert.ToInt32(n[2])) == 5)
                                {
                                    itm.SubItems.Add("Перезагрузка");
                                }
                                listView1.Items.Add(itm);
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * Builds the main window's flicker charts, its database access and its toolbar, tree and menu
 * reactions for measurement archives. Toolbar changes reset shared form state (tnd, fl_arh_change,
 * dataRead, device) and then rebuild the tree or reload the three list views through show_lists
 * for the selected tree node. The handlers skip their work while tnd is null. A background worker
 * runs GetData and then re-enables the UI and rebuilds the tree. The settings dialog and the
 * report read their inputs from static fields of Izm_data and wordForm, which the code here sets
 * before each form is created or shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using ZedGraph;
using Excel = ExcelLibrary.SpreadSheet;
 

namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        //построение графиков фликера
        #region
        private void Zedgraf_flik(DataTable dt, DateTime nach, DateTime end)
        {
            // Fills two panes: channel 0 rows go to panel1 as short flicker and channel 1 rows go
            // to panel2 as long flicker, with one curve per phase on each.
            GraphPane panel1 = zedGraphControl1.GraphPane;
            GraphPane panel2 = zedGraphControl2.GraphPane;

            panel1.XAxis.Title.Text = "Дата/время";
            panel2.XAxis.Title.Text = "Дата/время";

            // Removes the curves from the previous call so that repeated plotting replaces the
            // curves instead of stacking copies.
            panel1.CurveList.Clear();
            panel2.CurveList.Clear();

            PointPairList l1 = new PointPairList();
            PointPairList l2 = new PointPairList();
            PointPairList l3 = new PointPairList();

            PointPairList l4 = new PointPairList();
            PointPairList l5 = new PointPairList();
            PointPairList l6 = new PointPairList();

            // Column 1 of each row is the timestamp, column 2 the channel and columns 3–5 the
            // phase values. Both time bounds are inclusive, and rows for any other channel are
            // ignored. Example: a channel 1 row with value 0.4567 in column 3 adds the point 0.457
            // to l4.
            foreach (DataRow dr in dt.Rows)
            {
                if (Convert.ToDateTime(dr[1]) >= nach && Convert.ToDateTime(dr[1]) <= end) //если дата и время между заданными датой и временем
                {
                    if (Convert.ToInt32(dr[2]) == 0 || Convert.ToInt32(dr[2]) == 1)
                    {
                        if (Convert.ToInt32(dr[2]) == 0) // если канал 1
                        {
                            // XDate turns the DateTime into the double that ZedGraph plots on a
                            // date axis, and Math.Round keeps three decimals.
                            l1.Add(new XDate(Convert.ToDateTime(dr[1])), Math.Round(Convert.ToDouble(dr[3]), 3));
                            l2.Add(new XDate(Convert.ToDateTime(dr[1])), Math.Round(Convert.ToDouble(dr[4]), 3));
                            l3.Add(new XDate(Convert.ToDateTime(dr[1])), Math.Round(Convert.ToDouble(dr[5]), 3));
                        }
                        if (Convert.ToInt32(dr[2]) == 1)// если канал 2
                        {
                            l4.Add(new XDate(Convert.ToDateTime(dr[1])), Math.Round(Convert.ToDouble(dr[3]), 3));
                            l5.Add(new XDate(Convert.ToDateTime(dr[1])), Math.Round(Convert.ToDouble(dr[4]), 3));
                            l6.Add(new XDate(Convert.ToDateTime(dr[1])), Math.Round(Convert.ToDouble(dr[5]), 3));
                        }
                    }
                }
            }
            
            LineItem li1 = panel1.AddCurve("Фаза A", l1, Color.Orange, SymbolType.None);
            LineItem li2 = panel1.AddCurve("Фаза B", l2, Color.Green, SymbolType.None);
            LineItem li3 = panel1.AddCurve("Фаза C", l3, Color.Red, SymbolType.None);
            li1.Line.Width = 2f; li2.Line.Width = 2f; li3.Line.Width = 2f;

            LineItem li4 = panel2.AddCurve("Фаза A", l4, Color.Orange, SymbolType.None);
            LineItem li5 = panel2.AddCurve("Фаза B", l5, Color.Green, SymbolType.None);
            LineItem li6 = panel2.AddCurve("Фаза C", l6, Color.Red, SymbolType.None);
            li4.Line.Width = 2f; li5.Line.Width = 2f; li6.Line.Width = 2f;

            // The X axes must be of date type, or the XDate values show as plain numbers.
            panel1.XAxis.Type = AxisType.Date;            panel2.XAxis.Type = AxisType.Date;

            panel1.YAxis.Title.Text = "Pst";            panel1.Title.Text = "Короткий фликер";
            panel2.YAxis.Title.Text = "Plt";            panel2.Title.Text = "Длительный фликер";

            panel1.XAxis.MajorGrid.IsVisible = true;
            panel1.XAxis.MajorGrid.DashOn = 10;
            panel1.XAxis.MajorGrid.DashOff = 5;
            panel1.XAxis.MajorGrid.Color = Color.Green;
            panel1.YAxis.MajorGrid.Color = Color.Green;            
            panel1.YAxis.MajorGrid.IsVisible = true;
            panel1.YAxis.MajorGrid.DashOn = 10;
            panel1.YAxis.MajorGrid.DashOff = 5;
            panel1.YAxis.MajorGrid.PenWidth = 1;
            panel1.XAxis.MajorGrid.PenWidth = 1;

            panel2.XAxis.MajorGrid.IsVisible = true;
            panel2.XAxis.MajorGrid.DashOn = 10;
            panel2.XAxis.MajorGrid.DashOff = 5;
            panel2.XAxis.MajorGrid.Color = Color.Green;            
            panel2.YAxis.MajorGrid.IsVisible = true;
            panel2.YAxis.MajorGrid.DashOn = 10;
            panel2.YAxis.MajorGrid.DashOff = 5;
            panel2.YAxis.MajorGrid.PenWidth = 1;
            panel2.XAxis.MajorGrid.PenWidth = 1;

            // AxisChange recomputes the axis ranges from the new points and Invalidate forces a
            // repaint. zedGraphControl3 is refreshed as well, although no curves are added to it
            // here.
            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();

            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
            
        }
        #endregion
        //информация из базы
        #region
        private void dt_sel(string SQLstring, ref DataTable dt_sel1)
        {
            // A new table is assigned through the ref parameter, so the caller's variable always
            // ends up holding only this query's rows. Fill runs the text set on the shared cmd,
            // and its exceptions reach the caller.
            dt_sel1 = new DataTable();
            cmd.CommandText = SQLstring;
            dataAdapter.Fill(dt_sel1);
        }
        private void db_ins(string str)
        {
            // Reuses the same shared command object as dt_sel. A failing statement only shows a
            // message box and returns normally, so callers cannot tell that it failed.
            cmd.CommandText = str;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        #endregion
        //закрытие основного приложения при нажатии на крестик в правом верхнем углу
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
     
             // Closes the shared database connection when the window closes.
             database.Close();
        }

        private  void tabPage1_Click(object sender, EventArgs e)
        {
            
           
        }

        //Действия при выборе прибора из списка прибров
        #region
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler acts only after a period has been chosen in toolStripComboBox2. Until
            // then a device change is ignored.
            if (toolStripComboBox2.SelectedIndex >= 0)
            {
                // Clears tnd so that the period, measurement and tree handlers skip their work
                // until TreeView_construction runs.
                tnd = null;
                nSelectDevInd = toolStripComboBox1.SelectedIndex;//запоминаем индекс выбранного из списка прибора
                // Splits the device text on spaces and dots, and element 1 picks the archive file
                // filter. Example: "A 4.B" gives ["A","4","B"] and the filter *.im4. Values other
                // than 2–5 keep the previous filter. Text without a separator throws at index 1.
                string[] deviceString = toolStripComboBox1.Text.Split(' ', '.');
                device = deviceString;
                if (deviceString[1] == "2")
                {
                    openFileDialog1.Filter = ".im2 files (*.IM2;*.im2)|*.IM2;*.im2";
                }
                if (deviceString[1] == "3")
                {
                    openFileDialog1.Filter = ".im3 files (*.IM3;*.im3)|*.IM3;*.im3";
                }
                if (deviceString[1] == "4")
                {
                    openFileDialog1.Filter = ".im4 files (*.IM4;*.im4)|*.IM4;*.im4";
                }
                if (deviceString[1] == "5")
                {
                    openFileDialog1.Filter = ".im5 files (*.IM5;*.im5)|*.IM5;*.im5";
                }

                // Marks the open archive for rewriting, so the next read does not reuse it.
                fl_arh_change = true;  //разрешаем перезапись файла

                toolStripComboBox3.Items.Clear();
                dataRead = false;
                TreeView_construction();
            }
        }
        #endregion
        //действия выбора периода
        #region
        private void toolStripComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the lists for the selected tree node. If no node is selected, SelectedNode
            // is null and the Index access throws.
            if (tnd != null)
            {
                Cursor = Cursors.WaitCursor;
                fl_arh_change = true;   // необходимость перезаписи открытого архива = true
                listView1.Clear();
                listView2.Clear();
                listView3.Clear();
                toolStripComboBox3.Items.Clear();

                show_lists(treeView1.SelectedNode.Index);
                Cursor = Cursors.Default;
            }
        }
        #endregion
        //действие выбора измерения
        #region
        private void toolStripComboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The reload is skipped while tnd is null or flInStop is set.
            if (!(tnd == null || flInStop))
            {
                Cursor = Cursors.WaitCursor;
                listView1.Clear();
                listView2.Clear();
                listView3.Clear();

                show_lists(treeView1.SelectedNode.Index);
                Cursor = Cursors.Default;
            }
        }
        #endregion
        //Назад
        #region
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Setting SelectedIndex raises toolStripComboBox3_SelectedIndexChanged, which reloads
            // the lists. The guard stops at the first item.
            if (toolStripComboBox3.SelectedIndex > 0)
            {
                toolStripComboBox3.SelectedIndex -= 1;
            }
        }
        #endregion
        //Далее
        #region
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // With an empty list the bound is -1 and SelectedIndex is -1, so the test fails and
            // nothing happens.
            if (toolStripComboBox3.SelectedIndex < toolStripComboBox3.Items.Count - 1)
            {
                toolStripComboBox3.SelectedIndex += 1;
            }
        }
        #endregion
        // Выбор интервала в дереве
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Reloads the lists for the node just selected, but only once the tree has been built
            // from data.
            if (tnd != null)
            {
                listView1.Clear();
                listView2.Clear();
                listView3.Clear();
                Cursor = Cursors.WaitCursor;
                show_lists(treeView1.SelectedNode.Index);
                Cursor = Cursors.Default;
            }
        }
        private void версияПОToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Keeper 2.1.13", "Версия ПО", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void оПрограммеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("\tKeeper 2.0\n Программа расшифровки и хранения\n данных измерений приборов TELVIVAN-КЭ.02-05.", "О программе", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void toolStripProgressBar1_Click(object sender, EventArgs e)
        {

        }

        private void создатьПротоколToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // The wait cursor is set before the check and restored after both branches.
            if (treeView1.Nodes.Count == 0)
            {
                MessageBox.Show("Нет ни одной записи", "Внимание!");
            }
            else
            {
                wordForm protokol1 = new wordForm();
                // Copies the text of each tnd element into the static wordForm.cmbw array, one
                // entry per element, before the dialog is shown.
                wordForm.cmbw = new string[tnd.GetLength(0)];
                for (int i = 0; i < tnd.GetLength(0); i++)
                {
                    wordForm.cmbw[i] = tnd[i].Text;
                }

                // The report is built only when the dialog returns OK.
                if (protokol1.ShowDialog() == DialogResult.OK)
                {

                    ReportForm();
                }
            }
            Cursor = Cursors.Default;

        }

        //вывод значения параметров для выбранного интервала
        #region
        private void Menu_param_node_itemsClick(object sender, EventArgs e)
        {
            // Uses LINQ Contains on tnd, so only nodes from that array open the settings view.
            if (tnd.Contains(treeView1.SelectedNode))
            {
                DataTable dt_yst;
                dt_yst = new DataTable();

                // Expects node text shaped "start-end", with '-' used only as the separator. The
                // two parts are also parsed as dates below.
                Izm_data.date_st = (treeView1.SelectedNode.Text.Split('-')[0]); //начало измерения
                Izm_data.date_en = (treeView1.SelectedNode.Text.Split('-')[1]); //конец измерения

                string SQLstring;
                // Loads all settings rows for the current dbid, in time order, so that the scan
                // below can find the last row at or before the start.
                SQLstring = "SELECT * FROM dbIns_yst WHERE ins_nom = " + dbid + " ORDER BY date_time";
                dt_sel(SQLstring, ref dt_yst); //поиск по интервалу
                if (dt_yst.Rows.Count == 0)
                {
                    MessageBox.Show("Нет ни одной записи", "Внимание!");
                    return;
                }
                // k ends at the index of the latest row not after the start. Example with rows at
                // t1<t2<t3 and a start between t2 and t3: k counts 2, t3 then decrements it to 1,
                // and row t2 is used. A start before t1 leaves k at 0, so the first row is used.
                int k = 0;
                foreach (DataRow dr1 in dt_yst.Rows)
                {
                    if (Convert.ToDateTime(dr1[1]) <= Convert.ToDateTime(Izm_data.date_st))
                    {
                        ++k;
                    }
                    else
                    {
                        if (k > 0) --k; //уставки записаны позже начала измерения: первая запись
                        break;
                    }
                }
                // When every row is at or before the start, the loop ends with k equal to Count.
                // This step moves k back to the last row.
                if (k == dt_yst.Rows.Count) { --k; }

                // Picks the wiring text from a7 in three bands: up to 0.5, then between 0.5 and
                // 1.5, then between 1.5 and 2.5. A value of exactly 1.5, or of 2.5 or more, leaves
                // the static sh with its previous value.
                if (Convert.ToDouble(dt_yst.Rows[k]["a7"]) <= 0.5) { Izm_data.sh = "Одна фаза"; }

                if (Convert.ToDouble(dt_yst.Rows[k]["a7"]) > 0.5 &&
                    Convert.ToDouble(dt_yst.Rows[k]["a7"]) < 1.5) { Izm_data.sh = "Звезда"; }

                if (Convert.ToDouble(dt_yst.Rows[k]["a7"]) > 1.5 &&
                    Convert.ToDouble(dt_yst.Rows[k]["a7"]) < 2.5) { Izm_data.sh = "Треугольник"; }

                //напряжение ключевания
                Izm_data.op_U = string.Format("{0:0 В}", Convert.ToDouble(dt_yst.Rows[k]["a8"]));
                //сдвиг равновесного напряжения
                Izm_data.op_U_sdvig = string.Format("{0:0}", Convert.ToDouble(dt_yst.Rows[k]["a10"]));
                //ктт
                Izm_data.ktt = string.Format("{0:0}", ((Convert.ToDouble(dt_yst.Rows[k]["a9"])) * -1));
                //протяженность провала
                Izm_data.prov_down = string.Format("{0:0} %", Convert.ToDouble(dt_yst.Rows[k]["a4"]));
                // Each value is rounded to a whole number by the "0" format, with its unit
                // appended.
                Izm_data.prov_up = string.Format("{0:0} %", Convert.ToDouble(dt_yst.Rows[k]["a5"]));

                Izm_data.osc_I = string.Format("{0:0} A", Convert.ToDouble(dt_yst.Rows[k]["a3"]));
                Izm_data.osc_down = string.Format("{0:0} %", Convert.ToDouble(dt_yst.Rows[k]["a1"]));
                Izm_data.osc_up = string.Format("{0:0} %", Convert.ToDouble(dt_yst.Rows[k]["a2"]));
                Izm_data.imp = string.Format("{0:0} раз(а)", Convert.ToDouble(dt_yst.Rows[k]["a6"]));


                // The static Izm_data fields are all set before this modeless form is created and
                // shown.
                Izm_data izm_data_form = new Izm_data();
                izm_data_form.Show();
            }
        }
        #endregion

        /// <summary>
        /// Runs on a worker thread. An exception thrown by GetData is passed to RunWorkerCompleted
        /// as e.Error instead of crashing the application.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            GetData();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread and re-enables the controls even after a failed read. The
            // archive is marked for rewriting and the tree is rebuilt in both cases.
            splitContainer1.Enabled = true;
            splitContainer2.Enabled = true;
            splitContainer3.Enabled = true;
            splitContainer4.Enabled = true;
            splitContainer5.Enabled = true;            
            menuStrip1.Enabled = true;            
            toolStrip1.Enabled = true;
            fl_arh_change = true;
            tnd = null;
            TreeView_construction();
            if (e.Error != null)//чтение файла прервано ошибкой - сообщаем пользователю
            {
                // The wait cursor is reset only in the error branch.
                Cursor = Cursors.Default;
                MessageBox.Show(e.Error.Message, "Error!");
            }
        }
         

       
        //формируем документ со значениями выбранных параметров
        private void ReportForm()
        {
            // статистика параметров
            string[] rezult = new string[6];
            // wordForm.perizm holds "start-end", and CalcResults fills the six-slot rezult array
            // for that span.
            CalcResults(Convert.ToDateTime(wordForm.perizm.Split('-')[0]), Convert.ToDateTime(wordForm.perizm.Split('-')[1]), ref rezult);


            //высчитываем разницу между концом и началом
            //если интервал больше 7 дней, то тогда при исчислении статистики скролы не выводим
            DateTime d1 = Convert.ToDateTime(wordForm.perizm.Split('-')[1]);
            // diff.Days counts whole days only. Example: 6 days 23 hours gives 6, so fl_statistika
            // stays false, and it becomes true from 7 whole days.
            TimeSpan diff = d1 - Convert.ToDateTime(wordForm.perizm.Split('-')[0]);
            bool fl_statistika = false;
            if (diff.Days < 7)
            {
                fl_statistika = false;
            }
            else
            {
                fl_statistika = true;
            }

            // информация о записанных в базу параметрах для таблицы(теоретический) 
            List<ReportDataClass> data_ins_yst1 = new List<ReportDataClass>();
            

            // Gives one report row per day when a per-day split is requested and the span covers
            // at least one whole day. Example: a span of 2.5 days makes Ceiling give 3 rows
            // labelled 1–3, and the third ends at the span end.
            if (wordForm.razb == true && diff.Days >= 1)
            {
                DateTime temp_date = Convert.ToDateTime(wordForm.perizm.Split('-')[0]);
                DateTime temp_date1 = temp_date.AddDays(1);
                for (int i = 0; i < Math.Ceiling(diff.TotalDays); i++)
                {
                    ReportDataClass temp;
                    // Clamps the last, partial day to the end of the span so that it does not run
                    // past the chosen period.
                    if (temp_date1 > d1) temp_date1 = d1; //неполные последние сутки
                    temp_rasch_prot(temp_date, temp_date1, wordForm.nompr, (i + 1).ToString(), out temp);
                    temp_date = temp_date.AddDays(1);
                    temp_date1 = temp_date1.AddDays(1);
                    data_ins_yst1.Add(temp);
                }
                
            }
            else
            {
                // Without a split, the whole span becomes one row labelled "1".
                ReportDataClass temp1;
                DateTime temp_date = Convert.ToDateTime(wordForm.perizm.Split('-')[0]);
                DateTime temp_date1 = Convert.ToDateTime(wordForm.perizm.Split('-')[1]);
                temp_rasch_prot(temp_date, temp_date1, wordForm.nompr, "1", out temp1);
                data_ins_yst1.Add(temp1);
            }
            
            
            // device is the split text from the last device selection, passed on unchanged
            // together with the statistics flag and the rows.
            Report report_doc = new Report(rezult, fl_statistika, data_ins_yst1, device);
            report_doc.Show();
            
        }
    }
}

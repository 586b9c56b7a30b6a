using System;
using System.Data;
using System.Windows.Forms;

namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        // Запись прочитанных блоков файла в базу под ins_nom прибора (type, nom).
        // Строка массива = запись файла: [0..5] дата, [6] канал, [7] длина, [8..] значения; пустые строки в конце (год 0) пропускаются.
        // osn: канал 1 -> dbIns_10m, 2 -> dbIns_fur, 3 -> dbIns_sost, 4 -> dbIns_yst (значения — в столбцы после date_time по порядку);
        // imp, prov, osc -> [dbIns_pp-osc] с type 0, 1, 2: по строке на отсчет (Ua, Ub, Uc, Ia, Ib, Ic), nom — номер отсчета с 0;
        // min -> dbIns_min. Затем анализ новых 10-минутных интервалов (Info_analys).
        private void data_insert(int type, int nom)
        {
            DataTable dev = new DataTable();
            dt_sel("SELECT ins_nom FROM dbIns_dev WHERE dev_num = " + nom + " AND dev_type = " + type, ref dev);
            // A device with no row in dbIns_dev gets nothing inserted, no progress and no
            // analysis.
            if (dev.Rows.Count == 0) { return; }
            int place = Convert.ToInt32(dev.Rows[0][0]);

            string[] osn_tables = { "", "dbIns_10m", "dbIns_fur", "dbIns_sost", "dbIns_yst" };
            // The maximum counts every row of all five arrays, empty rows included, because each
            // loop steps once per row.
            int rows = osn.GetLength(0) + imp.GetLength(0) + prov.GetLength(0) + osc.GetLength(0) + min.GetLength(0);
            ui_call(() => { toolStripProgressBar1.Minimum = 0; toolStripProgressBar1.Maximum = rows; toolStripProgressBar1.Step = 1; });
            for (int r = 0; r < osn.GetLength(0); r++)
            {
                int chan = (int)osn[r, 6];
                if (osn[r, 0] != 0 && chan >= 1 && chan <= 4) { ins_record(osn_tables[chan], place, osn, r); }
                ui_call(() => toolStripProgressBar1.PerformStep());
            }
            double[][,] pp = { imp, prov, osc };
            for (int t = 0; t < pp.Length; t++)
            {
                for (int r = 0; r < pp[t].GetLength(0); r++)
                {
                    if (pp[t][r, 0] != 0)
                    {
                        string date = rec_date(pp[t], r);
                        // A sample is written only when all six of its values fall inside the
                        // length in column 7. For example, length 14 gives samples 0 and 1, and
                        // the last two values are dropped.
                        for (int k = 0; k * 6 + 5 < pp[t][r, 7]; k++)//отсчет: Ua, Ub, Uc, Ia, Ib, Ic
                        {
                            string values = "";
                            // ToString follows the current culture, which may use a comma as the
                            // decimal separator, while the query text needs a dot.
                            for (int c = 0; c < 6; c++) { values += ", '" + pp[t][r, 8 + k * 6 + c].ToString().Replace(',', '.') + "'"; }
                            db_ins("INSERT INTO [dbIns_pp-osc] (ins_nom, date_time, type, Ua, Ub, Uc, Ia, Ib, Ic, nom) VALUES('" + place + "', '" + date + "', '" + t + "'" + values + ", '" + k + "')");
                        }
                    }
                    ui_call(() => toolStripProgressBar1.PerformStep());
                }
            }
            for (int r = 0; r < min.GetLength(0); r++)
            {
                if (min[r, 0] != 0) { ins_record("dbIns_min", place, min, r); }
                ui_call(() => toolStripProgressBar1.PerformStep());
            }
            Info_analys(place);//анализ новых интервалов: dbAn_par, dbAn_kn
        }

        // элементы окна меняются только в потоке окна (вызов из фонового потока импорта)
        private void ui_call(MethodInvoker action)
        {
            // BeginInvoke returns at once, so progress steps are queued and may show after the
            // import has moved on. The form's handle must already exist.
            BeginInvoke(action);
        }

        // показ архива: списки заполняются разом (ListView в Mono перестраивается после каждой добавленной строки)
        private void show_lists(int selectednode)
        {
            ListView[] lists = { listView1, listView2, listView3 };
            foreach (ListView list in lists) { list.BeginUpdate(); }
            try { TreeView_open_show(selectednode); }
            finally { foreach (ListView list in lists) { list.EndUpdate(); } }
        }

        // дата записи в виде 'yyyy-MM-dd HH:mm:ss'
        private string rec_date(double[,] mas, int r)
        {
            return new DateTime((int)mas[r, 0], (int)mas[r, 1], (int)mas[r, 2], (int)mas[r, 3], (int)mas[r, 4], (int)mas[r, 5]).ToString("yyyy-MM-dd HH:mm:ss");
        }

        // запись значений строки в столбцы таблицы после date_time
        private void ins_record(string table, int place, double[,] mas, int r)
        {
            string values = "";
            for (int k = 0; k < mas[r, 7] && 8 + k < mas.GetLength(1); k++) { values += ", '" + mas[r, 8 + k].ToString().Replace(',', '.') + "'"; }
            db_ins("INSERT INTO " + table + " VALUES('" + place + "', '" + rec_date(mas, r) + "'" + values + ")");
        }
    }
}

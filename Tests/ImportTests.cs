/*
 * Imports generated measurement files through the "Все новые" menu and checks the rows written to
 * each table, the archive tree, the arrays decoded from the file, and the refusal of wrong files.
 * Each file is built with ImFile or Sample and saved in the test folder as device number plus
 * extension .IMk. AppTest.Import picks the file in the file dialog, waits for the background
 * worker and rethrows any error from it. The dialogs that follow the file dialog are answered in
 * the order they appear.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Keeper.Tests
{
    /// <summary>Импорт файла измерений: «Все новые» → GetData → read_data → data_insert → Info_analys</summary>
    public class ImportTests : AppTest
    {
        [Fact]
        public void Import_fills_every_table_and_the_archive_tree()
        {
            Imported();
            // In the sample, dbAn_par has as many rows as dbIns_10m (4) and dbAn_kn as many as
            // dbIns_fur (160).
            Assert.Equal(4, Count("dbIns_10m"));
            Assert.Equal(160, Count("dbIns_fur"));
            Assert.Equal(12, Count("dbIns_sost"));
            Assert.Equal(1, Count("dbIns_yst"));
            Assert.Equal(2, Count("dbIns_min"));
            // The table name needs brackets because of its hyphen. The three counts are split by
            // the type column.
            Assert.Equal(3000, Count("[dbIns_pp-osc] WHERE type = 1"));
            Assert.Equal(60, Count("[dbIns_pp-osc] WHERE type = 0"));
            Assert.Equal(120, Count("[dbIns_pp-osc] WHERE type = 2"));
            Assert.Equal(4, Count("dbAn_par"));
            Assert.Equal(160, Count("dbAn_kn"));

            DataRow par = Select("SELECT * FROM dbAn_par ORDER BY date_time").Rows[0];
            // The earliest ten-minute record starts at 10:10, the same time as the first child
            // node of the tree.
            Assert.Equal(new DateTime(2024, 1, 15, 10, 10, 0), par["date_time"]);
            Assert.Equal(Sample.Ua, Convert.ToDouble(par["UA"]), 2);
            // Current is stored scaled by Sample.KTT, harmonic 3 is stored as a percent, and
            // cos(π/6) ≈ 0.866.
            Assert.Equal(Sample.Ia * Sample.KTT, Convert.ToDouble(par["IA"]), 2);
            Assert.Equal(Sample.Harm3 * 100, Convert.ToDouble(par["KuA"]), 2);
            Assert.Equal(Math.Cos(Math.PI / 6), Convert.ToDouble(par["cosA"]), 3);
            // Rows[1] is the second minute record when sorted by time.
            DataRow min = Select("SELECT * FROM dbIns_min ORDER BY date_time").Rows[1];
            Assert.Equal(222.0, Convert.ToDouble(min["Ua"]), 3);
            Assert.Equal(3000.0, Convert.ToDouble(min["P"]), 3);

            TreeView tree = Get<TreeView>("treeView1");
            // The node texts use the ru-RU format set by AppTest (dd.MM.yyyy, with no leading zero
            // on the hour), so another culture would change these strings.
            Assert.Equal(new[] { "15.01.2024 10:00:00 - 15.01.2024 10:30:00", "16.01.2024 0:00:00 - 18.01.2024 0:00:00" },
                tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "15.01.2024 10:10:00", "15.01.2024 10:20:00" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }
    
        [Fact]
        public void A_file_of_another_type_or_a_broken_one_is_refused_and_another_number_or_name_asks_first()
        {
            Start();
            AddDevice(0, 5, Answer(DialogResult.OK));
            // The same contents are saved under three names: extension IM3 although type 0 takes
            // IM2, a different device number, and a name with extra text.
            Sample.File().Save(Path.Combine(dir, "5.IM3"));
            Sample.File().Save(Path.Combine(dir, "6.IM2"));
            Sample.File().Save(Path.Combine(dir, "5_copy.IM2"));
            // Import returns the window titles: [0] is the file dialog and [1] is the box answered
            // next.
            Assert.Equal("Error!", Import(Path.Combine(dir, "5.IM3"), Answer(DialogResult.OK))[1]);
            // Cancel on the warning stops the import. dbIns_sost is still empty after all three
            // files, so none of them wrote state rows.
            Assert.Equal("Warning!", Import(Path.Combine(dir, "6.IM2"), Answer(DialogResult.Cancel))[1]);
            Assert.Equal("Warning!", Import(Path.Combine(dir, "5_copy.IM2"), Answer(DialogResult.Cancel))[1]);
            Assert.Equal(0, Count("dbIns_sost"));

            //блок минутных данных доходит до конца файла без слова 0xFFFFFFFF
            byte[] broken = File.ReadAllBytes(Path.Combine(dir, "6.IM2"));
            // This is where the minute block starts. The loop steps 4 bytes at a time to the first
            // all-ones word (byte order makes no difference for 0xFFFFFFFF), and cutting the file
            // there leaves the block running to the end of the file.
            int end = 14417920;
            while (BitConverter.ToUInt32(broken, end) != 0xFFFFFFFF) end += 4;
            File.WriteAllBytes(Path.Combine(dir, "5.IM2"), broken.Take(end).ToArray());
            string box = null;
            // The worker's failure reaches the test wrapped by AppTest.Import, with an
            // InvalidDataException inside. The error box is shown before that.
            Exception error = Assert.ThrowsAny<Exception>(() => Import(Path.Combine(dir, "5.IM2"), f => { box = f.Text; f.DialogResult = DialogResult.OK; }));
            Assert.IsType<InvalidDataException>(error.InnerException);
            Assert.Equal("Error!", box);
            Assert.Equal(0, Count("dbIns_sost"));
            // After the failed run, a valid file for another number still imports once the warning
            // is confirmed.
            Import(Path.Combine(dir, "6.IM2"), Answer(DialogResult.OK));
            Assert.Equal(12, Count("dbIns_sost"));
        }

        [Fact]
        public void A_second_import_keeps_the_archive_records_and_the_views()
        {
            Imported();
            Sample.File().Save(Path.Combine(dir, "5.IM3"));
            Import(Path.Combine(dir, "5.IM3"), Answer(DialogResult.OK));
            // Toolbar button 5 fills the list view checked below.
            Get<ToolStrip>("toolStrip1").Items["toolStripButton5"].PerformClick();
            TreeView tree = Get<TreeView>("treeView1");
            // The first archive still has two ten-minute nodes after the same file is imported
            // again.
            Assert.Equal(2, tree.Nodes[0].Nodes.Count);
            Assert.NotEmpty(Get<ListView>("listView1").Items);
        }

        [Fact]
        public void Records_decode_dates_dsp_floats_and_end_on_their_header()
        {
            Imported();
            // Each row of osn is one record: six date fields, then the channel, the value count
            // and the values. Row 0 is channel 3 with 4 values, the first being 2.
            double[,] osn = Get<double[,]>("osn");
            Assert.Equal(new double[] { 2024, 1, 15, 10, 0, 0, 3, 4, 2 }, Enumerable.Range(0, 9).Select(c => osn[0, c]));
            Assert.Equal(new double[] { 2024, 1, 15, 10, 0, 0, 4, 10, 10, 20, 5, 90, 110, 3, 1, 50, -10, 7 },
                Enumerable.Range(0, 18).Select(c => osn[1, c]));
            double[,] imp = Get<double[,]>("imp");
            Assert.Equal(3, imp.GetLength(0));//две записи и пустая строка после них
            Assert.Equal(300, imp[0, 7]);
            // Column 8 + 49·6 = 302 starts three values 49, 98, 147 in the first imp record.
            Assert.Equal(new double[] { 49, 98, 147 }, Enumerable.Range(8 + 49 * 6, 3).Select(c => imp[0, c]));
            // 0.001 must come through the DSP float encoding and decoding intact to six decimals.
            Assert.Equal(0.001, Convert.ToDouble(Select("SELECT a2 FROM dbIns_sost WHERE type = 6").Rows[0][0]), 6);
        }
    }
}

/*
 * Drives the main window through its menus to check the device list: rows put into the database
 * before Start, adding a device through the add dialog, deleting after No and then Yes, the help
 * boxes, and exit. Each test first queues its dialog actions with OnDialogs and then clicks the
 * menu item, because that click opens the modal windows the actions handle.
 */
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Xunit;

namespace Keeper.Tests
{
    /// <summary>Запуск, добавление и удаление приборов, справка, выход</summary>
    public class DeviceTests : AppTest
    {
        string[] Devices()
        {
            // Returns the toolbar combo box items as strings. In these labels the type code is
            // shown as "КЭ.N", so dev_type 2 with number 5 reads "TELVIVAN-КЭ.2 № 5".
            return Get<ToolStripComboBox>("toolStripComboBox1").Items.Cast<string>().ToArray();
        }

        [Fact]
        public void Start_fills_device_list_from_database()
        {
            // The rows go straight into the copied database before Start, so the list can only
            // come from the table. The insert order (7, then 5) differs from the expected order of
            // the list.
            var db = new SqlCeConnection("Data Source=" + dir + "\\DataBase.sdf");
            db.Open();
            new SqlCeCommand { Connection = db, CommandText = "INSERT INTO dbIns_dev (dev_num, dev_type) VALUES (7, 5), (5, 2)" }.ExecuteNonQuery();
            db.Close();
            Start();
            Assert.Equal(new[] { "TELVIVAN-КЭ.2 № 5", "TELVIVAN-КЭ.5 № 7" }, Devices());
            Assert.Equal(0, Get<ToolStripComboBox>("toolStripComboBox1").SelectedIndex);
            Assert.Equal(0, Get<ToolStripComboBox>("toolStripComboBox2").SelectedIndex);
        }

        [Fact]
        public void Adding_a_device_stores_it_and_an_existing_one_is_refused()
        {
            Start();
            AddDevice(0, 5, Answer(DialogResult.OK));
            Assert.Equal(new[] { "TELVIVAN-КЭ.2 № 5" }, Devices());

            // The second run expects three windows: the add dialog, the warning about the repeated
            // number 5, and then a window closed with its Cancel_button. boxes[1] is the warning's
            // title.
            var boxes = OnDialogs(f =>
            {
                Control<ComboBox>(f, "Type_cmb").SelectedIndex = 0;
                Control<NumericUpDown>(f, "ID_nud").Value = 5;
                Control<Button>(f, "agree_button").PerformClick();
            }, Answer(DialogResult.OK), f => Control<Button>(f, "Cancel_button").PerformClick());
            Menu("Добавить прибор");
            Assert.Equal("Warning!", boxes[1]);
            Assert.Equal(new[] { "TELVIVAN-КЭ.2 № 5" }, Devices());
        }

        [Fact]
        public void Deleting_removes_the_device_only_after_confirmation()
        {
            Imported();
            // The No answer must leave the device in the list; the second call, answered Yes,
            // removes it.
            OnDialogs(Answer(DialogResult.No));
            Menu("Удалить прибор");
            Assert.Equal(new[] { "TELVIVAN-КЭ.2 № 5" }, Devices());
            OnDialogs(Answer(DialogResult.Yes));
            Menu("Удалить прибор");
            Assert.Empty(Devices());
            Get<ToolStrip>("toolStrip1").Items["toolStripButton5"].PerformClick();//▶ без прибора ничего не делает
            Menu("Удалить прибор");//и удаление, и импорт без прибора
            Menu("Все новые");
            // Once the list is empty, these clicks must return without opening a dialog. The menu
            // is still enabled, so no import has started.
            Assert.True(Get<MenuStrip>("menuStrip1").Enabled);
        }

        [Fact]
        public void Help_boxes_show_and_exit_closes_the_program()
        {
            Start();
            // Two OK answers are queued ahead of time and close the two help boxes in the order
            // the menu items open them. Each box title matches the text of its menu item.
            var boxes = OnDialogs(Answer(DialogResult.OK), Answer(DialogResult.OK));
            Menu("Версия ПО");
            Menu("О программе");
            Assert.Equal(new[] { "Версия ПО", "О программе" }, boxes);
            Menu("Выход");
            // One DoEvents pass lets the queued close messages run before the form is checked.
            Application.DoEvents();
            Assert.True(form.IsDisposed || !form.Visible);
        }
    }
}

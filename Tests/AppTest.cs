using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Keeper_2._0;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Keeper.Tests
{
    /// <summary>
    /// Программа в своей папке: свежая DataBase.sdf и res/, культура ru-RU, как на русской Windows.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        /// <summary>
        /// Test output folder. DataBase.sdf and res/ are copied from here, and Dispose makes it the
        /// working folder again.
        /// </summary>
        protected static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// A new folder for each test instance, so no test sees another test's database or files.
        /// </summary>
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "keeper-" + Guid.NewGuid().ToString("N"));
        protected MainForm form;

        protected AppTest()
        {
            // Setting the default culture as well covers threads that set no culture of their own.
            // Asserted dates such as "15.01.2024 0:00:00" and decimals such as "7,5" depend on
            // ru-RU.
            CultureInfo ru = new CultureInfo("ru-RU");
            CultureInfo.DefaultThreadCurrentCulture = ru;
            Thread.CurrentThread.CurrentCulture = ru;
            Directory.CreateDirectory(Path.Combine(dir, "res"));
            // Each test works on a copy, so writes never reach the database in the output folder.
            File.Copy(Path.Combine(bin, "DataBase.sdf"), Path.Combine(dir, "DataBase.sdf"));
            foreach (string ico in Directory.GetFiles(Path.Combine(bin, "res")))
                File.Copy(ico, Path.Combine(dir, "res", Path.GetFileName(ico)));
            // Set last, after the copy is complete, so relative paths only ever resolve to a full
            // set of files.
            Environment.CurrentDirectory = dir;
        }

        /// <summary>запуск главного окна (MainForm_Load)</summary>
        protected MainForm Start()
        {
            form = new MainForm();
            form.Show();
            // Lets the Load handler and queued messages run before the test continues.
            Application.DoEvents();
            return form;
        }

        protected T Get<T>(string name)
        {
            // A wrong name makes GetField return null, which shows up as a NullReferenceException
            // and not a cast error.
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);
        }

        protected object Call(string name, params object[] args)
        {
            try
            {
                // The inner exception is rethrown so tests see the program's own exception type.
                return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(form, args);
            }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        protected static T Control<T>(Form f, string name) where T : Control
        {
            // Searches nested controls too. Single throws unless exactly one control has this
            // name.
            return (T)f.Controls.Find(name, true).Single();
        }

        /// <summary>пункт меню по тексту: нажатие, как пользователем</summary>
        protected void Menu(string text)
        {
            // Only the second-level items are searched, and their texts must be unique across all
            // menus.
            Get<MenuStrip>("menuStrip1").Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                .Single(i => i.Text == text).PerformClick();
        }

        /// <summary>
        /// следующие модальные окна (диалог, MessageBox) по очереди получают свое действие; возвращает их заголовки
        /// </summary>
        protected static System.Collections.Generic.List<string> OnDialogs(params Action<Form>[] acts)
        {
            var seen = new System.Collections.Generic.List<string>();
            // Ticks run on the UI thread, and the message loop of an open modal window keeps them
            // coming.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            Form last = null;
            timer.Tick += (s, e) =>
            {
                // The newest modal window is the one the user would face.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                // A window already handled is skipped until it closes and another appears.
                if (f == null || f == last) return;
                last = f;
                seen.Add(f.Text);
                // Once every action is assigned, polling stops, so any later modal windows get no
                // action and stay open.
                if (seen.Count == acts.Length) timer.Dispose();
                Action<Form> act = acts[seen.Count - 1];
                f.BeginInvoke(new Action(() => act(f)));//после выхода из Tick: окно, открытое действием, тоже будет обработано
            };
            timer.Start();
            return seen;
        }

        /// <summary>закрыть окно с ответом (кнопка MessageBox или диалога)</summary>
        protected static Action<Form> Answer(DialogResult r)
        {
            // Setting DialogResult on a modal window closes it.
            return f => f.DialogResult = r;
        }

        protected void AddDevice(int typeIndex, int number, params System.Action<Form>[] after)
        {
            System.Action<Form> dialog = f =>
            {
                Control<ComboBox>(f, "Type_cmb").SelectedIndex = typeIndex;
                Control<NumericUpDown>(f, "ID_nud").Value = number;
                Control<Button>(f, "agree_button").PerformClick();
            };
            // The dialogs must be queued before the menu click, because the click blocks until the
            // add dialog closes.
            OnDialogs(new[] { dialog }.Concat(after).ToArray());
            Menu("Добавить прибор");
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; }
        }

        /// <summary>диалог файла Mono: путь в поле имени файла и кнопка button ("Open", "Save")</summary>
        protected static Action<Form> FileDialog(string file, string button)
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));//папка, с которой начинает диалог Mono
            return f =>
            {
                // The file name field is the last control of exactly type ComboBox; subclasses are
                // excluded.
                All(f).OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = file;
                All(f).OfType<Button>().Single(b => b.Text == button).PerformClick();
            };
        }

        /// <summary>«Все новые» с выбором файла в диалоге, затем ответы на сообщения; ждет конца фоновой работы, ее сбой — ошибка теста</summary>
        protected System.Collections.Generic.List<string> Import(string file, params Action<Form>[] after)
        {
            // boxes[0] is the file dialog's title; the titles of the message boxes follow it.
            var boxes = OnDialogs(new[] { FileDialog(file, "Open") }.Concat(after).ToArray());
            var worker = Get<System.ComponentModel.BackgroundWorker>("backgroundWorker1");
            Exception error = null;//сбой фоновой работы — причина, а не пустые данные позже
            System.ComponentModel.RunWorkerCompletedEventHandler done = (s, e) => error = e.Error;
            worker.RunWorkerCompleted += done;
            // The loop below waits without a timeout until the worker is idle and the menu is
            // enabled again.
            Menu("Все новые");
            while (worker.IsBusy || !Get<MenuStrip>("menuStrip1").Enabled) Application.DoEvents();
            // Removed so a later Import does not write into this call's error variable.
            worker.RunWorkerCompleted -= done;
            if (error != null) throw new Exception("импорт: " + error.Message, error);
            return boxes;
        }

        /// <summary>прибор № 5 (type: 0 — КЭ.02 … 3 — КЭ.05) с импортированным файлом file (без него — Sample со схемой shema)</summary>
        protected void Imported(int shema = 1, int type = 0, ImFile file = null)
        {
            Start();
            AddDevice(type, 5, Answer(DialogResult.OK));
            (file ?? Sample.File(shema)).Save(Path.Combine(dir, "5.IM" + (type + 2)));
            Import(Path.Combine(dir, "5.IM" + (type + 2)));
        }

        protected DataTable Select(string sql)
        {
            // Invoke writes the second parameter back into args, so the table is read from args[1]
            // afterwards.
            object[] args = { sql, null };
            Call("dt_sel", args);
            return (DataTable)args[1];
        }

        protected int Count(string table)
        {
            // The table name is concatenated, so callers may append a WHERE clause.
            return Convert.ToInt32(Select("SELECT count(*) AS n FROM " + table).Rows[0][0]);
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed) form.Close();
            // A copy is taken because closing windows changes Application.OpenForms during the
            // loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close();//и окна протокола, открытые тестом
            Environment.CurrentDirectory = bin;
            GC.Collect();//объекты GDI+ закрытых окон освобождаются здесь, а не в потоке финализации во время следующего теста
            GC.WaitForPendingFinalizers();
            // If a file is still held, the folder stays in the temp directory and the test does
            // not fail.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlServerCe;


namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        #region Переменные

        public bool fl_arh_change = true;
        public ImageList myiml = new ImageList();
        public SqlCeCommand cmd = new SqlCeCommand();
        #endregion Переменные

        public MainForm()
        {            
            InitializeComponent();//инициализация
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            //инит бд
            string strProperties = @"Data Source=" + Environment.CurrentDirectory + "\\DataBase.sdf";
            // This connection stays open for the form's lifetime and is closed in the exit
            // handler. The path comes from the current directory, which need not be the
            // executable's folder.
            database = new SqlCeConnection(strProperties);
            database.Open();
            cmd = database.CreateCommand();
            dataAdapter = new SqlCeDataAdapter(cmd);
            //--
            cmb_load();//загрузка комбо приборов

            // список картинок
            myiml.Images.Add(Image.FromFile(Path.Combine("res", "mfolder.ico")));//папка
            // Together with the line above, the add order fixes index 0 for the folder image and 1
            // for the document image.
            myiml.Images.Add(Image.FromFile(Path.Combine("res", "mvalue.ico")));//документ
            if (toolStripComboBox1.Items.Count != 0)
            {
                 // выбираем первый и читаем из БД 
                toolStripComboBox1.SelectedIndex = 0;
                // The stored index is set before TreeView_construction runs, keeping it in step
                // with the combo.
                nSelectDevInd = toolStripComboBox1.SelectedIndex;
                toolStripComboBox2.SelectedIndex = 0;
                TreeView_construction();
                
            }
            //задаем ширину контейнеров
            splitContainer2.Width = 713;
            splitContainer3.Width = 713;
            splitContainer3.Width = 713;
            splitContainer4.Width = 713;
            splitContainer5.Width = 713;

            // cоздаем меню
                     
            ToolStripMenuItem item1 = new ToolStripMenuItem();
            item1.Text = "Параметры измерения";
            item1.Click += Menu_param_node_itemsClick;
            Menu_param_node.Items.Add(item1);
        }
        #region Функции

        /// <summary>
        /// Rebuilds the device list, ordered by type, then number. Item text must keep the
        /// "prefix.type № number" shape, because the handlers recover type and number by splitting
        /// it; the prefix contains no space or dot.
        /// </summary>
        private void cmb_load()//загрузка combo
        {
            // стираем все данные комбо
            toolStripComboBox1.Items.Clear();
            //очищаем данные о имени архивов
            try
            {
                // tnd is set to null after the last device is deleted. The exception Array.Clear
                // then throws is swallowed here.
                Array.Clear(tnd, 0, tnd.Length);
            }
            catch { }
            string sql = "";
            sql = "SELECT dev_num, dev_type FROM dbIns_dev ORDER BY dev_type , dev_num";//выборка всех приборов и их кодов
            DataTable dt_device_info = new DataTable();
            dt_sel(sql, ref dt_device_info);
            //создаем список, в котором будет храниться заводские номера всех приборов в бд
            foreach (DataRow row in dt_device_info.Rows)
            {
                // row[1] is dev_type and row[0] is dev_num, following the SELECT column order.
                toolStripComboBox1.Items.Add("TELVIVAN-КЭ." + row[1] + " № " + row[0]);//индекс первый тип, номер - 2й                             
            }
        }

        #endregion Функции
        #region Menu

        #region Прибор -- меню
        /// <summary>
        /// Выход
        /// </summary>
        private void выходToolStripMenuItem_Click(object sender, EventArgs e)
        {
            database.Close();
            Application.Exit();
        }

        private void добавитьПриборToolStripMenuItem_Click(object sender, EventArgs e)//добавить прибор
        {
            Device_add frmC1 = new Device_add();
            frmC1.ShowDialog();//вызываем форму добавления приборов
            if (frmC1.DialogResult == DialogResult.OK)//Если пользователь подтвердил добавление новых данных
            {
                //получаем значения добавляемого прибора
                nAddID = Device_add.id;
                nAddType = Device_add.type;
                string sql = "";
                sql = "INSERT INTO dbIns_dev (dev_num, dev_type ) VALUES(@dev_num, @dev_type);";//вставляем данные в БД
                SqlCeCommand cmd1 = new SqlCeCommand();
                cmd1.CommandText = sql;
                cmd1.Connection = database;
                cmd1.Parameters.AddWithValue("@dev_num", nAddID.ToString());
                cmd1.Parameters.AddWithValue("@dev_type", nAddType.ToString());
                // result stays -1 if the insert throws, so the success message appears only when a
                // row was written.
                int result = -1;
                try
                {
                    result = cmd1.ExecuteNonQuery();
                }
                catch (System.Exception ex1)
                {
                    MessageBox.Show(ex1.Message);
                }
                if (result >= 1)//если данные добавлены - выводим сообщение пользователю
                {                   
                    MessageBox.Show("Add to database", "Successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
                }
                //ищем добавленный прибор в комбо и выбираем его
                cmb_load();
                // The list was just rebuilt, so the new device is found by comparing split type
                // and number. If nothing matches, no selection is made here.
                string[] totalList = new string[toolStripComboBox1.Items.Count];
                toolStripComboBox1.Items.CopyTo(totalList, 0);
                string[] tempstr;
                for (int i = 0; i < toolStripComboBox1.Items.Count; i++)
                {
                    tempstr = totalList[i].Split(' ', '.');
                    if (tempstr[1] == nAddType.ToString() && tempstr[3] == nAddID.ToString())
                    {
                        nSelectDevInd = i;
                        toolStripComboBox1.SelectedIndex = nSelectDevInd;
                        toolStripComboBox2.SelectedIndex = 0;
                        break;
                    }
                }
            }
        }

        private void удалитьПриборToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //получаем id и номер удаляемого прибора
            nSelectDevInd = toolStripComboBox1.SelectedIndex;
            // A negative index means the list is empty or nothing is selected.
            if (nSelectDevInd < 0) return;//приборов нет
            string[] tempstr = toolStripComboBox1.Text.Split(' ', '.');
            int nTempType = Convert.ToInt32(tempstr[1], 10);
            int nTempID = Convert.ToInt32(tempstr[3], 10);
            
            DialogResult dialogResult = MessageBox.Show("Confirm device removing", "Delete device?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes)//если пользователь подтверждает -удаляем устройство
            {
                string sql = "";
                sql = "SELECT ins_nom, dev_num, dev_type FROM dbIns_dev WHERE dev_num = @dev_num AND dev_type = @dev_type ";//делаем выборку
                SqlCeCommand command = new SqlCeCommand();
                DataTable dataTable = null;
                SqlCeDataAdapter adapter = null;
                command.CommandText = sql;
                command.Connection = database;
                command.Parameters.AddWithValue("@dev_num", nTempID);
                command.Parameters.AddWithValue("@dev_type", nTempType);
                dataTable = new DataTable();
                adapter = new SqlCeDataAdapter(command);
                adapter.Fill(dataTable);
                // Deletes only when exactly one row has this type and number; no match or
                // duplicates leave the table unchanged. ins_nom is the key the delete uses.
                if (dataTable.Rows.Count == 1)//если выборка нашла прибор с указанными id и номером - удаляем его
                {
                    string sql1 = "DELETE FROM dbIns_dev " + " WHERE dbIns_dev.ins_nom = @ins_nom";//здесь нумерация с 1  ТАБЛИЦЕ!!!!!!!
                    SqlCeCommand cmd1 = new SqlCeCommand
                    {
                        CommandText = sql1,
                        Connection = database
                    };
                    cmd1.Parameters.AddWithValue("@ins_nom", dataTable.Rows[0][0]);
                    cmd1.ExecuteNonQuery();// выполняем sql и меняем БД
                }
            }
            // The list is reloaded and the first device selected whether or not the user
            // confirmed.
            cmb_load();

            if (toolStripComboBox1.Items.Count != 0)
            {
                toolStripComboBox1.SelectedIndex = 0;
                nSelectDevInd = toolStripComboBox1.SelectedIndex;
            }
            else//если приборов не осталось в бд - скрываем контролы
            {
                // Nulling tnd is why cmb_load guards its Array.Clear call.
                tnd = null;
                treeView1.Nodes.Clear();
                splitContainer2.Visible = false;
                splitContainer3.Visible = false;
                splitContainer4.Visible = false;
            }
        }

        #endregion Прибор -- меню
        #region Все -- меню

        //Выбор всех новых файлов для выбранного прибора
        private void всеНовыеToolStripMenuItem_Click(object sender, EventArgs e)//запуск бэкграунд воркер для чтения и записи в бд данных, чтобы не зависало приложение
        {
            // Disabling the menu and toolbar keeps a second click from calling RunWorkerAsync
            // while the worker is busy, which would throw InvalidOperationException.
            if (toolStripComboBox1.SelectedIndex < 0) return;//приборов нет
            splitContainer1.Enabled = false;
            splitContainer2.Enabled = false;
            splitContainer3.Enabled = false;
            splitContainer4.Enabled = false;
            splitContainer5.Enabled = false;
            menuStrip1.Enabled = false;
            toolStrip1.Enabled = false;
            dataRead = false;
            backgroundWorker1.RunWorkerAsync();//запуск бэкграунд воркер
        }


        #endregion Все -- меню

        #endregion Menu

        /// <summary>
        /// Combo text splits on space and dot into prefix, type, "№" and number. So tempstr[1] is
        /// the device type and tempstr[3] its number; type 3, number 1234 gives [prefix, "3", "№",
        /// "1234"].
        /// </summary>
        public void GetData()// загрузка новых данных с файлов
        {
            OpenFileDialog oDialog = null;
            //разделяем типом устройства
            string[] tempstr = toolStripComboBox1.Text.Split(' ', '.');
            DialogResult res = DialogResult.None;
            // Invoke waits until the delegate finishes on the form's thread, so oDialog and res
            // are set when it returns. File dialogs need that STA thread rather than a worker
            // thread.
            this.Invoke(new MethodInvoker(() =>  // вызываем форму выбора файлов на фоне (окно диалога создается в потоке окна)
            {
                oDialog = new OpenFileDialog();//создаем путь к файлу с данными
                // A type outside 2..5 leaves Filter empty, so every file is listed.
                if (tempstr[1] == "2") { oDialog.Filter = ".im2 files (*.IM2;*.im2)|*.IM2;*.im2"; }
                if (tempstr[1] == "3") { oDialog.Filter = ".im3 files (*.IM3;*.im3)|*.IM3;*.im3"; }
                if (tempstr[1] == "4") { oDialog.Filter = ".im4 files (*.IM4;*.im4)|*.IM4;*.im4"; }
                if (tempstr[1] == "5") { oDialog.Filter = ".im5 files (*.IM5;*.im5)|*.IM5;*.im5"; }
                res = oDialog.ShowDialog();
            }));

            if (res == DialogResult.OK)
            {
                // создаем курсор ожидания
                ui_call(() => this.Cursor = Cursors.WaitCursor);
                //выбираем один файл
                string selectedFileName = oDialog.FileName;

                //определяем расширение файла
                int type = 0;
                string fileExt = Path.GetExtension(selectedFileName);//узнаем расширение выбранного файла
                string fileName = Path.GetFileNameWithoutExtension(selectedFileName);//получаем имя файла без расширения

                //расширение в число для сравнения с типом устройства и с его номером
                if (fileExt == ".IM2" || fileExt == ".im2") { type = 2; }
                // Only all-upper or all-lower extensions are recognised. A mixed-case one such as
                // ".Im2" leaves type 0 and is rejected.
                if (fileExt == ".IM3" || fileExt == ".im3") { type = 3; }
                if (fileExt == ".IM4" || fileExt == ".im4") { type = 4; }
                if (fileExt == ".IM5" || fileExt == ".im5") { type = 5; }
                if (type != 0)//если формат файла поддерживается программой 
                {
                    if (Convert.ToInt32(tempstr[1], 10) != type)//если выбранный прибор не совпадает с выбранным типом файла -выдаем ошибку
                    {
                        MessageBox.Show("Wrong file type selected!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else//если все выбрано правильно 
                    {
                        // A file name that is not a number, or differs from the device number,
                        // needs confirmation. If the user confirms, the data is stored under the
                        // selected device's number, not the file's.
                        if (!int.TryParse(fileName, out int fileNum) || Convert.ToInt32(tempstr[3], 10) != fileNum)//если номер не совпадает с названием файла -спрашиваем пользователя
                        {
                            DialogResult dialogResult_1 = MessageBox.Show("No match in file name!", "Warning!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            if (dialogResult_1 == DialogResult.OK)//если он подтверждает - обнуляем прогрессбары и вызываем процедуру чтения данных
                            {
                                ui_call(() => toolStripProgressBar1.Value = toolStripProgressBar1.Minimum);
                                ui_call(() => toolStripProgressBar2.Value = toolStripProgressBar2.Minimum);
                                ui_call(() => toolStripProgressBar3.Value = toolStripProgressBar3.Minimum);
                                read_data(selectedFileName, type, Convert.ToInt32(tempstr[3], 10));
                            }
                        }
                        else//если все совпадает - чистим прогрессбары и вызываем процедуру чтения данных
                        {
                            ui_call(() => toolStripProgressBar1.Value = toolStripProgressBar1.Minimum);
                            ui_call(() => toolStripProgressBar2.Value = toolStripProgressBar2.Minimum);
                            ui_call(() => toolStripProgressBar3.Value = toolStripProgressBar3.Minimum);
                            // Here the file name equals the device number, so either value could
                            // be passed.
                            read_data(selectedFileName, type, Convert.ToInt32(fileName, 10));
                        }
                    }
                }
                else//если формат файла не поддерживается программой
                {
                    MessageBox.Show("Wrong File!", "Error!");
                }
                ui_call(() => this.Cursor = Cursors.Default);
            }
        }
        /// <summary>
        /// Reads the whole file into memory and decodes five sections at fixed byte offsets 0,
        /// 6291456, 6815744, 11010048 and 14417920, in this order, into osn, imp, osc, prov and
        /// min. Each array gets 7 more columns than the widest row, and that width already counts
        /// the header and marker words, so there are spare columns past the samples. data_insert
        /// runs only after all five sections decode, so a malformed section throws before anything
        /// is written.
        /// </summary>
        private void read_data(string filepath, int type, int nom)// функция чтения данных с файлов
        {
            //модуль чтения данных из файла
            /*подчитываем данные для одного девайса*/
            byte[] scan = System.IO.File.ReadAllBytes(filepath);
            /*сначала анализ осциллограмм*/
            int posisoc_stroke = 0;//кол-во строк в осциллограмме
            // These counters are reused for every section; massiv_num overwrites both each time.
            int max_el_v_stroke = 0;//максимальное кол-во отсчетов в строке
            /*определяем размеры массива и выделям память под данные*/
            massiv_num(0, ref posisoc_stroke, ref max_el_v_stroke, scan);//определяем кол-во элементов в строке и количество строк, а также конец одной строки в файле
            //выделяем память под строку
            osn = new double[posisoc_stroke, max_el_v_stroke + 7];
            //----------2. заполняем массив
            data_translate(0, scan, ref osn);
            /* ------3.Теперь идут импедансные осциллограммы с дополнительной инф.7 --------*/
            massiv_num(6291456, ref posisoc_stroke, ref max_el_v_stroke, scan);
            /*выделяем память под данные*/
            imp = new double[posisoc_stroke, max_el_v_stroke + 7];
            //----------4. заполняем массив 
            data_translate(6291456,scan, ref imp);
            /* ------5.Теперь идут дополнительные осциллограммы с дополнительной инф.7 --------*/
            massiv_num(6815744, ref posisoc_stroke, ref max_el_v_stroke, scan);
            /*выделяем память под данные*/
            osc = new double[posisoc_stroke, max_el_v_stroke + 7];
            //----------6. заполняем массив 
            data_translate(6815744,scan, ref osc);
            /* ------7.Теперь идут данные провалов-----*/
            massiv_num(11010048, ref posisoc_stroke, ref max_el_v_stroke, scan);
            /*выделяем память под данные*/
            prov = new double[posisoc_stroke, max_el_v_stroke + 7];
            //----------8. заполняем массив 
            data_translate(11010048, scan,ref prov);
            /*-------Теперь идут минутные данные*/
            massiv_num(14417920, ref posisoc_stroke, ref max_el_v_stroke, scan);
            /*выделяем память под данные*/
            min = new double[posisoc_stroke, max_el_v_stroke + 7];
            //----------заполняем массив 
            data_translate(14417920, scan, ref min);
            data_insert(type, nom);//заполняем базы данными в исходном формате
        }
        /// <summary>
        /// Measures one section without copying it. It returns the row count in i and the longest
        /// row in max_el_v_stroke, both counted in 32-bit big-endian words read 4 bytes at a time
        /// from Pos. A row is a date word, then a type/length word that doubles as the row's end
        /// marker, then samples, then that same word again. Example: a row with 5 samples takes 8
        /// words, so max_el_v_stroke = 8.
        /// </summary>
        private void massiv_num(int Pos, ref int i, ref int max_el_v_stroke, byte[] scan) //определение размера массива и начала/конца стоки в файле
        {
            // Stack содержит в себе несколько 0xFFFFFFFF 
            Stack<uint> stak = new Stack<uint>();
            stak.Clear();

            //Читаем первые START
            uint START = 0;
            // This read is outside the try, so an offset past the file end throws
            // IndexOutOfRangeException, not InvalidDataException.
            START = (uint)(scan[Pos] << 24 | scan[Pos + 1] << 16 | scan[Pos + 2] << 8 | scan[Pos + 3]);

            // A section whose first word is 0xFFFFFFFF is empty: zero rows, zero width.
            if (START == 0xFFFFFFFF)
            {
                i = 0;
                max_el_v_stroke = 0;
                return;
            }

            //Читаем первые END
            uint END = (uint)(scan[Pos + 4] << 24 | scan[Pos + 5] << 16 | scan[Pos + 6] << 8 | scan[Pos + 7]);

            // count_STAKE is 1 inside a row (after its type/length word) and 0 between rows.
            bool fell = true; //весь файл
            i = 0; //количество строк
            int num_el = 0; //счетчик количества элементов в строке
            max_el_v_stroke = 0;
            int count_STAKE = 0;//счетчик конец начало
            // Reading past the array end throws inside the try and comes out as
            // InvalidDataException. So does a section that never reaches a closing 0xFFFFFFFF.
            try
            {
                while (fell)
                {
                    uint DSPData = (uint)(scan[Pos] << 24 | scan[Pos + 1] << 16 | scan[Pos + 2] << 8 | scan[Pos + 3]);

                    num_el = num_el + 1;

                    // Seeing the row's type/length word a second time closes the row.
                    if (DSPData == END && count_STAKE > 0)
                    {
                        count_STAKE--;

                        i = i + 1;
                        if (num_el > max_el_v_stroke)
                        { max_el_v_stroke = num_el; }
                        num_el = 0;

                        // The next row's type/length word sits two words past this marker, after
                        // the next date word.
                        END = (uint)(scan[Pos + 8] << 24 | scan[Pos + 9] << 16 | scan[Pos + 10] << 8 | scan[Pos + 11]);

                        // When the next row has the same type/length word, this extra decrement
                        // cancels the increment below. That way the marker just read does not
                        // reopen a row.
                        if (DSPData == END)
                        { count_STAKE--; }
                    }

                    if (DSPData == END)
                    {
                        count_STAKE++;
                    }

                    //Чтение до полного END (0xFFFFFFFF - весь файл прочитан ):
                    if (DSPData == 0xFFFFFFFF && count_STAKE == 0)
                    {
                        fell = false;
                    }

                    // Inside a row, runs of 0xFFFFFFFF are counted, and any other word resets the
                    // run.
                    if (DSPData == 0xFFFFFFFF && count_STAKE > 0)
                    {
                        stak.Push(DSPData);
                    }

                    if (DSPData != 0xFFFFFFFF && count_STAKE > 0 && stak.Count() > 0)
                    {
                        stak.Clear();
                    }
                    // After more than 20 fill words inside a row, scan forward to the first word
                    // that isn't fill. If the word after it equals the current marker, the row
                    // ends there. Otherwise the whole section ends.
                    if (stak.Count() > 20 && count_STAKE > 0)
                    {
                        bool pr1 = true;

                        while ((pr1 && Pos < scan.Length))
                        {
                            Pos = Pos + 4;
                            uint DSPData1 = (uint)(scan[Pos] << 24 | scan[Pos + 1] << 16 | scan[Pos + 2] << 8 | scan[Pos + 3]);
                            uint DSPData2 = (uint)(scan[Pos + 4] << 24 | scan[Pos + 5] << 16 | scan[Pos + 6] << 8 | scan[Pos + 7]);

                            if (DSPData1 != 0xFFFFFFFF)
                            {
                                if (DSPData2 == END)
                                {
                                    count_STAKE--;
                                    // Stepping back one word means the loop resumes on the
                                    // non-fill word and treats it as the next date word.
                                    Pos = Pos - 4;

                                    i = i + 1;
                                    if (num_el > max_el_v_stroke)
                                    { max_el_v_stroke = num_el; }
                                    num_el = 0;
                                    break;
                                }
                                else
                                {
                                    pr1 = false; fell = false;
                                    i = i + 1;
                                    if (num_el > max_el_v_stroke)
                                    { max_el_v_stroke = num_el; }
                                    num_el = 0;
                                }
                            }
                        }
                    }
                    Pos = Pos + 4;
                }
            }
            catch { throw new InvalidDataException("Wrong File!"); }//блок не закрыт словом 0xFFFFFFFF до конца файла
        }
        /// <summary>
        /// Fills mas using the same walk as massiv_num. Per row, columns 0..5 hold year, month,
        /// day, hour, minute and second, column 6 the channel, column 7 the block length, and
        /// samples start at column 8. mas needs at least as many rows as massiv_num counted, and
        /// columns past the last sample stay 0.
        /// </summary>
        private void data_translate(int Pos,byte[] scan,ref double[,] mas)//сохраняем осциллограммы в массив
        {
  int num = 0;
           // Stack содержит в себе несколько 0xFFFFFFFF 
            Stack<uint> stak = new Stack<uint>();
            stak.Clear();
            //------------------пошли записывать в массив_mas1-------------------
            uint START = 0;
            START = (uint)(scan[Pos] << 24 | scan[Pos + 1] << 16 | scan[Pos + 2] << 8 | scan[Pos + 3]);
            if (START == 0xFFFFFFFF)
            {
                return;
            }

            //Читаем первые END
            uint END = (uint)(scan[Pos + 4] << 24 | scan[Pos + 5] << 16 | scan[Pos + 6] << 8 | scan[Pos + 7]);

            bool fell=true;//чтение всего файла

            // i is true while the current row's header columns are still to be written.
            bool i = true;//чтение устройств +доп. данные
            int count_STAKE = 0;//счетчик начало конец
            int j = 0;
            while (fell)
            {
                uint DSPData = (uint)(scan[Pos] << 24 | scan[Pos + 1] << 16 | scan[Pos + 2] << 8 | scan[Pos + 3]);

                if (count_STAKE == 0)
                {
                    if (i == true)
                    {
                        if (DSPData != 0xFFFFFFFF)
                        {
                            DateTime dataOfMeasurement = DecodeDateTime(DSPData);
                            mas[num, j] = dataOfMeasurement.Year;
                            mas[num, j + 1] = dataOfMeasurement.Month;
                            mas[num, j + 2] = dataOfMeasurement.Day;
                            mas[num, j + 3] = dataOfMeasurement.Hour;
                            mas[num, j + 4] = dataOfMeasurement.Minute;
                            mas[num, j + 5] = dataOfMeasurement.Second;
                        }
                        int temp = 0;
                        // The type/length word is END, read one word ahead of the loop position,
                        // so it is decoded before the loop reaches it.
                        mas[num, j + 6] = DecodeTypeLength(END, ref temp);
                        mas[num, j + 7] = temp;
                        i = false;
                        j = j + 8;

                    }
                }
                //Искать в файле END
                if (DSPData == END && count_STAKE > 0)
                {
                    count_STAKE--;

                    // Same lookahead as in massiv_num: the next row's type/length word is two
                    // words past this marker.
                    END = (uint)(scan[Pos + 8] << 24 | scan[Pos + 9] << 16 | scan[Pos + 10] << 8 | scan[Pos + 11]);

                    if (DSPData == END)
                    { count_STAKE--; }
                    num += 1;
                    j = 0;
                    i = true;
                }
                //Искать в файле END
                if (count_STAKE > 0 && j >= 8)
                {
                    // j >= 8 keeps the header words out of the samples. The closing marker has
                    // already dropped count_STAKE to 0, so it is not stored either.
                    mas[num, j] = DSPFloatToIEEE(DSPData);
                    j = j + 1;
                }
                if (DSPData == END)
                {
                    count_STAKE++;
                }

                //Чтение до полного END (0xFFFFFFFF - весь файл прочитан ):
                if (DSPData == 0xFFFFFFFF && count_STAKE == 0)
                {
                    fell = false;
                }

                if (DSPData == 0xFFFFFFFF && count_STAKE > 0)
                {
                    stak.Push(DSPData);
                }

                if (DSPData != 0xFFFFFFFF && count_STAKE > 0 && stak.Count() > 0)
                {
                    stak.Clear();
                }
                if (stak.Count() > 20 && count_STAKE > 0)
                {
                    bool pr1 = true;

                    while ((pr1 && Pos < scan.Length))
                    {
                        Pos = Pos + 4;
                        uint DSPData1 = (uint)(scan[Pos] << 24 | scan[Pos + 1] << 16 | scan[Pos + 2] << 8 | scan[Pos + 3]);
                        uint DSPData2 = (uint)(scan[Pos + 4] << 24 | scan[Pos + 5] << 16 | scan[Pos + 6] << 8 | scan[Pos + 7]);

                        if (DSPData1 != 0xFFFFFFFF)
                        {
                            if (DSPData2 == END)
                            {
                                count_STAKE--;
                                // Resume on the non-fill word as the next date word, as in
                                // massiv_num.
                                Pos = Pos - 4;
                                num += 1;
                                j = 0;
                                i = true;
                                break;
                            }
                            else
                            {
                                pr1 = false; fell = false;
                            }
                        }
                    }

                }
                Pos = Pos + 4;
            }
        }

        /// <summary>
        /// Converts a 32-bit DSP-format float. The top byte is a signed exponent, the next bit is
        /// the sign, and the low 23 bits are the fraction. The value is (1 + f/2^23) * 2^e when
        /// positive and (-2 + f/2^23) * 2^e when negative. Example: 0x01000000 gives 2.0, and
        /// 0x00C00000 gives (-2 + 0.5) * 1 = -1.5.
        /// </summary>
        private double DSPFloatToIEEE(uint iData)
        {
            byte[] bData = new byte[4];
            sbyte exponent;
            bool isNegative;
            uint fraction;
            double dVal;

            for (int i = 3; i >= 0; i--)
            {
                bData[i] = (byte)(iData % 256);
                iData >>= 8;
            }

            // Access the separate parts
            isNegative = ((bData[1] & 0x80) == 0) ? false : true;
            // The cast reads the top byte as two's complement, so 0xFF is exponent -1 and halves
            // the value.
            exponent = (sbyte)bData[0];
            // An exponent byte of 0x80 (-128) means zero, whatever the other bits hold.
            if (exponent == -128) { return 0; } // zero
            // The sign bit is masked out so it is not counted as part of the fraction.
            fraction = Convert.ToUInt32((bData[1] & 0x7F) << 16);
            fraction |= Convert.ToUInt32((bData[2] << 8));
            fraction |= bData[3];

            if (isNegative)
                dVal = (-2);
            else
                dVal = (1);

            // 8388608 is 2^23, so this adds a value in [0, 1).
            dVal += (fraction / 8388608.0);
            dVal *= Math.Pow(2, exponent);
            return dVal;
        }

        /// <summary>
        /// Unpacks a 32-bit timestamp. Bits 0-5 are the second, 6-11 the minute, 12-16 the hour,
        /// 17-21 the day, 22-25 the month, and 26-31 the year offset from 2000, so years run from
        /// 2000 to 2063.
        /// </summary>
        private DateTime DecodeDateTime(uint packed)//читаем время в нормальный формат
        {
            int hour, minute, second, day, month, year;

            second = (int)(packed & 0x3f);
            minute = (int)((packed >> 6) & 0x3f);
            hour = (int)((packed >> 12) & 0x1f);
            day = (int)((packed >> 17) & 0x1f);
            month = (int)((packed >> 22) & 0xf);
            year = (int)(((packed >> 26) & 0x3f) + 2000);

            // Month and day out of range fall back to 1 so the constructor has a chance to
            // succeed.
            if ((month < 1) || (month > 12)) { month = 1; }
            if ((day < 1) || (day > 31)) { day = 1; }
            DateTime temp;
            temp = default(DateTime);
            // Cases the clamps miss throw here and leave default(DateTime). Examples are hour
            // 24..31, minute or second 60..63, or day 31 in a shorter month. The caller then
            // stores DateTime.MinValue's components.
            try
            {
                temp = new DateTime(year, month, day, hour, minute, second);
            }
            catch { };
            return temp;
        }
        /// <summary>
        /// Splits a type/length word. The low 14 bits are returned as the channel and the next 18
        /// bits go to len. Example: (100 &lt;&lt; 14) | 3 gives channel 3 and len 100.
        /// </summary>
        private int DecodeTypeLength(uint num, ref int len)//читаем доп данные
        {
            int chan = (int)(num & 0x3FFF);             // chan
            len = (int)((num >> 14) & 0x3FFFF);     //org block length

            return chan;
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {

        }
    }
}

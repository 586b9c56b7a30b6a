using System;
using System.Windows.Forms;

namespace Keeper_2._0
{
    /// <summary>
    /// класс формы, в которой пользователь выбирает интервал (архив) для конвертации в Excel
    /// и отмечает, какие листы (таблицы параметров) записать в файл.
    /// </summary>
    public partial class excelForm : Form
    {
        /// <summary>
        /// список интервалов архивов ("начало - конец"), заполняется перед показом формы
        /// </summary>
        public static string[] timeIntervals;
        /// <summary>
        /// выбранный пользователем интервал "начало - конец"
        /// </summary>
        public static string selectedInterval;
        /// <summary>
        /// отметки 16 листов в порядке их записи в файл (true - записать лист)
        /// </summary>
        public static bool[] parameters = new bool[16];

        //Конструктор класса
        public excelForm()
        {
            InitializeComponent();
        }

        private void excelForm_Load(object sender, EventArgs e)
        {
            //timeIntervals заполняется после конструктора, поэтому список интервалов заполняется здесь
            interval_cmb.Items.Clear();
            // A null list leaves the drop-down empty, since AddRange would throw on null.
            if (timeIntervals != null)
            {
                interval_cmb.Items.AddRange(timeIntervals);
            }
            //сделать первый интервал в списке выбранным
            if (interval_cmb.Items.Count > 0)
            {
                interval_cmb.SelectedIndex = 0;
            }
            //при загрузке формы отметить все листы
            all_chb_CheckedChanged(sender, e);
        }

        /// <summary>
        /// действие при изменении флажка "Все": отметить или снять отметку со всех листов
        /// </summary>
        private void all_chb_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < param_clb.Items.Count; i++)
            {
                param_clb.SetItemChecked(i, all_chb.Checked);
            }
        }

        /// <summary>
        /// действие при нажатии пользователем кнопки "Принять"
        /// Запись выбранного интервала и отмеченных листов в статические переменные
        /// </summary>
        private void agree_button_Click(object sender, EventArgs e)
        {
            // With a drop-down list, Text is the chosen interval, or empty when timeIntervals was
            // null or empty.
            selectedInterval = interval_cmb.Text;
            // parameters has 16 slots, matching the 16 items of param_clb in the same order, so
            // index i is sheet item i.
            for (int i = 0; i < parameters.Length; i++)
            {
                parameters[i] = param_clb.GetItemChecked(i);
            }

            // The caller of ShowDialog reads selectedInterval and parameters only after OK. On
            // Cancel both keep their previous values.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// действие при нажатии на кнопку "Отмена"
        /// </summary>
        private void Cancel_button_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}

using System;
using System.Windows.Forms;

namespace Keeper_2._0
{
    /// <summary>
    /// класс формы "Параметры измерения", которая показывает настройки прибора,
    /// действовавшие в начале выбранного архива.
    /// Значения записываются в статические переменные до показа формы.
    /// </summary>
    public partial class Izm_data : Form
    {
        public static string date_st;       //начало измерения
        public static string date_en;       //окончание измерения
        public static string sh;            //схема подключения
        public static string op_U;          //напряжение ключевания
        public static string op_U_sdvig;    //сдвиг равновесного напряжения
        public static string ktt;           //коэффициент трансформации тока
        public static string prov_down;     //уставка провала напряжения, %
        public static string prov_up;       //уставка перенапряжения, %
        public static string osc_I;         //ток осциллографирования, А
        public static string osc_down;      //нижняя уставка осциллограммы, %
        public static string osc_up;        //верхняя уставка осциллограммы, %
        public static string imp;           //импульсы

        //Конструктор класса
        public Izm_data()
        {
            InitializeComponent();
        }

        private void Izm_data_Load(object sender, EventArgs e)
        {
            //вывести значения параметров измерения
            date_st_lbl.Text = date_st;
            date_en_lbl.Text = date_en;
            sh_lbl.Text = sh;
            op_U_lbl.Text = op_U;
            op_U_sdvig_lbl.Text = op_U_sdvig;
            ktt_lbl.Text = ktt;
            prov_down_lbl.Text = prov_down;
            prov_up_lbl.Text = prov_up;
            osc_I_lbl.Text = osc_I;
            osc_down_lbl.Text = osc_down;
            osc_up_lbl.Text = osc_up;
            imp_lbl.Text = imp;
        }

        /// <summary>
        /// действие при нажатии на кнопку "Закрыть"
        /// </summary>
        private void close_button_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

using System;
using System.Windows.Forms;

namespace Keeper_2._0
{
    /// <summary>
    /// класс формы, в которой пользователь выбирает период измерения (архив) для протокола,
    /// вводит номер протокола, данные организации, аттестата аккредитации, заказчика, пункта контроля,
    /// условия измерений и границы отклонения напряжения.
    /// Все введенные значения записываются в статические переменные, из которых их берет отчет.
    /// </summary>
    public partial class wordForm : Form
    {
        /// <summary>
        /// список интервалов архивов ("начало - конец"), заполняется перед показом формы
        /// </summary>
        public static string[] cmbw;

        public static string perizm;    //период измерения "начало - конец"
        public static string nompr;     //номер протокола (целое число)
        public static bool razb;        //разбить протокол по суткам

        //границы отклонения напряжения, %: верхние и нижние, нормально и предельно допустимые
        public static string dgnv1 = "5", dgnv2 = "10", dgnn1 = "-5", dgnn2 = "-10";
        //второй набор границ отклонения напряжения, % (передается только в отчет)
        public static string dgnvm1 = "5", dgnvm2 = "10", dgnnm1 = "-5", dgnnm2 = "-10";

        //организация: краткое и полное наименование, руководитель, адрес
        public static string orgkr, orgpoln, orgryk, orgad;
        //аттестат аккредитации: номер, кем выдан, действителен до
        public static string akknom, akkwho, akkdo;
        //заказчик: наименование, адрес
        public static string zakname, zakad;
        //пункт контроля: место, адрес, центр питания
        public static string pkmest, pkad, pkcp;
        //условия измерений (по два значения): температура, давление, влажность, напряжение и частота питания
        public static string yst1, yst2, ysp1, ysp2, ysh1, ysh2, ysu1, ysu2, ysf1, ysf2;

        //Конструктор класса
        public wordForm()
        {
            InitializeComponent();
        }

        private void wordForm_Load(object sender, EventArgs e)
        {
            //cmbw заполняется после конструктора, поэтому список архивов заполняется здесь
            cmb_period.Items.Clear();
            // cmbw stays null until the caller assigns it; then the list is empty and nothing is
            // selected.
            if (cmbw != null)
            {
                cmb_period.Items.AddRange(cmbw);
            }
            //сделать первый архив в списке выбранным
            if (cmb_period.Items.Count > 0)
            {
                // Selecting index 0 puts the first interval into Text, so accepting without
                // touching the box still yields a period.
                cmb_period.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// действие при нажатии пользователем кнопки "Принять"
        /// Запись всех введенных пользователем значений в статические переменные
        /// </summary>
        private void agree_button_Click(object sender, EventArgs e)
        {
            perizm = cmb_period.Text;
            // The decimal from the spinner is converted with rounding to the nearest integer,
            // halves to even (2.5 gives 2), so nompr always holds an integer string.
            nompr = Convert.ToInt32(nompr_nud.Value).ToString();
            razb = razb_chb.Checked;

            orgkr = orgkr_txt.Text;
            orgpoln = orgpoln_txt.Text;
            orgryk = orgryk_txt.Text;
            orgad = orgad_txt.Text;
            akknom = akknom_txt.Text;
            akkwho = akkwho_txt.Text;
            akkdo = akkdo_txt.Text;
            zakname = zakname_txt.Text;
            zakad = zakad_txt.Text;
            pkmest = pkmest_txt.Text;
            pkad = pkad_txt.Text;
            pkcp = pkcp_txt.Text;

            yst1 = yst1_txt.Text;
            yst2 = yst2_txt.Text;
            ysp1 = ysp1_txt.Text;
            ysp2 = ysp2_txt.Text;
            ysh1 = ysh1_txt.Text;
            ysh2 = ysh2_txt.Text;
            ysu1 = ysu1_txt.Text;
            ysu2 = ysu2_txt.Text;
            ysf1 = ysf1_txt.Text;
            ysf2 = ysf2_txt.Text;

            // The boundaries are stored as typed, without parsing, so a non-numeric entry reaches
            // the report unchanged; the defaults above hold only until the first accept.
            dgnv1 = dgnv1_txt.Text;
            dgnv2 = dgnv2_txt.Text;
            dgnn1 = dgnn1_txt.Text;
            dgnn2 = dgnn2_txt.Text;
            dgnvm1 = dgnvm1_txt.Text;
            dgnvm2 = dgnvm2_txt.Text;
            dgnnm1 = dgnnm1_txt.Text;
            dgnnm2 = dgnnm2_txt.Text;

            // The caller should read the static fields only when the dialog returns OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// действие при нажатии на кнопку "Отмена"
        /// </summary>
        private void Cancel_button_Click(object sender, EventArgs e)
        {
            // Cancel leaves every static field as it was, so values from an earlier accept stay in
            // effect.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}

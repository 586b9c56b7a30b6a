using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace Keeper_2._0
{
    /// <summary>
    /// класс формы, в котором пользователь выбирает тип и номер для добавляемого в базу данных устройства.
    /// Так же происходит запись этих настроек, и проверка отсутствия в базе данных устройства с данным типом и номером.
    /// </summary>
    public partial class Device_add : Form
    {
        /// <summary>
        /// The caller reads type and id after the dialog closes. Being static, they keep their last
        /// values across form instances.
        /// </summary>
        public static int type;
        public static int id;

        /// <summary>
        /// объект, который определяет параметры подключения к базе данных.
        /// </summary>
        private SqlCeConnection database1;
        
        //Конструктор класса
        public Device_add()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Selecting the first item up front means a confirmed choice always has an index from 0 to
        /// 3, so type is always set.
        /// </summary>
        private void Device_add_Load(object sender, EventArgs e)
        {
            //сделать первый элемент в списке типов прибора первым (равным выделенному при загрузке формы).
            Type_cmb.SelectedIndex = 0;
        }
        
        
        /// <summary> 
        /// действие при изменении выбранного элемента в списке выбора типа устройства
        /// </summary>
        private void Type_cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// действие при изменении выбранной цифры для номера устройства
        /// </summary>
        private void ID_nud_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// действие при нажатии пользователем кнопки "Подтвердить"
        /// Запись в переменные type и id переменных номера и типа устройства,
        /// выбранных пользователем
        /// </summary>
        private void agree_button_Click(object sender, EventArgs e)
        {
            // The designer limits ID_nud to 0–1000, so this conversion cannot overflow.
            id = Convert.ToInt32(ID_nud.Value);
            
            // Type is the list index plus 2, matching the item's suffix. For example, index 1
            // ("КЭ.03") gives 3.
            if(Type_cmb.SelectedIndex == 0)     //если выбран в списке прибор TELVIVAN-КЭ.02 то в type - записать 2
            { type = 2; }
            if (Type_cmb.SelectedIndex == 1)    //если выбран в списке прибор TELVIVAN-КЭ.03 то в type - записать 3
            { type = 3; }
            if (Type_cmb.SelectedIndex == 2)    //если выбран в списке прибор TELVIVAN-КЭ.04 то в type - записать 4
            { type = 4; }
            if (Type_cmb.SelectedIndex == 3)    //если выбран в списке прибор TELVIVAN-КЭ.05 то в type - записать 5
            { type = 5; }

            //проверка, существует ли в базе данных устройства с выбранным типом и номером
            //если такой прибор есть уже в списке - предупредить об этом пользователя
            string connectString = "Data Source=" + Environment.CurrentDirectory + "\\DataBase.sdf";
            // The database file is looked up in the current working directory.
            database1 = new SqlCeConnection(connectString);
            database1.Open();

            string commandString = "";
            commandString = "SELECT dev_num, dev_type FROM dbIns_dev WHERE dbIns_dev.dev_num = @dev_num AND dbIns_dev.dev_type = @dev_type";

            SqlCeCommand cmd = new SqlCeCommand();
            DataTable dataTable = null;
            SqlCeDataAdapter adapter = null;
            //выполнить запрос к базе, проверить, есть ли устройство с таким типом и номером
            cmd.CommandText = commandString;
            cmd.Connection = database1;
            // Values are passed as parameters rather than pasted into the SQL text.
            cmd.Parameters.AddWithValue("@dev_num", id);
            cmd.Parameters.AddWithValue("@dev_type", type);
            dataTable = new DataTable();
            adapter = new SqlCeDataAdapter(cmd);
            adapter.Fill(dataTable);

            database1.Close();

            // Any matching row means a duplicate. The form stays open for another choice, but type
            // and id already hold the rejected values.
            if (dataTable.Rows.Count != 0)
            {
                MessageBox.Show("Database already contains this type/number", "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // ShowDialog returns this value to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// действие при нажатии на кнопку "Отмена"
        /// записать в переменные type и id значения type = 0, id = 0.
        /// </summary>
        private void Cancel_button_Click(object sender, EventArgs e)
        {
            // Type 0 is never produced by a confirmed choice, so it marks cancellation. Id 0 alone
            // cannot, since 0 is a valid number.
            type = 0;
            id = 0;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
            
        }

        private void agree_button_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)       //если нажата клавиша "Выбор"
            {
                agree_button_Click(sender, e);  //тогда действовать, как при нажатии кнопки "Принять"
            }
        }

        /// <summary>
        /// при нажатии клавиши Esc делать все как при нажатии кнопки "Отмена", если соответствующая можно нажать кнопка на форме.
        /// </summary>
        private void Cancel_button_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)   //если нажата клавиша "Escape" - делать как при нажатии кнопки "Отмена"
            {
                Cancel_button_Click(sender, e);     //тогда действовать, как при нажатии кнопки "Отмена"
            }
        }
    }
}

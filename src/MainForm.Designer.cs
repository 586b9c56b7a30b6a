namespace Keeper_2._0
{
    partial class MainForm
    {
        #region Переменные формы

        public System.Data.SqlServerCe.SqlCeConnection database;//база данных
        public System.Data.SqlServerCe.SqlCeDataAdapter dataAdapter;//выборка по команде cmd
        //данные выбранного прибора
        public System.Data.DataTable data_10m, data_sost, data_min, data_pp, data_imp, data_osc, data_anpar, data_anfur;
        public System.Windows.Forms.TreeNode[] tnd;//архивы измерений
        public int work_type;//тип прибора 2..5
        public int dbid;//ins_nom выбранного прибора
        public int nSelectDevInd;//индекс выбранного прибора
        public bool flInStop;//запрет обработки выбора параметра
        public bool dataRead;//данные прибора уже прочитаны
        public int nAddType, nAddID;//тип и номер добавляемого прибора
        public string[] device;//тип и номер выбранного прибора
        public double[,] osn, imp, osc, prov, min;//блоки файла измерений

        #endregion Переменные формы

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.приборToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.добавитьПриборToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.удалитьПриборToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.выходToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.данныеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.всеНовыеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.заПериодToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.отчетToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.создатьПротоколToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.конвертацияВExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.справкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.версияПОToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.оПрограммеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripComboBox2 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBox3 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripProgressBar2 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripProgressBar3 = new System.Windows.Forms.ToolStripProgressBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.Menu_param_node = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.listView2 = new System.Windows.Forms.ListView();
            this.listView3 = new System.Windows.Forms.ListView();
            this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
            this.zedGraphControl2 = new ZedGraph.ZedGraphControl();
            this.zedGraphControl3 = new ZedGraph.ZedGraphControl();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.приборToolStripMenuItem,
            this.данныеToolStripMenuItem,
            this.отчетToolStripMenuItem,
            this.справкаToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 0;
            // 
            // приборToolStripMenuItem
            // 
            this.приборToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.добавитьПриборToolStripMenuItem,
            this.удалитьПриборToolStripMenuItem,
            this.toolStripSeparator1,
            this.выходToolStripMenuItem});
            this.приборToolStripMenuItem.Name = "приборToolStripMenuItem";
            this.приборToolStripMenuItem.Text = "Прибор";
            this.добавитьПриборToolStripMenuItem.Name = "добавитьПриборToolStripMenuItem";
            this.добавитьПриборToolStripMenuItem.Text = "Добавить прибор";
            this.добавитьПриборToolStripMenuItem.Click += new System.EventHandler(this.добавитьПриборToolStripMenuItem_Click);
            this.удалитьПриборToolStripMenuItem.Name = "удалитьПриборToolStripMenuItem";
            this.удалитьПриборToolStripMenuItem.Text = "Удалить прибор";
            this.удалитьПриборToolStripMenuItem.Click += new System.EventHandler(this.удалитьПриборToolStripMenuItem_Click);
            this.выходToolStripMenuItem.Name = "выходToolStripMenuItem";
            this.выходToolStripMenuItem.Text = "Выход";
            this.выходToolStripMenuItem.Click += new System.EventHandler(this.выходToolStripMenuItem_Click);
            // 
            // данныеToolStripMenuItem
            // 
            this.данныеToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.всеНовыеToolStripMenuItem,
            this.заПериодToolStripMenuItem});
            this.данныеToolStripMenuItem.Name = "данныеToolStripMenuItem";
            this.данныеToolStripMenuItem.Text = "Данные";
            this.всеНовыеToolStripMenuItem.Name = "всеНовыеToolStripMenuItem";
            this.всеНовыеToolStripMenuItem.Text = "Все новые";
            this.всеНовыеToolStripMenuItem.Click += new System.EventHandler(this.всеНовыеToolStripMenuItem_Click);
            this.заПериодToolStripMenuItem.Name = "заПериодToolStripMenuItem";
            this.заПериодToolStripMenuItem.Text = "За период";
            this.заПериодToolStripMenuItem.Click += new System.EventHandler(this.заПериодToolStripMenuItem_Click);
            // 
            // отчетToolStripMenuItem
            // 
            this.отчетToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.создатьПротоколToolStripMenuItem,
            this.конвертацияВExcelToolStripMenuItem});
            this.отчетToolStripMenuItem.Name = "отчетToolStripMenuItem";
            this.отчетToolStripMenuItem.Text = "Отчёт";
            this.создатьПротоколToolStripMenuItem.Name = "создатьПротоколToolStripMenuItem";
            this.создатьПротоколToolStripMenuItem.Text = "Создать протокол";
            this.создатьПротоколToolStripMenuItem.Click += new System.EventHandler(this.создатьПротоколToolStripMenuItem_Click);
            this.конвертацияВExcelToolStripMenuItem.Name = "конвертацияВExcelToolStripMenuItem";
            this.конвертацияВExcelToolStripMenuItem.Text = "Конвертация в Excel";
            this.конвертацияВExcelToolStripMenuItem.Click += new System.EventHandler(this.конвертацияВExcelToolStripMenuItem_Click);
            // 
            // справкаToolStripMenuItem
            // 
            this.справкаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.версияПОToolStripMenuItem,
            this.оПрограммеToolStripMenuItem});
            this.справкаToolStripMenuItem.Name = "справкаToolStripMenuItem";
            this.справкаToolStripMenuItem.Text = "Справка";
            this.версияПОToolStripMenuItem.Name = "версияПОToolStripMenuItem";
            this.версияПОToolStripMenuItem.Text = "Версия ПО";
            this.версияПОToolStripMenuItem.Click += new System.EventHandler(this.версияПОToolStripMenuItem_Click);
            this.оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
            this.оПрограммеToolStripMenuItem.Text = "О программе";
            this.оПрограммеToolStripMenuItem.Click += new System.EventHandler(this.оПрограммеToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBox1,
            this.toolStripComboBox2,
            this.toolStripButton4,
            this.toolStripComboBox3,
            this.toolStripButton5,
            this.toolStripProgressBar1,
            this.toolStripProgressBar2,
            this.toolStripProgressBar3});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 1;
            this.toolStripComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(170, 25);
            this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
            this.toolStripComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox2.Items.AddRange(new object[] {
            "10-минутные данные",
            "Минутные данные",
            "Провалы/перенапряжения",
            "Импульсы",
            "Осциллограммы",
            "Фликер",
            "События"});
            this.toolStripComboBox2.Name = "toolStripComboBox2";
            this.toolStripComboBox2.Size = new System.Drawing.Size(170, 25);
            this.toolStripComboBox2.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox2_SelectedIndexChanged);
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Text = "◀";
            this.toolStripButton4.ToolTipText = "Предыдущий параметр";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            this.toolStripComboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox3.Name = "toolStripComboBox3";
            this.toolStripComboBox3.Size = new System.Drawing.Size(300, 25);
            this.toolStripComboBox3.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox3_SelectedIndexChanged);
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Text = "▶";
            this.toolStripButton5.ToolTipText = "Следующий параметр";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Click += new System.EventHandler(this.toolStripProgressBar1_Click);
            this.toolStripProgressBar2.Name = "toolStripProgressBar2";
            this.toolStripProgressBar3.Name = "toolStripProgressBar3";
            // 
            // splitContainer1: дерево архивов и строки label/list/график
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer5);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1000, 650);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.TabIndex = 2;
            this.treeView1.ContextMenuStrip = this.Menu_param_node;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.Menu_param_node.Name = "Menu_param_node";
            // 
            // splitContainer2..4: label + список слева, график справа
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.listView1);
            this.splitContainer2.Panel1.Controls.Add(this.label1);
            this.splitContainer2.Panel2.Controls.Add(this.zedGraphControl1);
            this.splitContainer2.Size = new System.Drawing.Size(713, 300);
            this.splitContainer2.SplitterDistance = 360;
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.listView2);
            this.splitContainer3.Panel1.Controls.Add(this.label2);
            this.splitContainer3.Panel2.Controls.Add(this.zedGraphControl2);
            this.splitContainer3.Size = new System.Drawing.Size(713, 300);
            this.splitContainer3.SplitterDistance = 360;
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Panel1.Controls.Add(this.listView3);
            this.splitContainer4.Panel1.Controls.Add(this.label3);
            this.splitContainer4.Panel2.Controls.Add(this.zedGraphControl3);
            this.splitContainer4.Size = new System.Drawing.Size(713, 300);
            this.splitContainer4.SplitterDistance = 360;
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Size = new System.Drawing.Size(713, 10);
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Name = "label1";
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Name = "label2";
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Name = "label3";
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView2.Name = "listView2";
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView3.Name = "listView3";
            this.listView3.View = System.Windows.Forms.View.Details;
            this.zedGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl2.Name = "zedGraphControl2";
            this.zedGraphControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl3.Name = "zedGraphControl3";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Keeper 2.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem приборToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem добавитьПриборToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem удалитьПриборToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem выходToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem данныеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem всеНовыеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem заПериодToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem отчетToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem создатьПротоколToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem конвертацияВExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem справкаToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem версияПОToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem оПрограммеToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox2;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox3;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar2;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ContextMenuStrip Menu_param_node;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ListView listView3;
        private ZedGraph.ZedGraphControl zedGraphControl1;
        private ZedGraph.ZedGraphControl zedGraphControl2;
        private ZedGraph.ZedGraphControl zedGraphControl3;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}

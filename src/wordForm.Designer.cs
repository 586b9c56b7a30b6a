namespace Keeper_2._0
{
    partial class wordForm
    {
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmb_period = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nompr_nud = new System.Windows.Forms.NumericUpDown();
            this.razb_chb = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.orgkr_txt = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.orgpoln_txt = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.orgryk_txt = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.orgad_txt = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.akknom_txt = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.akkwho_txt = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.akkdo_txt = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.zakname_txt = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.zakad_txt = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.pkmest_txt = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.pkad_txt = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.pkcp_txt = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.yst1_txt = new System.Windows.Forms.TextBox();
            this.yst2_txt = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.ysp1_txt = new System.Windows.Forms.TextBox();
            this.ysp2_txt = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.ysh1_txt = new System.Windows.Forms.TextBox();
            this.ysh2_txt = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.ysu1_txt = new System.Windows.Forms.TextBox();
            this.ysu2_txt = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.ysf1_txt = new System.Windows.Forms.TextBox();
            this.ysf2_txt = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.dgnv1_txt = new System.Windows.Forms.TextBox();
            this.dgnv2_txt = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.dgnn1_txt = new System.Windows.Forms.TextBox();
            this.dgnn2_txt = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.dgnvm1_txt = new System.Windows.Forms.TextBox();
            this.dgnvm2_txt = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.dgnnm1_txt = new System.Windows.Forms.TextBox();
            this.dgnnm2_txt = new System.Windows.Forms.TextBox();
            this.agree_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nompr_nud)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmb_period);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.nompr_nud);
            this.groupBox1.Controls.Add(this.razb_chb);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(370, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Протокол";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 19);
            this.label1.Name = "label1";
            this.label1.Text = "Период измерения (архив)";
            // 
            // cmb_period
            // 
            this.cmb_period.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_period.FormattingEnabled = true;
            this.cmb_period.Location = new System.Drawing.Point(8, 36);
            this.cmb_period.Name = "cmb_period";
            this.cmb_period.Size = new System.Drawing.Size(354, 21);
            this.cmb_period.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 70);
            this.label2.Name = "label2";
            this.label2.Text = "Номер протокола";
            // 
            // nompr_nud
            // 
            this.nompr_nud.Location = new System.Drawing.Point(140, 68);
            this.nompr_nud.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nompr_nud.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nompr_nud.Name = "nompr_nud";
            this.nompr_nud.Size = new System.Drawing.Size(80, 20);
            this.nompr_nud.TabIndex = 3;
            this.nompr_nud.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // razb_chb
            // 
            this.razb_chb.AutoSize = true;
            this.razb_chb.Location = new System.Drawing.Point(230, 69);
            this.razb_chb.Name = "razb_chb";
            this.razb_chb.TabIndex = 4;
            this.razb_chb.Text = "Разбить по суткам";
            this.razb_chb.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.orgkr_txt);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.orgpoln_txt);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.orgryk_txt);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.orgad_txt);
            this.groupBox2.Location = new System.Drawing.Point(12, 118);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(370, 126);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Организация";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 22);
            this.label3.Name = "label3";
            this.label3.Text = "Краткое наименование";
            // 
            // orgkr_txt
            // 
            this.orgkr_txt.Location = new System.Drawing.Point(140, 19);
            this.orgkr_txt.Name = "orgkr_txt";
            this.orgkr_txt.Size = new System.Drawing.Size(222, 20);
            this.orgkr_txt.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 48);
            this.label4.Name = "label4";
            this.label4.Text = "Полное наименование";
            // 
            // orgpoln_txt
            // 
            this.orgpoln_txt.Location = new System.Drawing.Point(140, 45);
            this.orgpoln_txt.Name = "orgpoln_txt";
            this.orgpoln_txt.Size = new System.Drawing.Size(222, 20);
            this.orgpoln_txt.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 74);
            this.label5.Name = "label5";
            this.label5.Text = "Руководитель";
            // 
            // orgryk_txt
            // 
            this.orgryk_txt.Location = new System.Drawing.Point(140, 71);
            this.orgryk_txt.Name = "orgryk_txt";
            this.orgryk_txt.Size = new System.Drawing.Size(222, 20);
            this.orgryk_txt.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 100);
            this.label6.Name = "label6";
            this.label6.Text = "Адрес";
            // 
            // orgad_txt
            // 
            this.orgad_txt.Location = new System.Drawing.Point(140, 97);
            this.orgad_txt.Name = "orgad_txt";
            this.orgad_txt.Size = new System.Drawing.Size(222, 20);
            this.orgad_txt.TabIndex = 7;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.akknom_txt);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.akkwho_txt);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.akkdo_txt);
            this.groupBox3.Location = new System.Drawing.Point(12, 250);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(370, 100);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Аттестат аккредитации";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 22);
            this.label7.Name = "label7";
            this.label7.Text = "Номер";
            // 
            // akknom_txt
            // 
            this.akknom_txt.Location = new System.Drawing.Point(140, 19);
            this.akknom_txt.Name = "akknom_txt";
            this.akknom_txt.Size = new System.Drawing.Size(222, 20);
            this.akknom_txt.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 48);
            this.label8.Name = "label8";
            this.label8.Text = "Кем выдан";
            // 
            // akkwho_txt
            // 
            this.akkwho_txt.Location = new System.Drawing.Point(140, 45);
            this.akkwho_txt.Name = "akkwho_txt";
            this.akkwho_txt.Size = new System.Drawing.Size(222, 20);
            this.akkwho_txt.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 74);
            this.label9.Name = "label9";
            this.label9.Text = "Действителен до";
            // 
            // akkdo_txt
            // 
            this.akkdo_txt.Location = new System.Drawing.Point(140, 71);
            this.akkdo_txt.Name = "akkdo_txt";
            this.akkdo_txt.Size = new System.Drawing.Size(222, 20);
            this.akkdo_txt.TabIndex = 5;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.zakname_txt);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.zakad_txt);
            this.groupBox4.Location = new System.Drawing.Point(12, 356);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(370, 74);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Заказчик";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 22);
            this.label10.Name = "label10";
            this.label10.Text = "Наименование";
            // 
            // zakname_txt
            // 
            this.zakname_txt.Location = new System.Drawing.Point(140, 19);
            this.zakname_txt.Name = "zakname_txt";
            this.zakname_txt.Size = new System.Drawing.Size(222, 20);
            this.zakname_txt.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 48);
            this.label11.Name = "label11";
            this.label11.Text = "Адрес";
            // 
            // zakad_txt
            // 
            this.zakad_txt.Location = new System.Drawing.Point(140, 45);
            this.zakad_txt.Name = "zakad_txt";
            this.zakad_txt.Size = new System.Drawing.Size(222, 20);
            this.zakad_txt.TabIndex = 3;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.pkmest_txt);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.pkad_txt);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.pkcp_txt);
            this.groupBox5.Location = new System.Drawing.Point(394, 12);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(370, 100);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Пункт контроля";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 22);
            this.label12.Name = "label12";
            this.label12.Text = "Место";
            // 
            // pkmest_txt
            // 
            this.pkmest_txt.Location = new System.Drawing.Point(140, 19);
            this.pkmest_txt.Name = "pkmest_txt";
            this.pkmest_txt.Size = new System.Drawing.Size(222, 20);
            this.pkmest_txt.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 48);
            this.label13.Name = "label13";
            this.label13.Text = "Адрес";
            // 
            // pkad_txt
            // 
            this.pkad_txt.Location = new System.Drawing.Point(140, 45);
            this.pkad_txt.Name = "pkad_txt";
            this.pkad_txt.Size = new System.Drawing.Size(222, 20);
            this.pkad_txt.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 74);
            this.label14.Name = "label14";
            this.label14.Text = "Центр питания";
            // 
            // pkcp_txt
            // 
            this.pkcp_txt.Location = new System.Drawing.Point(140, 71);
            this.pkcp_txt.Name = "pkcp_txt";
            this.pkcp_txt.Size = new System.Drawing.Size(222, 20);
            this.pkcp_txt.TabIndex = 5;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Controls.Add(this.yst1_txt);
            this.groupBox6.Controls.Add(this.yst2_txt);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.ysp1_txt);
            this.groupBox6.Controls.Add(this.ysp2_txt);
            this.groupBox6.Controls.Add(this.label19);
            this.groupBox6.Controls.Add(this.ysh1_txt);
            this.groupBox6.Controls.Add(this.ysh2_txt);
            this.groupBox6.Controls.Add(this.label20);
            this.groupBox6.Controls.Add(this.ysu1_txt);
            this.groupBox6.Controls.Add(this.ysu2_txt);
            this.groupBox6.Controls.Add(this.label21);
            this.groupBox6.Controls.Add(this.ysf1_txt);
            this.groupBox6.Controls.Add(this.ysf2_txt);
            this.groupBox6.Location = new System.Drawing.Point(394, 118);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(370, 170);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Условия измерений";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(222, 17);
            this.label15.Name = "label15";
            this.label15.Text = "от";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(300, 17);
            this.label16.Name = "label16";
            this.label16.Text = "до";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 37);
            this.label17.Name = "label17";
            this.label17.Text = "Температура воздуха, °C";
            // 
            // yst1_txt
            // 
            this.yst1_txt.Location = new System.Drawing.Point(214, 34);
            this.yst1_txt.Name = "yst1_txt";
            this.yst1_txt.Size = new System.Drawing.Size(70, 20);
            this.yst1_txt.TabIndex = 3;
            // 
            // yst2_txt
            // 
            this.yst2_txt.Location = new System.Drawing.Point(292, 34);
            this.yst2_txt.Name = "yst2_txt";
            this.yst2_txt.Size = new System.Drawing.Size(70, 20);
            this.yst2_txt.TabIndex = 4;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 63);
            this.label18.Name = "label18";
            this.label18.Text = "Атмосферное давление, кПа";
            // 
            // ysp1_txt
            // 
            this.ysp1_txt.Location = new System.Drawing.Point(214, 60);
            this.ysp1_txt.Name = "ysp1_txt";
            this.ysp1_txt.Size = new System.Drawing.Size(70, 20);
            this.ysp1_txt.TabIndex = 6;
            // 
            // ysp2_txt
            // 
            this.ysp2_txt.Location = new System.Drawing.Point(292, 60);
            this.ysp2_txt.Name = "ysp2_txt";
            this.ysp2_txt.Size = new System.Drawing.Size(70, 20);
            this.ysp2_txt.TabIndex = 7;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 89);
            this.label19.Name = "label19";
            this.label19.Text = "Относительная влажность, %";
            // 
            // ysh1_txt
            // 
            this.ysh1_txt.Location = new System.Drawing.Point(214, 86);
            this.ysh1_txt.Name = "ysh1_txt";
            this.ysh1_txt.Size = new System.Drawing.Size(70, 20);
            this.ysh1_txt.TabIndex = 9;
            // 
            // ysh2_txt
            // 
            this.ysh2_txt.Location = new System.Drawing.Point(292, 86);
            this.ysh2_txt.Name = "ysh2_txt";
            this.ysh2_txt.Size = new System.Drawing.Size(70, 20);
            this.ysh2_txt.TabIndex = 10;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 115);
            this.label20.Name = "label20";
            this.label20.Text = "Напряжение питания, В";
            // 
            // ysu1_txt
            // 
            this.ysu1_txt.Location = new System.Drawing.Point(214, 112);
            this.ysu1_txt.Name = "ysu1_txt";
            this.ysu1_txt.Size = new System.Drawing.Size(70, 20);
            this.ysu1_txt.TabIndex = 12;
            // 
            // ysu2_txt
            // 
            this.ysu2_txt.Location = new System.Drawing.Point(292, 112);
            this.ysu2_txt.Name = "ysu2_txt";
            this.ysu2_txt.Size = new System.Drawing.Size(70, 20);
            this.ysu2_txt.TabIndex = 13;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 141);
            this.label21.Name = "label21";
            this.label21.Text = "Частота питания, Гц";
            // 
            // ysf1_txt
            // 
            this.ysf1_txt.Location = new System.Drawing.Point(214, 138);
            this.ysf1_txt.Name = "ysf1_txt";
            this.ysf1_txt.Size = new System.Drawing.Size(70, 20);
            this.ysf1_txt.TabIndex = 15;
            // 
            // ysf2_txt
            // 
            this.ysf2_txt.Location = new System.Drawing.Point(292, 138);
            this.ysf2_txt.Name = "ysf2_txt";
            this.ysf2_txt.Size = new System.Drawing.Size(70, 20);
            this.ysf2_txt.TabIndex = 16;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label22);
            this.groupBox7.Controls.Add(this.label23);
            this.groupBox7.Controls.Add(this.label24);
            this.groupBox7.Controls.Add(this.dgnv1_txt);
            this.groupBox7.Controls.Add(this.dgnv2_txt);
            this.groupBox7.Controls.Add(this.label25);
            this.groupBox7.Controls.Add(this.dgnn1_txt);
            this.groupBox7.Controls.Add(this.dgnn2_txt);
            this.groupBox7.Controls.Add(this.label26);
            this.groupBox7.Controls.Add(this.dgnvm1_txt);
            this.groupBox7.Controls.Add(this.dgnvm2_txt);
            this.groupBox7.Controls.Add(this.label27);
            this.groupBox7.Controls.Add(this.dgnnm1_txt);
            this.groupBox7.Controls.Add(this.dgnnm2_txt);
            this.groupBox7.Location = new System.Drawing.Point(394, 294);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(370, 136);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Отклонение напряжения, %";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(222, 17);
            this.label22.Name = "label22";
            this.label22.Text = "норм.";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(300, 17);
            this.label23.Name = "label23";
            this.label23.Text = "пред.";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(8, 37);
            this.label24.Name = "label24";
            this.label24.Text = "Верхняя граница";
            // 
            // dgnv1_txt
            // 
            this.dgnv1_txt.Location = new System.Drawing.Point(214, 34);
            this.dgnv1_txt.Name = "dgnv1_txt";
            this.dgnv1_txt.Size = new System.Drawing.Size(70, 20);
            this.dgnv1_txt.TabIndex = 3;
            this.dgnv1_txt.Text = "5";
            // 
            // dgnv2_txt
            // 
            this.dgnv2_txt.Location = new System.Drawing.Point(292, 34);
            this.dgnv2_txt.Name = "dgnv2_txt";
            this.dgnv2_txt.Size = new System.Drawing.Size(70, 20);
            this.dgnv2_txt.TabIndex = 4;
            this.dgnv2_txt.Text = "10";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 63);
            this.label25.Name = "label25";
            this.label25.Text = "Нижняя граница";
            // 
            // dgnn1_txt
            // 
            this.dgnn1_txt.Location = new System.Drawing.Point(214, 60);
            this.dgnn1_txt.Name = "dgnn1_txt";
            this.dgnn1_txt.Size = new System.Drawing.Size(70, 20);
            this.dgnn1_txt.TabIndex = 6;
            this.dgnn1_txt.Text = "-5";
            // 
            // dgnn2_txt
            // 
            this.dgnn2_txt.Location = new System.Drawing.Point(292, 60);
            this.dgnn2_txt.Name = "dgnn2_txt";
            this.dgnn2_txt.Size = new System.Drawing.Size(70, 20);
            this.dgnn2_txt.TabIndex = 7;
            this.dgnn2_txt.Text = "-10";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 89);
            this.label26.Name = "label26";
            this.label26.Text = "Верхняя граница (2-й набор)";
            // 
            // dgnvm1_txt
            // 
            this.dgnvm1_txt.Location = new System.Drawing.Point(214, 86);
            this.dgnvm1_txt.Name = "dgnvm1_txt";
            this.dgnvm1_txt.Size = new System.Drawing.Size(70, 20);
            this.dgnvm1_txt.TabIndex = 9;
            this.dgnvm1_txt.Text = "5";
            // 
            // dgnvm2_txt
            // 
            this.dgnvm2_txt.Location = new System.Drawing.Point(292, 86);
            this.dgnvm2_txt.Name = "dgnvm2_txt";
            this.dgnvm2_txt.Size = new System.Drawing.Size(70, 20);
            this.dgnvm2_txt.TabIndex = 10;
            this.dgnvm2_txt.Text = "10";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(8, 115);
            this.label27.Name = "label27";
            this.label27.Text = "Нижняя граница (2-й набор)";
            // 
            // dgnnm1_txt
            // 
            this.dgnnm1_txt.Location = new System.Drawing.Point(214, 112);
            this.dgnnm1_txt.Name = "dgnnm1_txt";
            this.dgnnm1_txt.Size = new System.Drawing.Size(70, 20);
            this.dgnnm1_txt.TabIndex = 12;
            this.dgnnm1_txt.Text = "-5";
            // 
            // dgnnm2_txt
            // 
            this.dgnnm2_txt.Location = new System.Drawing.Point(292, 112);
            this.dgnnm2_txt.Name = "dgnnm2_txt";
            this.dgnnm2_txt.Size = new System.Drawing.Size(70, 20);
            this.dgnnm2_txt.TabIndex = 13;
            this.dgnnm2_txt.Text = "-10";
            // 
            // agree_button
            // 
            this.agree_button.Location = new System.Drawing.Point(582, 440);
            this.agree_button.Name = "agree_button";
            this.agree_button.Size = new System.Drawing.Size(88, 31);
            this.agree_button.TabIndex = 7;
            this.agree_button.Text = "Принять";
            this.agree_button.UseVisualStyleBackColor = true;
            this.agree_button.Click += new System.EventHandler(this.agree_button_Click);
            // 
            // Cancel_button
            // 
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Location = new System.Drawing.Point(676, 440);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(88, 31);
            this.Cancel_button.TabIndex = 8;
            this.Cancel_button.Text = "Отмена";
            this.Cancel_button.UseVisualStyleBackColor = true;
            this.Cancel_button.Click += new System.EventHandler(this.Cancel_button_Click);
            // 
            // wordForm
            // 
            this.AcceptButton = this.agree_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_button;
            this.ClientSize = new System.Drawing.Size(776, 483);
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.agree_button);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Протокол";
            this.Load += new System.EventHandler(this.wordForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nompr_nud)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmb_period;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nompr_nud;
        private System.Windows.Forms.CheckBox razb_chb;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox orgkr_txt;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox orgpoln_txt;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox orgryk_txt;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox orgad_txt;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox akknom_txt;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox akkwho_txt;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox akkdo_txt;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox zakname_txt;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox zakad_txt;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox pkmest_txt;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox pkad_txt;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox pkcp_txt;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox yst1_txt;
        private System.Windows.Forms.TextBox yst2_txt;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox ysp1_txt;
        private System.Windows.Forms.TextBox ysp2_txt;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox ysh1_txt;
        private System.Windows.Forms.TextBox ysh2_txt;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox ysu1_txt;
        private System.Windows.Forms.TextBox ysu2_txt;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox ysf1_txt;
        private System.Windows.Forms.TextBox ysf2_txt;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox dgnv1_txt;
        private System.Windows.Forms.TextBox dgnv2_txt;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox dgnn1_txt;
        private System.Windows.Forms.TextBox dgnn2_txt;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox dgnvm1_txt;
        private System.Windows.Forms.TextBox dgnvm2_txt;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox dgnnm1_txt;
        private System.Windows.Forms.TextBox dgnnm2_txt;
        private System.Windows.Forms.Button agree_button;
        private System.Windows.Forms.Button Cancel_button;
    }
}

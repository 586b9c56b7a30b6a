namespace Keeper_2._0
{
    partial class excelForm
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
            this.interval_cmb = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.all_chb = new System.Windows.Forms.CheckBox();
            this.param_clb = new System.Windows.Forms.CheckedListBox();
            this.agree_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.interval_cmb);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 62);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Интервал";
            // 
            // interval_cmb
            // 
            this.interval_cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.interval_cmb.FormattingEnabled = true;
            this.interval_cmb.Location = new System.Drawing.Point(8, 24);
            this.interval_cmb.Name = "interval_cmb";
            this.interval_cmb.Size = new System.Drawing.Size(244, 21);
            this.interval_cmb.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.all_chb);
            this.groupBox2.Controls.Add(this.param_clb);
            this.groupBox2.Location = new System.Drawing.Point(12, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(260, 292);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Листы";
            // 
            // all_chb
            // 
            this.all_chb.AutoSize = true;
            this.all_chb.Checked = true;
            this.all_chb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.all_chb.Location = new System.Drawing.Point(8, 19);
            this.all_chb.Name = "all_chb";
            this.all_chb.TabIndex = 0;
            this.all_chb.Text = "Все";
            this.all_chb.UseVisualStyleBackColor = true;
            this.all_chb.CheckedChanged += new System.EventHandler(this.all_chb_CheckedChanged);
            // 
            // param_clb
            // 
            this.param_clb.CheckOnClick = true;
            this.param_clb.FormattingEnabled = true;
            this.param_clb.Items.AddRange(new object[] {
            "Отклонение частоты",
            "Отклонение напряжения",
            "Энергия",
            "Несинусоидальность U",
            "Несинусоидальность I",
            "Обратная последовательность",
            "U и I по основной частоте",
            "U и I с учетом искажений",
            "Мощн. по осн. частоте",
            "Нулевая последовательность",
            "Гармоники напряжения",
            "Гармоники токов",
            "Гармоники мощностей",
            "Минутные значения U и I",
            "Минутные значения P и Q",
            "Мощн. с учетом искажений"});
            this.param_clb.Location = new System.Drawing.Point(8, 42);
            this.param_clb.Name = "param_clb";
            this.param_clb.Size = new System.Drawing.Size(244, 244);
            this.param_clb.TabIndex = 1;
            // 
            // agree_button
            // 
            this.agree_button.Location = new System.Drawing.Point(90, 380);
            this.agree_button.Name = "agree_button";
            this.agree_button.Size = new System.Drawing.Size(88, 31);
            this.agree_button.TabIndex = 2;
            this.agree_button.Text = "Принять";
            this.agree_button.UseVisualStyleBackColor = true;
            this.agree_button.Click += new System.EventHandler(this.agree_button_Click);
            // 
            // Cancel_button
            // 
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Location = new System.Drawing.Point(184, 380);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(88, 31);
            this.Cancel_button.TabIndex = 3;
            this.Cancel_button.Text = "Отмена";
            this.Cancel_button.UseVisualStyleBackColor = true;
            this.Cancel_button.Click += new System.EventHandler(this.Cancel_button_Click);
            // 
            // excelForm
            // 
            this.AcceptButton = this.agree_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_button;
            this.ClientSize = new System.Drawing.Size(284, 423);
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.agree_button);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "excelForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Конвертация в Excel";
            this.Load += new System.EventHandler(this.excelForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox interval_cmb;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox all_chb;
        private System.Windows.Forms.CheckedListBox param_clb;
        private System.Windows.Forms.Button agree_button;
        private System.Windows.Forms.Button Cancel_button;
    }
}

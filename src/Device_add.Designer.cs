namespace Keeper_2._0
{
    partial class Device_add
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
            this.Type_cmb = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ID_nud = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.agree_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ID_nud)).BeginInit();
            this.SuspendLayout();
            // 
            // Type_cmb
            // 
            this.Type_cmb.DisplayMember = "(нет)";
            this.Type_cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Type_cmb.FormattingEnabled = true;
            this.Type_cmb.Items.AddRange(new object[] {
            "TELVIVAN-КЭ.02",
            "TELVIVAN-КЭ.03",
            "TELVIVAN-КЭ.04",
            "TELVIVAN-КЭ.05"});
            this.Type_cmb.Location = new System.Drawing.Point(6, 44);
            this.Type_cmb.Name = "Type_cmb";
            this.Type_cmb.Size = new System.Drawing.Size(118, 21);
            this.Type_cmb.TabIndex = 0;
            this.Type_cmb.SelectedIndexChanged += new System.EventHandler(this.Type_cmb_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ID_nud);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Type_cmb);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(238, 93);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Прибор";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // ID_nud
            // 
            this.ID_nud.Location = new System.Drawing.Point(129, 45);
            this.ID_nud.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ID_nud.Name = "ID_nud";
            this.ID_nud.Size = new System.Drawing.Size(93, 20);
            this.ID_nud.TabIndex = 1;
            this.ID_nud.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ID_nud.ValueChanged += new System.EventHandler(this.ID_nud_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(127, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Номер прибора";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Тип прибора";
            // 
            // agree_button
            // 
            this.agree_button.Location = new System.Drawing.Point(65, 111);
            this.agree_button.Name = "agree_button";
            this.agree_button.Size = new System.Drawing.Size(88, 31);
            this.agree_button.TabIndex = 2;
            this.agree_button.Text = "Принять";
            this.agree_button.UseVisualStyleBackColor = true;
            this.agree_button.Click += new System.EventHandler(this.agree_button_Click);
            this.agree_button.KeyDown += new System.Windows.Forms.KeyEventHandler(this.agree_button_KeyDown);
            // 
            // Cancel_button
            // 
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Location = new System.Drawing.Point(162, 111);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(88, 31);
            this.Cancel_button.TabIndex = 3;
            this.Cancel_button.Text = "Отмена";
            this.Cancel_button.UseVisualStyleBackColor = true;
            this.Cancel_button.Click += new System.EventHandler(this.Cancel_button_Click);
            this.Cancel_button.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cancel_button_KeyDown);
            // 
            // Device_add
            // 
            this.AcceptButton = this.agree_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_button;
            this.ClientSize = new System.Drawing.Size(266, 156);
            this.ControlBox = false;
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.agree_button);
            this.Controls.Add(this.groupBox1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "Device_add";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Добавить прибор";
            this.Load += new System.EventHandler(this.Device_add_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ID_nud)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox Type_cmb;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown ID_nud;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button agree_button;
        private System.Windows.Forms.Button Cancel_button;
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    partial class UI_DataCode
    {
        private void InitializeComponent()
        {
            this.hWindow_Final1 = new HWindow_Final();
            this.dgv_barcordFindResult = new DataGridView();
            this.label1 = new Label();
            this.linkControls1 = new LinkControls();
            this.label2 = new Label();
            this.tbx_imagePath = new TextBox();
            this.btn_selectPath = new Button();
            this.Allcheck = new CheckBox();
            this.DataMatrixECC200 = new CheckBox();
            this.QRCode = new CheckBox();
            this.MicroQRCode = new CheckBox();
            this.PDF417 = new CheckBox();
            this.AztecCode = new CheckBox();
            this.GS1DataMatrix = new CheckBox();
            this.GS1QRCode = new CheckBox();
            this.GS1AztecCode = new CheckBox();
            this.btn_create = new Button();
            this.label3 = new Label();
            this.Modelselect = new ComboBox();
            this.btn_delete = new Button();
            this.dataGridView1 = new DataGridView();
            this.btn_save = new Button();
            this.btn_standard = new Button();
            this.btn_enhanced = new Button();
            this.btn_maximum = new Button();
            this.label4 = new Label();
            this.cNumericUpDown6 = new NumericUpDown();
            this.label5 = new Label();
            this.cbx_color = new ComboBox();
            this.btn_run = new Button();
            this.label6 = new Label();
            this.cTextBox1 = new CTextBox();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.SuspendLayout();
            this.Column1.HeaderText = "字符串";
            this.Column2.HeaderText = "长度";
            this.Column3.HeaderText = "类型";
            this.Column4.HeaderText = "行";
            this.Column5.HeaderText = "列";
            this.Column6.HeaderText = "角度";
            this.Column7.HeaderText = "参数";
            this.Column8.HeaderText = "值";
            this.hWindow_Final1.SetBounds(12, 12, 540, 400);
            this.dgv_barcordFindResult.SetBounds(12, 420, 540, 228);
            this.dgv_barcordFindResult.AllowUserToAddRows = false;
            this.dgv_barcordFindResult.ReadOnly = true;
            this.dgv_barcordFindResult.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3, this.Column4, this.Column5, this.Column6 });
            this.dgv_barcordFindResult.CellClick += new DataGridViewCellEventHandler(this.dgv_barcordFindResult_CellClick);
            this.label1.SetBounds(565, 15, 70, 20);
            this.label1.Text = "输入图像";
            this.linkControls1.SetBounds(640, 12, 320, 23);
            this.linkControls1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.linkControls1.SelectedIndexChanged += new EventHandler(this.linkControls1_SelectedIndexChanged);
            this.linkControls1.DropDown += new EventHandler(this.linkControls1_DropDown);
            this.label2.SetBounds(565, 45, 70, 20);
            this.label2.Text = "训练图像";
            this.tbx_imagePath.SetBounds(640, 42, 240, 23);
            this.btn_selectPath.SetBounds(885, 41, 75, 25);
            this.btn_selectPath.Text = "选择路径";
            this.btn_selectPath.Click += new EventHandler(this.btn_selectPath_Click);
            this.Allcheck.SetBounds(565, 75, 190, 22);
            this.Allcheck.Text = "全部类型";
            this.Allcheck.Checked = true;
            this.DataMatrixECC200.SetBounds(565, 100, 190, 22);
            this.DataMatrixECC200.Text = "Data Matrix ECC 200";
            this.QRCode.SetBounds(765, 100, 190, 22);
            this.QRCode.Text = "QR Code";
            this.MicroQRCode.SetBounds(565, 125, 190, 22);
            this.MicroQRCode.Text = "Micro QR Code";
            this.PDF417.SetBounds(765, 125, 190, 22);
            this.PDF417.Text = "PDF417";
            this.AztecCode.SetBounds(565, 150, 190, 22);
            this.AztecCode.Text = "Aztec Code";
            this.GS1DataMatrix.SetBounds(765, 150, 190, 22);
            this.GS1DataMatrix.Text = "GS1 DataMatrix";
            this.GS1QRCode.SetBounds(565, 175, 190, 22);
            this.GS1QRCode.Text = "GS1 QR Code";
            this.GS1AztecCode.SetBounds(765, 175, 190, 22);
            this.GS1AztecCode.Text = "GS1 Aztec Code";
            this.btn_create.SetBounds(565, 205, 100, 25);
            this.btn_create.Text = "创建模板";
            this.btn_create.Click += new EventHandler(this.btn_create_Click);
            this.label3.SetBounds(565, 240, 70, 20);
            this.label3.Text = "模板";
            this.Modelselect.SetBounds(640, 237, 215, 23);
            this.Modelselect.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Modelselect.SelectedIndexChanged += new EventHandler(this.Modelselect_SelectedIndexChanged);
            this.btn_delete.SetBounds(860, 236, 100, 25);
            this.btn_delete.Text = "删除模板";
            this.btn_delete.Click += new EventHandler(this.btn_delete_Click);
            this.dataGridView1.SetBounds(565, 270, 395, 230);
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Column7, this.Column8 });
            this.btn_save.SetBounds(565, 510, 95, 25);
            this.btn_save.Text = "保存参数";
            this.btn_save.Click += new EventHandler(this.btn_save_Click);
            this.btn_standard.SetBounds(665, 510, 95, 25);
            this.btn_standard.Text = "标准";
            this.btn_standard.Tag = "standard_recognition";
            this.btn_standard.Click += new EventHandler(this.btn_preset_Click);
            this.btn_enhanced.SetBounds(765, 510, 95, 25);
            this.btn_enhanced.Text = "增强";
            this.btn_enhanced.Tag = "enhanced_recognition";
            this.btn_enhanced.Click += new EventHandler(this.btn_preset_Click);
            this.btn_maximum.SetBounds(865, 510, 95, 25);
            this.btn_maximum.Text = "最大";
            this.btn_maximum.Tag = "maximum_recognition";
            this.btn_maximum.Click += new EventHandler(this.btn_preset_Click);
            this.label4.SetBounds(565, 553, 70, 20);
            this.label4.Text = "查找个数";
            this.cNumericUpDown6.SetBounds(640, 550, 80, 23);
            this.cNumericUpDown6.ValueChanged += new EventHandler(this.cNumericUpDown6_ValueChanged);
            this.label5.SetBounds(740, 553, 70, 20);
            this.label5.Text = "显示颜色";
            this.cbx_color.SetBounds(815, 550, 145, 23);
            this.cbx_color.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbx_color.Items.AddRange(new object[] { "green", "red", "blue", "yellow" });
            this.cbx_color.SelectedIndex = 0;
            this.cbx_color.SelectedIndexChanged += new EventHandler(this.cbx_color_SelectedIndexChanged);
            this.btn_run.SetBounds(565, 588, 100, 25);
            this.btn_run.Text = "运行";
            this.btn_run.Click += new EventHandler(this.btn_run_Click);
            this.label6.SetBounds(740, 593, 70, 20);
            this.label6.Text = "耗时(ms)";
            this.cTextBox1.SetBounds(815, 590, 145, 23);
            this.cTextBox1.ReadOnly = true;
            // UI_DataCode
            this.ClientSize = new Size(975, 660);
            this.Controls.AddRange(new Control[] {
                this.hWindow_Final1, this.dgv_barcordFindResult, this.label1, this.linkControls1,
                this.label2, this.tbx_imagePath, this.btn_selectPath, this.Allcheck,
                this.DataMatrixECC200, this.QRCode, this.MicroQRCode, this.PDF417,
                this.AztecCode, this.GS1DataMatrix, this.GS1QRCode, this.GS1AztecCode,
                this.btn_create, this.label3, this.Modelselect, this.btn_delete,
                this.dataGridView1, this.btn_save, this.btn_standard, this.btn_enhanced,
                this.btn_maximum, this.label4, this.cNumericUpDown6, this.label5,
                this.cbx_color, this.btn_run, this.label6, this.cTextBox1 });
            this.Text = "查找二维码";
            this.FormClosing += new FormClosingEventHandler(this.UI_DataCode_FormClosing);
            this.ResumeLayout(false);
        }

        internal HWindow_Final hWindow_Final1;
        internal DataGridView dgv_barcordFindResult;
        internal Label label1;
        internal LinkControls linkControls1;
        internal Label label2;
        internal TextBox tbx_imagePath;
        internal Button btn_selectPath;
        internal CheckBox Allcheck;
        internal CheckBox DataMatrixECC200;
        internal CheckBox QRCode;
        internal CheckBox MicroQRCode;
        internal CheckBox PDF417;
        internal CheckBox AztecCode;
        internal CheckBox GS1DataMatrix;
        internal CheckBox GS1QRCode;
        internal CheckBox GS1AztecCode;
        internal Button btn_create;
        internal Label label3;
        internal ComboBox Modelselect;
        internal Button btn_delete;
        internal DataGridView dataGridView1;
        internal Button btn_save;
        internal Button btn_standard;
        internal Button btn_enhanced;
        internal Button btn_maximum;
        internal Label label4;
        internal NumericUpDown cNumericUpDown6;
        internal Label label5;
        internal ComboBox cbx_color;
        internal Button btn_run;
        internal Label label6;
        internal CTextBox cTextBox1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
    }
}

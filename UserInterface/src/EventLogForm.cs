using System;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms ;
using System.Data ;
using System.Threading;
using System.Timers ;
using System.Resources;
using Microsoft.Win32;

namespace UserInterface
{
	/// <summary>
	/// Summary description for EventLogForm.
	/// </summary>
    public class EventLogForm : System.Windows.Forms.Form
    {
        string[] AllSettingData;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.ComboBox comboBox14;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.Button button25;
        private System.Windows.Forms.Button button27;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.CheckBox checkBox16;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.Button button28;
        private System.Windows.Forms.Button button29;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Label label2;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Maps an EventIndex to its text. Only indexes 0 to 19 fit. Indexes 0, 13 and 16 to 19 are
        /// never set, so they show as empty.
        /// </summary>
        string[] IndexToEvent = new string[20];
        /// <summary>
        /// datagrid and fileName are set by button27_Click before the export thread starts, and
        /// read by ExportData.
        /// </summary>
        DataGridView datagrid;
        string fileName;

        public EventLogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventLogForm));
            this.button23 = new System.Windows.Forms.Button();
            this.comboBox14 = new System.Windows.Forms.ComboBox();
            this.label66 = new System.Windows.Forms.Label();
            this.button24 = new System.Windows.Forms.Button();
            this.button25 = new System.Windows.Forms.Button();
            this.button27 = new System.Windows.Forms.Button();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label77 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button30 = new System.Windows.Forms.Button();
            this.checkBox13 = new System.Windows.Forms.CheckBox();
            this.checkBox14 = new System.Windows.Forms.CheckBox();
            this.checkBox16 = new System.Windows.Forms.CheckBox();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.button28 = new System.Windows.Forms.Button();
            this.button29 = new System.Windows.Forms.Button();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // button23
            // 
            this.button23.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button23.Location = new System.Drawing.Point(521, 7);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(102, 23);
            this.button23.TabIndex = 47;
            this.button23.Text = "Select";
            this.button23.UseVisualStyleBackColor = true;
            this.button23.Click += new System.EventHandler(this.button23_Click);
            // 
            // comboBox14
            // 
            this.comboBox14.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox14.FormattingEnabled = true;
            this.comboBox14.Location = new System.Drawing.Point(177, 9);
            this.comboBox14.Name = "comboBox14";
            this.comboBox14.Size = new System.Drawing.Size(107, 20);
            this.comboBox14.TabIndex = 46;
            this.comboBox14.Visible = false;
            // 
            // label66
            // 
            this.label66.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label66.Location = new System.Drawing.Point(16, 7);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(155, 23);
            this.label66.TabIndex = 45;
            this.label66.Text = "Machine :";
            this.label66.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button24
            // 
            this.button24.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button24.Location = new System.Drawing.Point(551, 160);
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size(85, 23);
            this.button24.TabIndex = 44;
            this.button24.Text = "Last";
            this.button24.UseVisualStyleBackColor = true;
            this.button24.Click += new System.EventHandler(this.button24_Click);
            // 
            // button25
            // 
            this.button25.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button25.Location = new System.Drawing.Point(459, 160);
            this.button25.Name = "button25";
            this.button25.Size = new System.Drawing.Size(85, 23);
            this.button25.TabIndex = 43;
            this.button25.Text = "First";
            this.button25.UseVisualStyleBackColor = true;
            this.button25.Click += new System.EventHandler(this.button25_Click);
            // 
            // button27
            // 
            this.button27.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button27.Location = new System.Drawing.Point(351, 160);
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size(100, 23);
            this.button27.TabIndex = 41;
            this.button27.Text = "Export";
            this.button27.UseVisualStyleBackColor = true;
            this.button27.Click += new System.EventHandler(this.button27_Click);
            // 
            // dataGridView2
            // 
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Location = new System.Drawing.Point(6, 199);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.RowTemplate.Height = 24;
            this.dataGridView2.Size = new System.Drawing.Size(865, 184);
            this.dataGridView2.TabIndex = 40;
            this.dataGridView2.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellClick);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Location = new System.Drawing.Point(387, 7);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(128, 22);
            this.dateTimePicker2.TabIndex = 37;
            this.dateTimePicker2.Value = new System.DateTime(2009, 6, 11, 0, 0, 0, 0);
            // 
            // label77
            // 
            this.label77.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label77.Location = new System.Drawing.Point(324, 6);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(55, 23);
            this.label77.TabIndex = 38;
            this.label77.Text = "Date :";
            this.label77.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.checkBox2);
            this.groupBox6.Controls.Add(this.checkBox3);
            this.groupBox6.Controls.Add(this.checkBox12);
            this.groupBox6.Controls.Add(this.checkBox1);
            this.groupBox6.Controls.Add(this.button30);
            this.groupBox6.Controls.Add(this.checkBox13);
            this.groupBox6.Controls.Add(this.checkBox14);
            this.groupBox6.Controls.Add(this.checkBox16);
            this.groupBox6.Controls.Add(this.checkBox9);
            this.groupBox6.Controls.Add(this.checkBox10);
            this.groupBox6.Controls.Add(this.checkBox11);
            this.groupBox6.Controls.Add(this.button28);
            this.groupBox6.Controls.Add(this.button29);
            this.groupBox6.Controls.Add(this.checkBox7);
            this.groupBox6.Controls.Add(this.checkBox8);
            this.groupBox6.Location = new System.Drawing.Point(6, 34);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(867, 118);
            this.groupBox6.TabIndex = 39;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Filter";
            // 
            // checkBox2
            // 
            this.checkBox2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox2.Location = new System.Drawing.Point(499, 69);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(237, 20);
            this.checkBox2.TabIndex = 39;
            this.checkBox2.Text = "Stop Testing";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox3.Location = new System.Drawing.Point(499, 95);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(237, 20);
            this.checkBox3.TabIndex = 40;
            this.checkBox3.Text = "Stop Shutdown";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox12
            // 
            this.checkBox12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox12.Location = new System.Drawing.Point(499, 17);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(237, 20);
            this.checkBox12.TabIndex = 29;
            this.checkBox12.Text = "Power Restored";
            this.checkBox12.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox1.Location = new System.Drawing.Point(255, 17);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(234, 20);
            this.checkBox1.TabIndex = 38;
            this.checkBox1.Text = "UPS Failed / Battery disconnect";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button30
            // 
            this.button30.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button30.Location = new System.Drawing.Point(739, 20);
            this.button30.Margin = new System.Windows.Forms.Padding(0);
            this.button30.Name = "button30";
            this.button30.Size = new System.Drawing.Size(115, 23);
            this.button30.TabIndex = 37;
            this.button30.Text = "Select All";
            this.button30.UseVisualStyleBackColor = true;
            this.button30.Click += new System.EventHandler(this.button30_Click);
            // 
            // checkBox13
            // 
            this.checkBox13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox13.Location = new System.Drawing.Point(255, 69);
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.Size = new System.Drawing.Size(234, 20);
            this.checkBox13.TabIndex = 36;
            this.checkBox13.Text = "Shutdown UPS";
            this.checkBox13.UseVisualStyleBackColor = true;
            this.checkBox13.CheckedChanged += new System.EventHandler(this.checkBox13_CheckedChanged);
            // 
            // checkBox14
            // 
            this.checkBox14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox14.Location = new System.Drawing.Point(255, 95);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Size = new System.Drawing.Size(234, 20);
            this.checkBox14.TabIndex = 35;
            this.checkBox14.Text = "Over Load";
            this.checkBox14.UseVisualStyleBackColor = true;
            this.checkBox14.CheckedChanged += new System.EventHandler(this.checkBox14_CheckedChanged);
            // 
            // checkBox16
            // 
            this.checkBox16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox16.Location = new System.Drawing.Point(255, 43);
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.Size = new System.Drawing.Size(234, 20);
            this.checkBox16.TabIndex = 33;
            this.checkBox16.Text = "Self Test";
            this.checkBox16.UseVisualStyleBackColor = true;
            this.checkBox16.CheckedChanged += new System.EventHandler(this.checkBox16_CheckedChanged);
            // 
            // checkBox9
            // 
            this.checkBox9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox9.Location = new System.Drawing.Point(499, 43);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(237, 20);
            this.checkBox9.TabIndex = 32;
            this.checkBox9.Text = "Shutdown OS";
            this.checkBox9.UseVisualStyleBackColor = true;
            // 
            // checkBox10
            // 
            this.checkBox10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox10.Location = new System.Drawing.Point(9, 69);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(235, 20);
            this.checkBox10.TabIndex = 31;
            this.checkBox10.Text = "Power Failure";
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // checkBox11
            // 
            this.checkBox11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox11.Location = new System.Drawing.Point(9, 95);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(235, 20);
            this.checkBox11.TabIndex = 30;
            this.checkBox11.Text = "Battery Low";
            this.checkBox11.UseVisualStyleBackColor = true;
            // 
            // button28
            // 
            this.button28.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button28.Location = new System.Drawing.Point(739, 51);
            this.button28.Margin = new System.Windows.Forms.Padding(0);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(115, 23);
            this.button28.TabIndex = 28;
            this.button28.Text = "Clear";
            this.button28.UseVisualStyleBackColor = true;
            this.button28.Click += new System.EventHandler(this.button28_Click);
            // 
            // button29
            // 
            this.button29.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button29.Location = new System.Drawing.Point(739, 81);
            this.button29.Margin = new System.Windows.Forms.Padding(0);
            this.button29.Name = "button29";
            this.button29.Size = new System.Drawing.Size(115, 23);
            this.button29.TabIndex = 27;
            this.button29.Text = "Filter";
            this.button29.UseVisualStyleBackColor = true;
            this.button29.Click += new System.EventHandler(this.button29_Click);
            // 
            // checkBox7
            // 
            this.checkBox7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox7.Location = new System.Drawing.Point(9, 17);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(235, 20);
            this.checkBox7.TabIndex = 12;
            this.checkBox7.Text = "Connect UPS";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // checkBox8
            // 
            this.checkBox8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox8.Location = new System.Drawing.Point(9, 43);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(235, 20);
            this.checkBox8.TabIndex = 7;
            this.checkBox8.Text = "Disconnect UPS";
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            this.checkBox5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox5.Location = new System.Drawing.Point(631, 9);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(160, 20);
            this.checkBox5.TabIndex = 22;
            this.checkBox5.Text = "Program Start";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.Visible = false;
            // 
            // checkBox6
            // 
            this.checkBox6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox6.Location = new System.Drawing.Point(652, 7);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(160, 20);
            this.checkBox6.TabIndex = 17;
            this.checkBox6.Text = "Program Exit";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.Visible = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(10, 155);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 35);
            this.label1.TabIndex = 48;
            this.label1.Text = "Work Progress";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(5, 389);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.Size = new System.Drawing.Size(866, 123);
            this.dataGridView1.TabIndex = 49;
            this.dataGridView1.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(148, 160);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(196, 23);
            this.progressBar1.TabIndex = 50;
            // 
            // label2
            // 
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(170, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 23);
            this.label2.TabIndex = 51;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EventLogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(883, 523);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBox5);
            this.Controls.Add(this.checkBox6);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.button23);
            this.Controls.Add(this.comboBox14);
            this.Controls.Add(this.label66);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.button24);
            this.Controls.Add(this.button25);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.button27);
            this.Controls.Add(this.label77);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "EventLogForm";
            this.Text = "Event Log";
            this.Load += new System.EventHandler(this.EventLogForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region 切換語言

        //切換語言
        public void ChangeLanguage(bool changLan)
        {
            // Sets fonts on every call. Captions change only when changLan is true.
            float dx;
            Graphics graphics = this.CreateGraphics();
            dx = graphics.DpiX;
            graphics.Dispose();
            float fontZoom = Convert.ToSingle(dx / 96.0);

            #region --系統語言項目--
            //控制項(Contrl)字型依系統的設定語系使用不同的字型
            System.Drawing.Font titleFont;
            System.Drawing.Font itemFont;
            // LanguageInd 10 takes Arial 8 for all; 11 takes a larger title font, 12, and item
            // font, 10; any other value takes size 9 for all.
            if (newGeneralForm.LanguageInd == 10)
            {
                titleFont = new System.Drawing.Font("Arial", 8f, System.Drawing.FontStyle.Regular);
                itemFont = titleFont;
            }
            else if (newGeneralForm.LanguageInd == 11)
            {
                titleFont = new System.Drawing.Font("新細明體", 12f, System.Drawing.FontStyle.Regular);
                itemFont = new System.Drawing.Font("新細明體", 10f, System.Drawing.FontStyle.Regular);
            }
            else
            {
                titleFont = new System.Drawing.Font("新細明體", 9f, System.Drawing.FontStyle.Regular);
                itemFont = titleFont;
            }
            // The same font assignments are made in EventLogForm_Load; keep the two lists alike.
            label66.Font = titleFont;
            label77.Font = titleFont;
            button23.Font = titleFont;
            groupBox6.Font = titleFont;
            checkBox7.Font = itemFont;
            checkBox8.Font = itemFont;
            checkBox10.Font = itemFont;
            checkBox11.Font = itemFont;
            checkBox1.Font = itemFont;
            checkBox16.Font = itemFont;
            checkBox13.Font = itemFont;
            checkBox14.Font = itemFont;
            checkBox12.Font = itemFont;
            checkBox9.Font = itemFont;
            checkBox5.Font = itemFont;
            checkBox6.Font = itemFont;
            checkBox2.Font = itemFont;
            checkBox3.Font = itemFont;
            button30.Font = titleFont;
            button28.Font = titleFont;
            button29.Font = titleFont;
            label1.Font = itemFont;
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            button27.Font = titleFont;
            button25.Font = titleFont;
            button24.Font = titleFont;
            dataGridView2.Font = titleFont;

            if (changLan)
            {
                // The word indexes here must match those in EventLogForm_Load and LoadData, or the
                // two would show different texts.
                this.Text = Form1.words[43];
                //label66
                label66.Text = Form1.words[95] + ":";
                //label77
                label77.Text = Form1.words[96] + ":";
                //button23
                button23.Text = Form1.words[213];
                //groupBox6
                groupBox6.Text = Form1.words[102];
                //checkBox7
                checkBox7.Text = Form1.words[103];
                //checkBox8
                checkBox8.Text = Form1.words[104];
                //checkBox10
                checkBox10.Text = Form1.words[70];
                //checkBox11
                checkBox11.Text = Form1.words[72];
                //checkBox1
                checkBox1.Text = Form1.words[82];
                //checkBox16
                checkBox16.Text = Form1.words[87];
                //checkBox13
                checkBox13.Text = Form1.words[91];
                //checkBox14
                checkBox14.Text = Form1.words[105];
                //checkBox12
                checkBox12.Text = Form1.words[106];
                //checkBox9
                checkBox9.Text = Form1.words[107];
                //checkBox5
                checkBox5.Text = Form1.words[110];
                //checkBox6
                checkBox6.Text = Form1.words[111];
                //checkBox2
                checkBox2.Text = Form1.words[276];
                //checkBox3
                checkBox3.Text = Form1.words[277];
                //button30
                button30.Text = Form1.words[108];
                //button28
                button28.Text = Form1.words[109];
                //button29
                button29.Text = Form1.words[102];
                //label1
                label1.Text = Form1.words[98];
                //button27
                button27.Text = Form1.words[99];
                //button25
                button25.Text = Form1.words[100];
                //button24
                button24.Text = Form1.words[101];
            }
            #endregion
        }
        #endregion

        #region  窗體初始化選項(統一狀態)

        //統一狀態
        private void EventLogForm_Load(object sender, System.EventArgs e)
        {
            //語系字型初始化選項
            float dy;
            Graphics graphics = this.CreateGraphics();
            dy = graphics.DpiY;
            graphics.Dispose();
            float fontZoom = Convert.ToSingle(dy / 95.0);

            #region --系統語言項目--
            //控制項(Contrl)字型依系統的設定語系使用不同的字型
            System.Drawing.Font titleFont;
            System.Drawing.Font itemFont;
            if (newGeneralForm.LanguageInd == 10)
            {
                titleFont = new System.Drawing.Font("Arial", 8f, System.Drawing.FontStyle.Regular);
                itemFont = titleFont;
            }
            else if (newGeneralForm.LanguageInd == 11)
            {
                titleFont = new System.Drawing.Font("新細明體", 12f, System.Drawing.FontStyle.Regular);
                itemFont = new System.Drawing.Font("新細明體", 10f, System.Drawing.FontStyle.Regular);
            }
            else
            {
                titleFont = new System.Drawing.Font("新細明體", 9f, System.Drawing.FontStyle.Regular);
                itemFont = titleFont;
            }
            label66.Font = titleFont;
            label77.Font = titleFont;
            button23.Font = titleFont;
            groupBox6.Font = titleFont;
            checkBox7.Font = itemFont;
            checkBox8.Font = itemFont;
            checkBox10.Font = itemFont;
            checkBox11.Font = itemFont;
            checkBox1.Font = itemFont;
            checkBox16.Font = itemFont;
            checkBox13.Font = itemFont;
            checkBox14.Font = itemFont;
            checkBox12.Font = itemFont;
            checkBox9.Font = itemFont;
            checkBox5.Font = itemFont;
            checkBox6.Font = itemFont;
            checkBox2.Font = itemFont;
            checkBox3.Font = itemFont;
            button30.Font = titleFont;
            button28.Font = titleFont;
            button29.Font = titleFont;
            label1.Font = itemFont;
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            button27.Font = titleFont;
            button25.Font = titleFont;
            button24.Font = titleFont;
            dataGridView2.Font = titleFont;

            // On load the captions are always set, unlike ChangeLanguage(false).
            this.Text = Form1.words[43];
            //label66
            label66.Text = Form1.words[95] + ":";
            //label77
            label77.Text = Form1.words[96] + ":";
            //button23
            button23.Text = Form1.words[213];
            //groupBox6
            groupBox6.Text = Form1.words[102];
            //checkBox7
            checkBox7.Text = Form1.words[103];
            //checkBox8
            checkBox8.Text = Form1.words[104];
            //checkBox10
            checkBox10.Text = Form1.words[70];
            //checkBox11
            checkBox11.Text = Form1.words[72];
            //checkBox1
            checkBox1.Text = Form1.words[82];
            //checkBox16
            checkBox16.Text = Form1.words[87];
            //checkBox13
            checkBox13.Text = Form1.words[91];
            //checkBox14
            checkBox14.Text = Form1.words[105];
            //checkBox12
            checkBox12.Text = Form1.words[106];
            //checkBox9
            checkBox9.Text = Form1.words[107];
            //checkBox5
            checkBox5.Text = Form1.words[110];
            //checkBox6
            checkBox6.Text = Form1.words[111];
            //checkBox2
            checkBox2.Text = Form1.words[276];
            //checkBox3
            checkBox3.Text = Form1.words[277];
            //button30
            button30.Text = Form1.words[108];
            //button28
            button28.Text = Form1.words[109];
            //button29
            button29.Text = Form1.words[102];
            //label1
            label1.Text = Form1.words[98];
            //button27
            button27.Text = Form1.words[99];
            //button25
            button25.Text = Form1.words[100];
            //button24
            button24.Text = Form1.words[101];
            #endregion

            // ExportData runs on its own thread and sets buttons and the progress bar directly.
            // This setting is static on Control and holds for every control in the process.
            CheckForIllegalCrossThreadCalls = false;
            // Must run before LoadData, which reads AllSettingData for the machine names.
            defaultSet();

            //Function
            dateTimePicker2.Value = System.DateTime.Now;
            // "yyyy/MM" matches the query's Format(date, 'yyyy/mm'), so only the year and month of
            // the picker count.
            String SelectDate = dateTimePicker2.Value.ToString("yyyy/MM");
            // "All" loads every machine, not just Machine1.
            LoadData("All", SelectDate);
            // Sorts the hidden dataGridView1 only. dataGridView2 was already filled from it, so
            // the shown rows stay in date order.
            dataGridView1.Sort(dataGridView1.Columns[0], System.ComponentModel.ListSortDirection.Descending);
            TopMost = false;
        }
        #endregion

        #region 視窗初始化, 資料讀取

        void defaultSet()
        {

            // Stretches the grid to the bottom of the window, 7 px short of the edge.
            dataGridView2.Height = this.ClientSize.Height - dataGridView2.Location.Y - 7;

            dateTimePicker2.Format = DateTimePickerFormat.Custom;
            // Year and month only; the day of the picker is not shown and not used.
            dateTimePicker2.CustomFormat = "yyyy/MM";

            String ConfigPath = @"\config.co";
            // config.co must be in the startup folder and have at least three lines.
            AllSettingData = System.IO.File.ReadAllLines(Application.StartupPath + ConfigPath);
            String[] sLocalData =AllSettingData[2].Split(',');
            // The leading space makes the export title read "Machine: UPS 1" when joined to
            // label66's "Machine :".
            label2.Text = " " + sLocalData[0];
        }
        #endregion


        /// <summary>
        /// Always shows Machine1, whatever comboBox14 holds.
        /// </summary>
        private void button23_Click(object sender, System.EventArgs e)
        {
            string MachineName = "Machine1";


            String SelectDate = dateTimePicker2.Value.ToString("yyyy/MM");
            LoadData(MachineName, SelectDate);

        }


        #region new funcation
        /// <summary>
        /// Reads one month of AllEvent through the hidden dataGridView1 and shows it in
        /// dataGridView2 with machine names and event texts. On an error the message box shows it,
        /// and any rows already built are shown all the same.
        /// </summary>
        void LoadData(string machineName, string SelectDate)
        {
            OleDbConnection myConnection = null;
            OleDbDataAdapter myCommand = null;
            DataSet myDataSet = null;
            //型態
            System.Data.DataTable table = new System.Data.DataTable("EventList1");
            System.Data.DataColumn column;
            // Column titles are words 112, 65 and 113, such as "Time", "Machine Name" and "Event".
            column = new System.Data.DataColumn(Form1.words[112]);
            column.DataType = System.Type.GetType("System.String");
            System.Data.DataColumn column1 = new System.Data.DataColumn(Form1.words[65]);
            column1.DataType = System.Type.GetType("System.String");
            System.Data.DataColumn column2 = new System.Data.DataColumn(Form1.words[113]);
            column2.DataType = System.Type.GetType("System.String");

            //新增欄位
            table.Columns.Add(column);
            table.Columns.Add(column1);
            table.Columns.Add(column2);
            // These indexes must match the EventIndex numbers in button29_Click. For example, 15
            // is words[276], the text of checkBox2.
            IndexToEvent[1] = Form1.words[70];
            IndexToEvent[2] = Form1.words[72];
            IndexToEvent[3] = "";
            IndexToEvent[4] = Form1.words[82];
            IndexToEvent[5] = "";
            IndexToEvent[6] = Form1.words[87];
            IndexToEvent[7] = Form1.words[91];
            IndexToEvent[8] = Form1.words[105];
            IndexToEvent[9] = Form1.words[106];
            IndexToEvent[10] = Form1.words[103];
            IndexToEvent[11] = Form1.words[104];
            IndexToEvent[12] = Form1.words[107];
            IndexToEvent[14] = Form1.words[277];
            IndexToEvent[15] = Form1.words[276];

            try
            {
                // Data.mdb in the startup folder, opened through Jet OLEDB with an empty password.
                string OLEDBStr = "Provider=Microsoft.Jet.OLEDB.4.0 ;Data Source=" + System.Windows.Forms.Application.StartupPath + "\\Data.mdb;Jet OLEDB:Database Password=";
                myConnection = new OleDbConnection(OLEDBStr);
                myConnection.Open();
                string strSql;

                if (machineName == "All")
                {
                    strSql = "select Format(Date, 'yyyy/mm/dd hh:mm:ss') as [Time] , [MachineName] as [Machine Name] , [EventIndex] as [Event] from AllEvent where Format(date, 'yyyy/mm') = ? Order by  [date]";
                }
                else
                {
                    strSql = "select Format(Date, 'yyyy/mm/dd hh:mm:ss') as [Time] , [MachineName] as [Machine Name] , [EventIndex] as [Event] from AllEvent where Format(date, 'yyyy/mm') = ? and MachineName = ? Order by  [date]";
                }
                myCommand = new OleDbDataAdapter(strSql, myConnection);
                // OleDb parameters are matched by position, not by name, so the date must be added
                // before the machine.
                myCommand.SelectCommand.Parameters.AddWithValue("@SelectDate", SelectDate);
                if (machineName != "All")
                    myCommand.SelectCommand.Parameters.AddWithValue("@MachineName", machineName);
                myDataSet = new DataSet();
                myCommand.Fill(myDataSet, "EventList");
                dataGridView1.DataSource = myDataSet.Tables["EventList"];

                // The last grid row is the empty row for new input, so it is skipped.
                int lCnt = dataGridView1.RowCount - 1;
                for (int i = 0; i < lCnt; i++)
                {
                    DataRow row;
                    row = table.NewRow();
                    row[0] = Convert.ToString(dataGridView1[0, i].Value);
                    string[] sLocalData;
                    if (Convert.ToString(dataGridView1[1, i].Value) == "Machine1")
                    {
                        sLocalData = AllSettingData[2].Split(',');
                        row[1] = sLocalData[0];
                    }
                    if (Convert.ToString(dataGridView1[1, i].Value) == "Machine2")
                    {
                        sLocalData = AllSettingData[3].Split(',');
                        row[1] = sLocalData[0];
                    }
                    if (Convert.ToString(dataGridView1[1, i].Value) == "Machine3")
                    {
                        sLocalData = AllSettingData[4].Split(',');
                        row[1] = sLocalData[0];
                    }
                    if (Convert.ToString(dataGridView1[1, i].Value) == "Machine4")
                    {
                        sLocalData = AllSettingData[5].Split(',');
                        row[1] = sLocalData[0];
                    }
                    // An EventIndex outside 0 to 19 throws here; the catch below shows the error.
                    row[2] = IndexToEvent[Convert.ToInt16(dataGridView1[2, i].Value)];
                    table.Rows.Add(row);
                }
                // Reached only when every row was built.
                MessageBox.Show(Form1.words[114] + " !");

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
            finally
            {
                if (myConnection != null)
                    myConnection.Close();
                if (myCommand != null)
                    myCommand.Dispose();
                if (myDataSet != null)
                    myDataSet.Dispose();
            }
            // Bound after the finally, so the grid is replaced even after an error.
            dataGridView2.DataSource = table;
            // Row 0 exists even with no data, because the grid always has its new row.
            dataGridView2.Rows[0].Selected = true;
            dataGridView2.Columns[0].Width = 200;
            dataGridView2.Columns[1].Width = 200;
            dataGridView2.Columns[2].Width = 300;
        }
        #endregion

		/// <summary>
		/// Checks all twelve filter boxes. The hidden checkBox5 and checkBox6 are left alone.
		/// </summary>
		private void button30_Click(object sender, EventArgs e)
		{
			checkBox1.Checked=true;
            checkBox7.Checked = true;
            checkBox8.Checked = true;
            checkBox9.Checked = true;
            checkBox10.Checked = true;
            checkBox11.Checked = true;
            checkBox12.Checked = true;
            checkBox13.Checked = true;
            checkBox14.Checked = true;
            checkBox16.Checked = true;
            checkBox2.Checked = true;
            checkBox3.Checked = true;

		}

		private void button28_Click(object sender, EventArgs e)
		{
			checkBox1.Checked=false;
            checkBox7.Checked = false;
            checkBox8.Checked = false;
            checkBox9.Checked = false;
            checkBox10.Checked = false;
            checkBox11.Checked = false;
            checkBox12.Checked = false;
            checkBox13.Checked = false;
            checkBox14.Checked = false;
            checkBox16.Checked = false;
            checkBox2.Checked = false;
            checkBox3.Checked = false;

		}
        #region --filter --
        /// <summary>
        /// Shows Machine1 rows of the picked month, limited to the checked events. Unlike LoadData,
        /// the column titles here are fixed English.
        /// </summary>
        private void button29_Click(object sender, EventArgs e)
		{
            string MachineName = "Machine1";
            
            String SelectDate = dateTimePicker2.Value.ToString("yyyy/MM");

            System.Data.DataTable table = new System.Data.DataTable("EventList1");
            System.Data.DataColumn column;
            column = new System.Data.DataColumn("Data time");
            column.DataType = System.Type.GetType("System.String");
            System.Data.DataColumn column1 = new System.Data.DataColumn("Machine Name");
            column1.DataType = System.Type.GetType("System.String");
            System.Data.DataColumn column2 = new System.Data.DataColumn("Event");
            column2.DataType = System.Type.GetType("System.String");
            //新增欄位
            table.Columns.Add(column);
            table.Columns.Add(column1);
            table.Columns.Add(column2);
           
            OleDbConnection myConnection = null;
            OleDbDataAdapter myCommand = null;
            DataSet myDataSet = null;


            try
            {
                string OLEDBStr = "Provider=Microsoft.Jet.OLEDB.4.0 ;Data Source=" + System.Windows.Forms.Application.StartupPath + "\\Data.mdb;Jet OLEDB:Database Password=";
                myConnection = new OleDbConnection(OLEDBStr);
                myConnection.Open();
                string strSql;

                if (MachineName == "All")
                {
                    strSql = "select Format(Date, 'yyyy/mm/dd hh:mm:ss') as [Time] , [MachineName] as [Machine Name] , [EventIndex] as [Event] from AllEvent where Format(date, 'yyyy/mm') = ? ";
                }
                else
                {
                    strSql = "select Format(Date, 'yyyy/mm/dd hh:mm:ss') as [Time] , [MachineName] as [Machine Name] , [EventIndex] as [Event] from AllEvent where Format(date, 'yyyy/mm') = ? and MachineName = ? ";
                }

                // With no box checked no event clause is added, so every event of the month is
                // shown.
                if (checkBox7.Checked == true || checkBox8.Checked == true || checkBox10.Checked == true || checkBox11.Checked == true || checkBox1.Checked == true || checkBox16.Checked == true || checkBox13.Checked == true || checkBox14.Checked == true || checkBox12.Checked == true || checkBox9.Checked == true || checkBox2.Checked == true || checkBox3.Checked == true)
                {
                    strSql += "and (" ;
                }
                // Only this first term lacks "or". If checkBox7 is unchecked the clause starts
                // "and (or EventIndex=11 ", and the Replace below turns "(or" into "(".
                if (checkBox7.Checked == true)
                {
                    strSql += " EventIndex=10 ";
                }
                if (checkBox8.Checked == true)
                {
                    strSql += "or EventIndex=11 ";
                }
                if (checkBox10.Checked == true)
                {
                    strSql += "or EventIndex=1 ";
                }
                if (checkBox11.Checked == true)
                {
                    strSql += "or EventIndex=2 ";
                }
                if (checkBox1.Checked == true)
                {
                    strSql += "or EventIndex=4 ";
                }
                if (checkBox16.Checked == true)
                {
                    strSql += "or EventIndex=6 ";
                }
                if (checkBox13.Checked == true)
                {
                    strSql += "or EventIndex=7 ";
                }
                if (checkBox14.Checked == true)
                {
                    strSql += "or EventIndex=8 ";
                }
                if (checkBox12.Checked == true)
                {
                    strSql += "or EventIndex=9 ";
                }
                if (checkBox9.Checked == true)
                {
                    strSql += "or EventIndex=12 ";
                }
                if (checkBox2.Checked == true)
                {
                    // checkBox2 is 15 and checkBox3 is 14, matching IndexToEvent.
                    strSql += "or EventIndex=15 ";
                }
                if (checkBox3.Checked == true)
                {
                    strSql += "or EventIndex=14 ";
                }
                if (checkBox7.Checked == true || checkBox8.Checked == true || checkBox10.Checked == true || checkBox11.Checked == true || checkBox1.Checked == true || checkBox16.Checked == true || checkBox13.Checked == true || checkBox14.Checked == true || checkBox12.Checked == true || checkBox9.Checked == true || checkBox2.Checked == true || checkBox3.Checked == true)
                {
                    strSql += ")";
                }

                strSql += " Order by  [date]";


                // With checkBox7 and checkBox8 checked the clause reads "and ( EventIndex=10 or
                // EventIndex=11 )", which has no "(or" to replace.
                strSql = strSql.Replace("(or", "(");
                myCommand = new OleDbDataAdapter(strSql, myConnection);
                // Positional, as in LoadData: date first, then machine.
                myCommand.SelectCommand.Parameters.AddWithValue("@SelectDate", SelectDate);
                if (MachineName != "All")
                    myCommand.SelectCommand.Parameters.AddWithValue("@MachineName", MachineName);
                myDataSet = new DataSet();
                myCommand.Fill(myDataSet, "EventList");

                dataGridView1.DataSource = myDataSet.Tables["EventList"];

                // Skips the grid's new row, as in LoadData.
                int lCnt = dataGridView1.RowCount - 1;
                for (int i = 0; i < lCnt; i++)
                {
                    DataRow row;
                    row = table.NewRow();
                    row[0] = Convert.ToString(dataGridView1[0, i].Value);
                    string[] sLocalData;
                    if (Convert.ToString(dataGridView1[1, i].Value) == "Machine1")
                    {
                        sLocalData = AllSettingData[2].Split(',');
                        row[1] = sLocalData[0];
                    }
                    if (Convert.ToString(dataGridView1[1, i].Value) == "Machine2")
                    {
                        sLocalData = AllSettingData[3].Split(',');
                        row[1] = sLocalData[0];
                    }
                    if (Convert.ToString(dataGridView1[1, i].Value) == "Machine3")
                    {
                        sLocalData = AllSettingData[4].Split(',');
                        row[1] = sLocalData[0];
                    }
                    if (Convert.ToString(dataGridView1[1, i].Value) == "Machine4")
                    {
                        sLocalData = AllSettingData[5].Split(',');
                        row[1] = sLocalData[0];
                    }
                    row[2] = IndexToEvent[Convert.ToInt16(dataGridView1[2, i].Value)];
                    table.Rows.Add(row);
                }
                MessageBox.Show(Form1.words[114] + " !");

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
            finally
            {
                if (myConnection != null)
                    myConnection.Close();
                if (myCommand != null)
                    myCommand.Dispose();
                if (myDataSet != null)
                    myDataSet.Dispose();
            }
            dataGridView2.DataSource = table;
            dataGridView2.Rows[0].Selected = true;
            dataGridView2.Columns[0].Width = 200;
            dataGridView2.Columns[1].Width = 200;
            dataGridView2.Columns[2].Width = 300;



		}
        #endregion
		private void button25_Click(object sender, System.EventArgs e)
		{
			// With no data this selects the new row.
			dataGridView2.Rows[0].Selected=true;
			dataGridView2.CurrentCell=dataGridView2.Rows[0].Cells[0];
		}

		private void button24_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The last data row is RowCount - 2, just before the new row: 4 rows give RowCount
				// 5 and index 3. With no data the index is -1, which throws, and the catch selects
				// row 0.
				int index=dataGridView2.RowCount;
				dataGridView2.Rows[index-2].Selected=true;
				dataGridView2.CurrentCell=dataGridView2.Rows[index-2].Cells[0];
			}
			catch
			{
				dataGridView2.Rows[0].Selected=true;
				dataGridView2.CurrentCell=dataGridView2.Rows[0].Cells[0];
			}
		}

        private void dataGridView2_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header click has RowIndex -1.
            if ((dataGridView2.Rows.Count > 0) && (e.RowIndex > -1))
                dataGridView2.Rows[e.RowIndex].Selected = true;
        }

        private void button27_Click(object sender, EventArgs e)
        {
            // Excel is offered only when excel.application is registered under HKEY_CLASSES_ROOT;
            // otherwise only text files can be saved.
            bool OfficeReg = false;
            #region -Find  office-
            RegistryKey rkComponent = Registry.ClassesRoot.OpenSubKey("excel.application");
            if (rkComponent == null)
                OfficeReg = false;
            else
                OfficeReg = true;

            #endregion

            if (OfficeReg)
            {
                // More than one row means at least one data row besides the new row.
                if (dataGridView2.RowCount > 1)
                {              
                        // The default name is the picked year and month followed by "EventLog".
                        string ReportName = dateTimePicker2.Value.ToString("yyyyMM") + "EventLog";
                        saveFileDialog1.Filter = "Excel files (*.xls)|*.xls| Text files (*.txt)|*.txt";
                        saveFileDialog1.FilterIndex = 1;
                        saveFileDialog1.RestoreDirectory = true;
                        saveFileDialog1.FileName = ReportName + ".xls";
                        saveFileDialog1.InitialDirectory = Application.StartupPath;
                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            // Set before the thread starts, because ExportData reads them.
                            datagrid = this.dataGridView2;
                            fileName = saveFileDialog1.FileName ;

                            // The buttons are turned off before Start, so no reload or second
                            // export runs while the thread reads the grid. ExportData turns them
                            // back on when it ends.
                            Thread myThread = new Thread(new ThreadStart(ExportData));
                            //關閉按鈕
                            button27.Enabled = false;
                            button25.Enabled = false;
                            button24.Enabled = false;
                            button23.Enabled = false;
                            button30.Enabled = false;
                            button29.Enabled = false;
                            button28.Enabled = false;
                            myThread.Start();

                        }
                        else
                        {
                            button27.Enabled = true;
                            button25.Enabled = true;
                            button24.Enabled = true;
                            button23.Enabled = true;
                            button30.Enabled = true;
                            button29.Enabled = true;
                            button28.Enabled = true;

                        }
                }
                else
                    MessageBox.Show(Form1.words[118] + "!", Form1.words[119]);
            }
            else
            {
                if (dataGridView2.RowCount > 1)
                {
                    
                        string ReportName = dateTimePicker2.Value.ToString("yyyyMM") + "EventLog";
                        saveFileDialog1.Filter = "Text files (*.txt)|*.txt";
                        saveFileDialog1.FilterIndex = 1;
                        saveFileDialog1.RestoreDirectory = true;
                        saveFileDialog1.FileName = ReportName + ".txt";
                        saveFileDialog1.InitialDirectory = Application.StartupPath;
                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            datagrid = this.dataGridView2;
                            fileName = saveFileDialog1.FileName ;
                            Thread myThread = new Thread(new ThreadStart(ExportData));
                            //關閉按鈕
                            button27.Enabled = false;
                            button25.Enabled = false;
                            button24.Enabled = false;
                            button23.Enabled = false;
                            button30.Enabled = false;
                            button29.Enabled = false;
                            button28.Enabled = false;
                            myThread.Start();

                        }
                        else
                        {
                            button27.Enabled = true;
                            button25.Enabled = true;
                            button24.Enabled = true;
                            button23.Enabled = true;
                            button30.Enabled = true;
                            button29.Enabled = true;
                            button28.Enabled = true;

                        }
                    }
                    else
                    MessageBox.Show(Form1.words[118] + "!", Form1.words[119]);
            }
        }

        #region 匯出資料

        /// <summary>
        /// Runs on its own thread and writes datagrid to fileName as an Excel or text file. The
        /// file type comes from the extension. It sets controls directly, and on each return it
        /// turns the seven buttons back on.
        /// </summary>
        void ExportData()
        {
            // The part after the last dot. A name with no dot gives the whole name, which falls to
            // the last branch.
            string filetype = fileName.Substring(fileName.LastIndexOf(".") + 1);
            CultureInfo backup;
            //檢查檔案是否為Excel格式或Text
            if (filetype.Equals("xls", StringComparison.CurrentCultureIgnoreCase))
            {
                // Excel is driven under en-US. The catch and the success path put the old culture
                // back.
                backup = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Microsoft.Office.Interop.Excel.Application ExlRO = null;
                // An Excel that is registered but fails to start is taken as not started.
                try
                {
                    ExlRO = new Microsoft.Office.Interop.Excel.ApplicationClass();
                }
                catch
                {
                }
                //判斷Excel是否有啟動
                if (ExlRO == null)
                {
                    MessageBox.Show(Form1.words[115]);
                    button27.Enabled = true;
                    button25.Enabled = true;
                    button24.Enabled = true;
                    button23.Enabled = true;
                    button30.Enabled = true;
                    button29.Enabled = true;
                    button28.Enabled = true;
                    return;
                }
                try
                {
                    //創建Excel並設定啟用的Sheet
                    ExlRO.DisplayAlerts = false;
                    ExlRO.Workbooks.Add(true);
                    ExlRO.Visible = false;

                    //mergecell
                    Microsoft.Office.Interop.Excel.Range ExlCell;
                    Microsoft.Office.Interop.Excel.Range ExlCell1;
                    // A1:D1 and A2:D2 are merged for the machine and date titles; A3:C3 is the
                    // header row.
                    ExlCell = ExlRO.get_Range("A1", "D1");
                    ExlCell.MergeCells = true;
                    ExlCell.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    ExlCell.Font.FontStyle = "粗斜體";
                    ExlCell1 = ExlRO.get_Range("A2", "D2");
                    ExlCell1.MergeCells = true;
                    ExlCell1.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    ExlCell1.Font.FontStyle = "粗斜體";
                    //設定欄位顏色
                    Microsoft.Office.Interop.Excel.Range ExlCell2;
                    ExlCell2 = ExlRO.get_Range("A3", "C3");
                    ExlCell2.Interior.ColorIndex = 36;


                    #region 顯示選擇的年月
                    // For example "Machine: UPS 1".
                    ExlRO.Cells[1, 1] = label66.Text + label2.Text;

                    ExlCell.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    ExlRO.Cells[2, 1] = label77.Text + dateTimePicker2.Value.ToString("yyyy/MM");
                    ExlCell1.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;

                    #endregion

                    //產生表頭									
                    for (int i = 0; i < datagrid.Columns.Count; i++)
                        ExlRO.Cells[3, i + 1] = datagrid.Columns[i].HeaderText;
                    //每百分比進度條移動一次
                    int Cur_RC = datagrid.Rows.Count / 100;
                    //填入資料
                    for (int i = 0; i < datagrid.Rows.Count - 1; i++)
                    {
                        // Excel cells count from 1. Data starts on row 4, below the two titles and
                        // the header row.
                        for (int j = 0; j < datagrid.Columns.Count; j++)
                            ExlRO.Cells[i + 4, j + 1] = datagrid[j, i].Value;

                        // Cur_RC is rows per percent, Rows.Count / 100. Under 100 rows it is 0 and
                        // the bar shows 100 at once. With 450 rows it is 4: row 200 shows 50, and
                        // row 448 gives 112, which is held at 100.
                        if (Cur_RC == 0)
                            progressBar1.Value = 100;
                        else
                        {
                            if (i % Cur_RC == 0)
                            {
                                int TempI = i / Cur_RC;
                                if (TempI < 100)
                                    progressBar1.Value = TempI;
                                else
                                    progressBar1.Value = 100;
                            }
                        }
                    }

                    ExlRO.Cells.EntireColumn.AutoFit();

                    //另存檔案
                    ExlRO.Workbooks[1].SaveCopyAs(fileName);
                }
                catch (Exception ee)
                {
                    // The error text first, then the failure message, words[283].
                    MessageBox.Show(ee.ToString());
                    MessageBox.Show(Form1.words[283]);
                    // Excel is closed before the buttons come back.
                    ExlRO.Quit();

                    button27.Enabled = true;
                    button25.Enabled = true;
                    button24.Enabled = true;
                    button23.Enabled = true;
                    button30.Enabled = true;
                    button29.Enabled = true;
                    button28.Enabled = true;
                    GC.Collect();
                    Thread.CurrentThread.CurrentCulture = backup;
                    return;
                }
                // For example "Export to Excel finished! " on one line and "File:" with the path
                // on the next.
                MessageBox.Show(Form1.words[116] + "! \n" + Form1.words[117] + ":" + fileName);
                ExlRO.Quit();

                button27.Enabled = true;
                button25.Enabled = true;
                button24.Enabled = true;
                button23.Enabled = true;
                button30.Enabled = true;
                button29.Enabled = true;
                button28.Enabled = true;
                //清空記憶陣列，避免暫存資料使系統當機
                GC.Collect();
                Thread.CurrentThread.CurrentCulture = backup;
            } //以下是另存為Txt格式 
            else if (filetype.Equals("txt", StringComparison.CurrentCultureIgnoreCase))
            {
                StreamWriter myStream = null;
                try
                {
                    // A file that can't be opened for writing is reported by the catch below.
                    myStream = new StreamWriter(fileName);
                    #region 顯示選擇的年月
                    // Two title lines, such as "Machine: UPS 1" and the picked year and month,
                    // then two blank lines.
                    myStream.WriteLine(label66.Text + label2.Text);
                    myStream.WriteLine(label77.Text + dateTimePicker2.Value.ToString("yyyy/MM"));
                    myStream.WriteLine();
                    myStream.WriteLine();
                    #endregion
                    //產生表頭
                    for (int i = 0; i < datagrid.Columns.Count; i++)
                    {
                        myStream.Write(datagrid.Columns[i].HeaderText);
                        // Three tabs after the first title and two after each other, the last
                        // included, giving "Data time\t\t\tMachine Name\t\tEvent\t\t".
                        if (i == 0)
                            myStream.Write("\t\t\t");
                        else
                            myStream.Write("\t\t");
                    }

                    myStream.WriteLine();
                    //每百分比進度條移動一次
                    int Cur_RC = datagrid.Rows.Count / 100;

                    // Stops before the new row.
                    for (int i = 0; i < datagrid.Rows.Count - 1; i++)
                    {
                        for (int j = 0; j < datagrid.Columns.Count; j++)
                        {
                            // The last column ends the line. Data lines, unlike the header, have
                            // no trailing tabs.
                            if (j == (datagrid.Columns.Count - 1))
                                myStream.WriteLine(datagrid[j, i].Value);
                            else
                            {
                                myStream.Write(datagrid[j, i].Value);
                                myStream.Write("\t\t");
                            }
                        }
                        // Same progress steps as the Excel branch.
                        if (Cur_RC == 0)
                            progressBar1.Value = 100;
                        else
                        {
                            if (i % Cur_RC == 0)
                            {
                                int TempI = i / Cur_RC;
                                if (TempI < 100)
                                    progressBar1.Value = TempI;
                                else
                                    progressBar1.Value = 100;
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.ToString());
                    // words[282], such as "Export to text failed".
                    MessageBox.Show(Form1.words[282]);

                    // myStream is still null when the file could not be opened.
                    myStream?.Dispose();
                    myStream?.Close();
                    button27.Enabled = true;
                    button25.Enabled = true;
                    button24.Enabled = true;
                    button23.Enabled = true;
                    button30.Enabled = true;
                    button29.Enabled = true;
                    button28.Enabled = true;
                    GC.Collect();
                    return;
                }

                MessageBox.Show(Form1.words[241] + "! \n" + Form1.words[117] + ":" + fileName);
                // The file is complete only once this runs, after the finished message box is
                // closed.
                myStream.Dispose();
                myStream.Close();
                button27.Enabled = true;
                button25.Enabled = true;
                button24.Enabled = true;
                button23.Enabled = true;
                button30.Enabled = true;
                button29.Enabled = true;
                button28.Enabled = true;
                //清空記憶陣列，避免暫存資料使系統當機
                GC.Collect();
            }
            else
            {
                // Nothing is written for another file type; the buttons come back.
                button27.Enabled = true;
                button25.Enabled = true;
                button24.Enabled = true;
                button23.Enabled = true;
                button30.Enabled = true;
                button29.Enabled = true;
                button28.Enabled = true;
            }
        }
        #endregion


        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox16_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox14_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox13_CheckedChanged(object sender, EventArgs e)
        {

        }


    }
}

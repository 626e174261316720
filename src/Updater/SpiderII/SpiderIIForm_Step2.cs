using System;
using System.Drawing;
using System.Windows.Forms;

namespace FEZConfig.Updater.SpiderII
{
    /// <summary>
    /// Second page of the Spider II wizard: chooses the firmware files; Next hands the updater to
    /// the Other wizard's step 3 when it is ready.
    /// </summary>
    public class SpiderIIForm_Step2 : Form
    {
        public Updater spiderII_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        private System.ComponentModel.IContainer components = null;
        private Flex.TransparentLabel device_title_txt;
        private Label label_firmware;
        private TextBox tb_spiderII_step2_firmware_textbox;
        private Button spiderII_step2_firmware_button;
        private ListView listViewFiles;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Button bt_spiderII_step2_next;

        public SpiderIIForm_Step2(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            this.tinyconfiguaration = tinycfg;
            this.Activated += new EventHandler(this.SpiderIIForm_Step2_Activated);
        }

        private void SpiderIIForm_Step2_Activated(object sender, EventArgs e)
        {
            if (spiderII_updater == null)
                return;

            device_title_txt.Text = "Spider II Updater";
            tb_spiderII_step2_firmware_textbox.Text = spiderII_updater.s_FirmwarePath_full;
            spiderII_updater.listViewFiles = this.listViewFiles;
            new System.Threading.Thread(spiderII_updater.AddFirmwareFilesToListView).Start();
        }

        private void bt_spiderII_step2_next_Click(object sender, EventArgs e)
        {
            if (!spiderII_updater.IsReadyToUpdate(tinyconfiguaration))
                return;

            tinyconfiguaration._other_step3.other_updater = spiderII_updater;
            tinyconfiguaration._other_step3.Activate();
        }

        private void spiderII_step2_firmware_button_Click(object sender, EventArgs e)
        {
            spiderII_updater.OpenDialogForFirmware();
            tb_spiderII_step2_firmware_textbox.Text = spiderII_updater.s_FirmwarePath_full;
            spiderII_updater.AddFirmwareFilesToListView();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.device_title_txt = new Flex.TransparentLabel();
            this.label_firmware = new Label();
            this.tb_spiderII_step2_firmware_textbox = new TextBox();
            this.spiderII_step2_firmware_button = new Button();
            this.listViewFiles = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.bt_spiderII_step2_next = new Button();
            this.SuspendLayout();
            // 
            // device_title_txt
            // 
            this.device_title_txt.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.device_title_txt.ForeColor = SystemColors.ControlLightLight;
            this.device_title_txt.Location = new Point(238, 12);
            this.device_title_txt.Name = "device_title_txt";
            this.device_title_txt.Size = new Size(292, 24);
            this.device_title_txt.TabIndex = 2;
            this.device_title_txt.TabStop = false;
            this.device_title_txt.Text = "Updater";
            this.device_title_txt.TextAlign = ContentAlignment.TopLeft;
            // 
            // label_firmware
            // 
            this.label_firmware.AutoSize = true;
            this.label_firmware.BackColor = Color.Transparent;
            this.label_firmware.ForeColor = Color.White;
            this.label_firmware.Location = new Point(13, 62);
            this.label_firmware.Name = "label_firmware";
            this.label_firmware.TabIndex = 3;
            this.label_firmware.Text = "Select Firmware files:";
            // 
            // tb_spiderII_step2_firmware_textbox
            // 
            this.tb_spiderII_step2_firmware_textbox.Location = new Point(13, 83);
            this.tb_spiderII_step2_firmware_textbox.Name = "tb_spiderII_step2_firmware_textbox";
            this.tb_spiderII_step2_firmware_textbox.ReadOnly = true;
            this.tb_spiderII_step2_firmware_textbox.Size = new Size(529, 20);
            this.tb_spiderII_step2_firmware_textbox.TabIndex = 4;
            // 
            // spiderII_step2_firmware_button
            // 
            this.spiderII_step2_firmware_button.ForeColor = Color.Black;
            this.spiderII_step2_firmware_button.Location = new Point(548, 81);
            this.spiderII_step2_firmware_button.Name = "spiderII_step2_firmware_button";
            this.spiderII_step2_firmware_button.Size = new Size(66, 23);
            this.spiderII_step2_firmware_button.TabIndex = 5;
            this.spiderII_step2_firmware_button.Text = "Change...";
            this.spiderII_step2_firmware_button.UseVisualStyleBackColor = true;
            this.spiderII_step2_firmware_button.Click += new EventHandler(this.spiderII_step2_firmware_button_Click);
            // 
            // listViewFiles
            // 
            this.listViewFiles.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewFiles.GridLines = true;
            this.listViewFiles.Location = new Point(13, 120);
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new Size(601, 215);
            this.listViewFiles.TabIndex = 6;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.View = View.Details;
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 100;
            this.columnHeader2.Text = "File";
            this.columnHeader2.Width = 270;
            this.columnHeader3.Text = "Base Address";
            this.columnHeader3.Width = 95;
            this.columnHeader4.Text = "Size";
            this.columnHeader4.Width = 95;
            // 
            // bt_spiderII_step2_next
            // 
            this.bt_spiderII_step2_next.ForeColor = Color.Black;
            this.bt_spiderII_step2_next.Location = new Point(539, 345);
            this.bt_spiderII_step2_next.Name = "bt_spiderII_step2_next";
            this.bt_spiderII_step2_next.Size = new Size(75, 23);
            this.bt_spiderII_step2_next.TabIndex = 7;
            this.bt_spiderII_step2_next.Text = "Next";
            this.bt_spiderII_step2_next.UseVisualStyleBackColor = true;
            this.bt_spiderII_step2_next.Click += new EventHandler(this.bt_spiderII_step2_next_Click);
            // 
            // SpiderIIForm_Step2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.device_title_txt);
            this.Controls.Add(this.label_firmware);
            this.Controls.Add(this.tb_spiderII_step2_firmware_textbox);
            this.Controls.Add(this.spiderII_step2_firmware_button);
            this.Controls.Add(this.listViewFiles);
            this.Controls.Add(this.bt_spiderII_step2_next);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpiderIIForm_Step2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "SpiderIIForm_Step2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

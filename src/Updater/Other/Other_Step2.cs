/*
 * Shows the firmware path and files of an updater that another page hands in, and hands that same
 * updater on to step 3 once it reports ready. The file list is refilled on every activation and
 * again after a new path is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FEZConfig.Updater.Other
{
    /// <summary>
    /// Second page of the EMX, FEZ Spider, G120 and G80 wizard: chooses the firmware files; Next
    /// goes to step 3 when the updater is ready.
    /// </summary>
    public class Other_Step2 : Form
    {
        public Updater other_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        private System.ComponentModel.IContainer components = null;
        private Flex.TransparentLabel device_title_txt;
        private Label label_firmware;
        private TextBox tb_other_step2_firmware_textbox;
        private Button other_step2_firmware_button;
        private ListView listViewFiles;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Button bt_other_step2_next;

        public Other_Step2(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            this.tinyconfiguaration = tinycfg;
            this.Activated += new EventHandler(this.Other_Step2_Activated);
        }

        private void Other_Step2_Activated(object sender, EventArgs e)
        {
            // Until an updater is handed in, the page keeps its design text.
            if (other_updater == null)
                return;

            device_title_txt.Text = other_updater.GetCurrentDeviceUpdateName() + " Updater";
            tb_other_step2_firmware_textbox.Text = other_updater.s_FirmwarePath_full;
            other_updater.listViewFiles = this.listViewFiles;
            // Each activation fills the list on a new thread, so the page returns at once; the
            // list view is handed to the updater first.
            new System.Threading.Thread(other_updater.AddFirmwareFilesToListView).Start();
        }

        protected void bt_other_step2_next_Click(object sender, EventArgs e)
        {
            // When IsReadyToUpdate returns false, the page stays where it is.
            if (!other_updater.IsReadyToUpdate(tinyconfiguaration))
                return;

            // Assigned before Activate because Other_Step3 does nothing on activation while its
            // updater is null.
            tinyconfiguaration._other_step3.other_updater = other_updater;
            tinyconfiguaration._other_step3.Activate();
        }

        private void other_step2_firmware_button_Click(object sender, EventArgs e)
        {
            // Here the list is refilled on the UI thread right after the dialog, so the path box
            // and the list show the new choice together.
            other_updater.OpenDialogForFirmware();
            tb_other_step2_firmware_textbox.Text = other_updater.s_FirmwarePath_full;
            other_updater.AddFirmwareFilesToListView();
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
            this.tb_other_step2_firmware_textbox = new TextBox();
            this.other_step2_firmware_button = new Button();
            this.listViewFiles = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.bt_other_step2_next = new Button();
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
            // tb_other_step2_firmware_textbox
            // 
            this.tb_other_step2_firmware_textbox.Location = new Point(13, 83);
            this.tb_other_step2_firmware_textbox.Name = "tb_other_step2_firmware_textbox";
            this.tb_other_step2_firmware_textbox.ReadOnly = true;
            this.tb_other_step2_firmware_textbox.Size = new Size(529, 20);
            this.tb_other_step2_firmware_textbox.TabIndex = 4;
            // 
            // other_step2_firmware_button
            // 
            this.other_step2_firmware_button.ForeColor = Color.Black;
            this.other_step2_firmware_button.Location = new Point(548, 81);
            this.other_step2_firmware_button.Name = "other_step2_firmware_button";
            this.other_step2_firmware_button.Size = new Size(66, 23);
            this.other_step2_firmware_button.TabIndex = 5;
            this.other_step2_firmware_button.Text = "Change...";
            this.other_step2_firmware_button.UseVisualStyleBackColor = true;
            this.other_step2_firmware_button.Click += new EventHandler(this.other_step2_firmware_button_Click);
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
            // bt_other_step2_next
            // 
            this.bt_other_step2_next.ForeColor = Color.Black;
            this.bt_other_step2_next.Location = new Point(539, 345);
            this.bt_other_step2_next.Name = "bt_other_step2_next";
            this.bt_other_step2_next.Size = new Size(75, 23);
            this.bt_other_step2_next.TabIndex = 7;
            this.bt_other_step2_next.Text = "Next";
            this.bt_other_step2_next.UseVisualStyleBackColor = true;
            this.bt_other_step2_next.Click += new EventHandler(this.bt_other_step2_next_Click);
            // 
            // Other_Step2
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
            this.Controls.Add(this.tb_other_step2_firmware_textbox);
            this.Controls.Add(this.other_step2_firmware_button);
            this.Controls.Add(this.listViewFiles);
            this.Controls.Add(this.bt_other_step2_next);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Other_Step2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Other_Step2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

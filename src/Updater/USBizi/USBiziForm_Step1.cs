/*
 * Wizard page that prepares one Updater for a USBizi board and shows which TinyBooter file it will
 * write. Each activation makes sure the updater exists and, if it has no TinyBooter path yet,
 * fills it from the v4.3 SDK. The Change button replaces the file through a dialog, and Next hands
 * the same updater to step 3 and activates that page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FEZConfig.Updater.USBizi
{
    /// <summary>
    /// First USBizi wizard page: shows the TinyBooter file to write; Next goes to step 3.
    /// </summary>
    public class USBiziForm_Step1 : Form
    {
        /// <summary>
        /// Public so other pages can reach it; null until the first activation.
        /// </summary>
        public Updater USBizi_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        private System.ComponentModel.IContainer components = null;
        private Flex.TransparentLabel device_title_txt;
        private GroupBox groupBox1;
        private Label instruction_label;
        private GroupBox groupBox2;
        private TextBox tb_USBizi_step1_tinybooter_textbox;
        private Button USBizi_step1_tinybooter_button;
        private Button bt_USBizi_next_button;

        public USBiziForm_Step1(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            this.tinyconfiguaration = tinycfg;
            // Activated fires each time the form becomes active, so the handler's setup can run
            // many times.
            Activated += new EventHandler(USBiziForm_Step1_Activated);
        }

        private void USBiziForm_Step1_Activated(Object sender, EventArgs e)
        {
            // The updater is created once and kept, so a file the user picked survives
            // re-activation.
            if (USBizi_updater == null)
            {
                USBizi_updater = new Updater(DeviceManager.RENVABEX_Device.USBizi, tinyconfiguaration);
                // With this set, the TinyBooter run also deploys the firmware files after the
                // loader.
                USBizi_updater.isDeviceHasOnlyFirmware = true;
            }
            // The SDK is searched only while no TinyBooter file is known, so a picked file is not
            // replaced. If the v4.3 SDK has no loader, the search repeats on every activation and
            // the box stays empty.
            if (USBizi_updater.s_TinyBooterFile_full == null || USBizi_updater.s_TinyBooterFile_full.Length <= 0)
            {
                USBizi_updater.Init_RENVABEX_SDK_Path("v4.3");
            }
            tb_USBizi_step1_tinybooter_textbox.Text = USBizi_updater.s_TinyBooterFile_full;
        }

        private void bt_USBizi_next_button_Click(object sender, EventArgs e)
        {
            // Step 3 gets this same updater object, so the file shown here is the one it writes.
            tinyconfiguaration._USBiziupdater_step3.USBizi_updater = USBizi_updater;
            tinyconfiguaration._USBiziupdater_step3.Activate();
        }

        private void USBizi_step1_tinybooter_button_Click(object sender, EventArgs e)
        {
            // On Cancel the box keeps its old path.
            if (USBizi_updater.OpenDialogForTinyBooter() == DialogResult.OK)
            {
                tb_USBizi_step1_tinybooter_textbox.Text = USBizi_updater.s_TinyBooterFile_full;
            }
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
            this.groupBox1 = new GroupBox();
            this.instruction_label = new Label();
            this.groupBox2 = new GroupBox();
            this.tb_USBizi_step1_tinybooter_textbox = new TextBox();
            this.USBizi_step1_tinybooter_button = new Button();
            this.bt_USBizi_next_button = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            this.device_title_txt.Text = "USBizi Updater";
            this.device_title_txt.TextAlign = ContentAlignment.TopLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.instruction_label);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(13, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(601, 137);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection";
            // 
            // instruction_label
            // 
            this.instruction_label.AutoSize = true;
            this.instruction_label.Location = new Point(7, 24);
            this.instruction_label.Name = "instruction_label";
            this.instruction_label.TabIndex = 4;
            this.instruction_label.Text = "- Connect the USBizi board to the PC over USB.";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.Controls.Add(this.tb_USBizi_step1_tinybooter_textbox);
            this.groupBox2.Controls.Add(this.USBizi_step1_tinybooter_button);
            this.groupBox2.ForeColor = Color.White;
            this.groupBox2.Location = new Point(13, 185);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(601, 60);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TinyBooter file";
            // 
            // tb_USBizi_step1_tinybooter_textbox
            // 
            this.tb_USBizi_step1_tinybooter_textbox.Location = new Point(16, 22);
            this.tb_USBizi_step1_tinybooter_textbox.Name = "tb_USBizi_step1_tinybooter_textbox";
            this.tb_USBizi_step1_tinybooter_textbox.ReadOnly = true;
            this.tb_USBizi_step1_tinybooter_textbox.Size = new Size(499, 20);
            this.tb_USBizi_step1_tinybooter_textbox.TabIndex = 6;
            // 
            // USBizi_step1_tinybooter_button
            // 
            this.USBizi_step1_tinybooter_button.ForeColor = Color.Black;
            this.USBizi_step1_tinybooter_button.Location = new Point(521, 20);
            this.USBizi_step1_tinybooter_button.Name = "USBizi_step1_tinybooter_button";
            this.USBizi_step1_tinybooter_button.Size = new Size(66, 23);
            this.USBizi_step1_tinybooter_button.TabIndex = 7;
            this.USBizi_step1_tinybooter_button.Text = "Change...";
            this.USBizi_step1_tinybooter_button.UseVisualStyleBackColor = true;
            this.USBizi_step1_tinybooter_button.Click += new EventHandler(this.USBizi_step1_tinybooter_button_Click);
            // 
            // bt_USBizi_next_button
            // 
            this.bt_USBizi_next_button.ForeColor = Color.Black;
            this.bt_USBizi_next_button.Location = new Point(539, 341);
            this.bt_USBizi_next_button.Name = "bt_USBizi_next_button";
            this.bt_USBizi_next_button.Size = new Size(75, 23);
            this.bt_USBizi_next_button.TabIndex = 8;
            this.bt_USBizi_next_button.Text = "Next";
            this.bt_USBizi_next_button.UseVisualStyleBackColor = true;
            this.bt_USBizi_next_button.Click += new EventHandler(this.bt_USBizi_next_button_Click);
            // 
            // USBiziForm_Step1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.device_title_txt);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.bt_USBizi_next_button);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBiziForm_Step1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "USBiziForm_Step1";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

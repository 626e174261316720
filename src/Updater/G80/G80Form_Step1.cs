/*
 * Runs the first page of a borderless device update wizard. Each activation creates a fresh
 * Updater for the device, fills in missing SDK paths, and lists the TinyBooter files. On load, the
 * form reads the installed SDK versions from the registry into a drop-down. Changing the version
 * re-initialises the updater's paths. The Next button hands the same updater to the second or
 * third step.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using static FEZConfig.DeviceManager;
using System.Linq;
using Microsoft.Win32;
namespace FEZConfig.Updater.G80
{
    public class G80Form_Step1 : Form
    {
        /// <summary>
        /// Replaced on every activation. The next wizard step receives this same instance.
        /// </summary>
        public Updater G80_updater;
        TinyConfiguaration tinyconfiguaration;

        private System.ComponentModel.IContainer components;
        private Flex.TransparentLabel device_title_txt;
        private Button button1;
        private Button G80_step1_tinybooter_button;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ComboBox FirmwareVersionCmb;
        private ListView listViewFiles;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        public Label instruction_label;

        public G80Form_Step1(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
        }

        /// <summary>
        /// Disposes any previous updater before creating a new one, so each activation starts from
        /// the device's fresh state.
        /// </summary>
        public void G80Form_Step1_Activated(object sender, EventArgs e, RENVABEX_Device device)
        {
            if (G80_updater != null)
            {
                G80_updater.Dispose();
                G80_updater = null;
            }
            G80_updater = new Updater(device, tinyconfiguaration);
            device_title_txt.Text = G80_updater.GetCurrentDeviceUpdateName() + " " + "Updater";
            G80_updater.isUpdateFromRENVABEXBootLoader = true;
            if (G80_updater != null)
            {
                if ((G80_updater.s_FirmwarePath_full == null || G80_updater.s_FirmwarePath_full.Length <= 0) ||
                    (G80_updater.s_TinyBooterFile_full == null || G80_updater.s_TinyBooterFile_full.Length <= 0))
                {
                    // Falls back to the "v4.3" SDK when either the firmware path or the TinyBooter
                    // path is missing.
                    G80_updater.Init_RENVABEX_SDK_Path("v4.3");
                }
                if (G80_updater.s_TinyBooterFile_full != null && G80_updater.s_TinyBooterFile_full.Length > 0)
                {
                    G80_updater.listViewTinyBooterFiles = listViewFiles;
                    // The list is filled on a new thread, so this method returns before the list
                    // view is populated.
                    new System.Threading.Thread(G80_updater.AddTinyBooterFilesToListView).Start();
                }
            }
        }

        /// <summary>
        /// Parameterless overload that always targets the G80 device.
        /// </summary>
        public void G80Form_Step1_Activated(object sender, EventArgs e)
        {
            G80Form_Step1_Activated(null, null, RENVABEX_Device.G80);
        }

        private void G80Form_Step1_Load(object sender, EventArgs e)
        {
            //get all versions
            string keyPath = @"SOFTWARE\Wow6432Node\RENVABEX Electronics\";
            // On a 64-bit OS the 32-bit registry view under Wow6432Node is read instead.
            if (!Environment.Is64BitOperatingSystem) keyPath = @"SOFTWARE\RENVABEX Electronics\";
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(keyPath);
            // Without the key, the drop-down stays empty and the lambda below is never attached.
            if (registryKey == null) return;

            //versions
            FirmwareVersionCmb.Items.AddRange(registryKey.GetSubKeyNames().Where(i => i.ToUpper().Contains("NETMF V")).Select(i => i.Substring(6, 4)).OrderByDescending(i => i).ToArray());
            registryKey.Close();
            // Items are the four characters at index 6 of each subkey containing "NETMF V", e.g.
            // "NETMF v4.3" gives "v4.3". They are sorted descending as strings, so index 0 is the
            // highest.
            if (FirmwareVersionCmb.Items.Count > 0)
                FirmwareVersionCmb.SelectedIndex = 0;
            // Attached after the initial selection, so that selection does not re-run
            // Init_RENVABEX_SDK_Path.
            FirmwareVersionCmb.SelectedIndexChanged += (object s, EventArgs ee) =>
            {
                G80_updater.Init_RENVABEX_SDK_Path(FirmwareVersionCmb.SelectedItem.ToString());
            };
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Devices with firmware only skip straight to step 3.
            if (!G80_updater.isDeviceHasOnlyFirmware)
            {
                tinyconfiguaration._other_step2.other_updater = G80_updater;
                tinyconfiguaration._other_step2.Activate();
            }
            else
            {
                tinyconfiguaration._other_step3.other_updater = G80_updater;
                tinyconfiguaration._other_step3.Activate();
            }
        }

        private void G80_step1_tinybooter_button_Click(object sender, EventArgs e)
        {
            if (G80_updater.OpenDialogForTinyBooter() == DialogResult.OK)
            {
                G80_updater.listViewTinyBooterFiles = listViewFiles;
                // Unlike activation, this refill runs synchronously on the UI thread.
                G80_updater.AddTinyBooterFilesToListView();
            }
        }

        private void FirmwareVersionCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any version text containing "4.2" is rejected and the selection reverts to the first
            // item.
            if (FirmwareVersionCmb.Text.Contains("4.2"))
            {
                MessageBox.Show(this, "The device doesn't support NetMF v4.2", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                FirmwareVersionCmb.SelectedIndex = 0;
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

        /// <summary>
        /// Builds the layout and wires the Click, SelectedIndexChanged and Load handlers used
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new Button();
            this.G80_step1_tinybooter_button = new Button();
            this.groupBox1 = new GroupBox();
            this.instruction_label = new Label();
            this.groupBox2 = new GroupBox();
            this.FirmwareVersionCmb = new ComboBox();
            this.listViewFiles = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.device_title_txt = new Flex.TransparentLabel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.ForeColor = Color.Black;
            this.button1.Location = new Point(539, 341);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 20;
            this.button1.Text = "Next";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // G80_step1_tinybooter_button
            // 
            this.G80_step1_tinybooter_button.ForeColor = Color.Black;
            this.G80_step1_tinybooter_button.Location = new Point(521, 117);
            this.G80_step1_tinybooter_button.Name = "G80_step1_tinybooter_button";
            this.G80_step1_tinybooter_button.Size = new Size(66, 23);
            this.G80_step1_tinybooter_button.TabIndex = 23;
            this.G80_step1_tinybooter_button.Text = "Change...";
            this.G80_step1_tinybooter_button.UseVisualStyleBackColor = true;
            this.G80_step1_tinybooter_button.Click += new EventHandler(this.G80_step1_tinybooter_button_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.groupBox1.Controls.Add(this.instruction_label);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(13, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(601, 137);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection";
            // 
            // instruction_label
            // 
            this.instruction_label.AutoSize = true;
            this.instruction_label.Location = new Point(7, 24);
            this.instruction_label.Name = "instruction_label";
            this.instruction_label.Size = new Size(56, 13);
            this.instruction_label.TabIndex = 13;
            this.instruction_label.Text = "Instruction";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.BackgroundImageLayout = ImageLayout.Stretch;
            this.groupBox2.Controls.Add(this.FirmwareVersionCmb);
            this.groupBox2.Controls.Add(this.listViewFiles);
            this.groupBox2.Controls.Add(this.G80_step1_tinybooter_button);
            this.groupBox2.ForeColor = Color.White;
            this.groupBox2.Location = new Point(11, 185);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(601, 150);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TinyBooter file";
            // 
            // FirmwareVersionCmb
            // 
            this.FirmwareVersionCmb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FirmwareVersionCmb.FormattingEnabled = true;
            this.FirmwareVersionCmb.Location = new Point(415, 119);
            this.FirmwareVersionCmb.MaxDropDownItems = 2;
            this.FirmwareVersionCmb.Name = "FirmwareVersionCmb";
            this.FirmwareVersionCmb.Size = new Size(86, 21);
            this.FirmwareVersionCmb.TabIndex = 36;
            this.FirmwareVersionCmb.SelectedIndexChanged += new EventHandler(this.FirmwareVersionCmb_SelectedIndexChanged);
            // 
            // listViewFiles
            // 
            this.listViewFiles.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewFiles.GridLines = true;
            this.listViewFiles.Location = new Point(16, 19);
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new Size(571, 92);
            this.listViewFiles.TabIndex = 61;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File Name";
            this.columnHeader1.Width = 443;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.Width = 113;
            // 
            // device_title_txt
            // 
            this.device_title_txt.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.device_title_txt.ForeColor = SystemColors.ControlLightLight;
            this.device_title_txt.Location = new Point(238, 12);
            this.device_title_txt.Name = "device_title_txt";
            this.device_title_txt.Size = new Size(160, 24);
            this.device_title_txt.TabIndex = 2;
            this.device_title_txt.TabStop = false;
            this.device_title_txt.Text = "Updater";
            this.device_title_txt.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // G80Form_Step1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.device_title_txt);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.ForeColor = Color.White;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "G80Form_Step1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new EventHandler(this.G80Form_Step1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Shows a list of seven boards, preselects the board that the connection page reports, and Next
 * opens the first wizard page for the selected board. The devices array and the list items share
 * one order, so a list index maps straight to a board. Only the Hydra path builds an updater here
 * and hands it to its step 2 page; the other boards go to a step 1 page with nothing passed. A
 * refresh comes either from an activation through the navigation or from RefreshAdvandForm,
 * marshalled through Invoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FEZConfig
{
    /// <summary>
    /// Update Firmware page: lists the boards that have an update wizard, preselects the selected
    /// board, and Next starts that board's wizard.
    /// </summary>
    public class UpdateFirmwareForm : Form
    {
        /// <summary>
        /// The main window, used to read formActive_flag and the connection page's board and to
        /// reach the wizard pages.
        /// </summary>
        private TinyConfiguaration tinyconfiguaration;

        private System.ComponentModel.IContainer components = null;
        private Flex.TransparentLabel device_title_txt;
        private GroupBox groupBox1;
        private ListBox lb_devices;
        private Button bt_next;

        // The boards with a wizard, in the order of the list.
        private DeviceManager.RENVABEX_Device[] devices = {
            DeviceManager.RENVABEX_Device.EMX,
            DeviceManager.RENVABEX_Device.Spider,
            DeviceManager.RENVABEX_Device.G120,
            DeviceManager.RENVABEX_Device.SpiderII,
            DeviceManager.RENVABEX_Device.G80,
            DeviceManager.RENVABEX_Device.Hydra,
            DeviceManager.RENVABEX_Device.USBizi };

        private delegate void RefeshForm();

        public UpdateFirmwareForm(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += new EventHandler(UpdateFirmwareForm_Activated);
        }

        /// <summary>
        /// Called on board arrival and removal, from the discovery thread.
        /// </summary>
        public void RefreshAdvandForm()
        {
            RefeshForm d = new RefeshForm(ShowUpdateFirmwareForm);
            // Invoke runs ShowUpdateFirmwareForm on the form's UI thread and waits for it to
            // finish.
            this.Invoke(d);
        }

        private void UpdateFirmwareForm_Activated(object sender, EventArgs e)
        {
            // Only an activation as the Update Firmware page refreshes it, not the start-up one.
            if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_UPDATE_FIRMWARE)
            {
                ShowUpdateFirmwareForm();
            }
        }

        private void ShowUpdateFirmwareForm()
        {
            // IndexOf gives -1 when the board is not in the list, and that clears the selection.
            // For G80 it gives 4, selecting the fifth item.
            lb_devices.SelectedIndex = Array.IndexOf(devices, tinyconfiguaration._connectionForm.GetBaseDevice());
        }

        private void bt_next_Click(object sender, EventArgs e)
        {
            // With no selection, as after a -1 preselect, Next does nothing.
            if (lb_devices.SelectedIndex < 0)
                return;
            switch (devices[lb_devices.SelectedIndex])
            {
                case DeviceManager.RENVABEX_Device.Hydra:
                    // The updater is stored on step 2 before Activate, so it is in place when that
                    // page becomes active.
                    Updater.Updater hydra_updater = new Updater.Updater(DeviceManager.RENVABEX_Device.Hydra, tinyconfiguaration);
                    hydra_updater.Init_RENVABEX_SDK_Path("v4.3");
                    tinyconfiguaration._hydraupdater_step2.hydra_updater = hydra_updater;
                    tinyconfiguaration._hydraupdater_step2.Activate();
                    break;
                case DeviceManager.RENVABEX_Device.USBizi:
                    // USBizi starts at its step 1 page. This method creates no updater for it or
                    // for the boards below.
                    tinyconfiguaration._UBiziupdater_step1.Activate();
                    break;
                case DeviceManager.RENVABEX_Device.EMX:
                    tinyconfiguaration._emxupdater_step1.Activate();
                    break;
                case DeviceManager.RENVABEX_Device.Spider:
                    tinyconfiguaration._spiderupdater_step1.Activate();
                    break;
                case DeviceManager.RENVABEX_Device.G120:
                    tinyconfiguaration._g120updater_step1.Activate();
                    break;
                case DeviceManager.RENVABEX_Device.G80:
                    tinyconfiguaration._g80updater_step1.Activate();
                    break;
                case DeviceManager.RENVABEX_Device.SpiderII:
                    tinyconfiguaration._spiderIIupdater_step1.Activate();
                    break;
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
            this.lb_devices = new ListBox();
            this.bt_next = new Button();
            this.groupBox1.SuspendLayout();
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
            this.device_title_txt.Text = "Update Firmware";
            this.device_title_txt.TextAlign = ContentAlignment.TopLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.lb_devices);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(13, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(601, 290);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select the device to update";
            // 
            // lb_devices
            // 
            this.lb_devices.ForeColor = Color.Black;
            this.lb_devices.Items.AddRange(new object[] { "EMX", "FEZ Spider", "G120", "FEZ Spider II", "G80", "FEZ Hydra", "USBizi" });
            this.lb_devices.Location = new Point(16, 24);
            this.lb_devices.Name = "lb_devices";
            this.lb_devices.Size = new Size(300, 160);
            this.lb_devices.TabIndex = 4;
            // 
            // bt_next
            // 
            this.bt_next.ForeColor = Color.Black;
            this.bt_next.Location = new Point(539, 341);
            this.bt_next.Name = "bt_next";
            this.bt_next.Size = new Size(75, 23);
            this.bt_next.TabIndex = 5;
            this.bt_next.Text = "Next";
            this.bt_next.UseVisualStyleBackColor = true;
            this.bt_next.Click += new EventHandler(this.bt_next_Click);
            // 
            // UpdateFirmwareForm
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
            this.Controls.Add(this.bt_next);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateFirmwareForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "UpdateFirmwareForm";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

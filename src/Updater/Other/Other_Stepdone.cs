/*
 * Shows the success screen after a device update, with the firmware version and, when a TinyBooter
 * update was needed, the TinyBooter version, both read from the updater in other_updater.
 * Activation clears the shared Updater.isThreadRunning flag, lays out the version labels and shows
 * a device picture only for Spider or SpiderII with a TinyBooter update. It then sets the headline
 * with the same name substitution as the failure screen and polls the connection form until it
 * reports a device name. Start Over routes exactly as the failure screen does, driven by the
 * updater in tinyconfiguaration._other_step3.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using FEZConfig;
using FEZConfig.Properties;
using System.Drawing.Drawing2D;

namespace FEZConfig.Updater.Other
{
    public class Other_Stepdone : Form
    {
        /// <summary>
        /// Shared configuration object that gives access to the connection form and the step forms.
        /// </summary>
        private TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Assigned from outside. While it is null, activation only clears the thread flag and
        /// leaves every label untouched.
        /// </summary>
        public Updater             other_updater = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Repositioned and rewritten on each activation.
        /// </summary>
        private Flex.TransparentLabel lb_stepdone_firmware_version;
        private Flex.TransparentLabel device_title_txt;
        private Flex.TransparentLabel lb_stepdone_tinybooter_version;
        /// <summary>
        /// Visible only for Spider or SpiderII when a TinyBooter update was needed. Its image is
        /// chosen on activation.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;

        //==========================================================================//
        //   화면구성 및 destroy    //
        //==========================================================================//
        public Other_Stepdone(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            this.tinyconfiguaration = tinycfg;

            this.Activated += new System.EventHandler(this.OtherForm_Stepdone_Activated);
        }

        private void OtherForm_Stepdone_Activated(object sender, System.EventArgs e)
        {
            // Reset before the null check, so this happens on every activation.
            Updater.isThreadRunning = false;
            if (other_updater == null)
                return;

            // Spider and SpiderII keep both labels at x = 5, which ends at 349, left of the
            // picture at x = 362. Other devices center each label with integer division. For
            // example, a 624-pixel form and a 344-pixel label give 312 - 172 = 140.
            int x_location_tinybooter = (int)(5);
            int x_location_firmware = (int)(5);
            // Y positions are kept from the designer layout; only X changes.
            int y_location_firmware = lb_stepdone_firmware_version.Location.Y;
            int y_location_tinybooter = lb_stepdone_tinybooter_version.Location.Y;
            
            if ( other_updater.currentDevice != DeviceManager.RENVABEX_Device.Spider && other_updater.currentDevice != DeviceManager.RENVABEX_Device.SpiderII)
            {
                x_location_firmware = (int)(this.Width / 2 - lb_stepdone_firmware_version.Width / 2);
                x_location_tinybooter = (int)(this.Width / 2 - lb_stepdone_tinybooter_version.Width / 2);
            }
            Point _firm_point = new Point(x_location_firmware, y_location_firmware);
            Point _tiny_point = new Point(x_location_tinybooter, y_location_tinybooter);
            
            lb_stepdone_firmware_version.Location = _firm_point;
            lb_stepdone_tinybooter_version.Location = _tiny_point;

            // The else branch hides the picture, so an image from an earlier activation does not
            // stay visible for other devices or when no TinyBooter update was needed.
            if (other_updater.currentDevice == DeviceManager.RENVABEX_Device.Spider && other_updater.isNeedUpdateTinyBooter)
            {
                pictureBox1.BackgroundImage = FEZConfig.Properties.Resources.Spider2;
                pictureBox1.Visible = true;
            }
            else if (other_updater.currentDevice == DeviceManager.RENVABEX_Device.SpiderII && other_updater.isNeedUpdateTinyBooter)
            {
                pictureBox1.BackgroundImage = FEZConfig.Properties.Resources.SpiderII2;
                pictureBox1.Visible = true;
            }
            else
            {
                pictureBox1.Visible = false;
            }


            // The firmware line is always shown, with s_Firmware_version appended as-is.
            lb_stepdone_firmware_version.Text = "Firmware updated sucessfully. Version: " +
                                                                other_updater.s_Firmware_version;

            // The TinyBooter line is shown only when that update was needed; otherwise it is
            // hidden.
            if (other_updater.isNeedUpdateTinyBooter)
            {
                lb_stepdone_tinybooter_version.Visible = true;
                lb_stepdone_tinybooter_version.Text = "TinyBooter updated sucessfully. Version: " + 
                                                                      other_updater.s_TinyBooter_version;
            }
            else
            {
                lb_stepdone_tinybooter_version.Visible = false;
            }
			
			// Same substitution as the failure screen: "EMX" becomes "Spider" on a Spider device,
			// and "G120" becomes "SpiderII" on a SpiderII device. A null or empty name blanks the
			// headline.
			string _Device_title = other_updater.GetCurrentDeviceUpdateName();
            if(_Device_title != null && _Device_title.Length > 0)
            {
                if (_Device_title.CompareTo("EMX") == 0 && (other_updater.currentDevice == DeviceManager.RENVABEX_Device.Spider))
                {
                    _Device_title = "Spider";
                }
                if (_Device_title.CompareTo("G120") == 0 && (other_updater.currentDevice == DeviceManager.RENVABEX_Device.SpiderII))
                {
                    _Device_title = "SpiderII";
                }
                device_title_txt.Text = _Device_title + " was updated successfully!";
            }
            else
            {
                device_title_txt.Text = "";
            }
            //----------------------------------------------------------
			this.Update();

            // The Update call above repaints the new text first, because this loop blocks the
            // handler's thread. Each of up to 10 attempts refreshes the connection form's device
            // list and stops once GetBaseDeviceName returns non-empty text. Every failed attempt,
            // including the last, sleeps 200 ms, so the worst case blocks for 10 × 200 = 2000 ms.
            int _count = 10;
            while (_count > 0)
            {
                tinyconfiguaration._connectionForm.RefreshDeviceNameInList(false);
                if (tinyconfiguaration._connectionForm.GetBaseDeviceName() != null && tinyconfiguaration._connectionForm.GetBaseDeviceName().Length != 0)
                {
                    break;
                }
                _count--;
                Thread.Sleep(200);
            }
        }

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
            this.button1 = new System.Windows.Forms.Button();
            this.lb_stepdone_tinybooter_version = new Flex.TransparentLabel();
            this.device_title_txt = new Flex.TransparentLabel();
            this.lb_stepdone_firmware_version = new Flex.TransparentLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(524, 336);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 23;
            this.button1.Text = "&Start Over";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lb_stepdone_tinybooter_version
            // 
            this.lb_stepdone_tinybooter_version.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_stepdone_tinybooter_version.ForeColor = System.Drawing.Color.White;
            this.lb_stepdone_tinybooter_version.Location = new System.Drawing.Point(12, 173);
            this.lb_stepdone_tinybooter_version.Name = "lb_stepdone_tinybooter_version";
            this.lb_stepdone_tinybooter_version.Size = new System.Drawing.Size(344, 24);
            this.lb_stepdone_tinybooter_version.TabIndex = 26;
            this.lb_stepdone_tinybooter_version.TabStop = false;
            this.lb_stepdone_tinybooter_version.Text = "TinyBooter updated sucessfully. Version:";
            this.lb_stepdone_tinybooter_version.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // device_title_txt
            // 
            this.device_title_txt.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.device_title_txt.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.device_title_txt.Location = new System.Drawing.Point(159, 29);
            this.device_title_txt.Name = "device_title_txt";
            this.device_title_txt.Size = new System.Drawing.Size(412, 24);
            this.device_title_txt.TabIndex = 25;
            this.device_title_txt.TabStop = false;
            this.device_title_txt.Text = "XXXX was updated successfully!";
            this.device_title_txt.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lb_stepdone_firmware_version
            // 
            this.lb_stepdone_firmware_version.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_stepdone_firmware_version.ForeColor = System.Drawing.Color.White;
            this.lb_stepdone_firmware_version.Location = new System.Drawing.Point(12, 144);
            this.lb_stepdone_firmware_version.Name = "lb_stepdone_firmware_version";
            this.lb_stepdone_firmware_version.Size = new System.Drawing.Size(344, 23);
            this.lb_stepdone_firmware_version.TabIndex = 21;
            this.lb_stepdone_firmware_version.TabStop = false;
            this.lb_stepdone_firmware_version.Text = "Firmware updated sucessfully. Version:";
            this.lb_stepdone_firmware_version.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lb_stepdone_firmware_version.Click += new System.EventHandler(this.lb_stepdone_firmware_version_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::FEZConfig.Properties.Resources.Spider2;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(362, 79);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(250, 218);
            this.pictureBox1.TabIndex = 27;
            this.pictureBox1.TabStop = false;
            // 
            // Other_Stepdone
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lb_stepdone_tinybooter_version);
            this.Controls.Add(this.device_title_txt);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lb_stepdone_firmware_version);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Other_Stepdone";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        //==========================================================================//
        //   Event   //
        //==========================================================================//
        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        //==========================================================================//
        //   callback   //
        //==========================================================================//
        private void button1_Click(object sender, EventArgs e)
        {
            // Routing reads _other_step3's updater, not this form's other_updater. Without a
            // pending TinyBooter update, the flow returns to the step-two form.
            if (tinyconfiguaration._other_step3.other_updater.isNeedUpdateTinyBooter == false)
            {
                tinyconfiguaration._other_step2.Activate();
                return;
            }
            // Otherwise each listed device type reopens its own first-step form. Any other device
            // type leaves the click with no effect.
            if (tinyconfiguaration._other_step3.other_updater.currentDevice == DeviceManager.RENVABEX_Device.EMX)
            {
                tinyconfiguaration._emxupdater_step1.Activate();
                return;
            }
            else if (tinyconfiguaration._other_step3.other_updater.currentDevice == DeviceManager.RENVABEX_Device.Spider)
            {
                tinyconfiguaration._spiderupdater_step1.Activate();
                return;
            }
            else if (tinyconfiguaration._other_step3.other_updater.currentDevice == DeviceManager.RENVABEX_Device.G120)
            {
                tinyconfiguaration._g120updater_step1.Activate();
                return;
            }
            else if (tinyconfiguaration._other_step3.other_updater.currentDevice == DeviceManager.RENVABEX_Device.SpiderII)
            {
                tinyconfiguaration._spiderIIupdater_step1.Activate();
            }
            return;
        }

        private void lb_stepdone_firmware_version_Click(object sender, EventArgs e)
        {

        }
    }
}

/*
 * Shows the failure screen for a device update and lets the user restart the update flow. Each
 * time the form is activated, it clears the shared Updater.isThreadRunning flag and rebuilds its
 * headline from the updater in other_updater, which the caller must set for any device name to
 * appear. The Start Over button picks the next screen from the updater held by
 * tinyconfiguaration._other_step3. It returns to the step-two form when no TinyBooter update is
 * needed, and otherwise to the current device's own first-step form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FEZConfig;
using FEZConfig.Properties;
using System.Drawing.Drawing2D;

namespace FEZConfig.Updater.Other
{
    public class Other_StepFailed : Form
    {
        /// <summary>
        /// Shared configuration object whose step forms the Start Over button activates.
        /// </summary>
        private TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Assigned from outside. While it is null, activation leaves the headline with whatever
        /// text it last had, initially "XXXX updating failed!".
        /// </summary>
        public Updater             other_updater = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button bt_spider_stepfailed_stepover;
        private System.Windows.Forms.Label label3;
        private Flex.TransparentLabel device_title_txt;

        //==========================================================================//
        //   화면구성 및 destroy    //
        //==========================================================================//
        public Other_StepFailed(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            this.tinyconfiguaration = tinycfg;

            this.Activated += new System.EventHandler(this.OtherForm_StepFailed_Activated);
        }

        private void OtherForm_StepFailed_Activated(object sender, System.EventArgs e)
        {
            // Cleared before the null check, so the shared flag is reset on every activation even
            // when no updater has been assigned.
            Updater.isThreadRunning = false;
            if (other_updater == null) return;
            string _Device_title = other_updater.GetCurrentDeviceUpdateName();
            // A null or empty name blanks the headline instead of showing the suffix alone.
            if (_Device_title != null && _Device_title.Length > 0)
            {
                // Name and device type are checked together: "EMX" becomes "Spider" only when
                // currentDevice is Spider, and "G120" becomes "SpiderII" only when it is SpiderII.
                // For example, "EMX" with a Spider device gives "Spider updating failed!", while
                // "EMX" with an EMX device stays "EMX updating failed!".
                if (_Device_title.CompareTo("EMX") == 0 && (other_updater.currentDevice == DeviceManager.RENVABEX_Device.Spider))
                {
                    _Device_title = "Spider";
                }
                if (_Device_title.CompareTo("G120") == 0 && (other_updater.currentDevice == DeviceManager.RENVABEX_Device.SpiderII))
                {
                    _Device_title = "SpiderII";
                }
                device_title_txt.Text = _Device_title + " updating failed!";
            }
            else
            {
                device_title_txt.Text = "";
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
            this.bt_spider_stepfailed_stepover = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.device_title_txt = new Flex.TransparentLabel();
            this.SuspendLayout();
            // 
            // bt_spider_stepfailed_stepover
            // 
            this.bt_spider_stepfailed_stepover.Location = new System.Drawing.Point(524, 336);
            this.bt_spider_stepfailed_stepover.Name = "bt_spider_stepfailed_stepover";
            this.bt_spider_stepfailed_stepover.Size = new System.Drawing.Size(75, 23);
            this.bt_spider_stepfailed_stepover.TabIndex = 20;
            this.bt_spider_stepfailed_stepover.Text = "&Start Over";
            this.bt_spider_stepfailed_stepover.UseVisualStyleBackColor = true;
            this.bt_spider_stepfailed_stepover.Click += new System.EventHandler(this.bt_spider_stepfailed_stepover_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(105, 133);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(168, 13);
            this.label3.TabIndex = 32;
            this.label3.Text = "- Please click Start Over to restart.";
            // 
            // device_title_txt
            // 
            this.device_title_txt.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.device_title_txt.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.device_title_txt.Location = new System.Drawing.Point(174, 74);
            this.device_title_txt.Name = "device_title_txt";
            this.device_title_txt.Size = new System.Drawing.Size(385, 24);
            this.device_title_txt.TabIndex = 33;
            this.device_title_txt.TabStop = false;
            this.device_title_txt.Text = "XXXX updating failed!";
            this.device_title_txt.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // Other_StepFailed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.device_title_txt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.bt_spider_stepfailed_stepover);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Other_StepFailed";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //==========================================================================//
        //   Event   //
        //==========================================================================//
        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        //==========================================================================//
        //   process message  //
        //==========================================================================//
        private void bt_spider_stepfailed_stepover_Click(object sender, EventArgs e)
        {
            // Routing reads _other_step3's updater, not this form's other_updater field. Without a
            // pending TinyBooter update, the flow goes back to the step-two form.
            if (tinyconfiguaration._other_step3.other_updater.isNeedUpdateTinyBooter == false)
            {
                tinyconfiguaration._other_step2.Activate();
                return;
            }
            // Otherwise each listed device type reopens its own first-step form. A device type not
            // listed here falls through, and the click does nothing.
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
                return;
            }
            return;
        }

    }
}

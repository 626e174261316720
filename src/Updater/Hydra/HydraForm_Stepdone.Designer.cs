namespace FEZConfig.Updater.Hydra
{
    partial class HydraForm_Stepdone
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
            this.button1 = new System.Windows.Forms.Button();
            this.lb_stepdone_firmware_version = new Flex.TransparentLabel();
            this.lb_stepdone_tinybooter_version = new Flex.TransparentLabel();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(524, 336);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 23;
            this.button1.Text = "Start Over";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lb_stepdone_firmware_version
            // 
            this.lb_stepdone_firmware_version.ForeColor = System.Drawing.Color.White;
            this.lb_stepdone_firmware_version.Location = new System.Drawing.Point(158, 170);
            this.lb_stepdone_firmware_version.Name = "lb_stepdone_firmware_version";
            this.lb_stepdone_firmware_version.Size = new System.Drawing.Size(283, 14);
            this.lb_stepdone_firmware_version.TabIndex = 21;
            this.lb_stepdone_firmware_version.TabStop = false;
            this.lb_stepdone_firmware_version.Text = "Firmware updated sucessfully. Version:";
            this.lb_stepdone_firmware_version.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lb_stepdone_tinybooter_version
            // 
            this.lb_stepdone_tinybooter_version.ForeColor = System.Drawing.Color.White;
            this.lb_stepdone_tinybooter_version.Location = new System.Drawing.Point(158, 150);
            this.lb_stepdone_tinybooter_version.Name = "lb_stepdone_tinybooter_version";
            this.lb_stepdone_tinybooter_version.Size = new System.Drawing.Size(299, 23);
            this.lb_stepdone_tinybooter_version.TabIndex = 20;
            this.lb_stepdone_tinybooter_version.TabStop = false;
            this.lb_stepdone_tinybooter_version.Text = "TinyBooter updated sucessfully. Version:";
            this.lb_stepdone_tinybooter_version.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel2.Location = new System.Drawing.Point(158, 95);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(292, 24);
            this.transparentLabel2.TabIndex = 25;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "Hydra was updated successfully!";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // HydraForm_Stepdone
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lb_stepdone_firmware_version);
            this.Controls.Add(this.lb_stepdone_tinybooter_version);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HydraForm_Stepdone";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button button1;
        private Flex.TransparentLabel lb_stepdone_firmware_version;
        private Flex.TransparentLabel lb_stepdone_tinybooter_version;
        private Flex.TransparentLabel transparentLabel2;
    }
}

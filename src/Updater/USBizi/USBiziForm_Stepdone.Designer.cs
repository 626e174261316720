using Flex;
namespace FEZConfig.Updater.USBizi
{
	public partial class USBiziForm_Stepdone : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
        /// <summary>

		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lb_stepdone_firmware_version = new Flex.TransparentLabel();
            this.button1 = new System.Windows.Forms.Button();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.SuspendLayout();
            // 
            // lb_stepdone_firmware_version
            // 
            this.lb_stepdone_firmware_version.ForeColor = System.Drawing.Color.White;
            this.lb_stepdone_firmware_version.Location = new System.Drawing.Point(157, 162);
            this.lb_stepdone_firmware_version.Name = "lb_stepdone_firmware_version";
            this.lb_stepdone_firmware_version.Size = new System.Drawing.Size(283, 14);
            this.lb_stepdone_firmware_version.TabIndex = 17;
            this.lb_stepdone_firmware_version.TabStop = false;
            this.lb_stepdone_firmware_version.Text = "Firmware updated sucessfully. Version:";
            this.lb_stepdone_firmware_version.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(524, 336);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 19;
            this.button1.Text = "Start Over";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel2.Location = new System.Drawing.Point(148, 104);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(292, 24);
            this.transparentLabel2.TabIndex = 21;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "USBizi was updated successfully!";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // USBiziForm_Stepdone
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBiziForm_Stepdone";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            this.ResumeLayout(false);

		}


        private TransparentLabel lb_stepdone_firmware_version;
        private System.Windows.Forms.Button button1;
        private TransparentLabel transparentLabel2;
	}
}

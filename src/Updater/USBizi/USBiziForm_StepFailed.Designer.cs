using Flex;
namespace FEZConfig.Updater.USBizi
{
	public partial class USBiziForm_StepFailed : System.Windows.Forms.Form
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
            this.bt_spider_stepfailed_stepover = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.SuspendLayout();
            // 
            // bt_spider_stepfailed_stepover
            // 
            this.bt_spider_stepfailed_stepover.Location = new System.Drawing.Point(524, 336);
            this.bt_spider_stepfailed_stepover.Name = "bt_spider_stepfailed_stepover";
            this.bt_spider_stepfailed_stepover.Size = new System.Drawing.Size(75, 23);
            this.bt_spider_stepfailed_stepover.TabIndex = 17;
            this.bt_spider_stepfailed_stepover.Text = "Start Over";
            this.bt_spider_stepfailed_stepover.UseVisualStyleBackColor = true;
            this.bt_spider_stepfailed_stepover.Click += new System.EventHandler(this.bt_spider_stepfailed_stepover_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(106, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(168, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "- Please click Start Over to restart.";
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel2.Location = new System.Drawing.Point(199, 68);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(292, 24);
            this.transparentLabel2.TabIndex = 28;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "USBizi updating failed!";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // USBiziForm_StepFailed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.bt_spider_stepfailed_stepover);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBiziForm_StepFailed";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private System.Windows.Forms.Button bt_spider_stepfailed_stepover;
        private System.Windows.Forms.Label label3;
        private TransparentLabel transparentLabel2;

	
	}
}

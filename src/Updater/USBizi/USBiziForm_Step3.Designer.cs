using Flex;
namespace FEZConfig.Updater.USBizi
{
	public partial class USBiziForm_Step3 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private TransparentLabel transparentLabel1;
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
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.lb_USBizi_step3_tiltle = new System.Windows.Forms.Label();
            this.progressbar_USBizi_step3 = new System.Windows.Forms.ProgressBar();
            this.richtextbox_USBizi_step3 = new System.Windows.Forms.RichTextBox();
            this.groupbox = new System.Windows.Forms.GroupBox();
            this.groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel1.Location = new System.Drawing.Point(238, 12);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(292, 24);
            this.transparentLabel1.TabIndex = 2;
            this.transparentLabel1.TabStop = false;
            this.transparentLabel1.Text = "USBizi Updater";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lb_USBizi_step3_tiltle
            // 
            this.lb_USBizi_step3_tiltle.AutoSize = true;
            this.lb_USBizi_step3_tiltle.Location = new System.Drawing.Point(13, 32);
            this.lb_USBizi_step3_tiltle.Name = "lb_USBizi_step3_tiltle";
            this.lb_USBizi_step3_tiltle.Size = new System.Drawing.Size(70, 13);
            this.lb_USBizi_step3_tiltle.TabIndex = 16;
            this.lb_USBizi_step3_tiltle.Text = "Connecting...";
            // 
            // progressbar_USBizi_step3
            // 
            this.progressbar_USBizi_step3.Location = new System.Drawing.Point(27, 324);
            this.progressbar_USBizi_step3.Name = "progressbar_USBizi_step3";
            this.progressbar_USBizi_step3.Size = new System.Drawing.Size(569, 23);
            this.progressbar_USBizi_step3.TabIndex = 23;
            // 
            // richtextbox_USBizi_step3
            // 
            this.richtextbox_USBizi_step3.Location = new System.Drawing.Point(11, 58);
            this.richtextbox_USBizi_step3.Name = "richtextbox_USBizi_step3";
            this.richtextbox_USBizi_step3.ReadOnly = true;
            this.richtextbox_USBizi_step3.Size = new System.Drawing.Size(603, 199);
            this.richtextbox_USBizi_step3.TabIndex = 22;
            this.richtextbox_USBizi_step3.Text = "";
            // 
            // groupbox
            // 
            this.groupbox.BackColor = System.Drawing.Color.Transparent;
            this.groupbox.Controls.Add(this.lb_USBizi_step3_tiltle);
            this.groupbox.ForeColor = System.Drawing.Color.White;
            this.groupbox.Location = new System.Drawing.Point(11, 274);
            this.groupbox.Name = "groupbox";
            this.groupbox.Size = new System.Drawing.Size(603, 90);
            this.groupbox.TabIndex = 24;
            this.groupbox.TabStop = false;
            this.groupbox.Text = "Progress";
            // 
            // USBiziForm_Step3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.progressbar_USBizi_step3);
            this.Controls.Add(this.richtextbox_USBizi_step3);
            this.Controls.Add(this.groupbox);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBiziForm_Step3";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            this.groupbox.ResumeLayout(false);
            this.groupbox.PerformLayout();
            this.ResumeLayout(false);

		}
        private System.Windows.Forms.Label lb_USBizi_step3_tiltle;
        private System.Windows.Forms.ProgressBar progressbar_USBizi_step3;
        private System.Windows.Forms.RichTextBox richtextbox_USBizi_step3;
        private System.Windows.Forms.GroupBox groupbox;
        private delegate void CallFunctionEmptyParam();
	}
}

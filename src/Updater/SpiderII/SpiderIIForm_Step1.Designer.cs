using Flex;
namespace FEZConfig.Updater.SpiderII
{
	public partial class SpiderIIForm_Step1 : System.Windows.Forms.Form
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
			if( disposing && (components != null) ) {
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
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.bt_g120_next_button = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.FirmwareVersionCmb = new System.Windows.Forms.ComboBox();
            this.g120_step1_tinybooter_button = new System.Windows.Forms.Button();
            this.tb_g120_step1_tinybooter_textbox = new System.Windows.Forms.TextBox();
            this.transparentLabel5 = new Flex.TransparentLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.transparentLabel6 = new Flex.TransparentLabel();
            this.transparentLabel3 = new Flex.TransparentLabel();
            this.transparentLabel4 = new Flex.TransparentLabel();
            this.transparentLabel2 = new Flex.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.transparentLabel1.Text = "Spider II Updater";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel1.Click += new System.EventHandler(this.transparentLabel1_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::FEZConfig.Properties.Resources.Spider0;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox3.Location = new System.Drawing.Point(362, 79);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(250, 218);
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            // 
            // bt_g120_next_button
            // 
            this.bt_g120_next_button.Location = new System.Drawing.Point(539, 341);
            this.bt_g120_next_button.Name = "bt_g120_next_button";
            this.bt_g120_next_button.Size = new System.Drawing.Size(75, 23);
            this.bt_g120_next_button.TabIndex = 13;
            this.bt_g120_next_button.Text = "Next";
            this.bt_g120_next_button.UseVisualStyleBackColor = true;
            this.bt_g120_next_button.Click += new System.EventHandler(this.bt_g120_next_button_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox2.Controls.Add(this.FirmwareVersionCmb);
            this.groupBox2.Controls.Add(this.g120_step1_tinybooter_button);
            this.groupBox2.Controls.Add(this.tb_g120_step1_tinybooter_textbox);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(7, 216);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(349, 81);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TinyBooter file";
            // 
            // FirmwareVersionCmb
            // 
            this.FirmwareVersionCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FirmwareVersionCmb.FormattingEnabled = true;
            this.FirmwareVersionCmb.Location = new System.Drawing.Point(185, 51);
            this.FirmwareVersionCmb.MaxDropDownItems = 2;
            this.FirmwareVersionCmb.Name = "FirmwareVersionCmb";
            this.FirmwareVersionCmb.Size = new System.Drawing.Size(86, 21);
            this.FirmwareVersionCmb.TabIndex = 36;
            // 
            // g120_step1_tinybooter_button
            // 
            this.g120_step1_tinybooter_button.ForeColor = System.Drawing.Color.Black;
            this.g120_step1_tinybooter_button.Location = new System.Drawing.Point(277, 49);
            this.g120_step1_tinybooter_button.Name = "g120_step1_tinybooter_button";
            this.g120_step1_tinybooter_button.Size = new System.Drawing.Size(66, 23);
            this.g120_step1_tinybooter_button.TabIndex = 23;
            this.g120_step1_tinybooter_button.Text = "Change...";
            this.g120_step1_tinybooter_button.UseVisualStyleBackColor = true;
            this.g120_step1_tinybooter_button.Click += new System.EventHandler(this.g120_step1_tinybooter_button_Click);
            // 
            // tb_g120_step1_tinybooter_textbox
            // 
            this.tb_g120_step1_tinybooter_textbox.ForeColor = System.Drawing.Color.Black;
            this.tb_g120_step1_tinybooter_textbox.Location = new System.Drawing.Point(12, 23);
            this.tb_g120_step1_tinybooter_textbox.Name = "tb_g120_step1_tinybooter_textbox";
            this.tb_g120_step1_tinybooter_textbox.Size = new System.Drawing.Size(331, 20);
            this.tb_g120_step1_tinybooter_textbox.TabIndex = 21;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.ForeColor = System.Drawing.Color.White;
            this.transparentLabel5.Location = new System.Drawing.Point(14, 67);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(242, 23);
            this.transparentLabel5.TabIndex = 7;
            this.transparentLabel5.TabStop = false;
            this.transparentLabel5.Text = "mainboard on socket number 1.";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox1.Controls.Add(this.transparentLabel6);
            this.groupBox1.Controls.Add(this.transparentLabel5);
            this.groupBox1.Controls.Add(this.transparentLabel3);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(7, 74);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(349, 136);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection";
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.ForeColor = System.Drawing.Color.White;
            this.transparentLabel6.Location = new System.Drawing.Point(14, 108);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(331, 23);
            this.transparentLabel6.TabIndex = 30;
            this.transparentLabel6.TabStop = false;
            this.transparentLabel6.Text = "mainboard.";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.Location = new System.Drawing.Point(5, 47);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(331, 23);
            this.transparentLabel3.TabIndex = 4;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "- Connect the USB Client DP or USB Client SP to FEZ Spider II ";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.Location = new System.Drawing.Point(12, 161);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(331, 23);
            this.transparentLabel4.TabIndex = 28;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "- (Optional) Connect the LCD screen to the FEZ Spider II";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.Location = new System.Drawing.Point(12, 96);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(325, 23);
            this.transparentLabel2.TabIndex = 27;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "- Disconnect all modules connected to FEZ Spider II mainboard.";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // SpiderIIForm_Step1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.bt_g120_next_button);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpiderIIForm_Step1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.G120Form_Step1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        private Flex.TransparentLabel transparentLabel5;
        private Flex.TransparentLabel transparentLabel3;
        private System.Windows.Forms.TextBox tb_g120_step1_tinybooter_textbox;
        private System.Windows.Forms.Button g120_step1_tinybooter_button;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button bt_g120_next_button;
        private System.Windows.Forms.PictureBox pictureBox3;
        private TransparentLabel transparentLabel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private TransparentLabel transparentLabel4;
        private TransparentLabel transparentLabel2;
        private System.Windows.Forms.ComboBox FirmwareVersionCmb;
        private TransparentLabel transparentLabel6;
    }
}

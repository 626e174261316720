namespace FEZConfig.Updater.Hydra
{
    partial class HydraForm_Step3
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
            this.lb_hydra_step3_tiltle = new System.Windows.Forms.Label();
            this.progressbar_hydra_step3 = new System.Windows.Forms.ProgressBar();
            this.richtextbox_hydra_step3 = new System.Windows.Forms.RichTextBox();
            this.groupbox = new System.Windows.Forms.GroupBox();
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_hydra_step3_tiltle
            // 
            this.lb_hydra_step3_tiltle.AutoSize = true;
            this.lb_hydra_step3_tiltle.Location = new System.Drawing.Point(13, 32);
            this.lb_hydra_step3_tiltle.MaximumSize = new System.Drawing.Size(515, 20);
            this.lb_hydra_step3_tiltle.Name = "lb_hydra_step3_tiltle";
            this.lb_hydra_step3_tiltle.Size = new System.Drawing.Size(70, 13);
            this.lb_hydra_step3_tiltle.TabIndex = 16;
            this.lb_hydra_step3_tiltle.Text = "Connecting...";
            // 
            // progressbar_hydra_step3
            // 
            this.progressbar_hydra_step3.Location = new System.Drawing.Point(16, 48);
            this.progressbar_hydra_step3.Name = "progressbar_hydra_step3";
            this.progressbar_hydra_step3.Size = new System.Drawing.Size(566, 23);
            this.progressbar_hydra_step3.TabIndex = 26;
            // 
            // richtextbox_hydra_step3
            // 
            this.richtextbox_hydra_step3.Location = new System.Drawing.Point(11, 58);
            this.richtextbox_hydra_step3.Name = "richtextbox_hydra_step3";
            this.richtextbox_hydra_step3.ReadOnly = true;
            this.richtextbox_hydra_step3.Size = new System.Drawing.Size(603, 192);
            this.richtextbox_hydra_step3.TabIndex = 25;
            this.richtextbox_hydra_step3.Text = "";
            // 
            // groupbox
            // 
            this.groupbox.BackColor = System.Drawing.Color.Transparent;
            this.groupbox.Controls.Add(this.progressbar_hydra_step3);
            this.groupbox.Controls.Add(this.lb_hydra_step3_tiltle);
            this.groupbox.ForeColor = System.Drawing.Color.White;
            this.groupbox.Location = new System.Drawing.Point(12, 268);
            this.groupbox.Name = "groupbox";
            this.groupbox.Size = new System.Drawing.Size(602, 90);
            this.groupbox.TabIndex = 27;
            this.groupbox.TabStop = false;
            this.groupbox.Text = "Progress";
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
            this.transparentLabel1.Text = "Hydra Updater";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // HydraForm_Step3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.richtextbox_hydra_step3);
            this.Controls.Add(this.groupbox);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HydraForm_Step3";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            this.groupbox.ResumeLayout(false);
            this.groupbox.PerformLayout();
            this.ResumeLayout(false);

        }

        private Flex.TransparentLabel transparentLabel1;
        public System.Windows.Forms.Label lb_hydra_step3_tiltle;
        private System.Windows.Forms.ProgressBar progressbar_hydra_step3;
        private System.Windows.Forms.RichTextBox richtextbox_hydra_step3;
        private System.Windows.Forms.GroupBox groupbox;
    }
}

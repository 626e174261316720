/*
 * On activation, this page wires its log box, progress bar and status label into the updater it
 * was given and starts a worker thread for the update. The worker checks the board and loads the
 * firmware. It then hands the updater to the done or failed page and activates that page through
 * Invoke on the UI thread. The stored thread lets the page ignore a refocus while the update is
 * still running.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace FEZConfig.Updater.Other
{
    /// <summary>
    /// Third page of the EMX, FEZ Spider, G120, G80 and Spider II wizards: writes the TinyBooter
    /// file when needed, then the firmware, on a worker thread, and ends on the done or failed page.
    /// </summary>
    public class Other_Step3 : Form
    {
        public Updater other_updater = null;
        private TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Thread of the current or last run; while IsAlive is true, activations are ignored.
        /// </summary>
        private Thread updateThread;

        private System.ComponentModel.IContainer components = null;
        private Flex.TransparentLabel device_title_txt;
        private RichTextBox richtextbox_other_step3;
        private GroupBox groupbox;
        private Label lb_other_step3_tiltle;
        private ProgressBar progressbar_other_step3;

        private delegate void CallFunctionEmptyParam();

        public Other_Step3(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            this.tinyconfiguaration = tinycfg;
            this.Activated += new EventHandler(this.Other_Step3_Activated);
        }

        private void ActiveFormDone()
        {
            tinyconfiguaration._other_stepdone.Activate();
        }

        private void ActiveFormFailed()
        {
            tinyconfiguaration._other_stepfailed.Activate();
        }

        /// <summary>
        /// Runs on the worker thread. A wrong device and a failed write both end on the failed page.
        /// </summary>
        private void MyThreadUpdate()
        {
            // && short-circuits, so LoadFirmware runs only when isCorrectDevice returns true.
            if (other_updater.isCorrectDevice(tinyconfiguaration) && other_updater.LoadFirmware(tinyconfiguaration))
            {
                tinyconfiguaration._other_stepdone.other_updater = other_updater;
                // The updater is set on the next page first. Invoke then runs the activation on
                // that page's UI thread and blocks this worker until it returns.
                tinyconfiguaration._other_stepdone.Invoke(new CallFunctionEmptyParam(ActiveFormDone));
            }
            else
            {
                tinyconfiguaration._other_stepfailed.other_updater = other_updater;
                tinyconfiguaration._other_stepfailed.Invoke(new CallFunctionEmptyParam(ActiveFormFailed));
            }
        }

        /// <summary>
        /// A finished run leaves IsAlive false, so activating this page again with an updater
        /// starts a new run that writes again.
        /// </summary>
        private void Other_Step3_Activated(object sender, EventArgs e)
        {
            // Activated also fires when the form regains focus; no second thread while one runs.
            if (other_updater == null || (updateThread != null && updateThread.IsAlive))
                return;

            device_title_txt.Text = other_updater.GetCurrentDeviceUpdateName() + " Updater";
            lb_other_step3_tiltle.Text = "Connecting... ";
            // The controls are handed to the updater before the thread starts, so they are in
            // place when the worker runs.
            other_updater.progressbar = this.progressbar_other_step3;
            other_updater.richtextbox_log = this.richtextbox_other_step3;
            other_updater.progress_tilte = this.lb_other_step3_tiltle;
            richtextbox_other_step3.Clear();
            (updateThread = new Thread(MyThreadUpdate)).Start();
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
            this.richtextbox_other_step3 = new RichTextBox();
            this.groupbox = new GroupBox();
            this.lb_other_step3_tiltle = new Label();
            this.progressbar_other_step3 = new ProgressBar();
            this.groupbox.SuspendLayout();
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
            this.device_title_txt.Text = "Updater";
            this.device_title_txt.TextAlign = ContentAlignment.TopLeft;
            // 
            // richtextbox_other_step3
            // 
            this.richtextbox_other_step3.Location = new Point(11, 58);
            this.richtextbox_other_step3.Name = "richtextbox_other_step3";
            this.richtextbox_other_step3.ReadOnly = true;
            this.richtextbox_other_step3.Size = new Size(603, 192);
            this.richtextbox_other_step3.TabIndex = 25;
            this.richtextbox_other_step3.Text = "";
            // 
            // groupbox
            // 
            this.groupbox.BackColor = Color.Transparent;
            this.groupbox.Controls.Add(this.progressbar_other_step3);
            this.groupbox.Controls.Add(this.lb_other_step3_tiltle);
            this.groupbox.ForeColor = Color.White;
            this.groupbox.Location = new Point(12, 268);
            this.groupbox.Name = "groupbox";
            this.groupbox.Size = new Size(602, 90);
            this.groupbox.TabIndex = 27;
            this.groupbox.TabStop = false;
            this.groupbox.Text = "Progress";
            // 
            // lb_other_step3_tiltle
            // 
            this.lb_other_step3_tiltle.AutoSize = true;
            this.lb_other_step3_tiltle.Location = new Point(13, 32);
            this.lb_other_step3_tiltle.MaximumSize = new Size(515, 20);
            this.lb_other_step3_tiltle.Name = "lb_other_step3_tiltle";
            this.lb_other_step3_tiltle.TabIndex = 16;
            this.lb_other_step3_tiltle.Text = "Connecting...";
            // 
            // progressbar_other_step3
            // 
            this.progressbar_other_step3.Location = new Point(16, 48);
            this.progressbar_other_step3.Name = "progressbar_other_step3";
            this.progressbar_other_step3.Size = new Size(566, 23);
            this.progressbar_other_step3.TabIndex = 26;
            // 
            // Other_Step3
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.richtextbox_other_step3);
            this.Controls.Add(this.groupbox);
            this.Controls.Add(this.device_title_txt);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Other_Step3";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Other_Step3";
            this.groupbox.ResumeLayout(false);
            this.groupbox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

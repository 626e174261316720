/*
 * Worker threads push progress through one method that marshals onto the invoker's thread. The
 * form closes itself with OK once the last file completes, either at once or from the Shown
 * handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FEZConfig
{
    /// <summary>
    /// Progress window of the Deployment page. Worker threads report through
    /// UpdateDelpymentProgressBar; a modal ShowDialog ends when the last loop's final update
    /// (currentloop == maxloop, value == total) arrives, even if it arrived before the window showed.
    /// </summary>
    public class ProgressForm : Form
    {
        public int currentloop;
        public int maxloop;
        private bool finished = false;
        // Mono drops a form's handle when its modal loop ends, so worker threads Invoke through
        // this control, whose handle lives as long as the form.
        private Control invoker;

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lb_title;
        private System.Windows.Forms.Label lb_status;

        public ProgressForm()
        {
            InitializeComponent();
            invoker = new Control();
            // Reading Handle creates the control's window on the constructing thread, which
            // InvokeRequired and Invoke need.
            IntPtr handle = invoker.Handle;
        }

        private delegate void UpdateProgress(long value, long total, string status);

        public void UpdateDelpymentProgressBar(long value, long total, string status)
        {
            if (invoker.InvokeRequired)
            {
                UpdateProgress d = new UpdateProgress(UpdateDelpymentProgressBar);
                invoker.Invoke(d, new object[] { value, total, status });
                return;
            }
            progressBar.Maximum = 100;
            // The bar always shows a percentage: value 3 of total 4 gives 75, a value past total
            // is capped at 100, and a total of 0 gives 100.
            progressBar.Value = total > 0 ? (int)(Math.Min(value, total) * 100 / total) : 100;
            lb_title.Text = "File " + currentloop + " of " + maxloop;
            lb_status.Text = status;
            if (currentloop >= maxloop && value >= total)
            {
                finished = true;
                // Setting DialogResult on a visible modal form ends its ShowDialog; otherwise the
                // finished flag lets the Shown handler close it.
                if (this.Modal && this.Visible)
                    this.DialogResult = DialogResult.OK;
            }
        }

        public new DialogResult ShowDialog()
        {
            // Cleared so that a form reused for another run doesn't close as soon as it shows.
            finished = false;
            return base.ShowDialog();
        }

        private void ProgressForm_Shown(object sender, EventArgs e)
        {
            if (finished && this.Modal)
                this.DialogResult = DialogResult.OK;
        }

        public void SetMaxValueBar(int value)
        {
            progressBar.Maximum = value;
        }

        public void SetMinValueBar(int value)
        {
            // Clamped because a ProgressBar value above Maximum throws.
            progressBar.Value = Math.Min(value, progressBar.Maximum);
        }

        public void SetTextTitle(string text)
        {
            lb_title.Text = text;
            lb_status.Text = "";
        }

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lb_title = new System.Windows.Forms.Label();
            this.lb_status = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lb_title
            // 
            this.lb_title.BackColor = System.Drawing.Color.Transparent;
            this.lb_title.ForeColor = System.Drawing.Color.White;
            this.lb_title.Location = new System.Drawing.Point(14, 12);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(372, 18);
            this.lb_title.Text = "Please wait...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(14, 36);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(372, 23);
            // 
            // lb_status
            // 
            this.lb_status.BackColor = System.Drawing.Color.Transparent;
            this.lb_status.ForeColor = System.Drawing.Color.White;
            this.lb_status.Location = new System.Drawing.Point(14, 66);
            this.lb_status.Name = "lb_status";
            this.lb_status.Size = new System.Drawing.Size(372, 18);
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 96);
            this.ControlBox = false;
            this.Controls.Add(this.lb_title);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lb_status);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FEZ Config";
            this.Shown += new System.EventHandler(this.ProgressForm_Shown);
            this.ResumeLayout(false);
        }
    }
}

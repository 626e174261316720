/*
 * Page shown after a successful USBizi load. On activation it shows the firmware version taken
 * from the Updater and clears Updater.isThreadRunning. Start Over returns the Updater to step one.
 */
using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.USBizi
{
	public partial class USBiziForm_Stepdone : System.Windows.Forms.Form
	{
        public Updater USBizi_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public USBiziForm_Stepdone(TinyConfiguaration tinycfg)
		{
            //
            // Required for Windows Form Designer support
            //
			InitializeComponent();

            this.tinyconfiguaration = tinycfg;

            Activated += new EventHandler(USBiziForm_Stepdone_Activated);
		}
        private void USBiziForm_Stepdone_Activated(Object sender, EventArgs e)
        {
            // If the form is activated before step three has handed over an Updater, the label and
            // the running flag stay untouched.
            if (USBizi_updater == null)
                return;

            lb_stepdone_firmware_version.Text = "Firmware updated sucessfully. Version: " + USBizi_updater.s_Firmware_version; ;

            // Repaints the form at once, so the version text is visible without waiting for the
            // message loop.
            this.Update();
            Updater.isThreadRunning = false;
        }

        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            tinyconfiguaration._UBiziupdater_step1.USBizi_updater = this.USBizi_updater;
            tinyconfiguaration._UBiziupdater_step1.Activate();
        }
    }
}

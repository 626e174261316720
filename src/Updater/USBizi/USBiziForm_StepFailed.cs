/*
 * Page shown when the USBizi load fails. Activation clears the shared Updater.isThreadRunning
 * flag. Start Over hands the same Updater back to the step-one form and activates it.
 */
using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.USBizi
{
	public partial class USBiziForm_StepFailed : System.Windows.Forms.Form
	{
        public Updater USBizi_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public USBiziForm_StepFailed(TinyConfiguaration tinycfg)
		{
            //
            // Required for Windows Form Designer support
            //
			InitializeComponent();

            this.tinyconfiguaration = tinycfg;

            Activated += new EventHandler(USBiziForm_StepFailed_Activated);
		}

        private void USBiziForm_StepFailed_Activated(Object sender, EventArgs e)
        {
            // The flag is static, so clearing it here affects every Updater instance.
            Updater.isThreadRunning = false;
        }

        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        private void bt_spider_stepfailed_stepover_Click(object sender, EventArgs e)
        {
            // The Updater goes back with the user, so the next run uses the same instance.
            tinyconfiguaration._UBiziupdater_step1.USBizi_updater = this.USBizi_updater;
            tinyconfiguaration._UBiziupdater_step1.Activate();
        }
    }
}

/*
 * Success page of the Hydra update wizard: it shows the firmware and TinyBooter versions held by
 * the updater and clears the shared running flag.
 */
using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.Hydra
{
    public partial class HydraForm_Stepdone : Form
    {

        private TinyConfiguaration tinyconfiguaration;

        public Updater hydra_updater;

        public HydraForm_Stepdone(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += this.HydraForm_Stepdone_Activated;
        }

        void HydraForm_Stepdone_Activated(object sender, EventArgs e)
        {
            if (hydra_updater == null)
            {
                return;
            }

            lb_stepdone_firmware_version.Text = "Firmware updated sucessfully. Version: " + hydra_updater.s_Firmware_version;
            lb_stepdone_tinybooter_version.Text = "TinyBooter updated sucessfully. Version: " + hydra_updater.s_TinyBooter_version;

            // Repaints the labels at once. The running flag is cleared only after the versions are
            // shown, and not at all while hydra_updater is null.
            this.Update();
            Updater.isThreadRunning = false;
            
        }




        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Goes back to Step2, which still holds the same updater and its firmware path.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            tinyconfiguaration._hydraupdater_step2.Activate();

        }


    }
}

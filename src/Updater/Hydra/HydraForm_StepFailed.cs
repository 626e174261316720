/*
 * Failure page of the Hydra update wizard: activation clears the shared static
 * Updater.isThreadRunning flag, and Start Over returns to the firmware selection page.
 */
using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.Hydra
{
    public partial class HydraForm_StepFailed : Form
    {

        private TinyConfiguaration tinyconfiguaration;

        public Updater hydra_updater;

        public HydraForm_StepFailed(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += this.HydraForm_StepFailed_Activated;
            

        }

        void HydraForm_StepFailed_Activated(object sender, EventArgs e)
        {
            Updater.isThreadRunning = false;
            
        }




        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Activating Step2 makes it re-read the updater's path and start a new list fill.
        /// </summary>
        private void bt_spider_stepfailed_stepover_Click(object sender, EventArgs e)
        {
            
            tinyconfiguaration._hydraupdater_step2.Activate();
            

        }
    }
}

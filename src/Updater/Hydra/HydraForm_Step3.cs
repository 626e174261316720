/*
 * Flashing page of the Hydra update wizard. On activation it hands its progress bar, log box and
 * title label to the updater received from Step2, then runs the device check and firmware load on
 * a worker thread. That thread activates the done page on success, or the failed page on a wrong
 * device or a failed load. It sets the target page's updater first and marshals Activate onto that
 * page's thread when required.
 */
using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.Hydra
{
    public partial class HydraForm_Step3 : Form
    {

        private TinyConfiguaration tinyconfiguaration;

        public Updater hydra_updater;

        /// <summary>
        /// Kept so a later activation can see that a flash is still running and skip starting
        /// another.
        /// </summary>
        private System.Threading.Thread ThreadUpdate;

        public HydraForm_Step3(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += this.HydraForm_Step3_Activated;
        }

        private void ActiveFormDone()
        {
            tinyconfiguaration._hydraupdater_stepdone.Activate();
        }

        private void ActiveFormFailed()
        {
            tinyconfiguaration._hydraupdater_stepfailed.Activate();
        }

        /// <summary>
        /// Called from the worker thread, so Activate goes through Invoke whenever the failed
        /// page's handle belongs to another thread.
        /// </summary>
        private void ShowFormFailed()
        {
            CallFunctionEmptyParam ShowFormFail = new CallFunctionEmptyParam(ActiveFormFailed);
            tinyconfiguaration._hydraupdater_stepfailed.hydra_updater = this.hydra_updater;

            if (tinyconfiguaration._hydraupdater_stepfailed.InvokeRequired)
            {
                tinyconfiguaration._hydraupdater_stepfailed.Invoke(ShowFormFail);
            }
            else
            {
                tinyconfiguaration._hydraupdater_stepfailed.Activate();
            }
        }

        private void MyThreadUpdate()
        {
            {
                // The load is tried only after the device check passes, and each failing branch
                // ends on the failed page.
                if (tinyconfiguaration._hydraupdater_step3.hydra_updater.isCorrectDevice(tinyconfiguaration))
                {
                    if (tinyconfiguaration._hydraupdater_step3.hydra_updater.LoadFirmware(tinyconfiguaration))
                    {
                        // Set before activation because the done page returns early while its
                        // hydra_updater is null, which would leave the version labels unfilled.
                        tinyconfiguaration._hydraupdater_stepdone.hydra_updater = this.hydra_updater;


                        CallFunctionEmptyParam ShowFormDone = new CallFunctionEmptyParam(ActiveFormDone);

                        if (tinyconfiguaration._hydraupdater_stepdone.InvokeRequired)
                        {
                            tinyconfiguaration._hydraupdater_stepdone.Invoke(ShowFormDone);
                        }
                        else
                        {
                            tinyconfiguaration._hydraupdater_stepdone.Activate();
                        }

                    }
                    else
                    {
                        //fail
                        ShowFormFailed();
                    }
                }
                else
                {
                    //fail: wrong device type
                    ShowFormFailed();
                }

            }

        }


        private void HydraForm_Step3_Activated(object sender, EventArgs e)
        {
            // Nothing to flash until Step2 has handed over an updater, and nothing more while a
            // flashing thread still runs.
            if (hydra_updater == null || (ThreadUpdate != null && ThreadUpdate.IsAlive))
            {
                return;
            }

            tinyconfiguaration._hydraupdater_step3.lb_hydra_step3_tiltle.Text = "Connecting... ";

            // These controls are handed over before the worker starts, so the updater already
            // holds them when the check and load run.
            tinyconfiguaration._hydraupdater_step3.hydra_updater.progressbar = this.progressbar_hydra_step3;
            tinyconfiguaration._hydraupdater_step3.hydra_updater.richtextbox_log = this.richtextbox_hydra_step3;
            tinyconfiguaration._hydraupdater_step3.hydra_updater.progress_tilte = this.lb_hydra_step3_tiltle;

            ThreadUpdate = new System.Threading.Thread(MyThreadUpdate);
            ThreadUpdate.Start();
        }


        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Parameterless delegate so ActiveFormDone and ActiveFormFailed can be passed to
        /// Control.Invoke.
        /// </summary>
        private delegate void CallFunctionEmptyParam();
    }
}

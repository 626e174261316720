/*
 * Third page of the USBizi wizard. It runs the TinyBooter load on a worker thread and then
 * switches to the done page or the failed page. Each activation that has an Updater set and no
 * live thread wires this form's progress bar, log box and title label into the Updater, clears the
 * log, and starts MyThreadUpdate. The worker calls LoadTinyBooter, hands the same Updater to the
 * result page, and activates that page through Invoke when it is called off the page's UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace FEZConfig.Updater.USBizi
{
    public partial class USBiziForm_Step3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by an earlier wizard step. While it is null, activation does nothing.
        /// </summary>
        public Updater USBizi_updater = null;
        private TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Kept so that a later activation can tell whether a load is still running.
        /// </summary>
        private Thread updateThread;

        public USBiziForm_Step3(TinyConfiguaration tinycfg)
        {
            InitializeComponent();

            this.tinyconfiguaration = tinycfg;

            Activated += new EventHandler(USBiziForm_Step3_Activated);
        }
        private void ActiveFormDone()
        {
            tinyconfiguaration._USBiziupdater_stepdone.Activate();
        }

        private void ActiveFormFailed()
        {
            tinyconfiguaration._USBiziupdater_stepfailed.Activate();
        }
        /// <summary>
        /// Runs on updateThread. The result page's Activated handler reads its USBizi_updater, so
        /// that field is assigned before the page is activated.
        /// </summary>
        private void MyThreadUpdate()
        {
            if (tinyconfiguaration._USBiziupdater_step3.USBizi_updater.LoadTinyBooter(tinyconfiguaration) == false)
            {
                tinyconfiguaration._USBiziupdater_stepfailed.USBizi_updater = USBizi_updater;
                // Activate must run on the thread that owns the form, so a call from the worker is
                // marshalled through Invoke.
                if (tinyconfiguaration._USBiziupdater_stepfailed.InvokeRequired)
                {
                    CallFunctionEmptyParam cfgcd = new CallFunctionEmptyParam(ActiveFormFailed);
                    tinyconfiguaration._USBiziupdater_stepfailed.Invoke(cfgcd);
                }
                else
                    tinyconfiguaration._USBiziupdater_stepfailed.Activate();
            }
            else
            {
                tinyconfiguaration._USBiziupdater_stepdone.USBizi_updater = USBizi_updater;
                if (tinyconfiguaration._USBiziupdater_stepdone.InvokeRequired)
                {
                    CallFunctionEmptyParam cfgcd = new CallFunctionEmptyParam(ActiveFormDone);
                    tinyconfiguaration._USBiziupdater_stepdone.Invoke(cfgcd);
                }
                else
                    tinyconfiguaration._USBiziupdater_stepdone.Activate();
            }
        }

        private void USBiziForm_Step3_Activated(Object sender, EventArgs e)
        {
            // Activated also fires when the form regains focus; no second thread while one runs.
            if (USBizi_updater == null || (updateThread != null && updateThread.IsAlive))
                return;

            tinyconfiguaration._USBiziupdater_step3.lb_USBizi_step3_tiltle.Text = "Connecting... ";
            // The Updater gets these controls before the thread starts, so it can report progress
            // and log lines into this page.
            USBizi_updater.progressbar = this.progressbar_USBizi_step3;
            USBizi_updater.richtextbox_log = this.richtextbox_USBizi_step3;
            USBizi_updater.progress_tilte = this.lb_USBizi_step3_tiltle;
            USBizi_updater.richtextbox_log.Clear();
            updateThread = new Thread(new ThreadStart(MyThreadUpdate));
            updateThread.Start();
        }

        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }
    }
}

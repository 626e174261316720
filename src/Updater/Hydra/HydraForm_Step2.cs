/*
 * Second page of the Hydra update wizard: it shows the chosen firmware path and its files, lets
 * the user pick another firmware, and moves on to the flashing page. The page does nothing until
 * hydra_updater is set from outside, and Next passes that same updater to the Step3 page through
 * the shared configuration object.
 */
using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.Hydra
{
    public partial class HydraForm_Step2 : Form
    {

        private TinyConfiguaration tinyconfiguaration;

        public Updater hydra_updater;

        public HydraForm_Step2(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += this.HydraForm_Step2_Activated;
        }

        /// <summary>
        /// Runs on every activation, so each return to this page starts another background thread
        /// that fills the list view through the updater.
        /// </summary>
        void HydraForm_Step2_Activated(object sender, EventArgs e)
        {

            if (hydra_updater == null)
            {
                return;
            }

            tb_hydra_step2_firmware_textbox.Text = hydra_updater.s_FirmwarePath_full;
            hydra_updater.listViewFiles = this.listViewFiles;

            System.Threading.Thread ThreadAddItems = new System.Threading.Thread(hydra_updater.AddFirmwareFilesToListView);
            ThreadAddItems.Start();

        }


        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }



        private void bt_hydra_step2_next_Click(object sender, EventArgs e)
        {
            if (!hydra_updater.IsReadyToUpdate(tinyconfiguaration))
            {
                return;
            }

            MessageBox.Show("If you are having issues with this application, try connecting external power to the board during operation.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // Step3 starts flashing on activation only when its hydra_updater is set, so this
            // hand-over must come before Activate.
            tinyconfiguaration._hydraupdater_step3.hydra_updater = hydra_updater;

            tinyconfiguaration._hydraupdater_step3.Activate();

        }

        private void bt_hydra_step2_back_Click(object sender, EventArgs e)
        {
            tinyconfiguaration.ShowPage(TinyConfiguaration.FORM.FORM_UPDATE_FIRMWARE);
        }

        private void hydra_step2_firmware_button_Click(object sender, EventArgs e)
        {

            hydra_updater.OpenDialogForFirmware();
            // The text box mirrors the updater's path, and a null or empty path shows as blank.
            if (hydra_updater.s_FirmwarePath_full != null && hydra_updater.s_FirmwarePath_full.Length > 0)
            {
                tb_hydra_step2_firmware_textbox.Text = hydra_updater.s_FirmwarePath_full;
            }
            else
            {
                tb_hydra_step2_firmware_textbox.Text = "";
            }

            // Unlike the activation handler, this refill runs on the UI thread and blocks it until
            // done.
            hydra_updater.AddFirmwareFilesToListView();
        }


    }
}

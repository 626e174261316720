/*
 * First page of the Spider II update wizard. It builds an Updater the first time the form is
 * activated, lists the firmware versions found in the registry, and shows the TinyBooter file path
 * that the Updater resolves. On first show, Load fills the version list before Activated creates
 * the Updater, so the list's change handler is attached only after the initial selection. Picking
 * another version or browsing for a file refreshes the path box. Next passes this same Updater to
 * the step-two form held by tinyconfiguaration and activates that form.
 */
using System;
using System.Windows.Forms;


using System.Linq;
using Microsoft.Win32;

namespace FEZConfig.Updater.SpiderII
{
	public partial class SpiderIIForm_Step1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Created once, in the Activated handler. When Next is clicked it is shared by reference
        /// with step two.
        /// </summary>
        public Updater spiderII_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public SpiderIIForm_Step1(TinyConfiguaration tinycfg)
		{
            //
            // Required for Windows Form Designer support
            //
			InitializeComponent();

            this.tinyconfiguaration = tinycfg;

            Activated += new EventHandler(G120Form_Step1_Activated);
		}
        private void G120Form_Step1_Activated(Object sender, EventArgs e)
        {
            if (spiderII_updater == null)
            {
                spiderII_updater = new Updater(DeviceManager.RENVABEX_Device.SpiderII, tinyconfiguaration);
                spiderII_updater.isNeedUpdateTinyBooter = true;
            }

            if (spiderII_updater != null)
            {

                // If either path is missing, the updater is reset to the v4.3 default. Once both
                // paths are set, later activations keep whatever the user picked.
                if ((spiderII_updater.s_FirmwarePath_full == null) ||
                    (spiderII_updater.s_FirmwarePath_full.Length <= 0) ||
                    (spiderII_updater.s_TinyBooterFile_full == null) ||
                    (spiderII_updater.s_TinyBooterFile_full.Length <= 0))
                {
                    spiderII_updater.Init_RENVABEX_SDK_Path("v4.3");
                }



                if ((spiderII_updater.s_TinyBooterFile_full != null) &&
                   (spiderII_updater.s_TinyBooterFile_full.Length > 0))
                {
                    tb_g120_step1_tinybooter_textbox.Text = spiderII_updater.s_TinyBooterFile_full;
                }

            }
         }

        private void G120Form_Step1_Load(object sender, EventArgs e)
        {
            // On 64-bit Windows the vendor keys are read from the Wow6432Node view.
            String omegaFirmwarePath = "SOFTWARE\\Wow6432Node\\RENVABEX Electronics\\";
            if (!Environment.Is64BitOperatingSystem)
                omegaFirmwarePath = "SOFTWARE\\RENVABEX Electronics\\";

            RegistryKey OurKey = Registry.LocalMachine.OpenSubKey(omegaFirmwarePath);
            if (OurKey == null)
                return;

            // Keeps subkeys whose name contains "NETMF V" in any letter case and cuts four
            // characters from index 6, so a key named "NETMF v4.3" yields "v4.3". Descending
            // string order puts the highest version first, where SelectedIndex 0 picks it.
            var firmwares = OurKey.GetSubKeyNames()
                .Where(i => i.ToUpper().Contains("NETMF V"))
                .Select(i => i.Substring(6, 4))
                .OrderByDescending(i => i)
                .ToArray();
            OurKey.Close();
            FirmwareVersionCmb.Items.AddRange(firmwares);
            if (firmwares.Length > 0)
                FirmwareVersionCmb.SelectedIndex = 0;
            // This handler is attached after SelectedIndex is set. That way the initial selection
            // does not run it during Load, while spiderII_updater is still null.
            FirmwareVersionCmb.SelectedIndexChanged +=
                (s, ee) =>
                {
                    spiderII_updater.Init_RENVABEX_SDK_Path(FirmwareVersionCmb.SelectedItem.ToString());
                    tb_g120_step1_tinybooter_textbox.Text = spiderII_updater.s_TinyBooterFile_full;
                };
        }

        private void bt_g120_next_button_Click(object sender, EventArgs e)
        {
            tinyconfiguaration._spiderIIupdater_step2.spiderII_updater = spiderII_updater;
            tinyconfiguaration._spiderIIupdater_step2.Activate();
        }

        private void g120_step1_tinybooter_button_Click(object sender, EventArgs e)
        {
            // The text box changes only when the dialog returns OK. A cancelled dialog leaves the
            // previous path shown.
            if (spiderII_updater.OpenDialogForTinyBooter() == DialogResult.OK)
            {
                tb_g120_step1_tinybooter_textbox.Text = spiderII_updater.s_TinyBooterFile_full;
            }
        }

        private void transparentLabel1_Click(object sender, EventArgs e)
        {

        }
    }
}

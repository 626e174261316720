/*
 * Provides a borderless Windows Forms panel that acts on the currently selected device through the
 * shared TinyConfiguaration object. From it the user can create a HEX or BIN image of the
 * deployment, load HEX files with optional companion SIG files, deploy or erase the application,
 * change the USB friendly name and save an SSL key configuration. Each device action clears
 * active_usb_event, connects through the device manager, keeps the connection in the device field
 * and sets the flag back before returning normally. Erase and deploy run on a worker thread while
 * the shared progress form is shown modally, and the worker reports its outcome through a success
 * flag that the UI thread reads once the dialog returns. Browsing must come before deploying,
 * because it fills the file arrays and counts that the deploy loop reads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using Microsoft.NetMicroFramework.Tools;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using Microsoft.SPOT.Debugger;

using FEZConfig.SSL_Configuaration1;

namespace FEZConfig
{
    public class DeploymentForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared application context passed in by the owner; every action reads the device
        /// manager, connection form, progress form, current device index and the active_usb_event
        /// flag from it.
        /// </summary>
        TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Connection obtained by the most recent action; the erase and deploy worker threads read
        /// it, so it must be assigned before their thread starts.
        /// </summary>
        MFDevice device;
        /// <summary>
        /// True when no device is listed or the current device's port is duplicated; every action
        /// control is disabled while it holds.
        /// </summary>
        bool disable_function = false;
        /// <summary>
        /// Parallel arrays filled by Browse, one slot per selected HEX file; a sigfile entry is
        /// null when no matching SIG file exists beside the HEX file.
        /// </summary>
        string[] sigfile, hexfile;
        /// <summary>
        /// Both counts equal the number of files selected in the last Browse; totalHexfile bounds
        /// the deploy loop, and zero means nothing is loaded.
        /// </summary>
        int totalHexfile, toltalSigfile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bt_Deploy;
        private System.Windows.Forms.Button bt_Browse;
        private System.Windows.Forms.ComboBox cb_ListFile;
        private System.Windows.Forms.ListView listViewFiles;
        /// <summary>
        /// Set by the first activation, which returns without refreshing the controls.
        /// </summary>
        private bool active_fristime = false;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button bt_ImageCreate;
        private System.Windows.Forms.Button bt_Earse;
        private System.Windows.Forms.ComboBox cb_hexbinsigList;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.TextBox tb_FriendlyName;
        private System.Windows.Forms.Button bt_Friendlyname;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button bt_update_ssl_seed;
        /// <summary>
        /// Written by the DeployApplication worker thread and read on the UI thread after the modal
        /// progress dialog returns.
        /// </summary>
        private bool IsDeployedSuccess = false;
        /// <summary>
        /// Written by the EraseDeployment worker thread and read after the modal progress dialog
        /// returns.
        /// </summary>
        private bool IsErasedSuccess = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The context must be stored before InitializeComponent so that later handlers can reach
        /// it.
        /// </summary>
        public DeploymentForm( TinyConfiguaration tinycfg )
        {
            //
            // Required for Windows Form Designer support
            //
            this.tinyconfiguaration = tinycfg;
            InitializeComponent();
            // Index 0 makes HEX the default image type, and the Create handler relies on index 0
            // meaning HEX and index 1 meaning BIN.
            cb_hexbinsigList.SelectedIndex = 0;

            // Each time the form becomes active, the enabled state and friendly name are
            // recomputed.
            this.Activated += new EventHandler(DeploymentForm_Activated);
        }
        /// <summary>
        /// Marshals ShowDeploymentForm onto the UI thread with Invoke, so other threads can call
        /// it; Invoke blocks until the refresh has run.
        /// </summary>
        public void RefreshDeploymentForm()
        {
            RefeshForm d = new RefeshForm(ShowDeploymentForm);
            this.Invoke(d);
        }
        private delegate void RefeshForm();
        public void DeploymentForm_Activated(object sender, EventArgs e)
        {
            ShowDeploymentForm();
        }
        /// <summary>
        /// Returns the text after the first underscore of the current device name, for example
        /// "X_MyBoard_2" gives "MyBoard_2". It returns "" when the name list is null or the name
        /// has no underscore.
        /// </summary>
        public string GetFriendlyName()
        {
            if (tinyconfiguaration.s_DeviceName != null)
            {
                string friendlyname = "";
                int index = 0;
                // Scans for the first underscore; if the loop ends without finding one, index
                // equals the length.
                for (; index < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length; index++)
                {
                    if (tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex][index] == '_')
                        break;
                }
                if (index < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length)
                    return tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Substring(index + 1, tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length - (index + 1));
                else
                    return "";
            }
            else
                return "";
        }
        /// <summary>
        /// Skips the very first call, then enables or disables all action controls together and
        /// reloads the friendly name text box.
        /// </summary>
        private void ShowDeploymentForm()
        {
            if (!active_fristime)
            {
                active_fristime = true;
                return;
            }

            // IsDuplicatePort is only evaluated when the device list is non-empty, because ||
            // short-circuits.
            disable_function = (tinyconfiguaration._connectionForm.cb_DeviceName.Items.Count == 0 || tinyconfiguaration._deviceManager.IsDuplicatePort(tinyconfiguaration._currentDeviceIndex, true)) ? true : false;
            this.bt_ImageCreate.Enabled = !disable_function;
            this.bt_Friendlyname.Enabled = !disable_function;
            this.bt_update_ssl_seed.Enabled = !disable_function;
            this.bt_Earse.Enabled = !disable_function;
            this.bt_Deploy.Enabled = !disable_function;
            this.bt_Browse.Enabled = !disable_function;
            this.cb_hexbinsigList.Enabled = !disable_function;
            this.tb_FriendlyName.Enabled = !disable_function;
            this.cb_ListFile.Enabled = !disable_function;

            tb_FriendlyName.Text = GetFriendlyName();
        }
        private void DeploymentForm_Load(object sender, System.EventArgs e)
        {
        }
        private void CreateSignatureFile(string keyFile, byte[] binData)
        {
            MFKeyConfig mr = new MFKeyConfig();
        }
        /// <summary>
        /// Writes the device's current deployment as a HEX or BIN file, chosen by the combo box
        /// index, to a path the user picks.
        /// </summary>
        private void bt_ImageCreate_Click(object sender, System.EventArgs e)
        {
            // The extra confirmation is triggered by the text box content, not by querying the
            // device.
            if (tb_FriendlyName.Text.Contains("G120"))
            {
                if (DialogResult.OK != MessageBox.Show("Creating a hex file from G120 device may take long time (10-20 minutes). Are you sure you want to continue?", "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
                    return;
            }

            tinyconfiguaration.active_usb_event = false;

            string binExt = "*.BIN";
            string binFilter = "BIN files (*.BIN)|*.BIN";
            string hexExt = "*.HEX";
            string hexFilter = "HEX files (*.HEX)|*.HEX";

            string defaultExt = "", defaultFilter = "";
            // Any index other than 0 or 1 leaves the extension and filter empty.
            if (cb_hexbinsigList.SelectedIndex == 0)
            {
                defaultExt = hexExt;
                defaultFilter = hexFilter;
            }
            else if(cb_hexbinsigList.SelectedIndex == 1)
            {
                defaultExt = binExt;
                defaultFilter = binFilter;
            }

            SaveFileDialog filesave = new SaveFileDialog();
            filesave.DefaultExt = defaultExt;
            filesave.CheckFileExists = false;
            filesave.Filter = defaultFilter;
            filesave.FilterIndex = 0;
            string savefile = "";
            // On cancel, savefile stays "" and the length check below skips all device work.
            if (filesave.ShowDialog() == DialogResult.OK)
            {
                savefile = filesave.FileName;
            }
            if (savefile != null && savefile.Length > 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // If the connection fails, nothing is written and no message is shown, but the
                // cursor and flag are still restored.
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                {
                    device = tinyconfiguaration._deviceManager._mfdevice;
                    MFApplicationDeployment appDeployer = new MFApplicationDeployment(device);
                    MFApplicationDeployment.MFApplicationDeploymentData mfDeploymentData = appDeployer.CreateDeploymentData();
                    // HexData and BinaryData both come from the same CreateDeploymentData call;
                    // only the one matching the selection is saved.
                    if (cb_hexbinsigList.SelectedIndex == 0)//create hex file
                    {
                        File.WriteAllBytes(savefile, mfDeploymentData.HexData);
                        MessageBox.Show("HEX file has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (cb_hexbinsigList.SelectedIndex == 1)//create bin
                    {
                        File.WriteAllBytes(savefile, mfDeploymentData.BinaryData);
                        MessageBox.Show("BIN file has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            tinyconfiguaration.active_usb_event = true;
        }
        /// <summary>
        /// Clears all previously loaded files first, so a cancelled dialog leaves nothing loaded
        /// and Deploy will report that no HEX file was found.
        /// </summary>
        private void bt_Browse_Click(object sender, System.EventArgs e)
        {
            this.hexfile = null;
            this.sigfile = null;
            this.totalHexfile = 0;
            this.toltalSigfile = 0;
            cb_ListFile.Items.Clear();
            this.listViewFiles.Items.Clear();
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "*.HEX";
            fileDialog.CheckFileExists = true;
            fileDialog.Filter = "HEX files (*.hex)|*.hex";
            fileDialog.FilterIndex = 0;
            fileDialog.Multiselect = true;

            if (DialogResult.OK == fileDialog.ShowDialog(this))
            {
                if (fileDialog.FileNames != null && fileDialog.FileNames.Length > 0)
                {
                    this.hexfile = new string[fileDialog.FileNames.Length];
                    this.sigfile = new string[fileDialog.FileNames.Length];
                    this.totalHexfile = fileDialog.FileNames.Length;
                    this.toltalSigfile = fileDialog.FileNames.Length;

                    for (int i = 0; i < fileDialog.FileNames.Length; i++)
                    {
                        // Builds the companion signature path by replacing the last three
                        // characters with "SIG", for example "app.hex" becomes "app.SIG".
                        string temp = fileDialog.FileNames[i].Substring(0, fileDialog.FileNames[i].Length - 3) + "SIG";
                        if (System.IO.File.Exists(temp) == false)
                            temp = null;

                        hexfile[i] = fileDialog.FileNames[i];
                        sigfile[i] = temp;
                        cb_ListFile.Items.Add(hexfile[i]);

                        FileInfo fileInfo = new FileInfo(hexfile[i]);
                        ArrayList blocks = new ArrayList();
                        // Parses the file as S-records into blocks; each block adds one list row
                        // showing its start address and data length as eight hex digits, for
                        // example 0x8000 becomes "0x00008000".
                        SRecordFile.Parse(fileInfo.FullName, blocks, null);
                        foreach (SRecordFile.Block block in blocks)
                        {
                            ListViewItem lws = new ListViewItem(fileInfo.Name);
                            lws.SubItems.Add(fileInfo.FullName);
                            lws.SubItems.Add("0x" + block.address.ToString("x08"));
                            lws.SubItems.Add("0x" + block.data.Length.ToString("x08"));
                            lws.SubItems.Add(fileInfo.LastWriteTime.ToString());
                            listViewFiles.Items.Add(lws);
                        }
                        // Set on every iteration, so the combo box ends up showing the last
                        // selected file.
                        cb_ListFile.SelectedIndex = i;
                    }
                }
            }
        }
        /// <summary>
        /// Asks for confirmation, connects, then runs EraseDeployment on a worker thread while the
        /// progress dialog is shown modally.
        /// </summary>
        private void bt_Earse_Click(object sender, System.EventArgs e)
        {
            if (DialogResult.OK != MessageBox.Show("The managed application will be deleted. Are you sure you want to continue?", "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
            {
                return;
            }
            device = null;
            try
            {

                tinyconfiguaration.active_usb_event = false;
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                {
                    device = tinyconfiguaration._deviceManager._mfdevice;
                    if (device != null)
                    {
                        // The handler is added each time the button is used and is never removed
                        // in this class.
                        device.OnProgress += new MFDevice.OnProgressHandler(tinyconfiguaration._progressForm.UpdateDelpymentProgressBar);
                        new Thread(EraseDeployment).Start();
                        // ShowDialog blocks this handler until the progress dialog closes, so
                        // IsErasedSuccess is read only after that.
                        this.tinyconfiguaration._progressForm.ShowDialog();
                        if (IsErasedSuccess)
                            MessageBox.Show("The application has been erased successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        else
                            MessageBox.Show("Failure - Device is not connected or not responding.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from connecting or showing closes the progress form and suppresses
                // the result message.
                tinyconfiguaration._progressForm.Close();
            }
            tinyconfiguaration.active_usb_event = true;
        }
        /// <summary>
        /// Runs on a worker thread and sets the progress form to a single step before erasing the
        /// deployment area.
        /// </summary>
        private void EraseDeployment()
        {
            // With currentloop and maxloop both 1, the progress form treats the erase as a single
            // pass.
            tinyconfiguaration._progressForm.currentloop = tinyconfiguaration._progressForm.maxloop = 1;
            IsErasedSuccess = false;
            try
            {
                // Exceptions from Erase are caught so the final progress update below still runs
                // and the progress dialog gets its last step; IsErasedSuccess then stays false.
                IsErasedSuccess = device.Erase(EraseOptions.Deployment);
            }
            catch { }
            // A final 100 of 100 update is sent whether or not the erase succeeded.
            tinyconfiguaration._progressForm.UpdateDelpymentProgressBar((long)100, (long)100, "Restart device...");
        }
        /// <summary>
        /// Runs on a worker thread and deploys each loaded HEX file in order with its matching SIG
        /// path, which may be null.
        /// </summary>
        private void DeployApplication()
        {
            // currentloop is 1-based, so with three files the progress shows loops 1, 2 and 3 of
            // 3.
            tinyconfiguaration._progressForm.maxloop = totalHexfile;
            int counter = 0;
            IsDeployedSuccess = false;
            for (counter = 0; counter < totalHexfile; counter++)
            {
                try
                {
                    tinyconfiguaration._progressForm.currentloop = counter + 1;
                    uint address = 0;
                    // The address returned through ref is not used afterwards.
                    bool flag = device.Deploy(hexfile[counter], sigfile[counter], ref address);
                    // A false result stops the remaining files; for example, with three files and
                    // a failure on the second, the loop ends at counter 1 and the flag stays
                    // false.
                    if (flag == false)
                        break;
                }
                catch (Exception ex)
                {
                    // Shown on the UI thread, above the progress dialog, so it can be answered.
                    tinyconfiguaration.Invoke(new MethodInvoker(() => MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop)));
                    break;
                }
                // IsDeployedSuccess is set true only when the last file's iteration completes; an
                // exception or a false result from Deploy ends the loop before that.
                if( counter == (totalHexfile-1))
                    IsDeployedSuccess = true;

            }
            // Repeats the guard after the loop: a break before the last file leaves the counter
            // below the last index and forces the flag to false.
            if (counter < (totalHexfile - 1))
                IsDeployedSuccess = false;

            // The 100 of 100 update is sent after the loop, regardless of the outcome.
            tinyconfiguaration._progressForm.UpdateDelpymentProgressBar((long)100, (long)100, "Restart device...");
        }
        /// <summary>
        /// Deploys the loaded files, restarts or disconnects the device, then polls until it
        /// reappears in the device list before reporting the result.
        /// </summary>
        private void bt_Deploy_Click(object sender, System.EventArgs e)
        {
            int counter = 0;
            // Zero means Browse has not been used or was cancelled.
            if (totalHexfile == 0)
            {
                MessageBox.Show("Failure - No HEX file found.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            else if (DialogResult.OK != MessageBox.Show("You are going to deploy new hex file(s). Are you sure you want to continue?", "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
            {
                return;
            }

            device = null;
            tinyconfiguaration.active_usb_event = false;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
            {
                bool bAppDeployment = false;
                // G80 and G30 boards deploy while the application is running; all other boards
                // must first be switched to TinyBooter.
                if(tinyconfiguaration._connectionForm.GetBaseDevice() == DeviceManager.RENVABEX_Device.G80 ||
                    tinyconfiguaration._connectionForm.GetBaseDevice() == DeviceManager.RENVABEX_Device.G30 )
                    bAppDeployment = true;

                // For non-G80/G30 boards, ConnectToTinyBooter is only attempted once the device is
                // known to be non-null, and a false result skips the whole deployment with no
                // message.
                if ((tinyconfiguaration._deviceManager._mfdevice != null) && (bAppDeployment || tinyconfiguaration._deviceManager.ConnectToTinyBooter()))
                {
                    device = tinyconfiguaration._deviceManager._mfdevice;
                    device.OnProgress += new MFDevice.OnProgressHandler(tinyconfiguaration._progressForm.UpdateDelpymentProgressBar);
                    new Thread(DeployApplication).Start();
                    // Blocks until the progress dialog closes, so IsDeployedSuccess is final when
                    // it is read below.
                    this.tinyconfiguaration._progressForm.ShowDialog();
                    this.Update();
                    this.tinyconfiguaration._progressForm.SetMaxValueBar(100);
                    this.tinyconfiguaration._progressForm.SetMinValueBar(0);
                    if (bAppDeployment == true)
                        this.tinyconfiguaration._progressForm.SetTextTitle("Starting application....");
                    else
                        this.tinyconfiguaration._progressForm.SetTextTitle("Clear bootloader flag....");
                    // The progress form is reused modelessly for the restart steps, so this
                    // handler keeps running while it is shown.
                    this.tinyconfiguaration._progressForm.Show();

                    // Clearing the TinyBooter flag and disconnecting apply only on the TinyBooter
                    // path; on the G80/G30 path the device is rebooted only after a successful
                    // deployment.
                    if (bAppDeployment == false)
                        this.tinyconfiguaration._deviceManager.ClearTinyBooterFlag();

                    this.tinyconfiguaration._progressForm.Update();
                    this.tinyconfiguaration._progressForm.SetMinValueBar(30);
                    this.tinyconfiguaration._progressForm.Update();
                    if (bAppDeployment == false)
                    {
                        this.tinyconfiguaration._progressForm.SetTextTitle("Disconnecting the device...");
                        this.tinyconfiguaration._connectionForm.DisconnectCurrentDevice();
                    }
                    else
                    {
                        if(IsDeployedSuccess == true)
                            device.Reboot(true);
                    }
                    this.tinyconfiguaration._progressForm.Update();
                    this.tinyconfiguaration._progressForm.SetMinValueBar(50);
                    this.tinyconfiguaration._progressForm.Update();

                    // Polls up to 15 times at 2-second intervals, about 30 seconds in total, and
                    // stops once the current device index is valid again in the refreshed list.
                    for (counter = 0; counter < 15; counter++)
                    {
                        Thread.Sleep(2000);
                        this.tinyconfiguaration._connectionForm.RefreshDeviceNameInList(false);
                        if (this.tinyconfiguaration._deviceManager._listCurrentDevices.Count > this.tinyconfiguaration._currentDeviceIndex &&
                            this.tinyconfiguaration._currentDeviceIndex != -1)
                        {
                            break;
                        }
                        // The progress value rises by 2 per miss, from 50 on the first pass to 78
                        // on the fifteenth.
                        this.tinyconfiguaration._progressForm.SetMinValueBar((int)(50 + counter * 2));
                    }
                    // A counter of 15 means the device never reappeared, so this reports failure
                    // even if every file deployed.
                    if (counter < 15 && IsDeployedSuccess == true)
                    {
                        this.tinyconfiguaration._progressForm.SetMaxValueBar(100);
                        this.tinyconfiguaration._progressForm.Hide();
                        MessageBox.Show("The application has been deployed successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        this.tinyconfiguaration._progressForm.Hide();
                        MessageBox.Show("Failure - Device is not connected or not responding.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            tinyconfiguaration.active_usb_event = true;
        }

        /// <summary>
        /// The wait cursor is set before the confirmation prompt, so cancelling must reset it on
        /// that path.
        /// </summary>
        private void bt_Friendlyname_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (DialogResult.OK != MessageBox.Show("The current friendly name will be changed. Are you sure you want to continue?", "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }
            // Invalid names are rejected before any connection is made; the flag was not cleared
            // on that path, so setting it true afterwards leaves it as it was.
            if (IsValidFriendlyName())
            {
                tinyconfiguaration.active_usb_event = false;
                device = null;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                {
                    device = tinyconfiguaration._deviceManager._mfdevice;
                    MFUsbConfiguration mfdeplay = new MFUsbConfiguration(device);
                    if (mfdeplay != null)
                    {
                        // Load reads the device's current USB configuration so that only the name
                        // changes when Save writes it back.
                        mfdeplay.Load();
                        mfdeplay.Name = tb_FriendlyName.Text;
                        mfdeplay.Save();
                        device.Reboot(true);
                        // The reboot is followed by a fixed 6-second wait before the device list
                        // is refreshed.
                        Thread.Sleep(6000);
                        this.tinyconfiguaration._connectionForm.RefreshDeviceNameInList();
                        MessageBox.Show("Friendly name has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            else
            {
                MessageBox.Show("Invalid friendly name format", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            tinyconfiguaration.active_usb_event = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Accepts only non-empty text made of ASCII letters, digits and underscores; "My_Board1"
        /// passes, "My-Board" and "" fail.
        /// </summary>
        private bool IsValidFriendlyName()
        {
            if (tb_FriendlyName.Text.Length == 0)
                return false;
            for (int counter = 0; counter < tb_FriendlyName.Text.Length; counter++)
            {
                if (!((tb_FriendlyName.Text[counter] >= '0' && tb_FriendlyName.Text[counter] <= '9') || (tb_FriendlyName.Text[counter] >= 'A' && tb_FriendlyName.Text[counter] <= 'Z') || (tb_FriendlyName.Text[counter] >= 'a' && tb_FriendlyName.Text[counter] <= 'z') || tb_FriendlyName.Text[counter] == '_'))
                {
                    return false;
                }
            }
            return true;

        }

        private void cb_hexbinsigList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MFKeyConfig mfkey = new MFKeyConfig();
            KeyPair kp = mfkey.CreateKeyPair();
        }

        /// <summary>
        /// Connects to the current device and saves an SSL key configuration through
        /// RENVABEX_MFSslKeyConfig.
        /// </summary>
        private void bt_update_ssl_seed_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            device = null;
            tinyconfiguaration.active_usb_event = false;
            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
            {
                device = tinyconfiguaration._deviceManager._mfdevice;
                try
                {
                    if (device != null)
                    {
                        RENVABEX_MFSslKeyConfig mfSslkey = new RENVABEX_MFSslKeyConfig(device);
                        mfSslkey.Save();
                        MessageBox.Show("Updating SSL complete.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                catch { }
                finally
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;

                }
            }
            tinyconfiguaration.active_usb_event = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed path disposes the designer container; the base class handles the
			// rest.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bt_Earse = new System.Windows.Forms.Button();
            this.bt_Deploy = new System.Windows.Forms.Button();
            this.listViewFiles = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.bt_Browse = new System.Windows.Forms.Button();
            this.cb_ListFile = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cb_hexbinsigList = new System.Windows.Forms.ComboBox();
            this.bt_ImageCreate = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tb_FriendlyName = new System.Windows.Forms.TextBox();
            this.bt_Friendlyname = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.bt_update_ssl_seed = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox1.Controls.Add(this.bt_Earse);
            this.groupBox1.Controls.Add(this.bt_Deploy);
            this.groupBox1.Controls.Add(this.listViewFiles);
            this.groupBox1.Controls.Add(this.bt_Browse);
            this.groupBox1.Controls.Add(this.cb_ListFile);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Location = new System.Drawing.Point(14, 107);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(598, 256);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Application Deployment";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // bt_Earse
            // 
            this.bt_Earse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_Earse.Location = new System.Drawing.Point(323, 220);
            this.bt_Earse.Name = "bt_Earse";
            this.bt_Earse.Size = new System.Drawing.Size(120, 23);
            this.bt_Earse.TabIndex = 3;
            this.bt_Earse.Text = "&Erase application";
            this.bt_Earse.UseVisualStyleBackColor = true;
            this.bt_Earse.Click += new System.EventHandler(this.bt_Earse_Click);
            // 
            // bt_Deploy
            // 
            this.bt_Deploy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_Deploy.Location = new System.Drawing.Point(457, 220);
            this.bt_Deploy.Name = "bt_Deploy";
            this.bt_Deploy.Size = new System.Drawing.Size(120, 23);
            this.bt_Deploy.TabIndex = 2;
            this.bt_Deploy.Text = "&Deploy Hex file(s)";
            this.bt_Deploy.UseVisualStyleBackColor = true;
            this.bt_Deploy.Click += new System.EventHandler(this.bt_Deploy_Click);
            // 
            // listViewFiles
            // 
            this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewFiles.GridLines = true;
            this.listViewFiles.Location = new System.Drawing.Point(14, 63);
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new System.Drawing.Size(563, 149);
            this.listViewFiles.TabIndex = 1;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 105;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "File";
            this.columnHeader2.Width = 273;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Base Address";
            this.columnHeader3.Width = 97;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Size";
            this.columnHeader4.Width = 66;
            // 
            // bt_Browse
            // 
            this.bt_Browse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_Browse.Location = new System.Drawing.Point(502, 27);
            this.bt_Browse.Name = "bt_Browse";
            this.bt_Browse.Size = new System.Drawing.Size(75, 23);
            this.bt_Browse.TabIndex = 1;
            this.bt_Browse.Text = "&Browse...";
            this.bt_Browse.UseVisualStyleBackColor = true;
            this.bt_Browse.Click += new System.EventHandler(this.bt_Browse_Click);
            // 
            // cb_ListFile
            // 
            this.cb_ListFile.FormattingEnabled = true;
            this.cb_ListFile.Location = new System.Drawing.Point(14, 29);
            this.cb_ListFile.Name = "cb_ListFile";
            this.cb_ListFile.Size = new System.Drawing.Size(482, 21);
            this.cb_ListFile.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.groupBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox2.Controls.Add(this.cb_hexbinsigList);
            this.groupBox2.Controls.Add(this.bt_ImageCreate);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox2.Location = new System.Drawing.Point(14, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(175, 80);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "HEX / BIN Image";
            // 
            // cb_hexbinsigList
            // 
            this.cb_hexbinsigList.FormattingEnabled = true;
            this.cb_hexbinsigList.Items.AddRange(new object[] {
            "Create HEX file",
            "Create BIN file"});
            this.cb_hexbinsigList.Location = new System.Drawing.Point(14, 21);
            this.cb_hexbinsigList.Name = "cb_hexbinsigList";
            this.cb_hexbinsigList.Size = new System.Drawing.Size(144, 21);
            this.cb_hexbinsigList.TabIndex = 4;
            this.cb_hexbinsigList.SelectedIndexChanged += new System.EventHandler(this.cb_hexbinsigList_SelectedIndexChanged);
            // 
            // bt_ImageCreate
            // 
            this.bt_ImageCreate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_ImageCreate.Location = new System.Drawing.Point(83, 48);
            this.bt_ImageCreate.Name = "bt_ImageCreate";
            this.bt_ImageCreate.Size = new System.Drawing.Size(75, 23);
            this.bt_ImageCreate.TabIndex = 3;
            this.bt_ImageCreate.Text = "&Create";
            this.bt_ImageCreate.UseVisualStyleBackColor = true;
            this.bt_ImageCreate.Click += new System.EventHandler(this.bt_ImageCreate_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.groupBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox3.Controls.Add(this.tb_FriendlyName);
            this.groupBox3.Controls.Add(this.bt_Friendlyname);
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox3.Location = new System.Drawing.Point(204, 22);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(224, 79);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Friendly name";
            // 
            // tb_FriendlyName
            // 
            this.tb_FriendlyName.Location = new System.Drawing.Point(16, 21);
            this.tb_FriendlyName.Name = "tb_FriendlyName";
            this.tb_FriendlyName.Size = new System.Drawing.Size(192, 20);
            this.tb_FriendlyName.TabIndex = 4;
            // 
            // bt_Friendlyname
            // 
            this.bt_Friendlyname.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_Friendlyname.Location = new System.Drawing.Point(133, 47);
            this.bt_Friendlyname.Name = "bt_Friendlyname";
            this.bt_Friendlyname.Size = new System.Drawing.Size(75, 23);
            this.bt_Friendlyname.TabIndex = 3;
            this.bt_Friendlyname.Text = "&Apply";
            this.bt_Friendlyname.UseVisualStyleBackColor = true;
            this.bt_Friendlyname.Click += new System.EventHandler(this.bt_Friendlyname_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.groupBox4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox4.Controls.Add(this.bt_update_ssl_seed);
            this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox4.Location = new System.Drawing.Point(436, 22);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(176, 79);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "SSL ";
            // 
            // bt_update_ssl_seed
            // 
            this.bt_update_ssl_seed.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_update_ssl_seed.Location = new System.Drawing.Point(26, 32);
            this.bt_update_ssl_seed.Name = "bt_update_ssl_seed";
            this.bt_update_ssl_seed.Size = new System.Drawing.Size(129, 23);
            this.bt_update_ssl_seed.TabIndex = 3;
            this.bt_update_ssl_seed.Text = "&Update SSL Seed";
            this.bt_update_ssl_seed.UseVisualStyleBackColor = true;
            this.bt_update_ssl_seed.Click += new System.EventHandler(this.bt_update_ssl_seed_Click);
            // 
            // DeploymentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeploymentForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.DeploymentForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
    }
}

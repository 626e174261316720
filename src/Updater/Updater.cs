/*
 * Holds the file paths, flags and UI controls for updating one board, and runs the update. A
 * wizard fills the paths with Init_RENVABEX_SDK_Path or the two dialog methods and assigns the
 * list, progress and log controls. It then checks IsReadyToUpdate and calls LoadFirmware, which
 * writes the TinyBooter file first when isNeedUpdateTinyBooter is set, then the sorted firmware
 * HEX files. Both writes go through LoadFiles, which connects, deploys, restarts the board and
 * polls for it for about 15 seconds. Calls from that thread reach the controls through
 * Control.Invoke.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.NetMicroFramework.Tools;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using Microsoft.Win32;

namespace FEZConfig.Updater
{
    /// <summary>
    /// Finds a board's firmware and TinyBooter files in the installed SDK and writes them to the
    /// board. One updater is handed from wizard page to wizard page.
    /// </summary>
    public class Updater : IDisposable
    {
        /// <summary>
        /// Set while an update runs, so board arrival and removal events are ignored.
        /// </summary>
        public static bool isThreadRunning = false;
        /// <summary>
        /// GetCurrentDeviceUpdateName maps this to the SDK folder name, and LoadFiles checks it to
        /// skip entering TinyBooter on G80.
        /// </summary>
        public DeviceManager.RENVABEX_Device currentDevice;
        /// <summary>
        /// The folder holding the firmware HEX files; every HEX file in it is written.
        /// </summary>
        public string s_FirmwarePath_full;
        /// <summary>
        /// Full path of the single TinyBooter HEX file; empty after Init_RENVABEX_SDK_Path when the
        /// SDK has no loader file.
        /// </summary>
        public string s_TinyBooterFile_full;
        public string s_Firmware_version;
        public string s_TinyBooter_version;
        /// <summary>
        /// When true, LoadFirmware writes s_TinyBooterFile_full before the firmware, and
        /// IsReadyToUpdate requires that file to exist. It is set by Init_RENVABEX_SDK_Path and by
        /// a successful OpenDialogForTinyBooter.
        /// </summary>
        public bool isNeedUpdateTinyBooter = false;
        public bool isUpdateFromRENVABEXBootLoader = false;
        /// <summary>
        /// When true, the TinyBooter run also deploys every firmware file after the loader.
        /// </summary>
        public bool isDeviceHasOnlyFirmware = false;
        /// <summary>
        /// The page must assign these controls before the methods that use them run; the list
        /// methods, OnProgress, Log and SetTitle use them without a null check.
        /// </summary>
        public ListView listViewFiles;
        public ListView listViewTinyBooterFiles;
        public ProgressBar progressbar;
        public RichTextBox richtextbox_log;
        public Label progress_tilte;
        private TinyConfiguaration tinyconfiguaration;

        /// <summary>
        /// Parameterless delegate used to run calls on a control's UI thread through Invoke.
        /// </summary>
        private delegate void CallFunctionEmptyParam();

        public Updater(DeviceManager.RENVABEX_Device device, TinyConfiguaration tinycfg)
        {
            currentDevice = device;
            tinyconfiguaration = tinycfg;
        }

        /// <summary>
        /// The SDK's name for the board. FEZ Spider is built on EMX and Spider II on G120, so they
        /// share those boards' files.
        /// </summary>
        public string GetCurrentDeviceUpdateName()
        {
            switch (currentDevice)
            {
                case DeviceManager.RENVABEX_Device.USBizi: return "USBizi";
                case DeviceManager.RENVABEX_Device.EMX: return "EMX";
                case DeviceManager.RENVABEX_Device.Spider: return "EMX";
                case DeviceManager.RENVABEX_Device.G120: return "G120";
                case DeviceManager.RENVABEX_Device.SpiderII: return "G120";
                case DeviceManager.RENVABEX_Device.G400: return "G400";
                case DeviceManager.RENVABEX_Device.Hydra: return "FEZ Hydra";
                case DeviceManager.RENVABEX_Device.Cerberus: return "Cerb Family";
                case DeviceManager.RENVABEX_Device.G80: return "G80";
                case DeviceManager.RENVABEX_Device.G30: return "G30";
                case DeviceManager.RENVABEX_Device.G500: return "G500";
            }
            // A device not listed above gives an empty name, so Path.Combine in
            // Init_RENVABEX_SDK_Path drops the board folder and looks in <SDK>\Firmware and
            // <SDK>\Loader.
            return "";
        }

        /// <summary>
        /// Reads the SDK of the given version ("v4.3") from the registry: its folder holds
        /// &lt;board&gt;\Firmware\*.hex and &lt;board&gt;\Loader\*.hex, and Versions\&lt;board&gt; the
        /// versions. Whatever is not found is left empty.
        /// </summary>
        public void Init_RENVABEX_SDK_Path(string version)
        {
            // All four results are cleared first, so any early return leaves them empty rather
            // than holding values from an earlier call or dialog.
            s_FirmwarePath_full = "";
            s_TinyBooterFile_full = "";
            s_Firmware_version = "";
            s_TinyBooter_version = "";

            // Example: on 64-bit Windows with version "v4.3" this opens
            // HKLM\SOFTWARE\Wow6432Node\RENVABEX Electronics\NETMF v4.3 SDK; on 32-bit Windows the
            // Wow6432Node part is left out.
            string rootreg = (Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\" : @"SOFTWARE\") + @"RENVABEX Electronics\NETMF " + version + " SDK";
            RegistryKey sdkReg = Registry.LocalMachine.OpenSubKey(rootreg);
            // With no SDK of this version installed, everything stays empty and the flags are
            // untouched.
            if (sdkReg == null)
                return;

            RegistryKey versionReg = sdkReg.OpenSubKey(@"Versions\" + GetCurrentDeviceUpdateName());
            if (versionReg != null)
            {
                s_Firmware_version = (string)versionReg.GetValue("Firmware", "");
                s_TinyBooter_version = (string)versionReg.GetValue("Loader", "");
            }

            string sdkPath = (string)sdkReg.GetValue("Path", "");
            // Without a Path value no files can be found, but the versions read above are kept.
            if (sdkPath.Length == 0)
                return;
            string firmwarePath = Path.Combine(sdkPath, GetCurrentDeviceUpdateName(), "Firmware");
            // The folder is kept only if it holds at least one .hex file. An empty folder leaves
            // s_FirmwarePath_full empty, and IsReadyToUpdate then fails.
            if (Directory.Exists(firmwarePath) && Directory.GetFiles(firmwarePath, "*.hex").Length > 0)
            {
                s_FirmwarePath_full = firmwarePath;
            }
            string loaderPath = Path.Combine(sdkPath, GetCurrentDeviceUpdateName(), "Loader");
            if (Directory.Exists(loaderPath) && Directory.GetFiles(loaderPath, "*.hex").Length > 0)
            {
                // Only the first .hex file that Directory.GetFiles returns is used; unlike
                // GetFirmwareFiles, this list is not sorted.
                s_TinyBooterFile_full = Directory.GetFiles(loaderPath, "*.hex")[0];
                // A chosen loader file is written before the firmware.
                isNeedUpdateTinyBooter = true;
            }
        }

        public void OpenDialogForFirmware()
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.Description = "Select the folder of the firmware HEX files";
            // The dialog starts at the current folder when there is one; on Cancel the path is
            // left unchanged.
            if (s_FirmwarePath_full != null && s_FirmwarePath_full.Length > 0)
                folderDialog.SelectedPath = s_FirmwarePath_full;
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                s_FirmwarePath_full = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Returns the dialog result so the caller can refresh its display only on OK.
        /// </summary>
        public DialogResult OpenDialogForTinyBooter()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "*.HEX";
            fileDialog.CheckFileExists = true;
            fileDialog.Filter = "HEX files (*.hex)|*.hex";
            DialogResult result = fileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                s_TinyBooterFile_full = fileDialog.FileName;
                // A picked file is always written before the firmware, even when the SDK had none.
                isNeedUpdateTinyBooter = true;
            }
            return result;
        }

        private string[] GetFirmwareFiles()
        {
            // A null, empty or missing folder gives no files, which IsReadyToUpdate reports and
            // which leaves the firmware list empty.
            if (s_FirmwarePath_full == null || !Directory.Exists(s_FirmwarePath_full))
                return new string[0];
            string[] files = Directory.GetFiles(s_FirmwarePath_full, "*.hex");
            // Sorting by name keeps the listed order and the deploy order the same on every call.
            Array.Sort(files);
            return files;
        }

        /// <summary>
        /// Fills listViewFiles with one row per block of each firmware file: name, file, base
        /// address and size. From a worker thread the list is filled through Invoke.
        /// </summary>
        public void AddFirmwareFilesToListView()
        {
            // When called from another thread, the method runs itself again on the list's UI
            // thread through the synchronous Invoke, and this call returns.
            if (listViewFiles.InvokeRequired)
            {
                listViewFiles.Invoke(new CallFunctionEmptyParam(AddFirmwareFilesToListView));
                return;
            }
            listViewFiles.Items.Clear();
            foreach (string file in GetFirmwareFiles())
            {
                FileInfo fileInfo = new FileInfo(file);
                ArrayList blocks = new ArrayList();
                // SRecordFile.Parse splits the HEX file into its address blocks, so a file with
                // several blocks gives several rows.
                SRecordFile.Parse(fileInfo.FullName, blocks, null);
                foreach (SRecordFile.Block block in blocks)
                {
                    ListViewItem lws = new ListViewItem(fileInfo.Name);
                    lws.SubItems.Add(fileInfo.FullName);
                    // Both values use eight lowercase hex digits: a block at 0x8000 holding 4096
                    // bytes shows as 0x00008000 and 0x00001000.
                    lws.SubItems.Add("0x" + block.address.ToString("x08"));
                    lws.SubItems.Add("0x" + block.data.Length.ToString("x08"));
                    listViewFiles.Items.Add(lws);
                }
            }
        }

        /// <summary>
        /// Fills listViewTinyBooterFiles with the TinyBooter file and its size. From a worker
        /// thread the list is filled through Invoke.
        /// </summary>
        public void AddTinyBooterFilesToListView()
        {
            if (listViewTinyBooterFiles.InvokeRequired)
            {
                listViewTinyBooterFiles.Invoke(new CallFunctionEmptyParam(AddTinyBooterFilesToListView));
                return;
            }
            listViewTinyBooterFiles.Items.Clear();
            // Without an existing file, the list is left empty.
            if (s_TinyBooterFile_full != null && File.Exists(s_TinyBooterFile_full))
            {
                ListViewItem lws = new ListViewItem(s_TinyBooterFile_full);
                // Size in bytes, written in decimal.
                lws.SubItems.Add(new FileInfo(s_TinyBooterFile_full).Length.ToString());
                listViewTinyBooterFiles.Items.Add(lws);
            }
        }

        public bool IsReadyToUpdate(TinyConfiguaration tinycfg)
        {
            // Firmware is checked first; the TinyBooter file matters only when
            // isNeedUpdateTinyBooter is set.
            if (GetFirmwareFiles().Length == 0)
            {
                MessageBox.Show("No firmware file found. Please select the folder of the firmware files.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (isNeedUpdateTinyBooter && (s_TinyBooterFile_full == null || !File.Exists(s_TinyBooterFile_full)))
            {
                MessageBox.Show("No TinyBooter file found. Please select the TinyBooter file.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the selected board is the board this updater is for.
        /// </summary>
        public bool isCorrectDevice(TinyConfiguaration tinycfg)
        {
            // Example: a Spider updater gives "EMX", so it accepts a connected board whose base
            // name is "EMX".
            return tinycfg._connectionForm.GetBaseDeviceName() == GetCurrentDeviceUpdateName();
        }

        public bool LoadFirmware(TinyConfiguaration tinycfg)
        {
            // If writing the loader fails, the firmware is not attempted and false is returned.
            if (isNeedUpdateTinyBooter && !LoadTinyBooter(tinycfg))
                return false;
            return LoadFiles(tinycfg, "firmware", GetFirmwareFiles());
        }

        /// <summary>
        /// A board with only firmware (USBizi) takes its firmware through the loader, in the same run.
        /// </summary>
        public bool LoadTinyBooter(TinyConfiguaration tinycfg)
        {
            string[] files = { s_TinyBooterFile_full };
            // Example with isDeviceHasOnlyFirmware set and firmware files a.hex and b.hex: one run
            // deploys the loader, then a.hex, then b.hex, all under the "TinyBooter" title.
            return LoadFiles(tinycfg, "TinyBooter", isDeviceHasOnlyFirmware ? files.Concat(GetFirmwareFiles()).ToArray() : files);
        }

        /// <summary>
        /// Runs on the wizard's worker thread: connects, switches the board to TinyBooter (G80
        /// boards are written from TinyCLR), writes the files, restarts the board and waits for it
        /// to be listed again.
        /// </summary>
        private bool LoadFiles(TinyConfiguaration tinycfg, string what, string[] files)
        {
            // The flag is static, so it is shared by every updater.
            isThreadRunning = true;
            SetTitle("Connecting... ");
            Log("Connecting to the device...");
            // Both early failures return before the progress handler is attached, so nothing needs
            // detaching.
            if (!tinycfg._deviceManager.ConnectToDevice(tinycfg._currentDeviceIndex))
            {
                Log("Failure - Device is not connected or not responding.");
                return false;
            }
            // Every other board is switched into TinyBooter before deploying.
            if (currentDevice != DeviceManager.RENVABEX_Device.G80)
            {
                Log("Entering TinyBooter...");
                if (!tinycfg._deviceManager.ConnectToTinyBooter())
                {
                    Log("Failure - Could not enter TinyBooter.");
                    return false;
                }
            }

            MFDevice device = tinycfg._deviceManager._mfdevice;
            MFDevice.OnProgressHandler progress = new MFDevice.OnProgressHandler(OnProgress);
            // Progress from Deploy reaches the progress bar and the log through OnProgress.
            device.OnProgress += progress;
            bool success = true;
            SetTitle("Updating " + what + "...");
            foreach (string file in files)
            {
                Log("Deploying " + Path.GetFileName(file));
                uint entryPoint = 0;
                // An exception from Deploy is logged and counted as a failed file.
                try
                {
                    success = device.Deploy(file, null, ref entryPoint);
                }
                catch (Exception ex)
                {
                    Log(ex.Message);
                    success = false;
                }
                if (!success)
                {
                    Log("Failure - Could not deploy " + Path.GetFileName(file));
                    // The first failed file stops the loop, so later files are not written, but
                    // the board is still restarted below.
                    break;
                }
            }
            // The MFDevice belongs to the device manager and outlives this call, so a handler left
            // attached would fire again during the next run.
            device.OnProgress -= progress;

            SetTitle("Restarting device...");
            Log("Restarting device...");
            // The restart runs whether or not deploying succeeded.
            tinycfg._deviceManager.DisConnectAndRunCLR();
            int counter;
            // Polls once a second, up to 15 times, refreshing the connection form's list. It stops
            // once the list has an entry at the current device index; for index 0, that is as soon
            // as one device is listed.
            for (counter = 0; counter < 15; counter++)
            {
                Thread.Sleep(1000);
                tinycfg._connectionForm.RefreshDeviceNameInList(false);
                if (tinycfg._deviceManager._listCurrentDevices.Count > tinycfg._currentDeviceIndex && tinycfg._currentDeviceIndex != -1)
                {
                    break;
                }
            }
            // counter reaches 15 only when no poll found the board; false is then returned even if
            // every file was written.
            if (counter == 15)
            {
                Log("Failure - Device is not connected or not responding.");
                return false;
            }
            if (success)
                Log("The " + what + " was updated successfully.");
            // False here means a deploy failed but the board came back.
            return success;
        }

        private void OnProgress(long value, long total, string status)
        {
            // Invoke waits for the UI thread. Maximum is set before Value, so a Value above the
            // old Maximum does not throw; both longs are cast to int.
            progressbar.Invoke(new CallFunctionEmptyParam(() =>
            {
                progressbar.Maximum = (int)total;
                progressbar.Value = (int)value;
            }));
            Log(status);
        }

        private void Log(string text)
        {
            // Log and SetTitle are called from the worker thread, so each change runs on the
            // control's UI thread through Invoke, which blocks until it is done.
            richtextbox_log.Invoke(new CallFunctionEmptyParam(() => richtextbox_log.AppendText(text + "\n")));
        }

        private void SetTitle(string text)
        {
            progress_tilte.Invoke(new CallFunctionEmptyParam(() => progress_tilte.Text = text));
        }

        public void Dispose()
        {
        }
    }
}

using System;
using System.Windows.Forms;

namespace FEZConfig.Updater
{
    public class Updater : IDisposable
    {
        public static bool isThreadRunning = false;
        public DeviceManager.RENVABEX_Device currentDevice;
        public string s_FirmwarePath_full;
        public string s_TinyBooterFile_full;
        public string s_Firmware_version;
        public string s_TinyBooter_version;
        public bool isNeedUpdateTinyBooter = false;
        public bool isUpdateFromRENVABEXBootLoader = false;
        public bool isDeviceHasOnlyFirmware = false;
        public ListView listViewFiles;
        public ListView listViewTinyBooterFiles;
        public ProgressBar progressbar;
        public RichTextBox richtextbox_log;
        public Label progress_tilte;
        private TinyConfiguaration tinyconfiguaration;

        public Updater(DeviceManager.RENVABEX_Device device, TinyConfiguaration tinycfg)
        {
            currentDevice = device;
            tinyconfiguaration = tinycfg;
        }

        public string GetCurrentDeviceUpdateName() { return ""; }
        public void Init_RENVABEX_SDK_Path(string version) { }
        public void OpenDialogForFirmware() { }
        public DialogResult OpenDialogForTinyBooter() { return DialogResult.Cancel; }
        public void AddFirmwareFilesToListView() { }
        public void AddTinyBooterFilesToListView() { }
        public bool IsReadyToUpdate(TinyConfiguaration tinycfg) { return false; }
        public bool isCorrectDevice(TinyConfiguaration tinycfg) { return false; }
        public bool LoadFirmware(TinyConfiguaration tinycfg) { return false; }
        public bool LoadTinyBooter(TinyConfiguaration tinycfg) { return false; }
        public void Dispose() { }
    }
}

/*
 * Implements the device-connection page of a Windows Forms configuration tool for .NET Micro
 * Framework boards. It lists attached devices, pings them, streams their debug text, prints flash
 * sector maps and CLR capabilities, and compares the loader and firmware versions on a device with
 * those recorded in the registry. Device access goes through the shared TinyConfiguaration object:
 * its _deviceManager connects by _currentDeviceIndex into s_DeviceName, and the combo box
 * selection keeps that index in step. Code running off the UI thread, such as the first-activation
 * refresh thread, reaches the controls through Control.Invoke using the private delegates at the
 * end of the class. All messages go to one rich text box through DumpToOutput.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Microsoft.SPOT;
using Microsoft.SPOT.Debugger;
using Microsoft.SPOT.Debugger.WireProtocol;
using FEZConfig.Updater;

namespace FEZConfig
{
    public class ConnectionForm : Form
    {
        /// <summary>
        /// Byte-sized port kinds: USB_PORT is 0 and SERIAL_PORT is 1, the same order as the "USB"
        /// and "Serial Port" entries that InitializeComponent puts in cb_debug_port.
        /// </summary>
        public enum ConnectionPort : byte
        {
            USB_PORT,
            SERIAL_PORT
        }
        /// <summary>
        /// Counts heap-compaction messages seen in the output. DumpToOutput increments it after
        /// printing it, so the first message shows 0. bt_clear_Click resets it together with the
        /// text box.
        /// </summary>
        public int systemGC_counter = 0;
        /// <summary>
        /// True until the first activation has started the background device-list refresh.
        /// ConnectionForm_Activated and ThreadRefeshDevice both set it false.
        /// </summary>
        private bool isActiveFirstime = true;
        /// <summary>
        /// Re-entry guard for _usbDiscovery_OnDeviceChanged, so a device event that arrives while a
        /// refresh is running is dropped rather than nested.
        /// </summary>
        private bool isRefeshing = false;
        /// <summary>
        /// True while the debug-text stream is attached to the device. It drives which of the
        /// Connect and Disconnect menu items is enabled.
        /// </summary>
        private bool isDebugActive = false;
        private bool activeshowmsgwarning = false;
        private TinyConfiguaration tinyconfiguaration;
        private UsbDeviceDiscovery _usbDiscovery;
        /// <summary>
        /// Counts USB arrival and removal events. Each time it reaches 2, the active sub-form is
        /// refreshed and the count goes back to 0.
        /// </summary>
        private int debug_cnt = 0;
        /// <summary>
        /// Running buffer of output text, used to detect the heap-compaction marker even when the
        /// device sends it in several debug chunks. It is emptied on a match or once it exceeds
        /// 10000 characters.
        /// </summary>
        private string TextGC = "";
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RichTextBox richTextBoxOutput;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bt_Ping;
        public System.Windows.Forms.ComboBox cb_DeviceName;
        private System.Windows.Forms.Button bt_clear;
        private System.Windows.Forms.Button bt_Device_version;
        public System.Windows.Forms.ComboBox cb_debug_port;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        /// <summary>
        /// Reads and writes the debug-stream flag directly; setting it neither changes the menu
        /// buttons nor subscribes or unsubscribes the debug-text handler.
        /// </summary>
        public bool IsDebuggerActive
        {
            get
            {
                return isDebugActive;
            }
            set
            {
                isDebugActive = value;
            }

        }
        /// <summary>
        /// InitializeComponent already hooks cb_debug_port_SelectedIndexChanged_1. The
        /// SelectedIndex = 0 assignment below therefore fires only that handler, which is a no-op
        /// while debugging is off. The refresh handler is hooked afterwards, so setting the initial
        /// port does not start a device scan.
        /// </summary>
        public ConnectionForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
            InitializeComponent();
            this.cb_DeviceName.Click += new System.EventHandler(this.cb_DeviceName_Click);
            this._usbDiscovery = new UsbDeviceDiscovery();
            this._usbDiscovery.OnDeviceChanged += new UsbDeviceDiscovery.DeviceChangedEventHandler(this._usbDiscovery_OnDeviceChanged);
            cb_debug_port.SelectedIndex = 0;
            cb_debug_port.SelectedIndexChanged += new EventHandler(this.cb_debug_port_SelectedIndexChanged);
            this.Activated += new System.EventHandler(this.ConnectionForm_Activated);
        }
        /// <summary>
        /// Drops every device reference: disposes the LCD and network config helpers, clears the
        /// name list, empties the combo box and the friendly-name box, and sets _currentDeviceIndex
        /// to -1. Off the UI thread each control change is marshalled separately and its failure
        /// ignored, so one failed Invoke does not stop the others. Afterwards the status bar
        /// normally shows "Status: No device".
        /// </summary>
        public void DisconnectAllDevice()
        {
            tinyconfiguaration._lcdForm.DisposeConfigHelper(true);
            tinyconfiguaration._networkForm.DisposeConfigHelper(true);
            tinyconfiguaration.s_DeviceName = null;

            if (this.cb_DeviceName.InvokeRequired)
            {
                SetText d = new SetText(SetComBoboxText);
                ClearItem c_item = new ClearItem(ComBoboxClearItem);
                SetText d2 = new SetText(SetFriendlyName);
                try
                {
                    this.cb_DeviceName.Invoke(d, new object[] { "" });
                }
                catch { }
                try
                {
                    this.cb_DeviceName.Invoke(c_item);
                }
                catch { }
                try
                {
                    tinyconfiguaration._deploymentForm.tb_FriendlyName.Invoke(d2, new object[] { "" });
                }
                catch { }


            }
            else
            {
                tinyconfiguaration._deploymentForm.tb_FriendlyName.Text = "";
                // The combo text is cleared before the items, and only when there are items to
                // clear.
                if (cb_DeviceName.Items.Count > 0)
                {
                    cb_DeviceName.Text = "";
                }
                cb_DeviceName.Items.Clear();
            }

            tinyconfiguaration._currentDeviceIndex = -1;
            UpdateConnectionStatus((cb_DeviceName.Items.Count > 0));
        }
        public void RefreshDeviceNameInList()
        {
            RefreshDeviceNameInList(true);
        }
        /// <summary>
        /// Rebuilds the device list from _deviceManager.GetDeviceName().
        /// DisconnectCurrentDevice(true) runs first so the previous selection index survives the
        /// disconnect and can be restored. With showMessageInfo true, an empty result is reported
        /// in the output pane when this page is the active one, and in a message box otherwise. The
        /// branch is chosen by whether the main form needs Invoke: the background path marshals
        /// every combo change, and the UI path edits the controls directly with a wait cursor.
        /// </summary>
        public void RefreshDeviceNameInList(bool showMessageInfo)
        {
            DisconnectCurrentDevice(true);
            tinyconfiguaration._lcdForm.DisposeConfigHelper(true);
            tinyconfiguaration._networkForm.DisposeConfigHelper(true);
            tinyconfiguaration.s_DeviceName = null;
            if (tinyconfiguaration.InvokeRequired)
            {
                tinyconfiguaration.s_DeviceName = tinyconfiguaration._deviceManager.GetDeviceName();
                ComboBoxClear d = new ComboBoxClear(cd_DeviceNameClear);
                try
                {
                    this.cb_DeviceName.Invoke(d);
                }
                catch
                {
                }
                ComboBoxSetText d2 = new ComboBoxSetText(cb_DeviceNameSetText);
                try
                {
                    this.cb_DeviceName.Invoke(d2, new object[] { "" });
                }
                catch
                {
                }
                if (tinyconfiguaration.s_DeviceName != null && tinyconfiguaration.s_DeviceName.Length > 0)
                {
                    // Each name is added through its own Invoke; a failed add is skipped and the
                    // loop goes on.
                    for (int i = 0; i < tinyconfiguaration.s_DeviceName.Length; i++)
                    {
                        ComboBoxAdd d1 = new ComboBoxAdd(cd_DeviceNameAdd);
                        try
                        {
                            this.cb_DeviceName.Invoke(d1, tinyconfiguaration.s_DeviceName[i]);
                        }
                        catch
                        {
                        }
                    }
                }
                if (cb_DeviceName.Items.Count > 0)
                {

                    SetIndex d_index = new SetIndex(cb_DeviceNameSetIndex);
                    // The saved index is restored when it is not -1 and does not exceed the item
                    // count. An index equal to the count still gets through here, and
                    // cb_DeviceNameSetIndex clamps it to the last item. Otherwise the first device
                    // is selected.
                    if (cb_DeviceName.Items.Count >= tinyconfiguaration._currentDeviceIndex && tinyconfiguaration._currentDeviceIndex != -1)
                    {
                        try
                        {
                            this.cb_DeviceName.Invoke(d_index, tinyconfiguaration._currentDeviceIndex);
                        }
                        catch
                        {
                        }
                    }
                    else if (cb_DeviceName.Items.Count > 0)
                    {
                        tinyconfiguaration._currentDeviceIndex = 0;
                        try
                        {
                            this.cb_DeviceName.Invoke(d_index, tinyconfiguaration._currentDeviceIndex);
                        }
                        catch
                        {
                        }
                    }

                }
                else
                {
                    if (showMessageInfo)
                    {
                        if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_CONNECT)
                        {
                            tinyconfiguaration._connectionForm.DumpToOutput("There is no device connected or no response from device. Try to Reset or Re-connect your device.", true, Color.Red);
                        }
                        else
                        {
                            MessageBox.Show("There is no device connected or no response from device. Try to Reset or Re-connect your device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    // No devices: DisconnectAllDevice resets _currentDeviceIndex to -1 after any
                    // message has been shown.
                    DisconnectAllDevice();
                }
                UpdateConnectionStatus((cb_DeviceName.Items.Count > 0));
                // The form is updated synchronously so the rebuilt list is painted before the
                // background caller continues.
                UpdateForm cf = new UpdateForm(FormRefresh);
                try
                {
                    this.Invoke(cf);
                }
                catch
                {
                }
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                tinyconfiguaration.s_DeviceName = tinyconfiguaration._deviceManager.GetDeviceName();
                this.cb_DeviceName.Items.Clear();
                if (tinyconfiguaration.s_DeviceName != null && tinyconfiguaration.s_DeviceName.Length > 0)
                {
                    for (int i = 0; i < tinyconfiguaration.s_DeviceName.Length; i++)
                    {
                        this.cb_DeviceName.Items.Add(tinyconfiguaration.s_DeviceName[i]);
                    }
                }
                if (cb_DeviceName.Items.Count > 0)
                {
                    // Example: with 3 names and a saved index of 1, item 1 is reselected; a saved
                    // index of 4 falls back to item 0. Setting SelectedIndex raises
                    // cb_DeviceName_SelectedIndexChanged, which writes the index back to
                    // _currentDeviceIndex.
                    if (cb_DeviceName.Items.Count > tinyconfiguaration._currentDeviceIndex && tinyconfiguaration._currentDeviceIndex != -1)
                    {
                        cb_DeviceName.SelectedIndex = tinyconfiguaration._currentDeviceIndex;
                    }
                    else if (cb_DeviceName.Items.Count > 0)
                    {
                        tinyconfiguaration._currentDeviceIndex = 0;
                        cb_DeviceName.SelectedIndex = tinyconfiguaration._currentDeviceIndex;
                    }
                }
                else if (cb_DeviceName.Items.Count == 0)
                {
                    if (showMessageInfo)
                    {
                        if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_CONNECT)
                        {
                            tinyconfiguaration._connectionForm.DumpToOutput("There is no device connected or no response from device. Try to Reset or Re-connect your device.", true, Color.Red);
                        }
                        else
                        {
                            MessageBox.Show("There is no device connected or no response from device. Try to Reset or Re-connect your device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                    }
                    this.cb_DeviceName.Text = "";
                    DisconnectAllDevice();
                }
                UpdateConnectionStatus((cb_DeviceName.Items.Count > 0));
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Always goes through this.Invoke, so it can be called from any thread, but the form's
        /// handle must already exist.
        /// </summary>
        public void UpdateConnectionStatus(bool isConnected)
        {
            DelegateUpdateConnectionStatus cf = new DelegateUpdateConnectionStatus(UpdateConnectionStatusBar);
            this.Invoke(cf, isConnected);
        }
        delegate void DelegateUpdateConnectionStatus(bool isConnected);
        /// <summary>
        /// Shows "&lt;name&gt; is connected" using s_DeviceName at _currentDeviceIndex. This needs
        /// isConnected true, a non-null name list and an index of 0 or more; in any other case it
        /// shows the no-device text.
        /// </summary>
        public void UpdateConnectionStatusBar(bool isConnected)
        {

            if (isConnected && tinyconfiguaration.s_DeviceName != null && tinyconfiguaration._currentDeviceIndex >= 0)
            {
                tinyconfiguaration.tt_ConnectionStatus.Text = tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex] + " is connected";
            }
            else
            {
                tinyconfiguaration.tt_ConnectionStatus.Text = "Status: No device";
            }
        }
        public void DumpToOutput(string text)
        {
            DumpToOutput(text, true, Color.Black);
        }

        public void DumpToOutput(string text, bool newLine)
        {
            DumpToOutput(text, newLine, Color.Black);
        }
        /// <summary>
        /// Always writes in blue, whatever value changeColor holds.
        /// </summary>
        public void DumpToOutput(string text, bool newLine, bool changeColor)
        {
            DumpToOutput(text, newLine, Color.Blue);
        }
        public void SetStartSelection()
        {
            this.richTextBoxOutput.SelectionStart = this.richTextBoxOutput.Text.Length;
        }
        public void SetLenSelection(int len)
        {
            this.richTextBoxOutput.SelectionLength = len;
        }
        public void SetColorSelectionT(Color color)
        {
            this.richTextBoxOutput.SelectionColor = color;
        }
        /// <summary>
        /// Every piece of text gets a leading space. When the accumulated buffer contains the
        /// heap-compaction marker, a counter banner line is appended to the text. The caret is
        /// moved to the end and the selection length and colour are set before appending, which is
        /// how the new text takes the given colour. Off the UI thread, each of these steps is a
        /// separate Invoke on the text box, run in the same order as the direct path.
        /// </summary>
        public void DumpToOutput(string text, bool newLine, Color color)
        {
            Color setcolor = color;
            AppendTextRichTextBox d = null;
            ScrollToCaretRichTextBox d2 = null;
            RefreshRichTextBox d3 = null;
            SetStartSelectionTextBox d_start = null;
            SetLenSelectionTextBox d_len = null;
            SetColorSelectionTextBox d_color = null;
            TextGC += text;
            if (FEZUtil.FindSubString(TextGC, "GC: performing heap compaction..."))
            {
                // Post-increment: the banner shows the counter's value before this match, then the
                // buffer is emptied so the same marker is not counted twice.
                text = " " + text + "\n =>>>>>>>>>>>>>>>>>> GC counter: " + systemGC_counter++.ToString() + " <<<<<<<<<<<<<<<<<<< \n";
                TextGC = "";
            }
            else
            {
                text = " " + text;

                // Keeps the detection buffer bounded when the marker never appears.
                if (TextGC.Length > 10000) TextGC = "";
            }

            if (richTextBoxOutput.InvokeRequired)
            {
                d = new AppendTextRichTextBox(this.richTextBoxOutput.AppendText);
                d2 = new ScrollToCaretRichTextBox(this.richTextBoxOutput.ScrollToCaret);
                d3 = new RefreshRichTextBox(this.richTextBoxOutput.Refresh);
                d_start = new SetStartSelectionTextBox(SetStartSelection);
                d_len = new SetLenSelectionTextBox(SetLenSelection);
                d_color = new SetColorSelectionTextBox(SetColorSelectionT);
                this.richTextBoxOutput.Invoke(d3);
                if (newLine)
                {
                    this.richTextBoxOutput.Invoke(d, "\n");
                }

                this.richTextBoxOutput.Invoke(d_start);
                this.richTextBoxOutput.Invoke(d_len, text.Length);
                this.richTextBoxOutput.Invoke(d_color, color);
                this.richTextBoxOutput.Invoke(d, text);
                this.richTextBoxOutput.Invoke(d2);
            }
            else
            {
                this.richTextBoxOutput.Refresh();

                if (newLine)
                    this.richTextBoxOutput.AppendText("\n");
                this.richTextBoxOutput.SelectionStart = richTextBoxOutput.Text.Length;
                this.richTextBoxOutput.SelectionLength = text.Length;
                this.richTextBoxOutput.SelectionColor = setcolor;
                this.richTextBoxOutput.AppendText(text);
                this.richTextBoxOutput.ScrollToCaret();
            }
        }

        /// <summary>
        /// Connects to the selected device and asks its debug engine to restart only the CLR. The
        /// engine reference is cleared afterwards, as in the other engine-based calls here, and the
        /// message box appears only when the connect succeeded and a device object exists.
        /// </summary>
        public void RebootCLR()
        {
            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
            {
                if (tinyconfiguaration._deviceManager._mfdevice != null)
                {
                    Microsoft.SPOT.Debugger.Engine Engine = tinyconfiguaration._deviceManager.Engine;
                    Engine.RebootDevice(Microsoft.SPOT.Debugger.Engine.RebootOption.RebootClrOnly);
                    tinyconfiguaration._deviceManager.Engine = null;
                    MessageBox.Show("TinyCLR has been rebooted.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        /// <summary>
        /// DisconnectAllDevice sets _currentDeviceIndex to -1, so the old value is captured first
        /// and written back when rememberDeviceIndex is true. The device object is disposed and
        /// cleared so the next ConnectToDevice starts fresh.
        /// </summary>
        public void DisconnectCurrentDevice(bool rememberDeviceIndex)
        {
            int oldindex = tinyconfiguaration._currentDeviceIndex;
            DisconnectAllDevice();
            if (tinyconfiguaration._deviceManager._mfdevice != null)
            {
                tinyconfiguaration._deviceManager._mfdevice.Dispose();
                tinyconfiguaration._deviceManager._mfdevice = null;
            }
            if (rememberDeviceIndex)
            {
                tinyconfiguaration._currentDeviceIndex = oldindex;
            }
        }
        public void DisconnectCurrentDevice()
        {
            DisconnectCurrentDevice(false);
        }

        public void DisConnectAndRunCLR()
        {
            if (tinyconfiguaration._deviceManager != null)
            {
                tinyconfiguaration._deviceManager.DisConnectAndRunCLR();
            }
        }
        public void ClearTinyBooterFlag()
        {
            if (tinyconfiguaration._deviceManager != null)
            {
                tinyconfiguaration._deviceManager.ClearTinyBooterFlag();
            }
        }
        /// <summary>
        /// Re-applies the menu state for the current debug flag without changing the flag.
        /// </summary>
        public void RevertButtonConnectDevice()
        {
            UpdateButtonConnectDevice(isDebugActive);
        }
        /// <summary>
        /// Stops an active debug stream before another device command uses the connection. Removing
        /// a newly created handler delegate works because delegate equality compares target and
        /// method. Any exception is swallowed, so callers go ahead either way.
        /// </summary>
        public void SetButtonConnectDeviceDefault()
        {
            try
            {
                if (isDebugActive)
                {
                    if (tinyconfiguaration._deviceManager._mfdevice != null)
                    {
                        tinyconfiguaration._deviceManager._mfdevice.OnDebugText -= new EventHandler<Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.DebugOutputEventArgs>(device_OnDebugText);
                    }
                    isDebugActive = false;
                    UpdateButtonConnectDevice(isDebugActive);
                }
            }
            catch
            {
            }

        }
        public void bt_device_Capabilities_Click(object sender, EventArgs e)
        {

            try
            {
                this.Cursor = Cursors.WaitCursor;
                SetButtonConnectDeviceDefault();
                ShowCLRCapabilities();
            }
            catch (Exception)
            {
                MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Prints one row per flash sector: index, start address, size and a usage name. The usage
        /// comes from the upper four bits of m_flags; for example flags 0x25 masked with 240 give
        /// 32, which is printed as "Code". A value with no case leaves the usage column empty.
        /// Addresses and sizes are printed as eight-digit hex, so 0x8000 appears as 0x00008000.
        /// </summary>
        public void bt_flash_sector_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SetButtonConnectDeviceDefault();
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                {

                    if (tinyconfiguaration._deviceManager._mfdevice != null)
                    {
                        Microsoft.SPOT.Debugger.Engine Engine = tinyconfiguaration._deviceManager.Engine;
                        Commands.Monitor_FlashSectorMap.Reply flashSectorMap = Engine.GetFlashSectorMap();
                        if (flashSectorMap != null)
                        {
                            DumpToOutput(" Sector               Start               Size               Usage");
                            DumpToOutput(" ");
                            for (int ptr = 0; ptr < flashSectorMap.m_map.Length; ptr++)
                            {
                                Commands.Monitor_FlashSectorMap.FlashSectorData data = flashSectorMap.m_map[ptr];
                                string context = "";
                                switch (data.m_flags & 240u)
                                {
                                    case 32:
                                        context = "Code";
                                        break;

                                    case 48:
                                        context = "Configuration";
                                        break;

                                    case 64:
                                        context = "File System";
                                        break;

                                    case 0:
                                        context = "Application";
                                        break;

                                    case 16:
                                        context = "Bootstrap";
                                        break;
                                    case 80:
                                        context = "Deployment";
                                        break;
                                    case 96:
                                        context = "Jitter";
                                        break;
                                    case 112:
                                        context = "Reserved";
                                        break;
                                    case 224:
                                        context = "Storage (A)";
                                        break;
                                    case 240:
                                        context = "Storage (B)";
                                        break;
                                }
                                // The {0,5} and {1,20} widths right-align the columns under the
                                // header printed above.
                                DumpToOutput(string.Format("{0,5}  {1,20}{2,20}   {3}",
                                    new object[] { ptr, string.Format("0x{0:x08}", data.m_address), string.Format("0x{0:x08}", data.m_size), context }));

                            }
                        }
                        tinyconfiguaration._deviceManager.Engine = null;

                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Toggles the debug-text stream. Turning on connects and subscribes device_OnDebugText so
        /// device output is appended without a newline; a failed connect or any exception sets the
        /// flag back to false. Turning off unsubscribes, disposes and clears the device object. The
        /// menu items are always brought in line with the final flag.
        /// </summary>
        public void bt_ConnectToDevice_version_Click(object sender, EventArgs e)
        {
            isDebugActive = !isDebugActive;
            if (isDebugActive)
            {
                if (tinyconfiguaration._connectionForm.cb_DeviceName.Text.Length > 0)
                {

                    DumpToOutput("Connecting to " + tinyconfiguaration._connectionForm.cb_DeviceName.Text, true);
                }
                else
                {
                    DumpToOutput("Connecting to device ", true);
                }
            }
            try
            {

                this.Cursor = Cursors.WaitCursor;
                if (isDebugActive)
                {
                    if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                    {
                        if (tinyconfiguaration._deviceManager._mfdevice != null)
                        {
                            DumpToOutput(" connected.", false);
                            tinyconfiguaration._deviceManager._mfdevice.OnDebugText += new EventHandler<Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.DebugOutputEventArgs>(device_OnDebugText);

                        }
                    }
                    else
                    {
                        DumpToOutput("No response from device.", false);
                        isDebugActive = false;
                    }

                }
                else
                {
                    if (tinyconfiguaration._deviceManager._mfdevice != null)
                    {
                        tinyconfiguaration._deviceManager._mfdevice.OnDebugText -= new EventHandler<Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.DebugOutputEventArgs>(device_OnDebugText);
                        tinyconfiguaration._deviceManager._mfdevice.Dispose();
                        tinyconfiguaration._deviceManager._mfdevice = null;
                    }
                    DumpToOutput("User Canceled...", true);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                isDebugActive = false;
            }
            UpdateButtonConnectDevice(isDebugActive);
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Returns the part of the selected device name after the first underscore, e.g.
        /// "G120_Board1" gives "Board1". A name without an underscore gives an empty string, as
        /// does a null name list. When the list is not null, _currentDeviceIndex must be a valid
        /// index into it.
        /// </summary>
        public string GetFriendlyName()
        {
            if (tinyconfiguaration.s_DeviceName != null)
            {
                int pos = 0;
                for (pos = 0; pos < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length; pos++)
                {
                    if (tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex][pos] == '_')
                    {
                        break;
                    }
                }
                if (pos < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length)
                {
                    return tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Substring(pos + 1, 
                        tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length - (pos + 1));
                }
                else
                    return "";
            }
            else
                return "";
        }
        /// <summary>
        /// Returns the part before the first underscore, e.g. "G120_Board1" gives "G120". A name
        /// without an underscore is returned whole only when FEZUtil.FindSubString finds "COM" in
        /// it, such as "COM3"; otherwise the result is empty.
        /// </summary>
        public string GetBaseDeviceName()
        {
            if (tinyconfiguaration.s_DeviceName != null)
            {
                int pos = 0;
                for (pos = 0; pos < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length; pos++)
                {
                    if (tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex][pos] == '_')
                    {
                        break;
                    }
                }
                if (pos < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length)
                {
                    return tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Substring(0, pos);
                }
                else if (pos == tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length)
                {
                    if (FEZUtil.FindSubString(tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex],
                        "COM", true))
                        return tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex];
                }
                return "";

            }
            else
                return "";
        }

        /// <summary>
        /// Maps the base name to a board kind by substring, testing in the order written and
        /// returning the first match. A name that matches none of them gives Unknow.
        /// </summary>
        public DeviceManager.RENVABEX_Device GetBaseDevice()
        {
            string basedevice = GetBaseDeviceName();
            if (FEZUtil.FindSubString(basedevice, "EMX"))
            {
                return DeviceManager.RENVABEX_Device.EMX;
            }
            else if (FEZUtil.FindSubString(basedevice, "G120"))
            {
                return DeviceManager.RENVABEX_Device.G120;
            }
            else if (FEZUtil.FindSubString(basedevice, "G400"))
            {
                return DeviceManager.RENVABEX_Device.G400;
            }
            else if (FEZUtil.FindSubString(basedevice, "FEZ Hydra"))
            {
                return DeviceManager.RENVABEX_Device.Hydra;
            }
            else if (FEZUtil.FindSubString(basedevice, "Cerb-Family"))
            {
                return DeviceManager.RENVABEX_Device.Cerberus;
            }
            else if (FEZUtil.FindSubString(basedevice, "G80"))
            {
                return DeviceManager.RENVABEX_Device.G80;
            }
            else if (FEZUtil.FindSubString(basedevice, "G30"))
            {
                return DeviceManager.RENVABEX_Device.G30;
            }
            else if (FEZUtil.FindSubString(basedevice, "G500"))
            {
                return DeviceManager.RENVABEX_Device.G500;
            }

            return DeviceManager.RENVABEX_Device.Unknow;
        }
        /// <summary>
        /// Reads the "Loader" value of the 4.3 SDK entry for this board from HKLM. On 64-bit
        /// Windows the Wow6432Node branch is used, where 32-bit installers' keys live. The board
        /// name is normalised to the key's spelling first. A missing key, missing value or
        /// exception all give the sentinel string that bt_Device_version_Click tests for.
        /// </summary>
        public string GetCurrentTinyBooterInSDK()
        {
            string DeviceName = GetBaseDeviceName();
            if (DeviceName.Contains("Cerb-Family"))
                DeviceName = "Cerb Family";
            if(DeviceName.Contains("FEZ Hydra"))
                DeviceName = "FEZ Hydra";

            string rootreg = (Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\" : @"SOFTWARE\") + @"RENVABEX Electronics\NETMF v4.3 SDK\Versions\" + DeviceName;
            try
            {
                using (Microsoft.Win32.RegistryKey netReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(rootreg))
                {
                    if (netReg == null)
                        return "Not found for this device.";
                    return (string)netReg.GetValue("Loader", "Not found for this device.");
                }
            }
            catch
            {
                return "Not found for this device.";
            }
        }
        /// <summary>
        /// Same lookup for the "Firmware" value, with the SDK version placed in the key path. The
        /// Cerb family key uses the hyphenated spelling for version "4.2" and the spaced one for
        /// any other version.
        /// </summary>
        public string GetCurrentFirmwareInSDK(string version = "4.3")
        {
            string DeviceName = GetBaseDeviceName();
            if (DeviceName.Contains("Cerb-Family"))
                DeviceName = version == "4.2" ? "Cerb-Family" : "Cerb Family";
            if(DeviceName.Contains("FEZ Hydra"))
                DeviceName = "FEZ Hydra";
            string rootreg = (Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\" : @"SOFTWARE\") 
                + @"RENVABEX Electronics\NETMF v" + version + " SDK\\Versions\\" + DeviceName;
            try
            {
                using (Microsoft.Win32.RegistryKey netReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(rootreg))
                {
                    if (netReg == null)
                        return "Not found for this device.";
                    return (string)netReg.GetValue("Firmware", "Not found for this device.");
                }
            }
            catch
            {
                return "Not found for this device.";
            }
        }
        /// <summary>
        /// Runs on its own thread, so RefreshDeviceNameInList takes its Invoke path. The 500 ms
        /// pause gives the form time to finish activating, and the refresh shows no messages.
        /// </summary>
        private void ThreadRefeshDevice()
        {
            Thread.Sleep(500);
            RefreshDeviceNameInList(false);
            isActiveFirstime = false;
        }
        private void ConnectionForm_Activated(object sender, EventArgs e)
        {

            // Only the first activation starts the scan; the flag is cleared here as well as in
            // the thread so a quick second activation cannot start another.
            if (isActiveFirstime)
            {
                new Thread(ThreadRefeshDevice).Start();
                isActiveFirstime = false;
            }
        }

        private void cb_debug_port_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                this.Cursor = Cursors.WaitCursor;
                RefreshDeviceNameInList();
            }
            catch (Exception)
            {
                MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Ignored while a refresh is already running, while the updater thread is running, or when
        /// the main form has USB events switched off. Example: a removal makes debug_cnt 1 and the
        /// next arrival makes it 2, so the active sub-form (firmware update, deployment, LCD or
        /// network) is refreshed and the count resets. isRefeshing is cleared on every exit path.
        /// </summary>
        private void _usbDiscovery_OnDeviceChanged(UsbDeviceDiscovery.DeviceChanged change)
        {
            if (isRefeshing)
                return;
            isRefeshing = true;
            if (!Updater.Updater.isThreadRunning && tinyconfiguaration.active_usb_event == true)
            {
                try
                {
                    SetButtonConnectDeviceDefault();
                    RefreshDeviceNameInList();
                    if (change == UsbDeviceDiscovery.DeviceChanged.DeviceArrival || change == UsbDeviceDiscovery.DeviceChanged.DeviceRemoval)
                    {
                        debug_cnt++;
                    }
                    if (debug_cnt >= 2)
                    {
                        debug_cnt = 0;
                        if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_UPDATE_FIRMWARE)
                        {
                            tinyconfiguaration._updatefirmwareForm.RefreshAdvandForm();
                        }
                        else if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_DEPLOYMENT)
                        {
                            tinyconfiguaration._deploymentForm.RefreshDeploymentForm();
                        }
                        else if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_LCD_CONFIG)
                        {
                            tinyconfiguaration._lcdForm.RefreshLCDConfigForm();
                        }
                        else if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_NETWORK_CONFIG)
                        {
                            tinyconfiguaration._networkForm.RefreshNetworkConfigForm();
                        }
                    }
                    isRefeshing = false;

                }
                catch (Exception)
                {
                    isRefeshing = false;
                }

            }
            isRefeshing = false;
        }
        

        private void cb_DeviceName_Click(object sender, EventArgs e)
        {
        }
        private void GeneralForm_Load(object sender, EventArgs e)
        {
            this.richTextBoxOutput.LinkClicked += new LinkClickedEventHandler(this.richTextBoxOutput_LinkClicked);
            this.UpdateConnectionStatus(false);
        }
        private void richTextBoxOutput_LinkClicked(Object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            TinyConfiguaration.OpenWebsite(e.LinkText);
        }
        /// <summary>
        /// Keeps the shared device index in step with the user's choice, stopping any debug stream
        /// bound to the previous device first.
        /// </summary>
        private void cb_DeviceName_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonConnectDeviceDefault();
            tinyconfiguaration._currentDeviceIndex = cb_DeviceName.SelectedIndex;
            UpdateConnectionStatus((cb_DeviceName.Items.Count > 0));
        }
        private void cb_DeviceNameSetText(string text)
        {
            cb_DeviceName.Text = text;
        }
        private void FormRefresh()
        {
            this.Update();
        }
        private void cd_DeviceNameClear()
        {
            this.cb_DeviceName.Items.Clear();
        }
        private void cd_DeviceNameAdd(object item)
        {
            this.cb_DeviceName.Items.Add(item);
        }
        private void lb_ConnectionStatusSetText(string text)
        {
        }
        private void lb_DisconnectSetColor(Color color)
        {
        }
        private void lb_ResetCLRSetColor(Color color)
        {
        }
        private void SetCursorMouse(Cursor cursor)
        {
            this.Cursor = cursor;
        }
        private delegate void SetIndex(int index);
        /// <summary>
        /// Clamps an index past the end to the last item, e.g. index 5 with 3 items selects item 2.
        /// </summary>
        private void cb_DeviceNameSetIndex(int index)
        {
            if (index > cb_DeviceName.Items.Count - 1)
            {
                index = cb_DeviceName.Items.Count - 1;
            }
            cb_DeviceName.SelectedIndex = index;
        }
        private void SetComBoboxText(string text)
        {
            cb_DeviceName.Text = text;
        }
        private void ComBoboxClearItem()
        {
            cb_DeviceName.Items.Clear();
        }
        private void SetFriendlyName(string text)
        {
            tinyconfiguaration._deploymentForm.tb_FriendlyName.Text = text;
        }
        /// <summary>
        /// Returns the ping result as text, or an empty string when no connection is made.
        /// Exceptions are rethrown so bt_Ping_Click reports them.
        /// </summary>
        private string Ping()
        {
            string info = "";
            try
            {
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                {
                    if (tinyconfiguaration._deviceManager._mfdevice != null)
                    {
                        info = tinyconfiguaration._deviceManager._mfdevice.Ping().ToString();
                    }
                }
            }
            catch (Exception)
            {
                // The caller's handler shows the error.
                throw;
            }

            return info;
        }

        /// <summary>
        /// The device list is disabled while pinging so the selection cannot change mid-call; it is
        /// re-enabled after the try on both the success and error paths.
        /// </summary>
        private void bt_Ping_Click(object sender, EventArgs e)
        {

            try
            {

                this.Cursor = Cursors.WaitCursor;
                cb_DeviceName.Enabled = false;
                SetButtonConnectDeviceDefault();
                DumpToOutput("Pinging...", true);
                DumpToOutput(Ping(), false);
                cb_DeviceName.Enabled = true;
            }catch (Exception)
            {
                MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            cb_DeviceName.Enabled = true;
            this.Cursor = Cursors.Default;

        }


        /// <summary>
        /// Returns null when the connect fails or no device object exists, in which case
        /// ShowCLRCapabilities prints nothing.
        /// </summary>
        private CLRCapabilities GetCLRCapabilities()
        {

            CLRCapabilities clrCapability = null;

            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
            {
                if (tinyconfiguaration._deviceManager._mfdevice != null)
                {
                    Microsoft.SPOT.Debugger.Engine Engine = tinyconfiguaration._deviceManager.Engine;
                    clrCapability = Engine.Capabilities;
                    tinyconfiguaration._deviceManager.Engine = null;

                }
            }

            return clrCapability;
        }
        private void ShowCLRCapabilities()
        {
            CLRCapabilities clrCapabilities = GetCLRCapabilities();
            if (clrCapabilities != null)
            {

                DumpToOutput("HalSystemInfo.halVersion :" + clrCapabilities.HalSystemInfo.halVersion);
                DumpToOutput("HalSystemInfo.halVendorInfo :" + clrCapabilities.HalSystemInfo.halVendorInfo);
                DumpToOutput("ClrInfo.clrVersion :" + clrCapabilities.ClrInfo.clrVersion);
                DumpToOutput("ClrInfo.clrVendorInfo :" + clrCapabilities.ClrInfo.clrVendorInfo);
                DumpToOutput("ClrInfo.targetFrameworkVersion :" + clrCapabilities.ClrInfo.targetFrameworkVersion);
                DumpToOutput("SolutionReleaseInfo.solutionVersion: " + clrCapabilities.SolutionReleaseInfo.solutionVersion);
                DumpToOutput("SolutionReleaseInfo.solutionVendorInfo: " + clrCapabilities.SolutionReleaseInfo.solutionVendorInfo);
                DumpToOutput("SoftwareVersion.BuildDate: " + clrCapabilities.SoftwareVersion.BuildDate);
                DumpToOutput("SoftwareVersion.CompilerVersion: " + clrCapabilities.SoftwareVersion.CompilerVersion);
                DumpToOutput("LCD.Width: " + clrCapabilities.LCD.Width);
                DumpToOutput("LCD.Height: " + clrCapabilities.LCD.Height);
                DumpToOutput("LCD.BitsPerPixel: " + clrCapabilities.LCD.BitsPerPixel);

            }


        }

        /// <summary>
        /// Resetting the counter with the text makes heap-compaction numbering restart from 0 in
        /// the cleared pane.
        /// </summary>
        private void bt_clear_Click(object sender, EventArgs e)
        {
            this.systemGC_counter = 0;
            this.richTextBoxOutput.Clear();
        }

      

        /// <summary>
        /// Compares the loader and firmware versions on the selected device with the ones recorded
        /// in the registry. Firmware comes from SolutionBuildVersion; the loader version needs a
        /// switch to TinyBooter and a read of the OEM monitor info. The registry values are read
        /// before connecting. Equality is a plain string comparison, and the "on this computer" and
        /// "not up to date" lines appear only when current_cb_debug_port is 0 and the registry held
        /// a value.
        /// </summary>
        private void bt_Device_version_Click(object sender, EventArgs e)
        {
            try
            {
                SetButtonConnectDeviceDefault();
                if (tinyconfiguaration._connectionForm.cb_DeviceName.Text.Length > 0)
                {

                    DumpToOutput("Connecting to device " + tinyconfiguaration._connectionForm.cb_DeviceName.Text + ".\n Please wait, this may take a few moments ", true);
                }
                string current_bl_version_studio = GetCurrentTinyBooterInSDK();
                string current_fw_version_studio = GetCurrentFirmwareInSDK();
                this.Cursor = Cursors.WaitCursor;
                cb_DeviceName.Enabled = false;
                
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                {
                    if (tinyconfiguaration._deviceManager._mfdevice != null)
                    {
                        Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.MFDevice.IMFDeviceInfo MFDeviceInfo = tinyconfiguaration._deviceManager._mfdevice.MFDeviceInfo;
                        if (tinyconfiguaration._deviceManager._mfdevice != null)
                        {

                            string str_fw_current = "";
                            string str_bl_current = "";
                            if (MFDeviceInfo.SolutionBuildVersion != null)
                            {
                                str_fw_current = MFDeviceInfo.SolutionBuildVersion.ToString();
                            }
                            // ConnectToTinyBooter leaves the device in its loader, which is why
                            // the code below reboots it back into the CLR afterwards.
                            if (tinyconfiguaration._deviceManager.ConnectToTinyBooter())
                            {
                                if (tinyconfiguaration._deviceManager._mfdevice.GetOemMonitorInfo() != null)
                                {
                                    Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.OemMonitorInfo oemMonitorInfo = tinyconfiguaration._deviceManager._mfdevice.GetOemMonitorInfo();
                                    if (oemMonitorInfo != null)
                                    {
                                        str_bl_current = oemMonitorInfo.Version.ToString();
                                        cb_DeviceName.Enabled = true;
                                        this.Cursor = Cursors.Default;
                                    }
                                }
                            }
                            // The output is cleared only now, so the connecting messages stay
                            // visible during the slow reads above.
                            richTextBoxOutput.Clear();
                            // The loader section is skipped completely when the registry has no
                            // loader entry for this board.
                            if (current_bl_version_studio != "Not found for this device.")
                            {
                                DumpToOutput("Loader (TinyBooter) version information: ", true, Color.Blue);
                                if (tinyconfiguaration._deviceManager.current_cb_debug_port == 0)
                                {
                                    if (current_bl_version_studio.CompareTo("Not found for this device.") != 0)
                                    {
                                        DumpToOutput(current_bl_version_studio + " on this computer.", true, Color.Blue);
                                    }
                                }
                                if (str_bl_current != null && str_bl_current.Length > 0)
                                {
                                    DumpToOutput(str_bl_current + " on this device.", true, Color.Blue);
                                    if (current_bl_version_studio.CompareTo(str_bl_current) == 0)
                                    {
                                        DumpToOutput(">>> The Loader (TinyBooter) is up to date. <<<", true, Color.Blue);
                                    }
                                    else
                                    {
                                        if (tinyconfiguaration._deviceManager.current_cb_debug_port == 0)
                                        {
                                            if (current_bl_version_studio.CompareTo("Not found for this device.") != 0)
                                            {
                                                DumpToOutput(">>> The Loader (TinyBooter) not up to date. <<<", true, Color.Red);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    DumpToOutput("Loader (TinyBooter) Version: ", true, Color.Blue);
                                    DumpToOutput("Not present on the device.", false, Color.Red);
                                }
                                DumpToOutput("\n");
                            }

                            DumpToOutput("Firmware (TinyCLR) version information: ", true, Color.Blue);

                            if (tinyconfiguaration._deviceManager.current_cb_debug_port == 0)
                            {
                                if (current_fw_version_studio.CompareTo("Not found for this device.") != 0)
                                {
                                    DumpToOutput(current_fw_version_studio + " on this computer.", true, Color.Blue);
                                }
                            }
                            if (str_fw_current != null && str_fw_current.Length > 0)
                            {
                                DumpToOutput(str_fw_current + " on this device.", true, Color.Blue);
                                if (current_fw_version_studio.CompareTo(str_fw_current) == 0)
                                {
                                    DumpToOutput(">>> The Firmware (TinyCLR) is up to date. <<<", true, Color.Blue);
                                }
                                else
                                {
                                    if (tinyconfiguaration._deviceManager.current_cb_debug_port == 0)
                                    {
                                        if (current_fw_version_studio.CompareTo("Not found for this device.") != 0)
                                        {
                                            DumpToOutput(">>> The Firmware (TinyCLR) is not up to date. <<<", true, Color.Red);
                                        }
                                    }

                                }

                            }
                            else
                            {
                                DumpToOutput("Firmware (TinyCLR) Version: ", true, Color.Blue);
                                DumpToOutput("Not present on the device.", false, Color.Red);
                                DumpToOutput("The device is in Loader mode.\n Click on 'Reboot CLR' under the Advanced menu to reboot the device.");

                            }

                            // Serial connections have no local version to compare against, so only
                            // a pointer to an online version check is printed.
                            if (tinyconfiguaration._deviceManager.current_cb_debug_port == 1)
                            {
                                DumpToOutput("\n");
                                DumpToOutput("Please visit the following site to get the most up to date version information:");
                                DumpToOutput("http://www.vendor.example/docs/232/manual-version-checking#2390");
                            }

                            // When current_cb_debug_port is 0 and the board is neither G30 nor
                            // G80, the device is disconnected and, if firmware was read, the code
                            // waits for it to come back in two rounds. Each round polls up to 15
                            // times at 2-second intervals, about 30 seconds at most. The first
                            // waits for the device to reappear; the second follows
                            // DisConnectAndRunCLR. A poll succeeds when the refreshed device list
                            // is longer than the remembered index and the index is not -1.
                            if (tinyconfiguaration._deviceManager.current_cb_debug_port == 0 && tinyconfiguaration._connectionForm.GetBaseDevice() != DeviceManager.RENVABEX_Device.G30 && tinyconfiguaration._connectionForm.GetBaseDevice() != DeviceManager.RENVABEX_Device.G80)
                            {

                                DisconnectCurrentDevice(true);
                                if (str_fw_current != null && str_fw_current.Length > 0)
                                {
                                    this.Cursor = Cursors.WaitCursor;
                                    cb_DeviceName.Enabled = false;
                                    DumpToOutput("Please wait for the device to reboot...");
                                    this.Update();
                                    for (int timer = 0; timer < 15; timer++)
                                    {
                                        Thread.Sleep(2000);
                                        tinyconfiguaration._connectionForm.RefreshDeviceNameInList(false);
                                        // RefreshDeviceNameInList resets the cursor and may
                                        // re-enable the list through selection changes, so the
                                        // busy state is set again on each pass.
                                        this.Cursor = Cursors.WaitCursor;
                                        cb_DeviceName.Enabled = false;
                                        if (tinyconfiguaration._deviceManager._listCurrentDevices.Count > tinyconfiguaration._currentDeviceIndex && tinyconfiguaration._currentDeviceIndex != -1)
                                        {
                                            break;
                                        }
                                    }
                                    if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                                    {
                                        Thread.Sleep(500);
                                        tinyconfiguaration._connectionForm.DisConnectAndRunCLR();
                                        for (int timer = 0; timer < 15; timer++)
                                        {
                                            Thread.Sleep(2000);
                                            tinyconfiguaration._connectionForm.RefreshDeviceNameInList(false);
                                            this.Cursor = Cursors.WaitCursor;
                                            cb_DeviceName.Enabled = false;
                                            if (tinyconfiguaration._deviceManager._listCurrentDevices.Count > tinyconfiguaration._currentDeviceIndex && tinyconfiguaration._currentDeviceIndex != -1)
                                            {
                                                DumpToOutput("Done.", false);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    tinyconfiguaration._connectionForm.RefreshDeviceNameInList(false);
                                }
                            }
                            else
                            {
                                // Other boards or ports are not waited for; the messages keep the
                                // output the same as the reboot path.
                                DumpToOutput("Please wait for the device to reboot...");
                                DumpToOutput("Done.", false);
                            }
                            cb_DeviceName.Enabled = true;
                            this.Cursor = Cursors.Default;
                        }
                        else
                        {
                            DumpToOutput("No response from device.", true);
                            cb_DeviceName.Enabled = true;
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    else
                    {
                        DumpToOutput("No response from device.", true);
                        cb_DeviceName.Enabled = true;
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }

            }
            catch (Exception)
            {
                MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            cb_DeviceName.Enabled = true;
            this.Cursor = Cursors.Default;
        }

   
        /// <summary>
        /// True enables only the Disconnect item on the main form and false enables only Connect.
        /// Update repaints at once, since callers are usually on a blocking path.
        /// </summary>
        private void UpdateButtonConnectDevice(bool isditconnect)
        {
            if (isditconnect)
            {
                tinyconfiguaration.Advand_Connect.Enabled = false;
                tinyconfiguaration.Advand_Disconnect.Enabled = true;
            }
            else
            {
                tinyconfiguaration.Advand_Connect.Enabled = true;
                tinyconfiguaration.Advand_Disconnect.Enabled = false;
            }
            this.Update();
        }

        private void bt_connecttodevice_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Device debug text is appended without a newline because it arrives in arbitrary chunks.
        /// </summary>
        private void device_OnDebugText(object sender, Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.DebugOutputEventArgs e)
        {
            DumpToOutput(e.Text, false);
        }

        private void cb_debug_port_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            SetButtonConnectDeviceDefault();
        }
        private void richTextBoxOutput_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Right-click opens the Copy menu at the mouse position.
        /// </summary>
        private void richTextBoxOutput_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenu.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Copies only a non-empty selection, so the clipboard is left unchanged when nothing is
        /// selected.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.richTextBoxOutput.SelectedText != null && this.richTextBoxOutput.SelectedText.Length > 0)
            {
                Clipboard.SetText(this.richTextBoxOutput.SelectedText);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the top group holds the port and device combo boxes plus the
        /// version-check and Ping buttons, and the lower group holds the output box and Clear
        /// button. The form has no border, control box or taskbar entry, so it is shown inside the
        /// main window at a fixed position. Hooks to GeneralForm_Load, the output box mouse handler
        /// and cb_debug_port_SelectedIndexChanged_1 are made here, not in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.bt_clear = new System.Windows.Forms.Button();
            this.richTextBoxOutput = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_debug_port = new System.Windows.Forms.ComboBox();
            this.bt_Ping = new System.Windows.Forms.Button();
            this.bt_Device_version = new System.Windows.Forms.Button();
            this.cb_DeviceName = new System.Windows.Forms.ComboBox();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.groupBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox2.Controls.Add(this.bt_clear);
            this.groupBox2.Controls.Add(this.richTextBoxOutput);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox2.Location = new System.Drawing.Point(23, 100);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(576, 273);
            this.groupBox2.TabIndex = 50;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Output Information";
            // 
            // bt_clear
            // 
            this.bt_clear.ForeColor = System.Drawing.Color.Black;
            this.bt_clear.Location = new System.Drawing.Point(450, 239);
            this.bt_clear.Name = "bt_clear";
            this.bt_clear.Size = new System.Drawing.Size(105, 27);
            this.bt_clear.TabIndex = 1;
            this.bt_clear.Text = "&Clear Output";
            this.bt_clear.UseVisualStyleBackColor = true;
            this.bt_clear.Click += new System.EventHandler(this.bt_clear_Click);
            // 
            // richTextBoxOutput
            // 
            this.richTextBoxOutput.AutoWordSelection = true;
            this.richTextBoxOutput.Location = new System.Drawing.Point(20, 24);
            this.richTextBoxOutput.Name = "richTextBoxOutput";
            this.richTextBoxOutput.Size = new System.Drawing.Size(535, 213);
            this.richTextBoxOutput.TabIndex = 0;
            this.richTextBoxOutput.Text = "";
            this.richTextBoxOutput.TextChanged += new System.EventHandler(this.richTextBoxOutput_TextChanged);
            this.richTextBoxOutput.MouseDown += new System.Windows.Forms.MouseEventHandler(this.richTextBoxOutput_MouseDown);
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox1.Controls.Add(this.cb_debug_port);
            this.groupBox1.Controls.Add(this.bt_Ping);
            this.groupBox1.Controls.Add(this.bt_Device_version);
            this.groupBox1.Controls.Add(this.cb_DeviceName);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Location = new System.Drawing.Point(23, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(576, 83);
            this.groupBox1.TabIndex = 49;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Device";
            // 
            // cb_debug_port
            // 
            this.cb_debug_port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_debug_port.FormattingEnabled = true;
            this.cb_debug_port.Items.AddRange(new object[] {
            "USB",
            "Serial Port"});
            this.cb_debug_port.Location = new System.Drawing.Point(20, 19);
            this.cb_debug_port.Name = "cb_debug_port";
            this.cb_debug_port.Size = new System.Drawing.Size(105, 21);
            this.cb_debug_port.TabIndex = 51;
            this.cb_debug_port.SelectedIndexChanged += new System.EventHandler(this.cb_debug_port_SelectedIndexChanged_1);
            // 
            // bt_Ping
            // 
            this.bt_Ping.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_Ping.Location = new System.Drawing.Point(405, 46);
            this.bt_Ping.Name = "bt_Ping";
            this.bt_Ping.Size = new System.Drawing.Size(150, 27);
            this.bt_Ping.TabIndex = 46;
            this.bt_Ping.Text = "&Ping";
            this.bt_Ping.UseVisualStyleBackColor = true;
            this.bt_Ping.Click += new System.EventHandler(this.bt_Ping_Click);
            // 
            // bt_Device_version
            // 
            this.bt_Device_version.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_Device_version.Location = new System.Drawing.Point(249, 46);
            this.bt_Device_version.Name = "bt_Device_version";
            this.bt_Device_version.Size = new System.Drawing.Size(150, 27);
            this.bt_Device_version.TabIndex = 50;
            this.bt_Device_version.Text = "Check device for update";
            this.bt_Device_version.UseVisualStyleBackColor = true;
            this.bt_Device_version.Click += new System.EventHandler(this.bt_Device_version_Click);
            // 
            // cb_DeviceName
            // 
            this.cb_DeviceName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_DeviceName.FormattingEnabled = true;
            this.cb_DeviceName.Location = new System.Drawing.Point(129, 19);
            this.cb_DeviceName.Name = "cb_DeviceName";
            this.cb_DeviceName.Size = new System.Drawing.Size(426, 21);
            this.cb_DeviceName.TabIndex = 3;
            this.cb_DeviceName.SelectedIndexChanged += new System.EventHandler(this.cb_DeviceName_SelectedIndexChanged);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(103, 26);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // ConnectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.Name = "ConnectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.GeneralForm_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Delegate types for Control.Invoke, letting code off the UI thread run control updates on
        /// the thread that owns the controls.
        /// </summary>
        private delegate void AppendTextRichTextBox(string text);
        private delegate void ClearItem();
        private delegate void ComboBoxAdd(object item);
        private delegate void ComboBoxClear();
        private delegate void ComboBoxSetText(string text);
        private delegate void LabelSetColor(Color color);
        private delegate void LableSetText(string text);
        private delegate void RefreshRichTextBox();
        private delegate void ScrollToCaretRichTextBox();
        private delegate void SetColorSelectionTextBox(Color color);
        private delegate void SetCursor(Cursor cusor);
        private delegate void SetLenSelectionTextBox(int end);
        private delegate void SetStartSelectionTextBox();
        private delegate void SetText(string text);
        private delegate void UpdateForm();
    }
}

/*
 * Wraps one MFDeploy instance, shared by every DeviceManager, to list debug ports, connect to a
 * chosen port and drive the connected device: putting it into TinyBooter, starting execution,
 * clearing a booter flag, and loading or saving its USB name. GetDeviceName fills
 * _listCurrentDevices, and ConnectToDevice and IsDuplicatePort index into that same list, so an
 * enumeration has to come first and indices must come from that same listing. The connected device
 * is held in _mfdevice, and connecting disposes any earlier one. Later operations do nothing or
 * return false while _mfdevice is null. The class also holds form helpers that check text boxes
 * and turn dotted or dashed address text into numbers or bytes, reporting bad input in message
 * boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Drawing;

using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using Microsoft.SPOT.Debugger;
using TransportType = Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.TransportType;

namespace FEZConfig
{
    /// <summary>
    /// Keeps a back-reference to the owning TinyConfiguaration, whose connection form supplies the
    /// selected transport and receives failure output and disconnect requests.
    /// </summary>
    public class DeviceManager : IDisposable
    {
        public MFDevice _mfdevice;
        public PortDefinition _portDefinition;
        public Engine _engine;
        public IList<MFPortDefinition> _listCurrentDevices;
        public MFPortDefinition _currentTransportType;
        public bool _disposed;
        /// <summary>
        /// Owning configuration object. Its _connectionForm is read for the port combo box and base
        /// device name, and its s_DeviceName and _currentDeviceIndex pick the name used for delays
        /// and USB naming.
        /// </summary>
        private TinyConfiguaration tinyconfiguaration;

        /// <summary>
        /// Created once per process and shared by every DeviceManager, so each constructor adds one
        /// more handler to the same instance's list-update event.
        /// </summary>
        private static MFDeploy _mfdeploy = new MFDeploy();

        public Engine Engine
        {
            // Resolves the engine lazily on first read unless disposed. It first asks the
            // connected device for its engine, and only if that yields none does it create and
            // start a new Engine on _portDefinition. Once _engine is set, later reads return it
            // unchanged, even after _mfdevice is replaced.
            get
            {
                if (_engine == null && this._disposed == false)
                {
                    if (this._mfdevice != null)
                    {
                        if ((this._engine = _mfdevice.GetEngine()) != null)
                        {
                            _mfdevice.SetEngine(_engine);
                        }
                    }
                    if (_engine == null)
                    {
                        // This fallback is reached when there is no device or the device gave no
                        // engine. _portDefinition is never assigned inside this class, so it must
                        // be set from outside before this path runs.
                        this._engine = new Engine(_portDefinition);
                        this._engine.Start();
                    }
                }
                return _engine;
            }

            set
            {
                this._engine = value;
            }
        }

        /// <summary>
        /// Board families known to the tool, stored as bytes numbered from 0 in declaration order,
        /// with Unknow last.
        /// </summary>
        public enum RENVABEX_Device : byte
        {
            USBizi,
            EMX,
            Spider,
            G120,
            SpiderII,
            G400,
            Hydra,
            Cerberus,
            G80,
            G30,
            G500,
            COM,
            Unknow
        };

        /// <summary>
        /// Cached SelectedIndex of the debug-port combo box, written by GetDeviceName. A value of 0
        /// selects USB and any other value selects Serial.
        /// </summary>
        public int current_cb_debug_port = 0;

        /// <summary>
        /// Parameterless delegate that lets the combo box selection be read on the UI thread
        /// through Control.Invoke.
        /// </summary>
        private delegate void GetIndex();

        public DeviceManager(TinyConfiguaration tinycfg)
        {
            if( _mfdeploy != null ) _mfdeploy.OnDeviceListUpdate += new EventHandler<EventArgs>(_mfdeploy_OnDeviceListUpdate);
            this.tinyconfiguaration = tinycfg;
        }

        ~DeviceManager()
        {
            this.Dispose();
        }

        /// <summary>
        /// Marks the instance disposed, which stops the Engine getter from creating engines, and
        /// removes the list-update handler. Removing a freshly built delegate works because
        /// delegates over the same method and target compare equal. _mfdevice and _engine are left
        /// as they are.
        /// </summary>
        public void Dispose()
        {
            this._disposed = true;
            if( _mfdeploy != null ) _mfdeploy.OnDeviceListUpdate -= new EventHandler<EventArgs>(_mfdeploy_OnDeviceListUpdate);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Reads the debug-port selection, marshalling to the UI thread when called from another
        /// thread, then enumerates USB for index 0 and Serial otherwise. Any exception, including a
        /// missing form, yields null instead of propagating.
        /// </summary>
        public string[] GetDeviceName()
        {
            try
            {
                if (tinyconfiguaration._connectionForm.cb_debug_port.InvokeRequired)
                {
                    GetIndex del = new GetIndex(GetCurrent_Cb_Debug_Port);
                    // Invoke blocks until the delegate has run, so current_cb_debug_port is
                    // already updated when it is tested below.
                    tinyconfiguaration._connectionForm.cb_debug_port.Invoke(del);
                }
                else
                {
                    current_cb_debug_port = tinyconfiguaration._connectionForm.cb_debug_port.SelectedIndex;
                }

                if (current_cb_debug_port == 0)
                {
                    return this.GetDeviceName(TransportType.USB);
                }
                else
                {
                    return this.GetDeviceName(TransportType.Serial);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces _listCurrentDevices with a fresh enumeration for one transport and returns the
        /// names in list order, so array position i matches the list index that ConnectToDevice
        /// takes. Finding nothing returns null, not an empty array.
        /// </summary>
        public string[] GetDeviceName( TransportType transport_type )
        {
            string[] retport = null;
            _listCurrentDevices = _mfdeploy.EnumPorts(new TransportType[] { transport_type });

            if (_listCurrentDevices != null && _listCurrentDevices.Count > 0)
            {
                retport = new string[_listCurrentDevices.Count];
                for (int i = 0; i < _listCurrentDevices.Count; i++)
                {
                    retport[i] = _listCurrentDevices[i].Name;
                }
            }
            return retport;
        }

        /// <summary>
        /// Convenience overloads: one attempt by default, and failure messages shown by default.
        /// </summary>
        public bool ConnectToDevice( int comboboxIndex )
        {
            return this.ConnectToDevice(comboboxIndex, 1);
        }

        public bool ConnectToDevice( int comboboxIndex, int trycount )
        {
            return this.ConnectToDevice(comboboxIndex, trycount, true);
        }


        /// <summary>
        /// Always drops the previous device first, so a failed call leaves no connection. Each
        /// attempt sleeps one second before Connect and one second after, and a thrown exception
        /// counts as a failed attempt; with trycount 5 and no answer this takes about ten seconds.
        /// On failure it reports through a message box, or through the connection form's output
        /// when that form is active, and then tells the form to disconnect all devices.
        /// </summary>
        public bool ConnectToDevice( int comboboxIndex, int trycount, bool showMsg )
        {
            if (_mfdevice != null)
            {
                _mfdevice.Dispose();
                _mfdevice = null;
            }

            // comboboxIndex must index the list from the last GetDeviceName call; -1 means nothing
            // is selected, and any other value must lie within the list.
            if (_listCurrentDevices == null || _listCurrentDevices.Count == 0 || comboboxIndex == -1)
            {
                if (showMsg)
                {
                    if (tinyconfiguaration.formActive_flag != TinyConfiguaration.FORM.FORM_CONNECT)
                    {
                        MessageBox.Show("Failure - Device is not connected or not responding.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        tinyconfiguaration._connectionForm.DumpToOutput("Failure - Device is not connected or not responding.", true, Color.Red);
                    }
                }
                tinyconfiguaration._connectionForm.DisconnectAllDevice();
            
                return false;
            }

            this._currentTransportType = _listCurrentDevices[comboboxIndex];
            if (this._currentTransportType != null)
            {
                // try to connect 
                int i;
                // The loop stops early as soon as Connect returns a device.
                for (i = 0; i < trycount && this._mfdevice == null; i++)
                {
                    try
                    {
                        Thread.Sleep(1000);
                        this._mfdevice = _mfdeploy.Connect(this._currentTransportType);
                    }
                    catch
                    { }
                    Thread.Sleep(1000);
                }


                // i equals trycount only after every attempt has run, so together with a null
                // device this is the exhausted case. With trycount 0 no attempt is made, and this
                // branch still reports failure.
                if (i == trycount && this._mfdevice == null)
                {
                    if (showMsg)
                    {
                        if (tinyconfiguaration.formActive_flag != TinyConfiguaration.FORM.FORM_CONNECT)
                        {
                            MessageBox.Show("Failure - Device is not connected or not responding.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            tinyconfiguaration._connectionForm.DumpToOutput("Failure - Device is not connected or not responding.", true, Color.Red);
                        }
                    }
                    tinyconfiguaration._connectionForm.DisconnectAllDevice();
                }
            }

            return this._mfdevice == null ? false : true;
        }

        /// <summary>
        /// Tries up to 15 rounds to get the device into TinyBooter. Each round first asks the
        /// device to connect to TinyBooter. If that fails and the link is down, it reconnects to
        /// the current index with five attempts and returns true once the engine reports TinyBooter
        /// as its connection source. If the link is up, it calls Reboot(false) and tries again.
        /// Boards whose base name contains G30 or G80 are refused without trying.
        /// </summary>
        public bool ConnectToTinyBooter()
        {
            int nTimeoutCount = 15;
            if (_mfdevice == null)
                return false;

            string basedevice = tinyconfiguaration._connectionForm.GetBaseDeviceName();
            if (basedevice.Contains("G30") || basedevice.Contains("G80") )
                return false;

            try
            {
                // The count is tested before it is decremented, so the rounds see values 15 down
                // to 1.
                while (_mfdevice != null && nTimeoutCount-- > 0 && !this._mfdevice.ConnectToTinyBooter())
                {
                    if(!this._mfdevice.IsConnected)
                    {
                        if (this.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
                        {
                            if(_mfdevice != null)
                            {
                                if (this._mfdevice.GetEngine().ConnectionSource == ConnectionSource.TinyBooter)
                                    return true;
                            }
                        }
                    }
                    else
                        this._mfdevice.Reboot(false);
                }


            }
            catch (Exception ex)
            {
                nTimeoutCount = 0;
            }
           
            // Success is read from the remaining count. A used-up round limit leaves it at -1 and
            // any exception forces it to 0, and both give false, as does a failed reconnect that
            // left no device.
            return (_mfdevice != null && nTimeoutCount > 0) ? true : false;
        }

        /// <summary>
        /// Calls Execute(0) on the device, then disposes and clears it, so any later device
        /// operation needs ConnectToDevice again.
        /// </summary>
        public void DisConnectAndRunCLR()
        {
            if (this._mfdevice != null)
            {
                this._mfdevice.Execute(0);
                this._mfdevice.Dispose();
                this._mfdevice = null;
            }
        }

        /// <summary>
        /// Calls ExecuteMemory(0) on the connected device's engine, and does nothing when there is
        /// no device.
        /// </summary>
        public void ClearTinyBooterFlag()
        {
            if (_mfdevice != null)
            {
                this._mfdevice.GetEngine().ExecuteMemory(0);
            }
        }

        /// <summary>
        /// Returns false only when the text parses to zero and the user cancels the warning.
        /// Choosing OK, a nonzero value, or any exception from parsing or from the dialog all give
        /// true. On zero the box is focused and its text selected whichever button is chosen.
        /// </summary>
        public bool IsZeroNumberInTextBox(string name, TextBox tb)
        {
            bool verify_flag = true;
            try
            {
                if (FEZUtil.StringToInt( tb.Text ) == 0)
                {
                    if (MessageBox.Show(name, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        verify_flag = true;
                    }
                    else
                    {
                        verify_flag = false;
                    }
                    tb.Focus();
                    tb.SelectAll();
                }
            }
            catch (Exception ex)
            {

            }
            return verify_flag;
        }

        /// <summary>
        /// Accepts only 1 to 9 ASCII digits, so empty text, signs, spaces and values above
        /// 999,999,999 are rejected. On rejection, name is shown as the error text and the box gets
        /// focus with its text selected.
        /// </summary>
        public bool IsValidNumberInTextBox(string name, TextBox tb )
        {
            bool verify_flag = true;

            if( tb.Text.Length <= 0 || tb.Text.Length >= 10 )
            {
                verify_flag = false;
            }

            for( int i = 0; i < tb.Text.Length; i++ )
            {
                if( tb.Text[i] < '0' || tb.Text[i] > '9')
                {
                    verify_flag = false;
                    break;
                }
            }

            if( FEZUtil.FindSubString(tb.Text, "4294967295") )
            {
                verify_flag = false;
            }

            if( !verify_flag )
            {
                MessageBox.Show(name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb.Focus();
                tb.SelectAll();
            }

            return verify_flag;
        }

        /// <summary>
        /// Uses IPAddress.TryParse, so any form that method accepts, IPv6 included, passes. On
        /// failure ip is null, name is shown as the error text, and the box is focused with its
        /// text selected.
        /// </summary>
        public bool CheckDecimalToIp( string name, TextBox tb, out IPAddress ip )
        {
            ip = null;
            if (!IPAddress.TryParse(tb.Text, out ip))
            {
                MessageBox.Show(name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb.Focus();
                tb.SelectAll();
                return false;
            }
            
            return true;
            
        }

        /// <summary>
        /// IPv4 overload that requires exactly four dot-separated fields.
        /// </summary>
        public  uint Convert4BytesAddressStringToInt(string address)
        {
            return Convert4BytesAddressStringToInt(address, false);
        }

        /// <summary>
        /// Splits at each '-' and at the final character, whose field includes that character; for
        /// example "01-02-03-04-05-06" gives 0x060504030201.
        /// </summary>
        public ulong Convert6BytesMacAddressStringToInt(string address)
        {
            ulong retaddr = 0;
            string substr = "";
            int j = 0, z = 0, tt = 0;
            for (int i = j; i < address.Length; i++)
            {
                if (address[i] == '-' || i == address.Length - 1)
                {
                    if (i == address.Length - 1)
                    {
                        substr = address.Substring(j, i - j + 1);
                    }
                    else
                    {
                        substr = address.Substring(j, i - j);
                    }
                    // Fields are '-' separated and go through FEZUtil.HexStringToInt, first field
                    // in the lowest byte; anything but six fields returns ulong.MaxValue.
                    retaddr |= (ulong)FEZUtil.HexStringToInt(substr) << z;
                    // Each following field moves up one byte.
                    z += 8;
                    j = i + 1;
                    tt++;
                }

            }
            if (tt == 6) return retaddr;
            else return ulong.MaxValue;
        }

        public uint Convert4BytesAddressStringToInt(string address, bool ismac)
        {
            uint retaddr = 0;
            string substr = "";
            int j = 0, z = 0, tt = 0;
            for (int i = j; i < address.Length; i++)
            {
                if (address[i] == '.' || i == address.Length - 1)
                {
                    if (i == address.Length - 1)
                    {
                        substr = address.Substring(j, i - j + 1);
                    }
                    else
                    {
                        substr = address.Substring(j, i - j);
                    }
                    retaddr |= (uint)(FEZUtil.StringToInt(substr) << z);
                    z += 8;
                    j = i + 1;
                    tt++;
                }

            }
            if (ismac)
            {
                if (tt == 6) return retaddr;
                else return uint.MaxValue;
            }
            else
            {
                if (tt == 4) return retaddr;
                else return uint.MaxValue;
            }
        }

        /// <summary>
        /// Parses '-' separated hex fields into bytes in text order, so "0A-0B-0C-0D-0E-0F" gives
        /// 0x0A through 0x0F. Fields beyond six are counted but not stored, and any count other
        /// than six returns null. The byte cast keeps only the low eight bits of each value.
        /// </summary>
        public byte[] ConverMacAddressToArrayString( string address )
        {
            int i, j = 0;
            byte[] retaddr = new byte[6];
            int z = 0;
            for (i = j; i < address.Length; i++)
            {
                string substr;
                if (address[i] == '-' || i == address.Length - 1)
                {
                    if (address[i] == '-')
                    {
                        substr = address.Substring(j, i - j);
                        if (z < 6) retaddr[z] = (byte)FEZUtil.HexStringToInt(substr);
                        z++;
                    }
                    else if (i == address.Length - 1)
                    {
                        substr = address.Substring(j, i - j + 1);
                        if (z < 6) retaddr[z] = (byte)FEZUtil.HexStringToInt(substr);
                        z++;
                    }
                    j = i + 1;
                }
            }
            return z == 6 ? retaddr : null;
        }

        /// <summary>
        /// Acts only while a device is connected. It first waits 6 s when the current device name
        /// contains G120 and 4 s otherwise, then loads the USB configuration. With isSave it sets
        /// the USB name to the text after the first underscore in the current device name, saves,
        /// and pauses 500 ms; a name with no underscore is saved with its name unchanged.
        /// </summary>
        public void LoadUSBName_HackConnectTinyBooter( bool isSave )
        {
            if (tinyconfiguaration._deviceManager._mfdevice != null)
            {
                if (tinyconfiguaration.s_DeviceName != null)
                {
                    if (tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex] != null)
                    {
                        if (FEZUtil.FindSubString(tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex], "G120"))
                        {
                            Thread.Sleep(6000);
                        }
                        else
                        {
                            Thread.Sleep(4000);
                        }
                    }
                }

                MFUsbConfiguration usbconfig = new MFUsbConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                if (usbconfig != null)
                {
                    usbconfig.Load();
                    if (isSave)
                    {
                        if (tinyconfiguaration.s_DeviceName != null)
                        {
                            int j;
                            // Finds the first underscore; when there is none, j ends equal to the
                            // length.
                            for (j = 0; j < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length; j++)
                            {
                                if (tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex][j] == '_')
                                {
                                    break;
                                }
                            }
                            if (j < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length)
                            {
                                // For example, "G120_MyBoard" becomes "MyBoard".
                                usbconfig.Name = tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Substring(j + 1, tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length - (j + 1));
                            }
                        }
                        usbconfig.Save();
                        Thread.Sleep(500);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when an earlier list entry has the same Port as entry id, so of two
        /// duplicates only the later index is reported. With ports A, B, A, id 2 matches entry 0,
        /// while id 0 finds nothing. Lists with fewer than two entries return false. Once the list
        /// has two or more entries, id must be a valid index.
        /// </summary>
        public bool IsDuplicatePort(int id, bool ShowMsg)
        {
            if (this._listCurrentDevices == null) return false;
            if (!(this._listCurrentDevices.Count > 1)) return false;

            for (int i = 0; i < _listCurrentDevices.Count; i++)
            {
                if (i != id && id > i)
                {
                    if (_listCurrentDevices[i].Port.CompareTo(_listCurrentDevices[id].Port) == 0)
                    {
                        if (ShowMsg)
                        {
                            MessageBox.Show("There are two or more devices connected with the same friendly name (the part after the underscore): " + 
                                _listCurrentDevices[i].Port
                                +
                                      "\n\n - " +
                                     _listCurrentDevices[i].Name +
                                     "\n - " + 
                                     _listCurrentDevices[id].Name +
                                    "\n\nSome functions, such as updating configuration or firmware, may work incorrectly if two devices have the same friendly. Disconnect all but one of the devices with the same friendly name, then try again.",
                              "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Subscribed in the constructor but does nothing, so the list changes only when
        /// GetDeviceName runs.
        /// </summary>
        private void _mfdeploy_OnDeviceListUpdate(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Target of the GetIndex delegate, run on the UI thread through Invoke.
        /// </summary>
        private void GetCurrent_Cb_Debug_Port()
        {
            current_cb_debug_port = tinyconfiguaration._connectionForm.cb_debug_port.SelectedIndex;
        }

    }
}

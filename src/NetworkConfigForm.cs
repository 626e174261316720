/*
 * Shows and edits the board's network settings: the DHCP flag, IP address, subnet mask, gateway,
 * two DNS servers and MAC address. When this page becomes the active one, or
 * RefreshNetworkConfigForm is called, ShowNetworkConfigForm connects through the shared
 * DeviceManager, loads an MFNetworkConfiguration and copies it into the controls. Save parses
 * every box, then writes the values into that loaded object and saves it to the board. netConfig
 * is the state both paths share, and DisposeConfigHelper drops it.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace FEZConfig
{
    public class NetworkConfigForm : Form
    {
        private TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Device the settings were read from; set by ShowNetworkConfigForm.
        /// </summary>
        private MFDevice device;
        /// <summary>
        /// Settings from the last successful read; null before any read and after a failed connect,
        /// which Save reports as a failure.
        /// </summary>
        private MFNetworkConfiguration netConfig;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cb_EnableDhcp;
        private System.Windows.Forms.TextBox tb_IpAddress;
        private System.Windows.Forms.TextBox tb_SubnetMask;
        private System.Windows.Forms.TextBox tb_Gateway;
        private System.Windows.Forms.TextBox tb_PrimaryDns;
        private System.Windows.Forms.TextBox tb_SecondaryDns;
        private System.Windows.Forms.TextBox tb_MacAddress;
        private System.Windows.Forms.Button bt_Save;

        public NetworkConfigForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
            InitializeComponent();
            this.Activated += new EventHandler(NetworkConfigForm_Activated);
        }

        /// <summary>
        /// Drops the board the settings were read from and, with clear, the loaded settings, so
        /// Save needs the page to read them again.
        /// </summary>
        public void DisposeConfigHelper(bool clear)
        {
            device = null;
            if (clear)
            {
                netConfig = null;
            }
        }

        public void RefreshNetworkConfigForm()
        {
            RefeshForm d = new RefeshForm(ShowNetworkConfigForm);
            // Invoke runs the read on the UI thread and blocks the caller until it completes.
            this.Invoke(d);
        }
        private delegate void RefeshForm();

        private void NetworkConfigForm_Activated(object sender, EventArgs e)
        {
            // Every page is activated once at start-up; the board is read only when this is the
            // page chosen in the navigation.
            if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_NETWORK_CONFIG)
            {
                ShowNetworkConfigForm();
            }
        }

        private void ShowNetworkConfigForm()
        {
            // Clears netConfig first, so if ConnectToDevice fails, Save finds null and reports the
            // device as not connected; the boxes keep their old text.
            DisposeConfigHelper(true);
            this.Cursor = Cursors.WaitCursor;
            // active_usb_event is off during the read and on again afterwards, whether or not the
            // connect succeeded.
            tinyconfiguaration.active_usb_event = false;
            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
            {
                device = tinyconfiguaration._deviceManager._mfdevice;
                netConfig = new MFNetworkConfiguration(device);
                netConfig.Load();
                cb_EnableDhcp.Checked = netConfig.EnableDhcp;
                tb_IpAddress.Text = netConfig.IpAddress.ToString();
                tb_SubnetMask.Text = netConfig.SubNetMask.ToString();
                tb_Gateway.Text = netConfig.Gateway.ToString();
                tb_PrimaryDns.Text = netConfig.PrimaryDns.ToString();
                tb_SecondaryDns.Text = netConfig.SecondaryDns.ToString();
                // BitConverter.ToString writes the bytes as hyphen-separated hex pairs, such as
                // 00-21-03-80-00-01, which is the same form Save asks for.
                tb_MacAddress.Text = BitConverter.ToString(netConfig.MacAddress);
            }
            tinyconfiguaration.active_usb_event = true;
            this.Cursor = Cursors.Default;
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            DeviceManager dm = tinyconfiguaration._deviceManager;
            IPAddress ip, subnet, gateway, dns1, dns2;
            // Every field is checked before anything is written, so a refused value leaves the
            // board as it was.
            if (!dm.CheckDecimalToIp("Invalid IP address.", tb_IpAddress, out ip)
                || !dm.CheckDecimalToIp("Invalid subnet mask.", tb_SubnetMask, out subnet)
                || !dm.CheckDecimalToIp("Invalid gateway.", tb_Gateway, out gateway)
                || !dm.CheckDecimalToIp("Invalid primary DNS.", tb_PrimaryDns, out dns1)
                || !dm.CheckDecimalToIp("Invalid secondary DNS.", tb_SecondaryDns, out dns2))
            {
                return;
            }
            // A null result is treated as an unparsable MAC, and the box is then focused and
            // selected for correction.
            byte[] mac = dm.ConverMacAddressToArrayString(tb_MacAddress.Text);
            if (mac == null)
            {
                MessageBox.Show("Invalid MAC address. Use six hex bytes separated by '-', e.g. 00-21-03-80-00-01.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb_MacAddress.Focus();
                tb_MacAddress.SelectAll();
                return;
            }
            // Checked after parsing, so invalid input is reported even when no board is loaded.
            if (netConfig == null)
            {
                MessageBox.Show("Failure - Device is not connected or not responding.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // All seven values go into the loaded object before the single Save call writes them
            // to the board.
            netConfig.EnableDhcp = cb_EnableDhcp.Checked;
            netConfig.IpAddress = ip;
            netConfig.SubNetMask = subnet;
            netConfig.Gateway = gateway;
            netConfig.PrimaryDns = dns1;
            netConfig.SecondaryDns = dns2;
            netConfig.MacAddress = mac;
            netConfig.Save();
            this.Cursor = Cursors.Default;
            MessageBox.Show("Network configuration has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
        /// Places a label and its box at one vertical offset inside groupBox1, with the label 3 px
        /// lower than the box; callers space the rows 35 px apart, from 60 for IP Address to 235
        /// for MAC Address.
        /// </summary>
        private void AddField(string text, System.Windows.Forms.TextBox tb, int top)
        {
            Flex.TransparentLabel lb = new Flex.TransparentLabel();
            lb.Location = new System.Drawing.Point(20, top + 3);
            lb.Size = new System.Drawing.Size(150, 20);
            lb.Text = text;
            tb.ForeColor = System.Drawing.SystemColors.WindowText;
            tb.Location = new System.Drawing.Point(180, top);
            tb.Size = new System.Drawing.Size(200, 20);
            this.groupBox1.Controls.Add(lb);
            this.groupBox1.Controls.Add(tb);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_EnableDhcp = new System.Windows.Forms.CheckBox();
            this.tb_IpAddress = new System.Windows.Forms.TextBox();
            this.tb_SubnetMask = new System.Windows.Forms.TextBox();
            this.tb_Gateway = new System.Windows.Forms.TextBox();
            this.tb_PrimaryDns = new System.Windows.Forms.TextBox();
            this.tb_SecondaryDns = new System.Windows.Forms.TextBox();
            this.tb_MacAddress = new System.Windows.Forms.TextBox();
            this.bt_Save = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Location = new System.Drawing.Point(23, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(576, 300);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Network Configuration";
            // 
            // cb_EnableDhcp
            // 
            this.cb_EnableDhcp.BackColor = System.Drawing.Color.Transparent;
            this.cb_EnableDhcp.Location = new System.Drawing.Point(20, 24);
            this.cb_EnableDhcp.Name = "cb_EnableDhcp";
            this.cb_EnableDhcp.Size = new System.Drawing.Size(200, 24);
            this.cb_EnableDhcp.TabIndex = 1;
            this.cb_EnableDhcp.Text = "Enable DHCP";
            this.groupBox1.Controls.Add(this.cb_EnableDhcp);
            // 
            // fields
            // 
            AddField("IP Address", this.tb_IpAddress, 60);
            AddField("Subnet Mask", this.tb_SubnetMask, 95);
            AddField("Default Gateway", this.tb_Gateway, 130);
            AddField("Primary DNS", this.tb_PrimaryDns, 165);
            AddField("Secondary DNS", this.tb_SecondaryDns, 200);
            AddField("MAC Address", this.tb_MacAddress, 235);
            // 
            // bt_Save
            // 
            this.bt_Save.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_Save.Location = new System.Drawing.Point(405, 262);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(150, 27);
            this.bt_Save.TabIndex = 8;
            this.bt_Save.Text = "&Save";
            this.bt_Save.UseVisualStyleBackColor = true;
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            this.groupBox1.Controls.Add(this.bt_Save);
            // 
            // NetworkConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.Name = "NetworkConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

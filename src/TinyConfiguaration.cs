/*
 * Builds the main window, the five navigation pages and the board update wizard pages, and makes
 * each page a borderless MDI child placed right of a fixed navigation panel. Navigation buttons
 * and the Advanced menu both go through ShowPage, which records the requested page and then
 * activates it, so pages can tell a navigation from other activations. The pages react in their
 * Activated handlers, and a reflection call raises any Activated event that Mono skipped. On Load
 * the window is sized to the largest page and the connection page is brought to the front.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using FEZConfig.Updater.G80;
using FEZConfig.Updater.Hydra;
using FEZConfig.Updater.Other;
using FEZConfig.Updater.SpiderII;
using FEZConfig.Updater.USBizi;

namespace FEZConfig
{
    /// <summary>
    /// Main window: an MDI container whose pages are borderless children at (180,0). The left
    /// 180 px hold the navigation; a page is shown by activating it.
    /// </summary>
    public class TinyConfiguaration : Form
    {
        /// <summary>
        /// The numeric values index the page array in ShowPage, so FORM_CONNECT (0) through
        /// FORM_NETWORK_CONFIG (4) must keep the same order as that array.
        /// </summary>
        public enum FORM : byte
        {
            FORM_CONNECT,
            FORM_DEPLOYMENT,
            FORM_UPDATE_FIRMWARE,
            FORM_LCD_CONFIG,
            FORM_NETWORK_CONFIG
        }

        /// <summary>
        /// Last page requested through ShowPage. Pages read it in their Activated handlers, as
        /// UpdateFirmwareForm does, to learn whether the navigation opened them.
        /// </summary>
        public FORM formActive_flag = FORM.FORM_CONNECT;
        /// <summary>
        /// Cleared while a page owns the board connection, so board arrival and removal events are
        /// ignored.
        /// </summary>
        public bool active_usb_event = true;
        public string[] s_DeviceName;
        public int _currentDeviceIndex = -1;

        public DeviceManager _deviceManager;
        public ConnectionForm _connectionForm;
        public DeploymentForm _deploymentForm;
        public LCDConfigForm _lcdForm;
        public NetworkConfigForm _networkForm;
        public UpdateFirmwareForm _updatefirmwareForm;
        public ProgressForm _progressForm;

        public HydraForm_Step2 _hydraupdater_step2;
        public HydraForm_Step3 _hydraupdater_step3;
        public HydraForm_Stepdone _hydraupdater_stepdone;
        public HydraForm_StepFailed _hydraupdater_stepfailed;
        public USBiziForm_Step1 _UBiziupdater_step1;
        public USBiziForm_Step3 _USBiziupdater_step3;
        public USBiziForm_Stepdone _USBiziupdater_stepdone;
        public USBiziForm_StepFailed _USBiziupdater_stepfailed;
        public G80Form_Step1 _emxupdater_step1;
        public G80Form_Step1 _spiderupdater_step1;
        public G80Form_Step1 _g120updater_step1;
        public G80Form_Step1 _g80updater_step1;
        public SpiderIIForm_Step1 _spiderIIupdater_step1;
        public SpiderIIForm_Step2 _spiderIIupdater_step2;
        public Other_Step2 _other_step2;
        public Other_Step3 _other_step3;
        public Other_Stepdone _other_stepdone;
        public Other_StepFailed _other_stepfailed;

        public ToolStripMenuItem Advand_Connect;
        public ToolStripMenuItem Advand_Disconnect;
        public ToolStripStatusLabel tt_ConnectionStatus;
        private MenuStrip menuStrip;
        private ToolStripMenuItem advancedMenu;
        private StatusStrip statusStrip;
        private Panel navigation;
        /// <summary>
        /// Page whose Activated event ran last, set by the handler added to each page below. The
        /// MdiChildActivate handler compares it with the active child to see whether Activated was
        /// raised.
        /// </summary>
        private Form activatedPage;

        public TinyConfiguaration()
        {
            InitializeComponent();

            _deviceManager = new DeviceManager(this);
            // The progress window is not in the page list below, so it is not made an MDI child
            // here.
            _progressForm = new ProgressForm();
            _connectionForm = new ConnectionForm(this);
            _deploymentForm = new DeploymentForm(this);
            _lcdForm = new LCDConfigForm(this);
            _networkForm = new NetworkConfigForm(this);
            _updatefirmwareForm = new UpdateFirmwareForm(this);

            _hydraupdater_step2 = new HydraForm_Step2(this);
            _hydraupdater_step3 = new HydraForm_Step3(this);
            _hydraupdater_stepdone = new HydraForm_Stepdone(this);
            _hydraupdater_stepfailed = new HydraForm_StepFailed(this);
            _UBiziupdater_step1 = new USBiziForm_Step1(this);
            _USBiziupdater_step3 = new USBiziForm_Step3(this);
            _USBiziupdater_stepdone = new USBiziForm_Stepdone(this);
            _USBiziupdater_stepfailed = new USBiziForm_StepFailed(this);
            _emxupdater_step1 = new G80Form_Step1(this);
            _spiderupdater_step1 = new G80Form_Step1(this);
            _g120updater_step1 = new G80Form_Step1(this);
            _g80updater_step1 = new G80Form_Step1(this);
            _spiderIIupdater_step1 = new SpiderIIForm_Step1(this);
            _spiderIIupdater_step2 = new SpiderIIForm_Step2(this);
            _other_step2 = new Other_Step2(this);
            _other_step3 = new Other_Step3(this);
            _other_stepdone = new Other_Stepdone(this);
            _other_stepfailed = new Other_StepFailed(this);

            // The step1 pages of EMX, FEZ Spider and G120 are G80's page for their own board.
            _emxupdater_step1.Activated += (s, e) => _emxupdater_step1.G80Form_Step1_Activated(s, e, DeviceManager.RENVABEX_Device.EMX);
            _spiderupdater_step1.Activated += (s, e) => _spiderupdater_step1.G80Form_Step1_Activated(s, e, DeviceManager.RENVABEX_Device.Spider);
            _g120updater_step1.Activated += (s, e) => _g120updater_step1.G80Form_Step1_Activated(s, e, DeviceManager.RENVABEX_Device.G120);
            // The G80 page subscribes the handler directly, so it gets no board argument.
            _g80updater_step1.Activated += _g80updater_step1.G80Form_Step1_Activated;

            // Each page gets the same placement and tracking. The handler added here runs after
            // any Activated handler the page's constructor or the lines above subscribed, so
            // activatedPage is updated last.
            foreach (Form page in new Form[] { _deploymentForm, _lcdForm, _networkForm, _updatefirmwareForm,
                _hydraupdater_step2, _hydraupdater_step3, _hydraupdater_stepdone, _hydraupdater_stepfailed,
                _UBiziupdater_step1, _USBiziupdater_step3, _USBiziupdater_stepdone, _USBiziupdater_stepfailed,
                _emxupdater_step1, _spiderupdater_step1, _g120updater_step1, _g80updater_step1,
                _spiderIIupdater_step1, _spiderIIupdater_step2, _other_step2, _other_step3, _other_stepdone, _other_stepfailed, _connectionForm })
            {
                page.MdiParent = this;
                page.FormBorderStyle = FormBorderStyle.None;
                page.StartPosition = FormStartPosition.Manual;
                page.Location = new Point(180, 0);
                page.Activated += (s, e) => activatedPage = (Form)s;
            }
            // Mono raises a page's Activated from Activate() only when moving the focus has not
            // already made the page the window's active control; the pages depend on it, so it
            // is raised here when Mono left it out.
            this.MdiChildActivate += (s, e) =>
            {
                if (this.ActiveMdiChild != null && this.ActiveMdiChild != activatedPage)
                {
                    // Form.OnActivated is protected, so it is found by reflection on Form and
                    // invoked on the child. This raises the child's Activated handlers, including
                    // the one that updates activatedPage, so the same activation is not raised a
                    // second time.
                    typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this.ActiveMdiChild, new object[] { EventArgs.Empty });
                }
            };
            this.Load += (s, e) =>
            {
                // Every page is shown once, stacked, so that Activate brings any of them to the front.
                foreach (Form page in this.MdiChildren) page.Show();
                // The pages scale with the system font, so the window is sized to hold them.
                int width = 0, height = 0;
                foreach (Form page in this.MdiChildren)
                {
                    width = Math.Max(width, page.Width);
                    height = Math.Max(height, page.Height);
                }
                // At the design size of 624 by 376, the client width is 180 + 624 + 8 = 812. The
                // navigation panel grows to 384 so it matches the page column.
                this.ClientSize = new Size(180 + width + 8, menuStrip.Height + height + statusStrip.Height + 8);
                this.navigation.Height = height + 8;
                // Runs after every page was shown and the window sized, so the connection page
                // ends up in front.
                ShowPage(FORM.FORM_CONNECT);
            };
        }

        /// <summary>
        /// Brings a navigation page to the front.
        /// </summary>
        public void ShowPage(FORM page)
        {
            // Set before Activate because the page's Activated handler reads it;
            // UpdateFirmwareForm refreshes only when it is FORM_UPDATE_FIRMWARE.
            formActive_flag = page;
            // Indexed by the enum value: FORM_LCD_CONFIG is 3, so pages[3] is _lcdForm.
            Form[] pages = { _connectionForm, _deploymentForm, _updatefirmwareForm, _lcdForm, _networkForm };
            pages[(int)page].Activate();
        }

        public static void OpenWebsite(string url)
        {
            // Any exception from starting the URL is discarded, so a failed launch shows nothing.
            try
            {
                Process.Start(url);
            }
            catch
            {
            }
        }

        private Button NavigationButton(string text, int top, FORM page)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(10, top);
            button.Size = new Size(160, 40);
            button.ForeColor = Color.Black;
            button.UseVisualStyleBackColor = true;
            // The lambda captures this call's page argument, so each button keeps its own target.
            button.Click += (s, e) => ShowPage(page);
            return button;
        }

        private void AdvancedCommand(EventHandler command)
        {
            // ShowPage first sets formActive_flag to FORM_CONNECT and activates the connection
            // page, so every Advanced command runs with that page in front.
            ShowPage(FORM.FORM_CONNECT);
            command(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds the menu, status bar and navigation panel in code. The buttons are 160 by 40 and
        /// 50 px apart (tops 20, 70, 120, 170, 220). The panel is brought to the front so it sits
        /// above the MDI area, where the pages begin at x 180.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.advancedMenu = new ToolStripMenuItem("&Advanced");
            this.Advand_Connect = new ToolStripMenuItem("&Connect (debug output)");
            this.Advand_Disconnect = new ToolStripMenuItem("&Disconnect");
            this.statusStrip = new StatusStrip();
            this.tt_ConnectionStatus = new ToolStripStatusLabel("Status: No device");
            this.navigation = new Panel();

            this.Advand_Connect.Click += (s, e) => AdvancedCommand(_connectionForm.bt_ConnectToDevice_version_Click);
            this.Advand_Disconnect.Click += (s, e) => AdvancedCommand(_connectionForm.bt_ConnectToDevice_version_Click);
            this.Advand_Disconnect.Enabled = false;
            this.advancedMenu.DropDownItems.Add(this.Advand_Connect);
            this.advancedMenu.DropDownItems.Add(this.Advand_Disconnect);
            this.advancedMenu.DropDownItems.Add(new ToolStripSeparator());
            this.advancedMenu.DropDownItems.Add("Device &Capabilities", null, (s, e) => AdvancedCommand(_connectionForm.bt_device_Capabilities_Click));
            this.advancedMenu.DropDownItems.Add("&Flash Sector Map", null, (s, e) => AdvancedCommand(_connectionForm.bt_flash_sector_Click));
            this.advancedMenu.DropDownItems.Add("&Reboot CLR", null, (s, e) => AdvancedCommand((o, a) => _connectionForm.RebootCLR()));
            this.menuStrip.Items.Add(this.advancedMenu);
            this.statusStrip.Items.Add(this.tt_ConnectionStatus);

            this.navigation.BackgroundImage = FEZConfig.Properties.Resources.BackGround8;
            this.navigation.BackgroundImageLayout = ImageLayout.Stretch;
            this.navigation.Location = new Point(0, 24);
            this.navigation.Size = new Size(180, 376);
            this.navigation.Controls.Add(NavigationButton("Connection", 20, FORM.FORM_CONNECT));
            this.navigation.Controls.Add(NavigationButton("Deployment", 70, FORM.FORM_DEPLOYMENT));
            this.navigation.Controls.Add(NavigationButton("Update Firmware", 120, FORM.FORM_UPDATE_FIRMWARE));
            this.navigation.Controls.Add(NavigationButton("LCD Configuration", 170, FORM.FORM_LCD_CONFIG));
            this.navigation.Controls.Add(NavigationButton("Network Configuration", 220, FORM.FORM_NETWORK_CONFIG));

            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Controls.Add(this.navigation);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.statusStrip);
            this.navigation.BringToFront();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FEZ Config";
        }
    }
}

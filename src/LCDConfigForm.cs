/*
 * Activation, when this is the chosen page, or RefreshLCDConfigForm from another thread runs
 * ShowLCDConfigForm. It connects through the shared DeviceManager, loads a
 * RENVABEX_GPALConfiguaration into gpalconfig and copies its numbers into text boxes and its flags
 * into check boxes. A Save click validates the boxes, writes them into that same loaded object and
 * calls its Save. Save is enabled only once a read has filled gpalconfig, and DisposeConfigHelper
 * drops the object and blanks the page from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FEZConfig.GPAL_Configuaration;

namespace FEZConfig
{
    /// <summary>
    /// LCD Configuration page: reads the board's LCD block (HYDRA_CONFIG on FEZ Hydra boards,
    /// GPAL_CONFIG on the others), shows its panel fields and saves them back.
    /// </summary>
    public class LCDConfigForm : Form
    {
        /// <summary>
        /// Main window given to the constructor; it supplies the device manager, the selected
        /// device index, the active-page flag and the connection form, and holds the
        /// active_usb_event switch.
        /// </summary>
        private TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Block from the last successful ShowLCDConfigForm; null before any read and after
        /// DisposeConfigHelper, and edited in place by Save.
        /// </summary>
        private RENVABEX_GPALConfiguaration gpalconfig;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tb_Width;
        private System.Windows.Forms.TextBox tb_Height;
        private System.Windows.Forms.TextBox tb_PixelClockRate;
        private System.Windows.Forms.TextBox tb_HorizontalSyncPulseWidth;
        private System.Windows.Forms.TextBox tb_HorizontalBackPorch;
        private System.Windows.Forms.TextBox tb_HorizontalFrontPorch;
        private System.Windows.Forms.TextBox tb_VerticalSyncPulseWidth;
        private System.Windows.Forms.TextBox tb_VerticalBackPorch;
        private System.Windows.Forms.TextBox tb_VerticalFrontPorch;
        private System.Windows.Forms.CheckBox ck_OutputEnableIsFixed;
        private System.Windows.Forms.CheckBox ck_OutputEnablePolarity;
        private System.Windows.Forms.CheckBox ck_HorizontalSyncPolarity;
        private System.Windows.Forms.CheckBox ck_VerticalSyncPolarity;
        private System.Windows.Forms.CheckBox ck_PixelPolarity;
        private System.Windows.Forms.Button bt_Save;

        /// <summary>
        /// Signatures used to marshal ShowLCDConfigForm and ClearFields onto the form's UI thread
        /// through Invoke.
        /// </summary>
        private delegate void RefeshForm();
        private delegate void ClearForm(bool clear);

        public LCDConfigForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
            InitializeComponent();
            this.Activated += new EventHandler(LCDConfigForm_Activated);
        }

        /// <summary>
        /// Every page is activated once at start-up; the board is read only when this is the page
        /// chosen in the navigation.
        /// </summary>
        private void LCDConfigForm_Activated(object sender, EventArgs e)
        {
            if (tinyconfiguaration.formActive_flag == TinyConfiguaration.FORM.FORM_LCD_CONFIG)
            {
                ShowLCDConfigForm();
            }
        }

        public void RefreshLCDConfigForm()
        {
            RefeshForm d = new RefeshForm(ShowLCDConfigForm);
            // Control.Invoke runs the read on the form's UI thread and blocks the calling thread
            // until it finishes, so the caller sees the fields filled when this returns.
            this.Invoke(d);
        }

        public void DisposeConfigHelper(bool clear)
        {
            // Dropped first, on the calling thread, so the block is gone even if marshalling
            // ClearFields below fails.
            gpalconfig = null;
            if (this.InvokeRequired)
            {
                ClearForm d = new ClearForm(ClearFields);
                try
                {
                    // Any exception from Invoke, for example when the form's handle no longer
                    // exists, is ignored, and the fields then keep their text.
                    this.Invoke(d, new object[] { clear });
                }
                catch { }
            }
            else
            {
                ClearFields(clear);
            }
        }

        private void ClearFields(bool clear)
        {
            // Save is disabled even when clear is false, so a dropped block can't be written until
            // the page is read again.
            bt_Save.Enabled = false;
            if (clear)
            {
                foreach (TextBox tb in new TextBox[] { tb_Width, tb_Height, tb_PixelClockRate, tb_HorizontalSyncPulseWidth, tb_HorizontalBackPorch,
                    tb_HorizontalFrontPorch, tb_VerticalSyncPulseWidth, tb_VerticalBackPorch, tb_VerticalFrontPorch })
                {
                    tb.Text = "";
                }
                foreach (CheckBox ck in new CheckBox[] { ck_OutputEnableIsFixed, ck_OutputEnablePolarity, ck_HorizontalSyncPolarity, ck_VerticalSyncPolarity, ck_PixelPolarity })
                {
                    ck.Checked = false;
                }
            }
        }

        private void ShowLCDConfigForm()
        {
            // Starts from a blank page with Save disabled, so if ConnectToDevice fails the page
            // stays empty and nothing can be saved.
            DisposeConfigHelper(true);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // active_usb_event is off for the read and switched back on afterwards, whether or not
            // the connect succeeded.
            tinyconfiguaration.active_usb_event = false;
            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
            {
                gpalconfig = new RENVABEX_GPALConfiguaration(tinyconfiguaration._deviceManager._mfdevice);
                // FEZ Hydra boards keep their LCD block as HYDRA_CONFIG in the OSHW layout.
                gpalconfig.isOSHWDevice = (tinyconfiguaration._connectionForm.GetBaseDevice() == DeviceManager.RENVABEX_Device.Hydra);
                // Load is called only after isOSHWDevice is set, so the flag is already in place
                // when the block is read.
                gpalconfig.Load();

                // Width, height and the two output-enable flags come from properties on
                // gpalconfig, the other values straight from its m_cfg.lcd structure; Save writes
                // each back through the same member.
                tb_Width.Text = gpalconfig.LCD_Width.ToString();
                tb_Height.Text = gpalconfig.LCD_Height.ToString();
                tb_PixelClockRate.Text = gpalconfig.m_cfg.lcd.PixelClockRate.ToString();
                tb_HorizontalSyncPulseWidth.Text = gpalconfig.m_cfg.lcd.HorizontalSyncPulseWidth.ToString();
                tb_HorizontalBackPorch.Text = gpalconfig.m_cfg.lcd.HorizontalBackPorch.ToString();
                tb_HorizontalFrontPorch.Text = gpalconfig.m_cfg.lcd.HorizontalFrontPorch.ToString();
                tb_VerticalSyncPulseWidth.Text = gpalconfig.m_cfg.lcd.VerticalSyncPulseWidth.ToString();
                tb_VerticalBackPorch.Text = gpalconfig.m_cfg.lcd.VerticalBackPorch.ToString();
                tb_VerticalFrontPorch.Text = gpalconfig.m_cfg.lcd.VerticalFrontPorch.ToString();
                // Any nonzero stored flag shows as checked, so a stored 2 appears checked and is
                // saved back as 1.
                ck_OutputEnableIsFixed.Checked = gpalconfig.LCD_OutputEnableIsFixed != 0;
                ck_OutputEnablePolarity.Checked = gpalconfig.LCD_OutputEnablePolarity != 0;
                ck_HorizontalSyncPolarity.Checked = gpalconfig.m_cfg.lcd.HorizontalSyncPolarity != 0;
                ck_VerticalSyncPolarity.Checked = gpalconfig.m_cfg.lcd.VerticalSyncPolarity != 0;
                ck_PixelPolarity.Checked = gpalconfig.m_cfg.lcd.PixelPolarity != 0;
                // Enabled only here, after every field has been filled from a loaded block.
                bt_Save.Enabled = true;
            }
            tinyconfiguaration.active_usb_event = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            DeviceManager dm = tinyconfiguaration._deviceManager;
            // The checks run left to right and stop at the first one that returns false, which
            // cancels the save with nothing written; only width, height and pixel clock rate also
            // go through IsZeroNumberInTextBox, whose message asks the user to confirm a zero.
            if (!dm.IsValidNumberInTextBox("Invalid Width value.", tb_Width) || !dm.IsZeroNumberInTextBox("Width is 0. Are you sure you want to continue?", tb_Width) ||
                !dm.IsValidNumberInTextBox("Invalid Height value.", tb_Height) || !dm.IsZeroNumberInTextBox("Height is 0. Are you sure you want to continue?", tb_Height) ||
                !dm.IsValidNumberInTextBox("Invalid Pixel Clock Rate value.", tb_PixelClockRate) || !dm.IsZeroNumberInTextBox("Pixel Clock Rate is 0. Are you sure you want to continue?", tb_PixelClockRate) ||
                !dm.IsValidNumberInTextBox("Invalid Horizontal Sync Pulse Width value.", tb_HorizontalSyncPulseWidth) ||
                !dm.IsValidNumberInTextBox("Invalid Horizontal Back Porch value.", tb_HorizontalBackPorch) ||
                !dm.IsValidNumberInTextBox("Invalid Horizontal Front Porch value.", tb_HorizontalFrontPorch) ||
                !dm.IsValidNumberInTextBox("Invalid Vertical Sync Pulse Width value.", tb_VerticalSyncPulseWidth) ||
                !dm.IsValidNumberInTextBox("Invalid Vertical Back Porch value.", tb_VerticalBackPorch) ||
                !dm.IsValidNumberInTextBox("Invalid Vertical Front Porch value.", tb_VerticalFrontPorch))
            {
                return;
            }

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            tinyconfiguaration.active_usb_event = false;
            // Values go into the block that Load read, and the Save call below sends that same
            // object back; width, height and clock rate are cast to uint, and the six porch and
            // pulse widths are cast to byte.
            gpalconfig.LCD_Width = (uint)FEZUtil.StringToInt(tb_Width.Text);
            gpalconfig.LCD_Height = (uint)FEZUtil.StringToInt(tb_Height.Text);
            gpalconfig.m_cfg.lcd.PixelClockRate = (uint)FEZUtil.StringToInt(tb_PixelClockRate.Text);
            gpalconfig.m_cfg.lcd.HorizontalSyncPulseWidth = (byte)FEZUtil.StringToInt(tb_HorizontalSyncPulseWidth.Text);
            gpalconfig.m_cfg.lcd.HorizontalBackPorch = (byte)FEZUtil.StringToInt(tb_HorizontalBackPorch.Text);
            gpalconfig.m_cfg.lcd.HorizontalFrontPorch = (byte)FEZUtil.StringToInt(tb_HorizontalFrontPorch.Text);
            gpalconfig.m_cfg.lcd.VerticalSyncPulseWidth = (byte)FEZUtil.StringToInt(tb_VerticalSyncPulseWidth.Text);
            gpalconfig.m_cfg.lcd.VerticalBackPorch = (byte)FEZUtil.StringToInt(tb_VerticalBackPorch.Text);
            gpalconfig.m_cfg.lcd.VerticalFrontPorch = (byte)FEZUtil.StringToInt(tb_VerticalFrontPorch.Text);
            gpalconfig.LCD_OutputEnableIsFixed = ck_OutputEnableIsFixed.Checked ? 1u : 0u;
            gpalconfig.LCD_OutputEnablePolarity = ck_OutputEnablePolarity.Checked ? 1u : 0u;
            gpalconfig.m_cfg.lcd.HorizontalSyncPolarity = ck_HorizontalSyncPolarity.Checked ? 1u : 0u;
            gpalconfig.m_cfg.lcd.VerticalSyncPolarity = ck_VerticalSyncPolarity.Checked ? 1u : 0u;
            gpalconfig.m_cfg.lcd.PixelPolarity = ck_PixelPolarity.Checked ? 1u : 0u;
            // Written with active_usb_event off, matching the read in ShowLCDConfigForm.
            gpalconfig.Save();
            tinyconfiguaration.active_usb_event = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            MessageBox.Show("LCD configuration has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
        /// Adds a label and a text box on one row of box, with rows 27 px apart and the box 3 px
        /// higher than its label; row 8 puts the label at y 240 and the box at y 237, inside the
        /// 270 px high LCD Panel group.
        /// </summary>
        private TextBox NumberBox(GroupBox box, string text, int row)
        {
            Label label = new Label();
            label.Text = text;
            label.BackColor = Color.Transparent;
            label.ForeColor = Color.White;
            label.Location = new Point(14, 24 + row * 27);
            label.Size = new Size(160, 20);
            TextBox tb = new TextBox();
            tb.Location = new Point(180, 21 + row * 27);
            tb.Size = new Size(90, 20);
            box.Controls.Add(label);
            box.Controls.Add(tb);
            return tb;
        }

        /// <summary>
        /// Adds one check box using the same 27 px row pitch; row 4 lands at y 130, inside the 162
        /// px high Signals group.
        /// </summary>
        private CheckBox PolarityBox(GroupBox box, string text, int row)
        {
            CheckBox ck = new CheckBox();
            ck.Text = text;
            ck.BackColor = Color.Transparent;
            ck.ForeColor = Color.White;
            ck.Location = new Point(14, 22 + row * 27);
            ck.Size = new Size(250, 20);
            box.Controls.Add(ck);
            return ck;
        }

        /// <summary>
        /// NumberBox and PolarityBox create the fields and add them to their group boxes, so only
        /// the groups and the Save button are built and added here.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.bt_Save = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Location = new System.Drawing.Point(14, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(290, 270);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "LCD Panel";
            this.tb_Width = NumberBox(this.groupBox1, "Width", 0);
            this.tb_Height = NumberBox(this.groupBox1, "Height", 1);
            this.tb_PixelClockRate = NumberBox(this.groupBox1, "Pixel Clock Rate (KHz)", 2);
            this.tb_HorizontalSyncPulseWidth = NumberBox(this.groupBox1, "Horizontal Sync Pulse Width", 3);
            this.tb_HorizontalBackPorch = NumberBox(this.groupBox1, "Horizontal Back Porch", 4);
            this.tb_HorizontalFrontPorch = NumberBox(this.groupBox1, "Horizontal Front Porch", 5);
            this.tb_VerticalSyncPulseWidth = NumberBox(this.groupBox1, "Vertical Sync Pulse Width", 6);
            this.tb_VerticalBackPorch = NumberBox(this.groupBox1, "Vertical Back Porch", 7);
            this.tb_VerticalFrontPorch = NumberBox(this.groupBox1, "Vertical Front Porch", 8);
            // 
            // groupBox2
            // 
            this.groupBox2.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.groupBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox2.Location = new System.Drawing.Point(318, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(294, 162);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Signals";
            this.ck_OutputEnableIsFixed = PolarityBox(this.groupBox2, "Output Enable Is Fixed", 0);
            this.ck_OutputEnablePolarity = PolarityBox(this.groupBox2, "Output Enable Polarity", 1);
            this.ck_HorizontalSyncPolarity = PolarityBox(this.groupBox2, "Horizontal Sync Polarity", 2);
            this.ck_VerticalSyncPolarity = PolarityBox(this.groupBox2, "Vertical Sync Polarity", 3);
            this.ck_PixelPolarity = PolarityBox(this.groupBox2, "Pixel Polarity", 4);
            // 
            // bt_Save
            // 
            this.bt_Save.Enabled = false;
            this.bt_Save.Location = new System.Drawing.Point(537, 336);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(75, 23);
            this.bt_Save.TabIndex = 2;
            this.bt_Save.Text = "&Save";
            this.bt_Save.UseVisualStyleBackColor = true;
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // LCDConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::FEZConfig.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LCDConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

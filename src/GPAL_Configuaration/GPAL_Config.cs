using System;
using System.Runtime.InteropServices;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace FEZConfig.GPAL_Configuaration
{ /// <summary>
/// Class to hold the GPAL configuration block, including the LCD panel settings.  This 
/// class is used in conjunction with Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.
/// </summary>
    public class RENVABEX_GPALConfiguaration
    {
        // Members
        private const string c_CfgName = "GPAL_CONFIG";
        private const string c_CfgName_oshw = "HYDRA_CONFIG";

        /// <summary>
        /// This is a struct field, so m_cfg.lcd.Width = ... changes it in place. Turning m_cfg into
        /// a property would make those assignments act on a copy and fail to compile.
        /// </summary>
        public RENVABEX_HAL_GPALConfiguaration m_cfg = new RENVABEX_HAL_GPALConfiguaration();
        public MFConfigHelper m_cfgHelper;

        /// <summary>
        /// Selects the block name and the layout used by Load, Save and the LCD_ properties, so set
        /// it before calling Load. Changing it afterwards makes the properties read the other
        /// block.
        /// </summary>
        public bool isOSHWDevice = false;
        private RENVABEX_OSHW_HAL_GPALConfiguaration m_cfg_oshw = new RENVABEX_OSHW_HAL_GPALConfiguaration();
        /// <summary>
        /// Constructor requiring a Microsoft .Net Micro Framework device
        /// </summary>
        /// <param name="dev">An instance of an MFDevice</param>
        public RENVABEX_GPALConfiguaration(MFDevice dev)
        {
            m_cfgHelper = new MFConfigHelper(dev);
        }

        /// <summary>
        /// Loads the configuration block from a Microsoft .Net Micro Framework 
        /// device.  If the configuration block is not found, the current values are kept.
        /// </summary>
        public void Load()
        {
            Object obj;
            byte[] ConfigData;
            if (!isOSHWDevice) { 
                // When the block is not found, m_cfg keeps its current values.
                ConfigData = m_cfgHelper.FindConfig(c_CfgName);
                if (ConfigData != null)
                {
                    // UnmarshalData returns object. The cast unboxes a copy that replaces the
                    // whole block, header included.
                    obj = MFConfigHelper.UnmarshalData(ConfigData, typeof(RENVABEX_HAL_GPALConfiguaration));
                    m_cfg = (RENVABEX_HAL_GPALConfiguaration)obj;
                }
            }
            else
            {
                ConfigData = m_cfgHelper.FindConfig(c_CfgName_oshw);
                if (ConfigData != null)
                {
                    obj = MFConfigHelper.UnmarshalData(ConfigData, typeof(RENVABEX_OSHW_HAL_GPALConfiguaration));
                    m_cfg_oshw = (RENVABEX_OSHW_HAL_GPALConfiguaration)obj;
                }
                // Runs even when no block was found, so m_cfg.lcd then takes the OSHW block's
                // current values. Those are the defaults unless an earlier Load succeeded.
                Syschonize(true);
            }
        }

        /// <summary>
        /// Saves the current confgiuration to the Microsoft .Net MF device
        /// </summary>
        public void Save()
        {
            if (!isOSHWDevice)
            {
                m_cfgHelper.MaintainConnection = false; // Close connection after save to avoid comm' timeouts 
                m_cfgHelper.WriteConfig(c_CfgName, (IHAL_CONFIG_BASE)m_cfg);
            }
            else
            {
                // Must run before WriteConfig so the written block carries m_cfg's panel fields
                // and the fixed OSHW fields set in Syschonize.
                Syschonize(false);
                // Set before the write, as in the other branch, so the connection closes after it.
                m_cfgHelper.MaintainConnection = false;
                m_cfgHelper.WriteConfig(c_CfgName_oshw, (IHAL_CONFIG_BASE)m_cfg_oshw);
            }
        }
        /// <summary>
        /// Copies the shared panel fields between the two blocks. With true it fills m_cfg.lcd from
        /// the OSHW block so both families expose the same fields. With false it copies them back
        /// and sets the OSHW-only fields to fixed values.
        /// </summary>
        private void Syschonize(bool toDisplay) 
        {
            if (toDisplay)
            {
                this.m_cfg.lcd.Width = this.m_cfg_oshw.lcd.Width;
                this.m_cfg.lcd.Height = this.m_cfg_oshw.lcd.Height;
                this.m_cfg.lcd.HorizontalSyncPulseWidth = this.m_cfg_oshw.lcd.HorizontalSyncPulseWidth;
                this.m_cfg.lcd.HorizontalBackPorch = this.m_cfg_oshw.lcd.HorizontalBackPorch;
                this.m_cfg.lcd.HorizontalFrontPorch = this.m_cfg_oshw.lcd.HorizontalFrontPorch;
                this.m_cfg.lcd.VerticalSyncPulseWidth = this.m_cfg_oshw.lcd.VerticalSyncPulseWidth;
                this.m_cfg.lcd.VerticalBackPorch = this.m_cfg_oshw.lcd.VerticalBackPorch;
                this.m_cfg.lcd.VerticalFrontPorch = this.m_cfg_oshw.lcd.VerticalFrontPorch;
                this.m_cfg.lcd.PixelClockRate = this.m_cfg_oshw.lcd.PixelClockRate;
                this.m_cfg.lcd.OutputEnableIsFixed = this.m_cfg_oshw.lcd.OutputEnableIsFixed;
                this.m_cfg.lcd.OutputEnablePolarity = this.m_cfg_oshw.lcd.OutputEnablePolarity;
                this.m_cfg.lcd.HorizontalSyncPolarity = this.m_cfg_oshw.lcd.HorizontalSyncPolarity;
                this.m_cfg.lcd.VerticalSyncPolarity = this.m_cfg_oshw.lcd.VerticalSyncPolarity;
                this.m_cfg.lcd.PixelPolarity = this.m_cfg_oshw.lcd.PixelPolarity;

            }
            else
            {
                // These OSHW-only fields are overwritten with constants on every save. Values read
                // by Load are not kept for them.
                this.m_cfg_oshw.lcd.FrameBufferAddress = 1;
                this.m_cfg_oshw.lcd.Width = this.m_cfg.lcd.Width;
                this.m_cfg_oshw.lcd.Height = this.m_cfg.lcd.Height;
                this.m_cfg_oshw.lcd.PriorityEnable = 1; 
                this.m_cfg_oshw.lcd.HorizontalSyncPulseWidth = this.m_cfg.lcd.HorizontalSyncPulseWidth;
                this.m_cfg_oshw.lcd.HorizontalBackPorch = this.m_cfg.lcd.HorizontalBackPorch;
                this.m_cfg_oshw.lcd.HorizontalFrontPorch = this.m_cfg.lcd.HorizontalFrontPorch;
                this.m_cfg_oshw.lcd.VerticalSyncPulseWidth = this.m_cfg.lcd.VerticalSyncPulseWidth;
                this.m_cfg_oshw.lcd.VerticalBackPorch = this.m_cfg.lcd.VerticalBackPorch;
                this.m_cfg_oshw.lcd.VerticalFrontPorch = this.m_cfg.lcd.VerticalFrontPorch;
                this.m_cfg_oshw.lcd.PixelClockRate = this.m_cfg.lcd.PixelClockRate;
                this.m_cfg_oshw.lcd.OutputEnableIsFixed = this.m_cfg.lcd.OutputEnableIsFixed;
                this.m_cfg_oshw.lcd.OutputEnablePolarity = this.m_cfg.lcd.OutputEnablePolarity;
                this.m_cfg_oshw.lcd.HorizontalSyncPolarity = this.m_cfg.lcd.HorizontalSyncPolarity;
                this.m_cfg_oshw.lcd.VerticalSyncPolarity = this.m_cfg.lcd.VerticalSyncPolarity;
                this.m_cfg_oshw.lcd.PixelPolarity = this.m_cfg.lcd.PixelPolarity;

                // Also constant on every save. The write direction sets these; the load direction
                // never reads them.
                m_cfg_oshw.lcd.Magic = 0xDEADBEEF;
                m_cfg_oshw.lcd.reserved = (byte)0x9;
                m_cfg_oshw.lcd.reserved2 = (byte)0x15;
            }

        }
        /// <summary>
        /// Reads whichever block isOSHWDevice selects. Writes go to m_cfg, which Save copies into
        /// the OSHW block on those boards.
        /// </summary>
        public uint LCD_Width
        {
            get { return !isOSHWDevice ? this.m_cfg.lcd.Width : this.m_cfg_oshw.lcd.Width; }
            set
            {
                if (!isOSHWDevice)
                {
                    this.m_cfg.lcd.Width = value;
                }
                else
                {
                    this.m_cfg.lcd.Width = value;
                }
            }
        }

        public uint LCD_Height
        {
            get { return !isOSHWDevice ? this.m_cfg.lcd.Height : this.m_cfg_oshw.lcd.Height; }
            set
            {
                if (!isOSHWDevice)
                {
                    this.m_cfg.lcd.Height = value;
                }
                else
                {
                    this.m_cfg.lcd.Height = value;
                }
            }
        }

        public uint LCD_OutputEnableIsFixed
        {
            get { return !isOSHWDevice ? this.m_cfg.lcd.OutputEnableIsFixed : this.m_cfg_oshw.lcd.OutputEnableIsFixed; }
            set
            {
                if (!isOSHWDevice)
                {
                    this.m_cfg.lcd.OutputEnableIsFixed = value;
                }
                else
                {
                    this.m_cfg.lcd.OutputEnableIsFixed = value;
                }
            }
        }

        public uint LCD_OutputEnablePolarity
        {
            get { return !isOSHWDevice ? this.m_cfg.lcd.OutputEnablePolarity : this.m_cfg_oshw.lcd.OutputEnablePolarity; }
            set
            {
                if (!isOSHWDevice)
                {
                    this.m_cfg.lcd.OutputEnablePolarity = value;
                }
                else
                {
                    this.m_cfg.lcd.OutputEnablePolarity = value;
                }
            }
        }
        
        
    }

    /// <summary>
    /// GPAL configuration block layout
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RENVABEX_HAL_GPALConfiguaration : IHAL_CONFIG_BASE // This struct is derived from the IHAL_CONFIG_BASE interface for use in the MFConfigHelper.WriteConfig() method
    {
        // Members
        const Int32 c_maxResservedBufferLength = 48; // 48 Bytes of reserved space
        /// <summary>
        /// With sequential layout, field order and sizes define the byte layout read from and
        /// written to the device. Reordering, adding or resizing fields shifts every following
        /// offset and changes Size.
        /// </summary>
        HAL_CONFIG_BLOCK Header; // Interface implementation
        // debug interfaces
        UInt32 DebugInterface_TinyCLR;
        UInt32 DebugInterface_TinyBooter;

        // lcd config
        public RENVABEX_HAL_LCDConfiguration lcd;

        // touch panel config
        UInt32 UseDefaultTouchInterface;

        // Custom heap size
        UInt32 CustomHeapSize;

        // Enable bootup messages
        UInt32 EnableLCDBootupMessages;

        // Startup LOGO
        UInt32 StartupLogo_Enabled;
        UInt32 StartupLogo_X;
        UInt32 StartupLogo_Y;

        // Flash Programmer Version
        UInt32 UpdateMode;

        // Reserved Space
        unsafe fixed byte resserved[c_maxResservedBufferLength];

        // Interface Implementation
        HAL_CONFIG_BLOCK IHAL_CONFIG_BASE.ConfigHeader
        {
            get { return Header; }
            set { Header = value; }
        }
        Int32 IHAL_CONFIG_BASE.Size
        {
            // Marshal.SizeOf covers the header, all fields and the reserved bytes, so this is the
            // full block size.
            get { return Marshal.SizeOf(this); }
        }
    }


    /// <summary>
    /// Configuration block layout of the open source hardware boards
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RENVABEX_OSHW_HAL_GPALConfiguaration : IHAL_CONFIG_BASE // This struct is derived from the IHAL_CONFIG_BASE interface for use in the MFConfigHelper.WriteConfig() method
    {
        // Members
        private const Int32 c_maxResservedBufferLength = 76;
        /// <summary>
        /// The same rule holds for this layout: field order and sizes fix the device block's byte
        /// layout.
        /// </summary>
        HAL_CONFIG_BLOCK Header; // Interface implementation

        // lcd config
        public RENVABEX_OSHW_HAL_LCDConfiguration lcd;

        // Reserved Space
        unsafe fixed byte resserved[c_maxResservedBufferLength];

        // Interface Implementation
        HAL_CONFIG_BLOCK IHAL_CONFIG_BASE.ConfigHeader
        {
            get { return Header; }
            set { Header = value; }
        }
        Int32 IHAL_CONFIG_BASE.Size
        {
            get { return Marshal.SizeOf(this); }
        }
    }
}

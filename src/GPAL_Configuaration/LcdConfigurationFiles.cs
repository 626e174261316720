/*
 * Declares two plain structs of public fields describing an LCD panel: frame buffer address,
 * resolution, signal polarities, sync pulse widths and porches, and pixel clock rate. The second
 * struct has the same fields in the same order, plus PriorityEnable after Height and a final Magic
 * word. Neither struct has methods or initializers, so a default instance has every field at zero.
 */
using System;
using Microsoft.SPOT.Debugger;


namespace FEZConfig.GPAL_Configuaration
{
    public struct RENVABEX_HAL_LCDConfiguration
    {
        public UInt32 FrameBufferAddress;
        public UInt32 Width;
        public UInt32 Height;
        public UInt32 OutputEnableIsFixed;
        public UInt32 OutputEnablePolarity;
        public UInt32 HorizontalSyncPolarity;
        public UInt32 VerticalSyncPolarity;
        public UInt32 PixelPolarity;
        public Byte HorizontalSyncPulseWidth;
        public Byte HorizontalBackPorch;
        public Byte HorizontalFrontPorch;
        public Byte VerticalSyncPulseWidth;
        public Byte VerticalBackPorch;
        public Byte VerticalFrontPorch;
        /// <summary>
        /// The six timing bytes plus these two reserved bytes make eight, so with sequential layout
        /// PixelClockRate sits at offset 40, on a four-byte boundary.
        /// </summary>
        public Byte reserved;
        public Byte reserved2;
        public UInt32 PixelClockRate;
    }

    public struct RENVABEX_OSHW_HAL_LCDConfiguration
    {
        public UInt32 FrameBufferAddress;
        public UInt32 Width;
        public UInt32 Height;
        public UInt32 PriorityEnable;
        public UInt32 OutputEnableIsFixed;
        public UInt32 OutputEnablePolarity;
        public UInt32 HorizontalSyncPolarity;
        public UInt32 VerticalSyncPolarity;
        public UInt32 PixelPolarity;
        public Byte HorizontalSyncPulseWidth;
        public Byte HorizontalBackPorch;
        public Byte HorizontalFrontPorch;
        public Byte VerticalSyncPulseWidth;
        public Byte VerticalBackPorch;
        public Byte VerticalFrontPorch;
        /// <summary>
        /// The same eight bytes apply here; the extra PriorityEnable word moves PixelClockRate to
        /// offset 44.
        /// </summary>
        public Byte reserved;
        public Byte reserved2;
        public UInt32 PixelClockRate;
        public UInt32 Magic;
    }
}

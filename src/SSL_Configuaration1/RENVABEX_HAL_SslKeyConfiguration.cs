/*
 * Lays out an SSL key configuration record, a config header, an enabled flag, a seed and a private
 * key, in field order, so that it can be marshaled as one block.
 */
using System.Runtime.InteropServices;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;


using FEZConfig;
namespace FEZConfig.SSL_Configuaration1
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RENVABEX_HAL_SslKeyConfiguration : IHAL_CONFIG_BASE
    {
        public HAL_CONFIG_BLOCK Header;
        public uint Enabled;
        public ulong Seed;
        public RENVABEX_TINYBOOTER_KEY_CONFIG PrivateSslKey;

        public HAL_CONFIG_BLOCK ConfigHeader
        {
            get { return this.Header; }
            set { this.Header = value; }
        }

        public int Size
        {
            // Measures the marshaled size of a boxed copy of this struct, header and key included.
            get { return Marshal.SizeOf(this); }
        }
    }

}

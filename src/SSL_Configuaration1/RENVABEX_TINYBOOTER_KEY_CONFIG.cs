/*
 * Holds a 260-byte fixed buffer inline, with sequential layout, for use as raw memory.
 */
using System.Runtime.InteropServices;

namespace FEZConfig.SSL_Configuaration1
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct RENVABEX_TINYBOOTER_KEY_CONFIG
    {
        public fixed byte SectorKey[260];
    }
}

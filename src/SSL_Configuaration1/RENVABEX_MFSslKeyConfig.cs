using System;
using System.Security.Cryptography;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace FEZConfig.SSL_Configuaration1
{
    /// <summary>
    /// The board's SSL key block. Save stores it with a new random seed and Enabled set, keeping
    /// the key already stored on the board.
    /// </summary>
    public class RENVABEX_MFSslKeyConfig
    {
        private const string c_CfgName = "SSL_SEED_KEY";
        private MFDevice device;

        public RENVABEX_MFSslKeyConfig(MFDevice device)
        {
            this.device = device;
        }

        public void Save()
        {
            MFConfigHelper cfgHelper = new MFConfigHelper(device);
            RENVABEX_HAL_SslKeyConfiguration sslConfig = new RENVABEX_HAL_SslKeyConfiguration();
            byte[] data = cfgHelper.FindConfig(c_CfgName);
            if (data != null)
                sslConfig = (RENVABEX_HAL_SslKeyConfiguration)MFConfigHelper.UnmarshalData(data, typeof(RENVABEX_HAL_SslKeyConfiguration));

            byte[] seed = new byte[8];
            new RNGCryptoServiceProvider().GetBytes(seed);
            sslConfig.Seed = BitConverter.ToUInt64(seed, 0);
            sslConfig.Enabled = 1;
            cfgHelper.WriteConfig(c_CfgName, sslConfig);
        }
    }
}

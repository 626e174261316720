using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace FEZConfig.SSL_Configuaration1
{
    public class RENVABEX_MFSslKeyConfig
    {
        public RENVABEX_MFSslKeyConfig(MFDevice device)
        {
        }

        public void Save()
        {
        }
    }
}

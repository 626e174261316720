using System;
using System.Windows.Forms;

namespace FEZConfig
{
    public class NetworkConfigForm : Form
    {
        private TinyConfiguaration tinyconfiguaration;

        public NetworkConfigForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
        }

        public void DisposeConfigHelper(bool clear)
        {
        }

        public void RefreshNetworkConfigForm()
        {
        }
    }
}

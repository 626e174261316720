using System;
using System.Windows.Forms;

namespace FEZConfig
{
    public class LCDConfigForm : Form
    {
        private TinyConfiguaration tinyconfiguaration;

        public LCDConfigForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
        }

        public void DisposeConfigHelper(bool clear)
        {
        }

        public void RefreshLCDConfigForm()
        {
        }
    }
}

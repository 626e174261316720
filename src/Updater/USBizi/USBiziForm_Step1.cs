using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.USBizi
{
    public class USBiziForm_Step1 : Form
    {
        public Updater USBizi_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public USBiziForm_Step1(TinyConfiguaration tinycfg)
        {
            this.tinyconfiguaration = tinycfg;
        }
    }
}

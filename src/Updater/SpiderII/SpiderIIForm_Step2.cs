using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.SpiderII
{
    public class SpiderIIForm_Step2 : Form
    {
        public Updater spiderII_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public SpiderIIForm_Step2(TinyConfiguaration tinycfg)
        {
            this.tinyconfiguaration = tinycfg;
        }
    }
}

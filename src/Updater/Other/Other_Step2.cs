using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.Other
{
    public class Other_Step2 : Form
    {
        public Updater other_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public Other_Step2(TinyConfiguaration tinycfg)
        {
            this.tinyconfiguaration = tinycfg;
        }
    }
}

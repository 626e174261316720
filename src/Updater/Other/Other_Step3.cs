using System;
using System.Windows.Forms;

namespace FEZConfig.Updater.Other
{
    public class Other_Step3 : Form
    {
        public Updater other_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public Other_Step3(TinyConfiguaration tinycfg)
        {
            this.tinyconfiguaration = tinycfg;
        }
    }
}

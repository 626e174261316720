using System;
using System.Windows.Forms;

namespace FEZConfig
{
    public class UpdateFirmwareForm : Form
    {
        private TinyConfiguaration tinyconfiguaration;

        public UpdateFirmwareForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
        }

        public void RefreshAdvandForm()
        {
        }
    }
}

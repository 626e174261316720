using System;
using System.Windows.Forms;

namespace FEZConfig
{
    public class ProgressForm : Form
    {
        public int currentloop;
        public int maxloop;

        public void UpdateDelpymentProgressBar(long value, long total, string status)
        {
        }

        public void SetMaxValueBar(int value)
        {
        }

        public void SetMinValueBar(int value)
        {
        }

        public void SetTextTitle(string text)
        {
        }
    }
}

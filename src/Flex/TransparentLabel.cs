using System.Drawing;
using System.Windows.Forms;

namespace Flex
{
    /// <summary>
    /// A label drawn over its parent's background.
    /// </summary>
    public class TransparentLabel : Label
    {
        public TransparentLabel()
        {
            this.BackColor = Color.Transparent;
        }
    }
}

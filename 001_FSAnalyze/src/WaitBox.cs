using System.Windows.Forms;

namespace FS_Analyze
{
    /* Shown while the trace is parsed */
    public partial class WaitBox : Form
    {
        public WaitBox()
        {
            InitializeComponent();
        }
    }
}

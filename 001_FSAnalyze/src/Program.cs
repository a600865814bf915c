using System;
using System.Windows.Forms;

namespace FS_Analyze
{
    static class Program
    {
        /// <summary>
        /// Opens the trace file named on the command line, or one chosen in a file dialog.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string filename;
            if (args.Length > 0)
                filename = args[0];
            else
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "XML files (*.xml)|*.xml";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                filename = dialog.FileName;
            }
            Application.Run(new ResultsForm(filename));
        }
    }
}

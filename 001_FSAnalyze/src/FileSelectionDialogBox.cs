using System;
using System.Collections;
using System.Windows.Forms;

using ViewerControls;

namespace FS_Analyze
{
    /* Chooses the files that the per-file access pattern viewer shows */
    public partial class FileSelectionDialogBox : Form
    {
        private AccessPatternViewer viewer;
        /* The commands to hide, kept by ResultsForm from its Reads and Writes checkboxes */
        public ArrayList Filter = new ArrayList();

        /// <summary>
        /// Lists the files in the order given, each ticked, as the viewer starts by showing them
        /// all.
        /// </summary>
        public FileSelectionDialogBox(string[] filenames, AccessPatternViewer viewer)
        {
            InitializeComponent();
            this.viewer = viewer;
            foreach (string filename in filenames)
            {
                CheckBox fileCheckBox = new CheckBox();
                fileCheckBox.AutoSize = true;
                fileCheckBox.Checked = true;
                fileCheckBox.Text = filename;
                fileCheckBox.CheckedChanged += new EventHandler(Filter_Changed);
                filePanel.Controls.Add(fileCheckBox);
            }
        }

        /* The viewer hides the filtered commands and every unticked file */
        public void Filter_Changed(object sender, EventArgs e)
        {
            ArrayList hidden = new ArrayList(Filter);
            foreach (CheckBox fileCheckBox in filePanel.Controls)
            {
                if (!fileCheckBox.Checked)
                    hidden.Add(fileCheckBox.Text);
            }
            viewer.Filter = hidden;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /* Closing only hides the box, so that Select Files shows it again */
        private void FileSelectionDialogBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}

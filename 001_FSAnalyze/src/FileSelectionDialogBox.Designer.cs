namespace FS_Analyze
{
    partial class FileSelectionDialogBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.filePanel = new System.Windows.Forms.FlowLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // filePanel
            // 
            this.filePanel.AutoScroll = true;
            this.filePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filePanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.filePanel.Location = new System.Drawing.Point(0, 0);
            this.filePanel.Name = "filePanel";
            this.filePanel.Size = new System.Drawing.Size(292, 243);
            this.filePanel.TabIndex = 0;
            this.filePanel.WrapContents = false;
            // 
            // okButton
            // 
            this.okButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okButton.Location = new System.Drawing.Point(0, 243);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(292, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // FileSelectionDialogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.filePanel);
            this.Controls.Add(this.okButton);
            this.Name = "FileSelectionDialogBox";
            this.ShowInTaskbar = false;
            this.Text = "Select Files";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileSelectionDialogBox_FormClosing);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.FlowLayoutPanel filePanel;
        private System.Windows.Forms.Button okButton;
    }
}

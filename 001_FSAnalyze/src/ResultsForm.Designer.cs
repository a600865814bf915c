namespace FS_Analyze
{
    partial class ResultsForm
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultsForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.filterGroupBox = new System.Windows.Forms.GroupBox();
            this.writesCheckBox = new System.Windows.Forms.CheckBox();
            this.readsCheckBox = new System.Windows.Forms.CheckBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.traceTabPage = new System.Windows.Forms.TabPage();
            this.traceDBGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.traceDataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.globalStatsTabPage = new System.Windows.Forms.TabPage();
            this.statsRichTextBox = new System.Windows.Forms.RichTextBox();
            this.perFileStatsTabPage = new System.Windows.Forms.TabPage();
            this.PerFileDBGrid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.sizeHistTabPage = new System.Windows.Forms.TabPage();
            this.sizeHistogramViewer = new ViewerControls.HistogramViewer();
            this.svcTimeHistTabPage = new System.Windows.Forms.TabPage();
            this.svcTimeHistogramViewer = new ViewerControls.HistogramViewer();
            this.throughputTabPage = new System.Windows.Forms.TabPage();
            this.globalAccessTabPage = new System.Windows.Forms.TabPage();
            this.perFileAccessTabPage = new System.Windows.Forms.TabPage();
            this.fileSelectButton = new System.Windows.Forms.Button();
            this.resultsFormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundWorkerHistograms = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerStatistics = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerParser = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.filterGroupBox.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.traceTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.traceDBGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.traceDataSetBindingSource)).BeginInit();
            this.globalStatsTabPage.SuspendLayout();
            this.perFileStatsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PerFileDBGrid)).BeginInit();
            this.sizeHistTabPage.SuspendLayout();
            this.svcTimeHistTabPage.SuspendLayout();
            this.perFileAccessTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.filterGroupBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(605, 64);
            this.panel1.TabIndex = 0;
            // 
            // filterGroupBox
            // 
            this.filterGroupBox.Controls.Add(this.writesCheckBox);
            this.filterGroupBox.Controls.Add(this.readsCheckBox);
            this.filterGroupBox.Location = new System.Drawing.Point(12, 3);
            this.filterGroupBox.Name = "filterGroupBox";
            this.filterGroupBox.Size = new System.Drawing.Size(137, 50);
            this.filterGroupBox.TabIndex = 1;
            this.filterGroupBox.TabStop = false;
            this.filterGroupBox.Text = "Display";
            // 
            // writesCheckBox
            // 
            this.writesCheckBox.AutoSize = true;
            this.writesCheckBox.Checked = true;
            this.writesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.writesCheckBox.Location = new System.Drawing.Point(73, 18);
            this.writesCheckBox.Name = "writesCheckBox";
            this.writesCheckBox.Size = new System.Drawing.Size(56, 17);
            this.writesCheckBox.TabIndex = 1;
            this.writesCheckBox.Text = "Writes";
            this.writesCheckBox.UseVisualStyleBackColor = true;
            this.writesCheckBox.CheckedChanged += new System.EventHandler(this.writesCheckBox_CheckedChanged);
            // 
            // readsCheckBox
            // 
            this.readsCheckBox.AutoSize = true;
            this.readsCheckBox.Checked = true;
            this.readsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.readsCheckBox.Location = new System.Drawing.Point(12, 18);
            this.readsCheckBox.Name = "readsCheckBox";
            this.readsCheckBox.Size = new System.Drawing.Size(57, 17);
            this.readsCheckBox.TabIndex = 0;
            this.readsCheckBox.Text = "Reads";
            this.readsCheckBox.UseVisualStyleBackColor = true;
            this.readsCheckBox.CheckedChanged += new System.EventHandler(this.readsCheckBox_CheckedChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.traceTabPage);
            this.tabControl.Controls.Add(this.globalStatsTabPage);
            this.tabControl.Controls.Add(this.perFileStatsTabPage);
            this.tabControl.Controls.Add(this.sizeHistTabPage);
            this.tabControl.Controls.Add(this.svcTimeHistTabPage);
            this.tabControl.Controls.Add(this.throughputTabPage);
            this.tabControl.Controls.Add(this.globalAccessTabPage);
            this.tabControl.Controls.Add(this.perFileAccessTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 64);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(605, 298);
            this.tabControl.TabIndex = 1;
            // 
            // traceTabPage
            // 
            this.traceTabPage.Controls.Add(this.traceDBGrid);
            this.traceTabPage.Location = new System.Drawing.Point(4, 40);
            this.traceTabPage.Name = "traceTabPage";
            this.traceTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.traceTabPage.Size = new System.Drawing.Size(597, 254);
            this.traceTabPage.TabIndex = 0;
            this.traceTabPage.Text = "Trace";
            this.traceTabPage.ToolTipText = "Raw trace data";
            this.traceTabPage.UseVisualStyleBackColor = true;
            // 
            // traceDBGrid
            // 
            this.traceDBGrid.AllowUpdate = false;
            this.traceDBGrid.DataMember = "trace";
            this.traceDBGrid.DataSource = this.traceDataSetBindingSource;
            this.traceDBGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.traceDBGrid.FilterBar = true;
            this.traceDBGrid.GroupByCaption = "Drag a column header here to group by that column";
            this.traceDBGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("traceDBGrid.Images"))));
            this.traceDBGrid.Location = new System.Drawing.Point(3, 3);
            this.traceDBGrid.Name = "traceDBGrid";
            this.traceDBGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.traceDBGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.traceDBGrid.PreviewInfo.ZoomFactor = 75;
            this.traceDBGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("traceDBGrid.PrintInfo.PageSettings")));
            this.traceDBGrid.Size = new System.Drawing.Size(591, 248);
            this.traceDBGrid.TabIndex = 0;
            this.traceDBGrid.Text = "c1TrueDBGrid1";
            this.traceDBGrid.PropBag = resources.GetString("traceDBGrid.PropBag");
            // 
            // traceDataSetBindingSource
            // 
            this.traceDataSetBindingSource.DataSource = typeof(TraceData.TraceDataSet);
            this.traceDataSetBindingSource.Position = 0;
            // 
            // globalStatsTabPage
            // 
            this.globalStatsTabPage.Controls.Add(this.statsRichTextBox);
            this.globalStatsTabPage.Location = new System.Drawing.Point(4, 40);
            this.globalStatsTabPage.Name = "globalStatsTabPage";
            this.globalStatsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.globalStatsTabPage.Size = new System.Drawing.Size(597, 254);
            this.globalStatsTabPage.TabIndex = 1;
            this.globalStatsTabPage.Text = "Global Statistics";
            this.globalStatsTabPage.ToolTipText = "General statistics across the whole trace";
            this.globalStatsTabPage.UseVisualStyleBackColor = true;
            // 
            // statsRichTextBox
            // 
            this.statsRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statsRichTextBox.Location = new System.Drawing.Point(3, 3);
            this.statsRichTextBox.Name = "statsRichTextBox";
            this.statsRichTextBox.Size = new System.Drawing.Size(591, 248);
            this.statsRichTextBox.TabIndex = 0;
            this.statsRichTextBox.Text = "";
            // 
            // perFileStatsTabPage
            // 
            this.perFileStatsTabPage.Controls.Add(this.PerFileDBGrid);
            this.perFileStatsTabPage.Location = new System.Drawing.Point(4, 40);
            this.perFileStatsTabPage.Name = "perFileStatsTabPage";
            this.perFileStatsTabPage.Size = new System.Drawing.Size(597, 254);
            this.perFileStatsTabPage.TabIndex = 2;
            this.perFileStatsTabPage.Text = "Individual File Statistics";
            this.perFileStatsTabPage.ToolTipText = "Statistics calculated on individual files";
            this.perFileStatsTabPage.UseVisualStyleBackColor = true;
            // 
            // PerFileDBGrid
            // 
            this.PerFileDBGrid.AllowUpdate = false;
            this.PerFileDBGrid.DataMember = "perFile";
            this.PerFileDBGrid.DataSource = this.traceDataSetBindingSource;
            this.PerFileDBGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PerFileDBGrid.FilterBar = true;
            this.PerFileDBGrid.GroupByCaption = "Drag a column header here to group by that column";
            this.PerFileDBGrid.Images.Add(((System.Drawing.Image)(resources.GetObject("PerFileDBGrid.Images"))));
            this.PerFileDBGrid.Location = new System.Drawing.Point(0, 0);
            this.PerFileDBGrid.Name = "PerFileDBGrid";
            this.PerFileDBGrid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.PerFileDBGrid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.PerFileDBGrid.PreviewInfo.ZoomFactor = 75;
            this.PerFileDBGrid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("PerFileDBGrid.PrintInfo.PageSettings")));
            this.PerFileDBGrid.Size = new System.Drawing.Size(597, 254);
            this.PerFileDBGrid.TabIndex = 0;
            this.PerFileDBGrid.Text = "c1TrueDBGrid1";
            this.PerFileDBGrid.PropBag = resources.GetString("PerFileDBGrid.PropBag");
            // 
            // sizeHistTabPage
            // 
            this.sizeHistTabPage.Controls.Add(this.sizeHistogramViewer);
            this.sizeHistTabPage.Location = new System.Drawing.Point(4, 40);
            this.sizeHistTabPage.Name = "sizeHistTabPage";
            this.sizeHistTabPage.Size = new System.Drawing.Size(597, 254);
            this.sizeHistTabPage.TabIndex = 3;
            this.sizeHistTabPage.Text = "Transfer Sizes";
            this.sizeHistTabPage.ToolTipText = "Histogram of transfer sizes";
            this.sizeHistTabPage.UseVisualStyleBackColor = true;
            // 
            // sizeHistogramViewer
            // 
            this.sizeHistogramViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sizeHistogramViewer.Location = new System.Drawing.Point(0, 0);
            this.sizeHistogramViewer.Name = "sizeHistogramViewer";
            this.sizeHistogramViewer.Size = new System.Drawing.Size(597, 254);
            this.sizeHistogramViewer.TabIndex = 0;
            // 
            // svcTimeHistTabPage
            // 
            this.svcTimeHistTabPage.Controls.Add(this.svcTimeHistogramViewer);
            this.svcTimeHistTabPage.Location = new System.Drawing.Point(4, 40);
            this.svcTimeHistTabPage.Name = "svcTimeHistTabPage";
            this.svcTimeHistTabPage.Size = new System.Drawing.Size(597, 254);
            this.svcTimeHistTabPage.TabIndex = 4;
            this.svcTimeHistTabPage.Text = "Service Times";
            this.svcTimeHistTabPage.ToolTipText = "Histogram of service times";
            this.svcTimeHistTabPage.UseVisualStyleBackColor = true;
            // 
            // svcTimeHistogramViewer
            // 
            this.svcTimeHistogramViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.svcTimeHistogramViewer.Location = new System.Drawing.Point(0, 0);
            this.svcTimeHistogramViewer.Name = "svcTimeHistogramViewer";
            this.svcTimeHistogramViewer.Size = new System.Drawing.Size(597, 254);
            this.svcTimeHistogramViewer.TabIndex = 0;
            // 
            // throughputTabPage
            // 
            this.throughputTabPage.Location = new System.Drawing.Point(4, 40);
            this.throughputTabPage.Name = "throughputTabPage";
            this.throughputTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.throughputTabPage.Size = new System.Drawing.Size(597, 254);
            this.throughputTabPage.TabIndex = 9;
            this.throughputTabPage.Text = "Throughput";
            this.throughputTabPage.UseVisualStyleBackColor = true;
            // 
            // globalAccessTabPage
            // 
            this.globalAccessTabPage.Location = new System.Drawing.Point(4, 40);
            this.globalAccessTabPage.Name = "globalAccessTabPage";
            this.globalAccessTabPage.Size = new System.Drawing.Size(597, 254);
            this.globalAccessTabPage.TabIndex = 7;
            this.globalAccessTabPage.Text = "Global Access Sequence";
            this.globalAccessTabPage.ToolTipText = "Graphical representation of file system accesses across the whole trace";
            this.globalAccessTabPage.UseVisualStyleBackColor = true;
            // 
            // perFileAccessTabPage
            // 
            this.perFileAccessTabPage.Controls.Add(this.fileSelectButton);
            this.perFileAccessTabPage.Location = new System.Drawing.Point(4, 40);
            this.perFileAccessTabPage.Name = "perFileAccessTabPage";
            this.perFileAccessTabPage.Size = new System.Drawing.Size(597, 254);
            this.perFileAccessTabPage.TabIndex = 8;
            this.perFileAccessTabPage.Text = "Individual File Access Sequence";
            this.perFileAccessTabPage.ToolTipText = "Graphical representation of file system accesses by individual file";
            this.perFileAccessTabPage.UseVisualStyleBackColor = true;
            // 
            // fileSelectButton
            // 
            this.fileSelectButton.Location = new System.Drawing.Point(8, 3);
            this.fileSelectButton.Name = "fileSelectButton";
            this.fileSelectButton.Size = new System.Drawing.Size(75, 23);
            this.fileSelectButton.TabIndex = 0;
            this.fileSelectButton.Text = "Select Files";
            this.fileSelectButton.UseVisualStyleBackColor = true;
            this.fileSelectButton.Click += new System.EventHandler(this.fileSelectButton_Click);
            // 
            // backgroundWorkerHistograms
            // 
            this.backgroundWorkerHistograms.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerHistograms_DoWork);
            // 
            // backgroundWorkerStatistics
            // 
            this.backgroundWorkerStatistics.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerStatistics_DoWork);
            // 
            // backgroundWorkerParser
            // 
            this.backgroundWorkerParser.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerParser_DoWork);
            this.backgroundWorkerParser.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerParser_RunWorkerCompleted);
            // 
            // ResultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 362);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ResultsForm";
            this.ShowIcon = false;
            this.Text = "ResultsForm";
            this.panel1.ResumeLayout(false);
            this.filterGroupBox.ResumeLayout(false);
            this.filterGroupBox.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.traceTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.traceDBGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.traceDataSetBindingSource)).EndInit();
            this.globalStatsTabPage.ResumeLayout(false);
            this.perFileStatsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PerFileDBGrid)).EndInit();
            this.sizeHistTabPage.ResumeLayout(false);
            this.svcTimeHistTabPage.ResumeLayout(false);
            this.perFileAccessTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox filterGroupBox;
        private System.Windows.Forms.CheckBox writesCheckBox;
        private System.Windows.Forms.CheckBox readsCheckBox;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage traceTabPage;
        private System.Windows.Forms.TabPage globalStatsTabPage;
        private System.Windows.Forms.TabPage perFileStatsTabPage;
        private System.Windows.Forms.TabPage sizeHistTabPage;
        private System.Windows.Forms.TabPage svcTimeHistTabPage;
        private System.Windows.Forms.TabPage globalAccessTabPage;
        private System.Windows.Forms.TabPage perFileAccessTabPage;
        private System.Windows.Forms.ToolTip resultsFormToolTip;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid traceDBGrid;
        private System.Windows.Forms.BindingSource traceDataSetBindingSource;
        private System.Windows.Forms.RichTextBox statsRichTextBox;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid PerFileDBGrid;
        private ViewerControls.HistogramViewer svcTimeHistogramViewer;
        private System.Windows.Forms.Button fileSelectButton;
        private System.Windows.Forms.TabPage throughputTabPage;
        private ViewerControls.HistogramViewer sizeHistogramViewer;
        private System.ComponentModel.BackgroundWorker backgroundWorkerHistograms;
        private System.ComponentModel.BackgroundWorker backgroundWorkerStatistics;
        private System.ComponentModel.BackgroundWorker backgroundWorkerParser;
    }
}

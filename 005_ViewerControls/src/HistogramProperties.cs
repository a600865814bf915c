/*
 * Lets a user view and edit a chart's Y-axis maximum and histogram binning, and shows outlier,
 * sample, mean and standard-deviation figures for the first two series of the chart's first group.
 * The constructor builds the controls, copies the chart's current settings into them from series
 * 0's histogram, then fills the read boxes from series 0 and the write boxes from series 1. Apply
 * and OK both call ApplySettings, which writes the axis and binning back to every one of those two
 * series that has points and refreshes their outlier counts. OK also hides the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ViewerControls {
    /// <summary>
    /// Form used for setting the axis properties.
    /// </summary>
    public class HistogramProperties : System.Windows.Forms.Form {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button applyButton;

        private System.Windows.Forms.GroupBox yAxisGroupBox;
        private System.Windows.Forms.CheckBox autoYAxisCheckBox;
        private System.Windows.Forms.GroupBox xAxisGroupBox;

        private System.Windows.Forms.GroupBox readStatsGroupBox;
        private System.Windows.Forms.Label yAxisNumericUpDownLabel;
        private System.Windows.Forms.NumericUpDown yAxisNumericUpDown;

        private System.Windows.Forms.NumericUpDown firstBinSizeNumericUpDown;

        private System.Windows.Forms.NumericUpDown maxBinSizeNumericUpDown;


        private System.Windows.Forms.NumericUpDown minBinSizeNumericUpDown;


        private System.Windows.Forms.Label minBinLabel;
        private System.Windows.Forms.Label firstBinSizeLabel;


        private System.Windows.Forms.NumericUpDown maxBinsNumericUpDown;
        private System.Windows.Forms.Label maxBinLabel;

        private System.Windows.Forms.TextBox readOutlierTextBox;
        private System.Windows.Forms.Label readStdDevLabel;
        private System.Windows.Forms.Label readMeanLabel;
        private System.Windows.Forms.Label readSamplesLabel;
        private System.Windows.Forms.Label readOutliersLabel;

        private System.Windows.Forms.TextBox readStdDevTextBox;
        private System.Windows.Forms.TextBox readMeanTextBox;
        private System.Windows.Forms.TextBox readSamplesTextBox;
        private System.Windows.Forms.Label maxBinsLabel;
        private System.Windows.Forms.GroupBox writeStatsGroupBox;

        private System.Windows.Forms.Label writeStdDevLabel;
        private System.Windows.Forms.Label writeMeanLabel;
        private System.Windows.Forms.Label writeSamplesLabel;
        private System.Windows.Forms.Label writeOutliersLabel;
        private System.Windows.Forms.TextBox writeStdDevTextBox;
        private System.Windows.Forms.TextBox writeMeanTextBox;
        private System.Windows.Forms.TextBox writeSamplesTextBox;
        private System.Windows.Forms.TextBox writeOutliersTextBox;
        /// <summary>
        /// Supplied by the constructor; every read and write goes to ChartGroups[0] and its series
        /// 0 and 1.
        /// </summary>
        private C1.Win.C1Chart.C1Chart chart;

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing )
                if (components != null)
                    components.Dispose();
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.okButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.yAxisGroupBox = new System.Windows.Forms.GroupBox();
            this.yAxisNumericUpDownLabel = new System.Windows.Forms.Label();
            this.yAxisNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.autoYAxisCheckBox = new System.Windows.Forms.CheckBox();
            this.xAxisGroupBox = new System.Windows.Forms.GroupBox();
            this.maxBinsLabel = new System.Windows.Forms.Label();
            this.maxBinLabel = new System.Windows.Forms.Label();
            this.minBinLabel = new System.Windows.Forms.Label();
            this.firstBinSizeLabel = new System.Windows.Forms.Label();
            this.maxBinsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxBinSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.minBinSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.firstBinSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.readStatsGroupBox = new System.Windows.Forms.GroupBox();
            this.readStdDevLabel = new System.Windows.Forms.Label();
            this.readMeanLabel = new System.Windows.Forms.Label();
            this.readSamplesLabel = new System.Windows.Forms.Label();
            this.readOutliersLabel = new System.Windows.Forms.Label();
            this.readStdDevTextBox = new System.Windows.Forms.TextBox();
            this.readMeanTextBox = new System.Windows.Forms.TextBox();
            this.readSamplesTextBox = new System.Windows.Forms.TextBox();
            this.readOutlierTextBox = new System.Windows.Forms.TextBox();
            this.writeStatsGroupBox = new System.Windows.Forms.GroupBox();
            this.writeStdDevLabel = new System.Windows.Forms.Label();
            this.writeMeanLabel = new System.Windows.Forms.Label();
            this.writeSamplesLabel = new System.Windows.Forms.Label();
            this.writeOutliersLabel = new System.Windows.Forms.Label();
            this.writeStdDevTextBox = new System.Windows.Forms.TextBox();
            this.writeMeanTextBox = new System.Windows.Forms.TextBox();
            this.writeSamplesTextBox = new System.Windows.Forms.TextBox();
            this.writeOutliersTextBox = new System.Windows.Forms.TextBox();
            this.yAxisGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.yAxisNumericUpDown)).BeginInit();
            this.xAxisGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxBinsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxBinSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minBinSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstBinSizeNumericUpDown)).BeginInit();
            this.readStatsGroupBox.SuspendLayout();
            this.writeStatsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = "";
            this.okButton.Location = new System.Drawing.Point(237, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(237, 41);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 9;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // yAxisGroupBox
            // 
            this.yAxisGroupBox.Controls.Add(this.yAxisNumericUpDownLabel);
            this.yAxisGroupBox.Controls.Add(this.yAxisNumericUpDown);
            this.yAxisGroupBox.Controls.Add(this.autoYAxisCheckBox);
            this.yAxisGroupBox.Location = new System.Drawing.Point(11, 10);
            this.yAxisGroupBox.Name = "yAxisGroupBox";
            this.yAxisGroupBox.Size = new System.Drawing.Size(220, 79);
            this.yAxisGroupBox.TabIndex = 2;
            this.yAxisGroupBox.TabStop = false;
            this.yAxisGroupBox.Text = "Y Axis";
            // 
            // yAxisNumericUpDownLabel
            // 
            this.yAxisNumericUpDownLabel.AutoSize = true;
            this.yAxisNumericUpDownLabel.Location = new System.Drawing.Point(9, 48);
            this.yAxisNumericUpDownLabel.Name = "yAxisNumericUpDownLabel";
            this.yAxisNumericUpDownLabel.Size = new System.Drawing.Size(83, 13);
            this.yAxisNumericUpDownLabel.TabIndex = 1;
            this.yAxisNumericUpDownLabel.Text = "Y Axis Maximum";
            // 
            // yAxisNumericUpDown
            // 
            this.yAxisNumericUpDown.Enabled = false;
            this.yAxisNumericUpDown.Location = new System.Drawing.Point(118, 44);
            this.yAxisNumericUpDown.Name = "yAxisNumericUpDown";
            this.yAxisNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.yAxisNumericUpDown.TabIndex = 1;
            this.yAxisNumericUpDown.ValueChanged += new System.EventHandler(this.yAxisNumericUpDown_ValueChanged);
            // 
            // autoYAxisCheckBox
            // 
            this.autoYAxisCheckBox.AutoSize = true;
            this.autoYAxisCheckBox.Checked = true;
            this.autoYAxisCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoYAxisCheckBox.Location = new System.Drawing.Point(12, 19);
            this.autoYAxisCheckBox.Name = "autoYAxisCheckBox";
            this.autoYAxisCheckBox.Size = new System.Drawing.Size(80, 17);
            this.autoYAxisCheckBox.TabIndex = 0;
            this.autoYAxisCheckBox.Text = "Auto Y Axis";
            this.autoYAxisCheckBox.UseVisualStyleBackColor = true;
            this.autoYAxisCheckBox.CheckedChanged += new System.EventHandler(this.autoYAxisCheckBox_CheckChanged);
            // 
            // xAxisGroupBox
            // 
            this.xAxisGroupBox.Controls.Add(this.maxBinsLabel);
            this.xAxisGroupBox.Controls.Add(this.maxBinLabel);
            this.xAxisGroupBox.Controls.Add(this.minBinLabel);
            this.xAxisGroupBox.Controls.Add(this.firstBinSizeLabel);
            this.xAxisGroupBox.Controls.Add(this.maxBinsNumericUpDown);
            this.xAxisGroupBox.Controls.Add(this.maxBinSizeNumericUpDown);
            this.xAxisGroupBox.Controls.Add(this.minBinSizeNumericUpDown);
            this.xAxisGroupBox.Controls.Add(this.firstBinSizeNumericUpDown);
            this.xAxisGroupBox.Location = new System.Drawing.Point(9, 95);
            this.xAxisGroupBox.Name = "xAxisGroupBox";
            this.xAxisGroupBox.Size = new System.Drawing.Size(221, 130);
            this.xAxisGroupBox.TabIndex = 3;
            this.xAxisGroupBox.TabStop = false;
            this.xAxisGroupBox.Text = "X Axis";
            // 
            // maxBinsLabel
            // 
            this.maxBinsLabel.AutoSize = true;
            this.maxBinsLabel.Location = new System.Drawing.Point(11, 100);
            this.maxBinsLabel.Name = "maxBinsLabel";
            this.maxBinsLabel.Size = new System.Drawing.Size(102, 13);
            this.maxBinsLabel.TabIndex = 10;
            this.maxBinsLabel.Text = "Max Number of Bins";
            // 
            // maxBinLabel
            // 
            this.maxBinLabel.AutoSize = true;
            this.maxBinLabel.Location = new System.Drawing.Point(11, 74);
            this.maxBinLabel.Name = "maxBinLabel";
            this.maxBinLabel.Size = new System.Drawing.Size(69, 13);
            this.maxBinLabel.TabIndex = 8;
            this.maxBinLabel.Text = "Maximum Bin";
            // 
            // minBinLabel
            // 
            this.minBinLabel.AutoSize = true;
            this.minBinLabel.Location = new System.Drawing.Point(11, 48);
            this.minBinLabel.Name = "minBinLabel";
            this.minBinLabel.Size = new System.Drawing.Size(66, 13);
            this.minBinLabel.TabIndex = 7;
            this.minBinLabel.Text = "Minimum Bin";
            // 
            // firstBinSizeLabel
            // 
            this.firstBinSizeLabel.AutoSize = true;
            this.firstBinSizeLabel.Location = new System.Drawing.Point(11, 22);
            this.firstBinSizeLabel.Name = "firstBinSizeLabel";
            this.firstBinSizeLabel.Size = new System.Drawing.Size(45, 13);
            this.firstBinSizeLabel.TabIndex = 6;
            this.firstBinSizeLabel.Text = "Bin Size";
            // 
            // maxBinsNumericUpDown
            // 
            this.maxBinsNumericUpDown.Location = new System.Drawing.Point(118, 96);
            this.maxBinsNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.maxBinsNumericUpDown.Name = "maxBinsNumericUpDown";
            this.maxBinsNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.maxBinsNumericUpDown.TabIndex = 7;
            this.maxBinsNumericUpDown.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            // 
            // maxBinSizeNumericUpDown
            // 
            this.maxBinSizeNumericUpDown.Location = new System.Drawing.Point(118, 70);
            this.maxBinSizeNumericUpDown.Maximum = new decimal(new int[] {
            0,
            262144,
            0,
            0});
            this.maxBinSizeNumericUpDown.Name = "maxBinSizeNumericUpDown";
            this.maxBinSizeNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.maxBinSizeNumericUpDown.TabIndex = 4;
            // 
            // minBinSizeNumericUpDown
            // 
            this.minBinSizeNumericUpDown.Location = new System.Drawing.Point(118, 44);
            this.minBinSizeNumericUpDown.Maximum = new decimal(new int[] {
            0,
            262144,
            0,
            0});
            this.minBinSizeNumericUpDown.Name = "minBinSizeNumericUpDown";
            this.minBinSizeNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.minBinSizeNumericUpDown.TabIndex = 3;
            // 
            // firstBinSizeNumericUpDown
            // 
            this.firstBinSizeNumericUpDown.Location = new System.Drawing.Point(118, 18);
            this.firstBinSizeNumericUpDown.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.firstBinSizeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.firstBinSizeNumericUpDown.Name = "firstBinSizeNumericUpDown";
            this.firstBinSizeNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.firstBinSizeNumericUpDown.TabIndex = 2;
            this.firstBinSizeNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // readStatsGroupBox
            // 
            this.readStatsGroupBox.Controls.Add(this.readStdDevLabel);
            this.readStatsGroupBox.Controls.Add(this.readMeanLabel);
            this.readStatsGroupBox.Controls.Add(this.readSamplesLabel);
            this.readStatsGroupBox.Controls.Add(this.readOutliersLabel);
            this.readStatsGroupBox.Controls.Add(this.readStdDevTextBox);
            this.readStatsGroupBox.Controls.Add(this.readMeanTextBox);
            this.readStatsGroupBox.Controls.Add(this.readSamplesTextBox);
            this.readStatsGroupBox.Controls.Add(this.readOutlierTextBox);
            this.readStatsGroupBox.Location = new System.Drawing.Point(12, 231);
            this.readStatsGroupBox.Name = "readStatsGroupBox";
            this.readStatsGroupBox.Size = new System.Drawing.Size(221, 126);
            this.readStatsGroupBox.TabIndex = 4;
            this.readStatsGroupBox.TabStop = false;
            this.readStatsGroupBox.Text = "Read Statistics";
            // 
            // readStdDevLabel
            // 
            this.readStdDevLabel.AutoSize = true;
            this.readStdDevLabel.Location = new System.Drawing.Point(9, 100);
            this.readStdDevLabel.Name = "readStdDevLabel";
            this.readStdDevLabel.Size = new System.Drawing.Size(98, 13);
            this.readStdDevLabel.TabIndex = 7;
            this.readStdDevLabel.Text = "Standard Deviation";
            // 
            // readMeanLabel
            // 
            this.readMeanLabel.AutoSize = true;
            this.readMeanLabel.Location = new System.Drawing.Point(9, 74);
            this.readMeanLabel.Name = "readMeanLabel";
            this.readMeanLabel.Size = new System.Drawing.Size(34, 13);
            this.readMeanLabel.TabIndex = 6;
            this.readMeanLabel.Text = "Mean";
            // 
            // readSamplesLabel
            // 
            this.readSamplesLabel.AutoSize = true;
            this.readSamplesLabel.Location = new System.Drawing.Point(9, 48);
            this.readSamplesLabel.Name = "readSamplesLabel";
            this.readSamplesLabel.Size = new System.Drawing.Size(47, 13);
            this.readSamplesLabel.TabIndex = 5;
            this.readSamplesLabel.Text = "Samples";
            // 
            // readOutliersLabel
            // 
            this.readOutliersLabel.AutoSize = true;
            this.readOutliersLabel.Location = new System.Drawing.Point(9, 22);
            this.readOutliersLabel.Name = "readOutliersLabel";
            this.readOutliersLabel.Size = new System.Drawing.Size(42, 13);
            this.readOutliersLabel.TabIndex = 4;
            this.readOutliersLabel.Text = "Outliers";
            // 
            // readStdDevTextBox
            // 
            this.readStdDevTextBox.Location = new System.Drawing.Point(118, 96);
            this.readStdDevTextBox.Name = "readStdDevTextBox";
            this.readStdDevTextBox.ReadOnly = true;
            this.readStdDevTextBox.Size = new System.Drawing.Size(90, 20);
            this.readStdDevTextBox.TabIndex = 3;
            this.readStdDevTextBox.Text = "0";
            this.readStdDevTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // readMeanTextBox
            // 
            this.readMeanTextBox.Location = new System.Drawing.Point(118, 70);
            this.readMeanTextBox.Name = "readMeanTextBox";
            this.readMeanTextBox.ReadOnly = true;
            this.readMeanTextBox.Size = new System.Drawing.Size(90, 20);
            this.readMeanTextBox.TabIndex = 2;
            this.readMeanTextBox.Text = "0";
            this.readMeanTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // readSamplesTextBox
            // 
            this.readSamplesTextBox.Location = new System.Drawing.Point(118, 44);
            this.readSamplesTextBox.Name = "readSamplesTextBox";
            this.readSamplesTextBox.ReadOnly = true;
            this.readSamplesTextBox.Size = new System.Drawing.Size(90, 20);
            this.readSamplesTextBox.TabIndex = 1;
            this.readSamplesTextBox.Text = "0";
            this.readSamplesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // readOutlierTextBox
            // 
            this.readOutlierTextBox.Location = new System.Drawing.Point(118, 18);
            this.readOutlierTextBox.Name = "readOutlierTextBox";
            this.readOutlierTextBox.ReadOnly = true;
            this.readOutlierTextBox.Size = new System.Drawing.Size(90, 20);
            this.readOutlierTextBox.TabIndex = 0;
            this.readOutlierTextBox.Text = "0";
            this.readOutlierTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // writeStatsGroupBox
            // 
            this.writeStatsGroupBox.Controls.Add(this.writeStdDevLabel);
            this.writeStatsGroupBox.Controls.Add(this.writeMeanLabel);
            this.writeStatsGroupBox.Controls.Add(this.writeSamplesLabel);
            this.writeStatsGroupBox.Controls.Add(this.writeOutliersLabel);
            this.writeStatsGroupBox.Controls.Add(this.writeStdDevTextBox);
            this.writeStatsGroupBox.Controls.Add(this.writeMeanTextBox);
            this.writeStatsGroupBox.Controls.Add(this.writeSamplesTextBox);
            this.writeStatsGroupBox.Controls.Add(this.writeOutliersTextBox);
            this.writeStatsGroupBox.Location = new System.Drawing.Point(12, 363);
            this.writeStatsGroupBox.Name = "writeStatsGroupBox";
            this.writeStatsGroupBox.Size = new System.Drawing.Size(221, 126);
            this.writeStatsGroupBox.TabIndex = 10;
            this.writeStatsGroupBox.TabStop = false;
            this.writeStatsGroupBox.Text = "Write Statistics";
            // 
            // writeStdDevLabel
            // 
            this.writeStdDevLabel.AutoSize = true;
            this.writeStdDevLabel.Location = new System.Drawing.Point(9, 100);
            this.writeStdDevLabel.Name = "writeStdDevLabel";
            this.writeStdDevLabel.Size = new System.Drawing.Size(98, 13);
            this.writeStdDevLabel.TabIndex = 7;
            this.writeStdDevLabel.Text = "Standard Deviation";
            // 
            // writeMeanLabel
            // 
            this.writeMeanLabel.AutoSize = true;
            this.writeMeanLabel.Location = new System.Drawing.Point(9, 74);
            this.writeMeanLabel.Name = "writeMeanLabel";
            this.writeMeanLabel.Size = new System.Drawing.Size(34, 13);
            this.writeMeanLabel.TabIndex = 6;
            this.writeMeanLabel.Text = "Mean";
            // 
            // writeSamplesLabel
            // 
            this.writeSamplesLabel.AutoSize = true;
            this.writeSamplesLabel.Location = new System.Drawing.Point(9, 48);
            this.writeSamplesLabel.Name = "writeSamplesLabel";
            this.writeSamplesLabel.Size = new System.Drawing.Size(47, 13);
            this.writeSamplesLabel.TabIndex = 5;
            this.writeSamplesLabel.Text = "Samples";
            // 
            // writeOutliersLabel
            // 
            this.writeOutliersLabel.AutoSize = true;
            this.writeOutliersLabel.Location = new System.Drawing.Point(9, 22);
            this.writeOutliersLabel.Name = "writeOutliersLabel";
            this.writeOutliersLabel.Size = new System.Drawing.Size(42, 13);
            this.writeOutliersLabel.TabIndex = 4;
            this.writeOutliersLabel.Text = "Outliers";
            // 
            // writeStdDevTextBox
            // 
            this.writeStdDevTextBox.Location = new System.Drawing.Point(118, 96);
            this.writeStdDevTextBox.Name = "writeStdDevTextBox";
            this.writeStdDevTextBox.ReadOnly = true;
            this.writeStdDevTextBox.Size = new System.Drawing.Size(90, 20);
            this.writeStdDevTextBox.TabIndex = 3;
            this.writeStdDevTextBox.Text = "0";
            this.writeStdDevTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // writeMeanTextBox
            // 
            this.writeMeanTextBox.Location = new System.Drawing.Point(118, 70);
            this.writeMeanTextBox.Name = "writeMeanTextBox";
            this.writeMeanTextBox.ReadOnly = true;
            this.writeMeanTextBox.Size = new System.Drawing.Size(90, 20);
            this.writeMeanTextBox.TabIndex = 2;
            this.writeMeanTextBox.Text = "0";
            this.writeMeanTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // writeSamplesTextBox
            // 
            this.writeSamplesTextBox.Location = new System.Drawing.Point(118, 44);
            this.writeSamplesTextBox.Name = "writeSamplesTextBox";
            this.writeSamplesTextBox.ReadOnly = true;
            this.writeSamplesTextBox.Size = new System.Drawing.Size(90, 20);
            this.writeSamplesTextBox.TabIndex = 1;
            this.writeSamplesTextBox.Text = "0";
            this.writeSamplesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // writeOutliersTextBox
            // 
            this.writeOutliersTextBox.Location = new System.Drawing.Point(118, 18);
            this.writeOutliersTextBox.Name = "writeOutliersTextBox";
            this.writeOutliersTextBox.ReadOnly = true;
            this.writeOutliersTextBox.Size = new System.Drawing.Size(90, 20);
            this.writeOutliersTextBox.TabIndex = 0;
            this.writeOutliersTextBox.Text = "0";
            this.writeOutliersTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // HistogramProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 521);
            this.ControlBox = false;
            this.Controls.Add(this.writeStatsGroupBox);
            this.Controls.Add(this.readStatsGroupBox);
            this.Controls.Add(this.xAxisGroupBox);
            this.Controls.Add(this.yAxisGroupBox);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.okButton);
            this.Name = "HistogramProperties";
            this.Text = "HistogramProperties";
            this.yAxisGroupBox.ResumeLayout(false);
            this.yAxisGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.yAxisNumericUpDown)).EndInit();
            this.xAxisGroupBox.ResumeLayout(false);
            this.xAxisGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxBinsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxBinSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minBinSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstBinSizeNumericUpDown)).EndInit();
            this.readStatsGroupBox.ResumeLayout(false);
            this.readStatsGroupBox.PerformLayout();
            this.writeStatsGroupBox.ResumeLayout(false);
            this.writeStatsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run before InitializeSettings so the controls exist, and chart
        /// must be assigned first because InitializeSettings reads it.
        /// </summary>
        public HistogramProperties(C1.Win.C1Chart.C1Chart chart) {
            InitializeComponent();

            this.chart = chart;
            InitializeSettings();


            //Writes the read and write chart data to the stats boxes 
            C1.Win.C1Chart.ChartDataSeries chartDataSeries;
            double outlierCount, samples;

            // Index 0 feeds the read boxes and index 1 the write boxes, so SeriesList needs at
            // least two series.
            for (int i = 0; i < 2; i++) {
                chartDataSeries = chart.ChartGroups[0].ChartData.SeriesList[i];
                samples = chartDataSeries.Length;

                //Count all outliers in the histogram
                if (samples > 0) {
                    // Outliers are the points above the last bin plus those below the first,
                    // queried only when the series has points.
                    outlierCount = chartDataSeries.Histogram.AboveIntervalCount + chartDataSeries.Histogram.BelowIntervalCount;
                }
                else {
                    outlierCount = 0;
                }

                if (i == 0) {
                    readOutlierTextBox.Text = outlierCount.ToString();
                    readSamplesTextBox.Text = samples.ToString();
                    // "f2" rounds to two decimals, so a mean of 3.14159 shows as "3.14"; samples
                    // is the plain point count, such as "250".
                    readMeanTextBox.Text = chartDataSeries.Y.Statistics.Mean.ToString("f2");
                    readStdDevTextBox.Text = chartDataSeries.Y.Statistics.StdDev.ToString("f2");
                }
                else {
                    writeOutliersTextBox.Text = outlierCount.ToString();
                    writeSamplesTextBox.Text = samples.ToString();
                    writeMeanTextBox.Text = chartDataSeries.Y.Statistics.Mean.ToString("f2");
                    writeStdDevTextBox.Text = chartDataSeries.Y.Statistics.StdDev.ToString("f2");
                }
            }
        }

        /// <summary>
        /// Sets the initial values of the form for displaying.
        /// </summary>
        private void InitializeSettings() {
            // Only series 0 seeds the binning controls, while ApplySettings writes the same
            // binning to both series.
            C1.Win.C1Chart.ChartHistogram histogram = chart.ChartGroups[0].ChartData.SeriesList[0].Histogram;

            autoYAxisCheckBox.Checked = chart.ChartArea.AxisY.AutoMax;
            if (autoYAxisCheckBox.Checked) {
                yAxisNumericUpDown.Enabled = false;
                yAxisNumericUpDown.Value = new decimal(0);
            }
            else {
                yAxisNumericUpDown.Enabled = true;
                yAxisNumericUpDown.Value = (decimal)chart.ChartArea.AxisY.Max;
            }

            // Each Value must fall within its control's range; the bin-size box has a Minimum of
            // 1, so IntervalWidth must be at least 1.
            firstBinSizeNumericUpDown.Value = (decimal)histogram.IntervalWidth;
            // The last entry of IntervalBounds is the upper edge of the last bin and is shown as
            // the Maximum Bin.
            maxBinSizeNumericUpDown.Value = (decimal)histogram.IntervalBounds[histogram.IntervalBounds.Length - 1];
            minBinSizeNumericUpDown.Value= (decimal)histogram.IntervalStart;
            maxBinsNumericUpDown.Value = (decimal)histogram.IntervalNumber;


        }

        /// <summary>
        /// Applys the new settings from the form to the chart.
        /// </summary>
        private void ApplySettings() {
            //Set Y axis properties
            if (autoYAxisCheckBox.Checked) {
                chart.ChartArea.AxisY.AutoMax = true;
            }
            else {
                chart.ChartArea.AxisY.AutoMax = false;
                chart.ChartArea.AxisY.Max = (double)yAxisNumericUpDown.Value;
            }

            C1.Win.C1Chart.ChartDataSeries chartDataSeries;
            double outlierCount;

            for (int i = 0; i < 2; i++) {
                chartDataSeries = chart.ChartGroups[0].ChartData.SeriesList[i];
                // Series without points are skipped, so their histogram settings and outlier box
                // stay as they were.
                if (chartDataSeries.Length > 0) {
                    chartDataSeries.Histogram.IntervalWidth = (double)firstBinSizeNumericUpDown.Value;
                    chartDataSeries.Histogram.IntervalStart = (double)minBinSizeNumericUpDown.Value;
                    // With min 0, max 1000 and width 300, (1000 - 0) / 300 is 3.33, truncated to 3
                    // bins ending at 900, and Math.Min keeps the count at or below the Max Number
                    // of Bins box.
                    chartDataSeries.Histogram.IntervalNumber = (int)Math.Min(maxBinsNumericUpDown.Value, (maxBinSizeNumericUpDown.Value - minBinSizeNumericUpDown.Value) / firstBinSizeNumericUpDown.Value);

                    // Read again after rebinning so the box matches the new intervals; samples,
                    // mean and deviation do not depend on binning and are left alone.
                    outlierCount = chartDataSeries.Histogram.AboveIntervalCount + chartDataSeries.Histogram.BelowIntervalCount;
                    if (i == 0) {
                        readOutlierTextBox.Text = outlierCount.ToString();
                    } else {
                        writeOutliersTextBox.Text = outlierCount.ToString();
                    }
                }
            }
        }


        /// <summary>
        /// Unchecking loads the chart's current Y maximum into the box, widening the box's Maximum
        /// first so the assignment stays in range.
        /// </summary>
        private void autoYAxisCheckBox_CheckChanged(object sender, System.EventArgs e) {
            if (autoYAxisCheckBox.Checked) {
                yAxisNumericUpDown.Enabled = false;
            }
            else {
                yAxisNumericUpDown.Enabled = true;
                if ((decimal)chart.ChartArea.AxisY.Max > yAxisNumericUpDown.Maximum) {
                    yAxisNumericUpDown.Maximum = (decimal)chart.ChartArea.AxisY.Max;
                }
                yAxisNumericUpDown.Value = (decimal)chart.ChartArea.AxisY.Max;
            }
        }

        /// <summary>
        /// Any change to the number, including one set by code, turns auto scaling off.
        /// </summary>
        private void yAxisNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            autoYAxisCheckBox.Checked = false;
        }

        private void ApplyButton_Click(object sender, System.EventArgs e) {
            ApplySettings();
        }

        /// <summary>
        /// Hide, unlike Close, leaves the form and its controls undisposed, so the same instance
        /// can be shown again.
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e) {
            ApplySettings();
            this.Hide();
        }


    }

}

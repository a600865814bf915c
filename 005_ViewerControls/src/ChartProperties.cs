/*
 * Lets the user set the Y and X axis ranges of a chart passed in by the caller, or hand them back
 * to automatic scaling. The constructor picks a scale factor from the Y axis label format, then
 * loads the chart's current axis values into the boxes. Each pair of boxes keeps its minimum at
 * least 1 below its maximum, and this is re-checked whenever either value changes. Apply and OK
 * write the boxes back into the chart, dividing the Y values by the same factor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Chart;

namespace ViewerControls
{
	public class ChartProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// The chart whose axes are read and written in place; the dialog holds a reference only.
		/// </summary>
		private C1.Win.C1Chart.C1Chart chart;
		/// <summary>
		/// Factor between Y axis units and the box values: 100 when the Y labels are percentages,
		/// so an axis value of 0.8 shows as 80, and 1 otherwise.
		/// </summary>
		private decimal percent;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox yAxisGroupBox;
		private System.Windows.Forms.Label yAxisMaxLabel;
		private System.Windows.Forms.NumericUpDown yAxisMaxNumericUpDown;
		private System.Windows.Forms.CheckBox autoYAxisCheckBox;
		private System.Windows.Forms.GroupBox xAxisGroupBox;
		private System.Windows.Forms.Label xAxisNumericUpDownLabel;
		private System.Windows.Forms.NumericUpDown xAxisMaxNumericUpDown;
		private System.Windows.Forms.CheckBox autoXAxisCheckBox;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label yAxisMinLabel;
		private System.Windows.Forms.NumericUpDown yAxisMinNumericUpDown;
		private System.Windows.Forms.NumericUpDown xAxisMinNumericUpDown;
		private System.Windows.Forms.Label xAxisMinLabel;

		public ChartProperties(C1.Win.C1Chart.C1Chart chart)
		{
			InitializeComponent();

			// Initialize member variables
			this.chart = chart;

			// Y labels count as percent when the format is Percent, or when it is Custom and its
			// format string contains a lowercase "p".
			if((chart.ChartArea.AxisY.AnnoFormat == C1.Win.C1Chart.FormatEnum.Percent) ||
				((chart.ChartArea.AxisY.AnnoFormat == FormatEnum.Custom)
				&& (chart.ChartArea.AxisY.AnnoFormatString.Contains("p"))))
			{
				// A percent axis also caps the Y maximum box at 100.
				this.percent = 100;
				this.yAxisMaxNumericUpDown.Maximum = 100;
			}
			else
			{
				this.percent = 1;
			}
			
			// Initialize axis settings
			InitializeSettings();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Helper Methods
		/// <summary>
		/// This function initializes the axis settings of the property dialog.
		/// </summary>
		private void InitializeSettings()
		{
			// Set Y-Axis Settings
			if (this.autoYAxisCheckBox.Checked = chart.ChartArea.AxisY.AutoMax)
			{
				this.yAxisMaxNumericUpDown.Enabled = false;
			}
			else
			{
				this.yAxisMaxNumericUpDown.Enabled = true;
			}

			// Setting each Value fires its ValueChanged handler, which moves the other box's
			// limit. For example, axis 0.2 to 0.8 with percent 100 gives 20 and 80, so the min
			// box's Maximum becomes 79 and the max box's Minimum becomes 21.
			this.yAxisMinNumericUpDown.Value = (decimal)chart.ChartArea.AxisY.Min * percent;
			this.yAxisMaxNumericUpDown.Value = (decimal)chart.ChartArea.AxisY.Max * percent;
			this.yAxisMinNumericUpDown.Maximum = this.yAxisMaxNumericUpDown.Value - 1;
			this.yAxisMaxNumericUpDown.Minimum = this.yAxisMinNumericUpDown.Value + 1;

			// Set X-Axis Settings
			if (this.autoXAxisCheckBox.Checked = chart.ChartArea.AxisX.AutoMax)
			{
				this.xAxisMaxNumericUpDown.Enabled = false;
			}
			else
			{
				this.xAxisMaxNumericUpDown.Enabled = true;
			}

			// The X pair is set without scaling, and max comes before min, which is the reverse of
			// the Y order.
			this.xAxisMaxNumericUpDown.Value = (decimal)chart.ChartArea.AxisX.Max;
			this.xAxisMinNumericUpDown.Value = (decimal)chart.ChartArea.AxisX.Min;
			this.xAxisMaxNumericUpDown.Minimum = this.xAxisMinNumericUpDown.Value + 1;
			this.xAxisMinNumericUpDown.Maximum = this.xAxisMaxNumericUpDown.Value - 1;
		}

		/// <summary>
		/// This function updates the settings based on user input
		/// </summary>
		private void ApplySettings()
		{
			// Apply Settings to Y-Axis
			if (autoYAxisCheckBox.Checked)
			{
				chart.ChartArea.AxisY.AutoMax = true;
				chart.ChartArea.AxisY.AutoMin = true;
			}
			else
			{
				chart.ChartArea.AxisY.AutoMax = false;
				chart.ChartArea.AxisY.AutoMin = false;
				chart.ChartArea.AxisY.Max = (double)(this.yAxisMaxNumericUpDown.Value / this.percent);
				chart.ChartArea.AxisY.Min = (double)(this.yAxisMinNumericUpDown.Value / this.percent);
			}

			// Apply Settings to X-Axis
			if (autoXAxisCheckBox.Checked)
			{
				chart.ChartArea.AxisX.AutoMax = true;
				chart.ChartArea.AxisX.AutoMin = true;
			}
			else
			{
				chart.ChartArea.AxisX.AutoMax = false;
				chart.ChartArea.AxisX.AutoMin = false;
				chart.ChartArea.AxisX.Max = (double)this.xAxisMaxNumericUpDown.Value; 
				chart.ChartArea.AxisX.Min = (double)this.xAxisMinNumericUpDown.Value;
			}
		}
		#endregion

		#region Event Handlers
		#region Y-Axis Event Handlers
		private void autoYAxisCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (autoYAxisCheckBox.Checked)
			{
				yAxisMaxNumericUpDown.Enabled = false;
				yAxisMinNumericUpDown.Enabled = false;
			}
			else
			{
				yAxisMaxNumericUpDown.Enabled = true;
				yAxisMinNumericUpDown.Enabled = true;
			}
		
			// The boxes reload from the chart's current axes, so edits that were not applied are
			// dropped on each toggle. The maximum box's floor comes from the chart first, as the
			// minimum box may hold an unapplied value above the chart's maximum.
			this.yAxisMaxNumericUpDown.Minimum = (decimal)chart.ChartArea.AxisY.Min * percent + 1;
			this.yAxisMaxNumericUpDown.Value = (decimal)chart.ChartArea.AxisY.Max * percent;
			this.yAxisMinNumericUpDown.Value = (decimal)chart.ChartArea.AxisY.Min * percent;
			this.yAxisMinNumericUpDown.Maximum = this.yAxisMaxNumericUpDown.Value - 1;
		}
		#endregion

		#region X-Axis Event Handlers
		private void autoXAxisCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (autoXAxisCheckBox.Checked)
			{
				xAxisMaxNumericUpDown.Enabled = false;
				xAxisMinNumericUpDown.Enabled = false;
			}
			else
			{
				xAxisMaxNumericUpDown.Enabled = true;
				xAxisMinNumericUpDown.Enabled = true;
			}
			
			// Does the same reload as the Y handler, without the percent factor.
			this.xAxisMaxNumericUpDown.Minimum = (decimal)chart.ChartArea.AxisX.Min + 1;
			this.xAxisMaxNumericUpDown.Value = (decimal)chart.ChartArea.AxisX.Max;
			this.xAxisMinNumericUpDown.Value = (decimal)chart.ChartArea.AxisX.Min;
			this.xAxisMinNumericUpDown.Maximum = this.xAxisMaxNumericUpDown.Value - 1;
		}
		#endregion

		// Ok button
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Hide keeps the form and its state alive for another Show. With ControlBox off, this
			// button is the form's way to be dismissed.
			ApplySettings();
			this.Hide();
		}

		// Apply button
		private void applyButton_Click(object sender, System.EventArgs e)
		{
			ApplySettings();
		}

		private void yAxisMaxNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// These four handlers keep a gap of at least 1 between the boxes in each pair. For
			// example, a Y max of 50 caps the Y min box at 49.
			this.yAxisMinNumericUpDown.Maximum = this.yAxisMaxNumericUpDown.Value - 1;
		}

		private void yAxisMinNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			this.yAxisMaxNumericUpDown.Minimum = this.yAxisMinNumericUpDown.Value + 1;
		}

		private void xAxisMaxNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			this.xAxisMinNumericUpDown.Maximum = this.xAxisMaxNumericUpDown.Value - 1;
		}

		private void xAxisMinNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			this.xAxisMaxNumericUpDown.Minimum = this.xAxisMinNumericUpDown.Value + 1;
		}
		#endregion 

		#region Component Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.yAxisGroupBox = new System.Windows.Forms.GroupBox();
			this.yAxisMinNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.yAxisMinLabel = new System.Windows.Forms.Label();
			this.yAxisMaxLabel = new System.Windows.Forms.Label();
			this.yAxisMaxNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.autoYAxisCheckBox = new System.Windows.Forms.CheckBox();
			this.xAxisGroupBox = new System.Windows.Forms.GroupBox();
			this.xAxisMinNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.xAxisMinLabel = new System.Windows.Forms.Label();
			this.xAxisNumericUpDownLabel = new System.Windows.Forms.Label();
			this.xAxisMaxNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.autoXAxisCheckBox = new System.Windows.Forms.CheckBox();
			this.applyButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.yAxisGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.yAxisMinNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.yAxisMaxNumericUpDown)).BeginInit();
			this.xAxisGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xAxisMinNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xAxisMaxNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// yAxisGroupBox
			// 
			this.yAxisGroupBox.Controls.Add(this.yAxisMinNumericUpDown);
			this.yAxisGroupBox.Controls.Add(this.yAxisMinLabel);
			this.yAxisGroupBox.Controls.Add(this.yAxisMaxLabel);
			this.yAxisGroupBox.Controls.Add(this.yAxisMaxNumericUpDown);
			this.yAxisGroupBox.Controls.Add(this.autoYAxisCheckBox);
			this.yAxisGroupBox.Location = new System.Drawing.Point(12, 12);
			this.yAxisGroupBox.Name = "yAxisGroupBox";
			this.yAxisGroupBox.Size = new System.Drawing.Size(198, 98);
			this.yAxisGroupBox.TabIndex = 3;
			this.yAxisGroupBox.TabStop = false;
			this.yAxisGroupBox.Text = "Y Axis";
			// 
			// yAxisMinNumericUpDown
			// 
			this.yAxisMinNumericUpDown.Enabled = false;
			this.yAxisMinNumericUpDown.Location = new System.Drawing.Point(101, 70);
			this.yAxisMinNumericUpDown.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.yAxisMinNumericUpDown.Minimum = new decimal(new int[] { 100000000, 0, 0, -2147483648 });
			this.yAxisMinNumericUpDown.Name = "yAxisMinNumericUpDown";
			this.yAxisMinNumericUpDown.Size = new System.Drawing.Size(90, 20);
			this.yAxisMinNumericUpDown.TabIndex = 3;
			this.yAxisMinNumericUpDown.ValueChanged += new System.EventHandler(this.yAxisMinNumericUpDown_ValueChanged);
			// 
			// yAxisMinLabel
			// 
			this.yAxisMinLabel.AutoSize = true;
			this.yAxisMinLabel.Location = new System.Drawing.Point(12, 74);
			this.yAxisMinLabel.Name = "yAxisMinLabel";
			this.yAxisMinLabel.Size = new System.Drawing.Size(80, 13);
			this.yAxisMinLabel.TabIndex = 2;
			this.yAxisMinLabel.Text = "Y Axis Minimum";
			// 
			// yAxisMaxLabel
			// 
			this.yAxisMaxLabel.AutoSize = true;
			this.yAxisMaxLabel.Location = new System.Drawing.Point(12, 48);
			this.yAxisMaxLabel.Name = "yAxisMaxLabel";
			this.yAxisMaxLabel.Size = new System.Drawing.Size(83, 13);
			this.yAxisMaxLabel.TabIndex = 1;
			this.yAxisMaxLabel.Text = "Y Axis Maximum";
			// 
			// yAxisMaxNumericUpDown
			// 
			this.yAxisMaxNumericUpDown.Enabled = false;
			this.yAxisMaxNumericUpDown.Location = new System.Drawing.Point(101, 43);
			this.yAxisMaxNumericUpDown.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.yAxisMaxNumericUpDown.Minimum = new decimal(new int[] { 100000000, 0, 0, -2147483648 });
			this.yAxisMaxNumericUpDown.Name = "yAxisMaxNumericUpDown";
			this.yAxisMaxNumericUpDown.Size = new System.Drawing.Size(90, 20);
			this.yAxisMaxNumericUpDown.TabIndex = 1;
			this.yAxisMaxNumericUpDown.ValueChanged += new System.EventHandler(this.yAxisMaxNumericUpDown_ValueChanged);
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
			this.autoYAxisCheckBox.CheckedChanged += new System.EventHandler(this.autoYAxisCheckBox_CheckedChanged);
			// 
			// xAxisGroupBox
			// 
			this.xAxisGroupBox.Controls.Add(this.xAxisMinNumericUpDown);
			this.xAxisGroupBox.Controls.Add(this.xAxisMinLabel);
			this.xAxisGroupBox.Controls.Add(this.xAxisNumericUpDownLabel);
			this.xAxisGroupBox.Controls.Add(this.xAxisMaxNumericUpDown);
			this.xAxisGroupBox.Controls.Add(this.autoXAxisCheckBox);
			this.xAxisGroupBox.Location = new System.Drawing.Point(12, 116);
			this.xAxisGroupBox.Name = "xAxisGroupBox";
			this.xAxisGroupBox.Size = new System.Drawing.Size(198, 95);
			this.xAxisGroupBox.TabIndex = 4;
			this.xAxisGroupBox.TabStop = false;
			this.xAxisGroupBox.Text = "X Axis";
			// 
			// xAxisMinNumericUpDown
			// 
			this.xAxisMinNumericUpDown.Enabled = false;
			this.xAxisMinNumericUpDown.Location = new System.Drawing.Point(101, 69);
			this.xAxisMinNumericUpDown.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.xAxisMinNumericUpDown.Minimum = new decimal(new int[] { 100000000, 0, 0, -2147483648 });
			this.xAxisMinNumericUpDown.Name = "xAxisMinNumericUpDown";
			this.xAxisMinNumericUpDown.Size = new System.Drawing.Size(90, 20);
			this.xAxisMinNumericUpDown.TabIndex = 3;
			this.xAxisMinNumericUpDown.ValueChanged += new System.EventHandler(this.xAxisMinNumericUpDown_ValueChanged);
			// 
			// xAxisMinLabel
			// 
			this.xAxisMinLabel.AutoSize = true;
			this.xAxisMinLabel.Location = new System.Drawing.Point(12, 73);
			this.xAxisMinLabel.Name = "xAxisMinLabel";
			this.xAxisMinLabel.Size = new System.Drawing.Size(80, 13);
			this.xAxisMinLabel.TabIndex = 2;
			this.xAxisMinLabel.Text = "X Axis Minimum";
			// 
			// xAxisNumericUpDownLabel
			// 
			this.xAxisNumericUpDownLabel.AutoSize = true;
			this.xAxisNumericUpDownLabel.Location = new System.Drawing.Point(12, 48);
			this.xAxisNumericUpDownLabel.Name = "xAxisNumericUpDownLabel";
			this.xAxisNumericUpDownLabel.Size = new System.Drawing.Size(83, 13);
			this.xAxisNumericUpDownLabel.TabIndex = 1;
			this.xAxisNumericUpDownLabel.Text = "X Axis Maximum";
			// 
			// xAxisMaxNumericUpDown
			// 
			this.xAxisMaxNumericUpDown.Enabled = false;
			this.xAxisMaxNumericUpDown.Location = new System.Drawing.Point(101, 44);
			this.xAxisMaxNumericUpDown.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.xAxisMaxNumericUpDown.Minimum = new decimal(new int[] { 100000000, 0, 0, -2147483648 });
			this.xAxisMaxNumericUpDown.Name = "xAxisMaxNumericUpDown";
			this.xAxisMaxNumericUpDown.Size = new System.Drawing.Size(90, 20);
			this.xAxisMaxNumericUpDown.TabIndex = 1;
			this.xAxisMaxNumericUpDown.ValueChanged += new System.EventHandler(this.xAxisMaxNumericUpDown_ValueChanged);
			// 
			// autoXAxisCheckBox
			// 
			this.autoXAxisCheckBox.AutoSize = true;
			this.autoXAxisCheckBox.Checked = true;
			this.autoXAxisCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoXAxisCheckBox.Location = new System.Drawing.Point(12, 19);
			this.autoXAxisCheckBox.Name = "autoXAxisCheckBox";
			this.autoXAxisCheckBox.Size = new System.Drawing.Size(80, 17);
			this.autoXAxisCheckBox.TabIndex = 0;
			this.autoXAxisCheckBox.Text = "Auto X Axis";
			this.autoXAxisCheckBox.UseVisualStyleBackColor = true;
			this.autoXAxisCheckBox.CheckedChanged += new System.EventHandler(this.autoXAxisCheckBox_CheckedChanged);
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(54, 217);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(75, 23);
			this.applyButton.TabIndex = 13;
			this.applyButton.Text = "Apply";
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// okButton
			// 
			this.okButton.AccessibleDescription = "";
			this.okButton.Location = new System.Drawing.Point(135, 217);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 12;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// ChartProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(225, 250);
			this.ControlBox = false;
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.xAxisGroupBox);
			this.Controls.Add(this.yAxisGroupBox);
			this.Name = "ChartProperties";
			this.Text = "ChartProperties";
			this.yAxisGroupBox.ResumeLayout(false);
			this.yAxisGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.yAxisMinNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.yAxisMaxNumericUpDown)).EndInit();
			this.xAxisGroupBox.ResumeLayout(false);
			this.xAxisGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xAxisMinNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xAxisMaxNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}

}

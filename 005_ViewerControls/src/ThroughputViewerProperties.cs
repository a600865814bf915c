/*
 * Edits a ThroughputViewer's Interval through a box of whole numbers from 1 to 1,000,000,000 that
 * steps by 100,000. The constructor loads the viewer's current Interval into the box. Apply writes
 * the box back to the viewer only when the value differs, and OK applies first and then hides the
 * dialog.
 */
using System;
using System.Windows.Forms;

namespace ViewerControls
{
	/// <summary>
	/// Modeless dialog that edits the bucket interval of the ThroughputViewer it is given, in the
	/// units of the trace's times (microseconds).
	/// </summary>
	public class ThroughputViewerProperties : System.Windows.Forms.Form
	{
		private ThroughputViewer viewer;
		private System.Windows.Forms.GroupBox intervalGroupBox;
		private System.Windows.Forms.Label intervalLabel;
		private System.Windows.Forms.NumericUpDown intervalNumericUpDown;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.Button okButton;

		public ThroughputViewerProperties(ThroughputViewer viewer)
		{
			InitializeComponent();

			this.viewer = viewer;
			// The viewer's Interval must lie within the box's Minimum of 1 and Maximum of
			// 1,000,000,000 at this point, or NumericUpDown throws when its Value is set.
			this.intervalNumericUpDown.Value = (decimal)viewer.Interval;
		}

		// Ok button
		private void okButton_Click(object sender, System.EventArgs e)
		{
			applyButton_Click(sender, e);
			// Hidden rather than closed, so the same instance can be shown again.
			this.Hide();
		}

		// Apply button
		private void applyButton_Click(object sender, System.EventArgs e)
		{
			// An unchanged interval is not recomputed: the viewer's worker may still be busy.
			if (this.viewer.Interval != (double)this.intervalNumericUpDown.Value)
				this.viewer.Interval = (double)this.intervalNumericUpDown.Value;
		}

		#region Component Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.intervalGroupBox = new System.Windows.Forms.GroupBox();
			this.intervalLabel = new System.Windows.Forms.Label();
			this.intervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.applyButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.intervalGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.intervalNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// intervalGroupBox
			// 
			this.intervalGroupBox.Controls.Add(this.intervalLabel);
			this.intervalGroupBox.Controls.Add(this.intervalNumericUpDown);
			this.intervalGroupBox.Location = new System.Drawing.Point(12, 12);
			this.intervalGroupBox.Name = "intervalGroupBox";
			this.intervalGroupBox.Size = new System.Drawing.Size(198, 50);
			this.intervalGroupBox.TabIndex = 0;
			this.intervalGroupBox.TabStop = false;
			this.intervalGroupBox.Text = "X Axis";
			// 
			// intervalLabel
			// 
			this.intervalLabel.AutoSize = true;
			this.intervalLabel.Location = new System.Drawing.Point(12, 22);
			this.intervalLabel.Name = "intervalLabel";
			this.intervalLabel.Size = new System.Drawing.Size(68, 13);
			this.intervalLabel.TabIndex = 0;
			this.intervalLabel.Text = "Interval (µs)";
			// 
			// intervalNumericUpDown
			// 
			this.intervalNumericUpDown.Increment = new decimal(new int[] { 100000, 0, 0, 0 });
			this.intervalNumericUpDown.Location = new System.Drawing.Point(101, 18);
			this.intervalNumericUpDown.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
			this.intervalNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.intervalNumericUpDown.Name = "intervalNumericUpDown";
			this.intervalNumericUpDown.Size = new System.Drawing.Size(90, 20);
			this.intervalNumericUpDown.TabIndex = 1;
			this.intervalNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(54, 68);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(75, 23);
			this.applyButton.TabIndex = 3;
			this.applyButton.Text = "Apply";
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(135, 68);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// ThroughputViewerProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(225, 100);
			this.ControlBox = false;
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.intervalGroupBox);
			this.Name = "ThroughputViewerProperties";
			this.Text = "ThroughputViewerProperties";
			this.intervalGroupBox.ResumeLayout(false);
			this.intervalGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.intervalNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

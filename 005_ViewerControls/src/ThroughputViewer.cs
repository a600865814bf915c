/*
 * Charts read, write and total throughput over time from a trace table. Setting DataSource or
 * Interval raises DataSourceChanged; the handler clears the three series and starts
 * backgroundWorker. DoWork spreads each row's length over fixed-width time buckets in proportion
 * to overlap, and builds read, write and summed point arrays. RunWorkerCompleted then copies these
 * arrays into series 0, 1 and 2 on the UI thread. A change that arrives during a run sets
 * recompute, so the finished result is dropped and the run is started again. The right-click menu
 * offers image copy and save, CSV export, printing and property dialogs, and all of them share one
 * SaveFileDialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

using TraceData;
using C1.Win.C1Chart;
using System.Collections.Generic;

namespace ViewerControls
{
	/// <summary>
	/// Summary description for ThroughputViewer.
	/// </summary>
	public class ThroughputViewer : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private C1.Win.C1Chart.C1Chart chart;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem menuItemCopy;
		private System.Windows.Forms.ToolStripMenuItem menuItemSaveAs;
		private System.Windows.Forms.ToolStripMenuItem menuItemExport;
		private System.Windows.Forms.ToolStripMenuItem menuItemPageSetup;
		private System.Windows.Forms.ToolStripMenuItem menuItemPrint;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuItemDesigner;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
		/// <summary>
		/// Runs backgroundWorker_DoWork away from the UI thread and hands its result or its
		/// exception to backgroundWorker_RunWorkerCompleted.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorker;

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
		
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThroughputViewer));
            this.chart = new C1.Win.C1Chart.C1Chart();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDesigner = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.SystemColors.Control;
            this.chart.ContextMenuStrip = this.contextMenu;
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.PropBag = resources.GetString("chart.PropBag");
            this.chart.Size = new System.Drawing.Size(393, 244);
            this.chart.TabIndex = 0;
            this.chart.ToolTip.Enabled = true;
            this.chart.ToolTip.PlotElement = C1.Win.C1Chart.PlotElementEnum.HLPoint;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCopy,
            this.menuItemSaveAs,
            this.menuItemExport,
            this.menuItemPageSetup,
            this.menuItemPrint,
            this.toolStripSeparator1,
            this.propertiesToolStripMenuItem,
            this.menuItemDesigner});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.ShowImageMargin = false;
            this.contextMenu.Size = new System.Drawing.Size(136, 164);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Name = "menuItemCopy";
            this.menuItemCopy.Size = new System.Drawing.Size(135, 22);
            this.menuItemCopy.Text = "&Copy to Clipboard";
            this.menuItemCopy.ToolTipText = "Copy this image to the clipboard for pasting to another program.";
            this.menuItemCopy.Click += new System.EventHandler(this.MenuItemCopy_Click);
            // 
            // menuItemSaveAs
            // 
            this.menuItemSaveAs.Name = "menuItemSaveAs";
            this.menuItemSaveAs.Size = new System.Drawing.Size(135, 22);
            this.menuItemSaveAs.Text = "Save Image &As...";
            this.menuItemSaveAs.ToolTipText = "Save image to disk in a variety of image formats.";
            this.menuItemSaveAs.Click += new System.EventHandler(this.MenuItemSaveAs_Click);
            // 
            // menuItemExport
            // 
            this.menuItemExport.Name = "menuItemExport";
            this.menuItemExport.Size = new System.Drawing.Size(135, 22);
            this.menuItemExport.Text = "E&xport Data...";
            this.menuItemExport.ToolTipText = "Export data as comma-separate values text file.";
            this.menuItemExport.Click += new System.EventHandler(this.MenuItemExport_Click);
            // 
            // menuItemPageSetup
            // 
            this.menuItemPageSetup.Name = "menuItemPageSetup";
            this.menuItemPageSetup.Size = new System.Drawing.Size(135, 22);
            this.menuItemPageSetup.Text = "Page &Setup...";
            this.menuItemPageSetup.Click += new System.EventHandler(this.MenuItemPageSetup_Click);
            // 
            // menuItemPrint
            // 
            this.menuItemPrint.Name = "menuItemPrint";
            this.menuItemPrint.Size = new System.Drawing.Size(135, 22);
            this.menuItemPrint.Text = "&Print...";
            this.menuItemPrint.Click += new System.EventHandler(this.MenuItemPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(132, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.propertiesToolStripMenuItem.Text = "Properties...";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // menuItemDesigner
            // 
            this.menuItemDesigner.Name = "designerToolStripMenuItem";
            this.menuItemDesigner.Size = new System.Drawing.Size(135, 22);
            this.menuItemDesigner.Text = "Designer...";
            this.menuItemDesigner.Click += new System.EventHandler(this.MenuItemDesigner_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveFileDialog_OK);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // ThroughputViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = "ThroughputViewer";
            this.Size = new System.Drawing.Size(393, 244);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Bucket width in the units of the Start Time and Finish Time columns. DoWork divides
		/// times by it to find buckets, plots bucket starts divided by 1000000 on X, and plots
		/// bytes divided by it on Y.
		/// </summary>
		private double interval = 500000;
		public ThroughputViewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			menuItemDesigner.Visible = false;
			// The property setters call DataSourceChanged directly, with null arguments, and this
			// subscription is what turns such a call into a recomputation.
			this.DataSourceChanged += new EventHandler(ThroughputViewer_DataSourceChanged);
		}

		public C1.Win.C1Chart.C1Chart Chart
		{
			get
			{
				return chart;
			}
		}

		public double Interval
		{
			get
			{
				return interval;
			}
			set
			{
				interval = value;
				// A new bucket width recomputes the whole chart from the current trace.
				DataSourceChanged(this, null);
			}
		}

		private TraceDataSet.traceDataTable trace;
		/// <summary>
		/// Gets or sets the DataSource to populate the ThroughputViewer from.
		/// </summary>
		public TraceDataSet.traceDataTable DataSource
		{
			get
			{
				return trace;
			}
			set
			{
				trace = value;
				// Assigning null clears the chart and starts no run.
				DataSourceChanged(this, null);
			}
		}

		public event System.EventHandler DataSourceChanged;
		private void ThroughputViewer_DataSourceChanged(object sender, System.EventArgs e) 
		{
			// Clearing first leaves the chart empty while a new run computes.
			this.Chart.ChartGroups[0].ChartData.SeriesList[0].PointData.Clear();
			this.Chart.ChartGroups[0].ChartData.SeriesList[1].PointData.Clear();
            this.Chart.ChartGroups[0].ChartData.SeriesList[2].PointData.Clear();

			// RunWorkerAsync throws while a previous run is still busy, so a change made meanwhile
			// is computed once that run completes. With no data source the chart stays empty.
			if (this.backgroundWorker.IsBusy)
				recompute = true;
			else if (trace != null)
				this.backgroundWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Set by ThroughputViewer_DataSourceChanged when a run is busy, and cleared in
		/// backgroundWorker_RunWorkerCompleted before that handler is run again.
		/// </summary>
		private bool recompute;
		/// <summary>
		/// Runs on the UI thread, which owns the chart. A run overtaken by a change is dropped and
		/// computed again.
		/// </summary>
		private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (recompute)
			{
				recompute = false;
				ThroughputViewer_DataSourceChanged(this, null);
				return;
			}
			// An exception thrown in DoWork, such as a failed cast when a column does not hold the
			// expected type, arrives here as e.Error.
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message, "Throughput Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// DoWork orders the result as reads, writes and combined, which matches series 0, 1
			// and 2.
			PointF[][] series = (PointF[][])e.Result;
			this.Chart.ChartGroups[0].ChartData.SeriesList[0].PointData.CopyDataIn(series[0]);
			this.Chart.ChartGroups[0].ChartData.SeriesList[1].PointData.CopyDataIn(series[1]);
			this.Chart.ChartGroups[0].ChartData.SeriesList[2].PointData.CopyDataIn(series[2]);
		}

		#region Right-click menu handlers
		/// <summary>
		/// Handles Copy to Clipboard by passing only the EMF format to SaveImage, with no file
		/// name.
		/// </summary>
		private void MenuItemCopy_Click(object sender, System.EventArgs e)
		{
			chart.SaveImage(ImageFormat.Emf);
		}

		/// <summary>
		/// Only opens the dialog; SaveFileDialog_OK writes the file in the format given by the
		/// extension.
		/// </summary>
		private void MenuItemSaveAs_Click(object sender, System.EventArgs e)
		{
			saveFileDialog.Filter = "Bitmap (bmp)|*.bmp|Windows Metafile (wmf)|*.wmf|Enhanced Metafile (emf)|*.emf|Portable Network Graphics Format (png)|*.png";
			saveFileDialog.FileName = chart.Name;
			saveFileDialog.ShowDialog();
		}

		/// <summary>
		/// Lowercases the extension and maps it to a format. This handler also fires for the CSV
		/// export dialog, where a .csv name matches no branch and nothing is saved.
		/// </summary>
		private void SaveFileDialog_OK(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ImageFormat itemFormat = ImageFormat.Bmp;
			string ext = Path.GetExtension(saveFileDialog.FileName);
			ext = ext.ToLower();
			
			if (ext.EndsWith("bmp"))
			{
				itemFormat = ImageFormat.Bmp;
				chart.SaveImage(saveFileDialog.FileName, itemFormat);
			}
			else if (ext.EndsWith("emf"))
			{
				itemFormat = ImageFormat.Emf;
				chart.SaveImage(saveFileDialog.FileName, itemFormat);
			}
			else if (ext.EndsWith("wmf"))
			{
				itemFormat = ImageFormat.Wmf;
				chart.SaveImage(saveFileDialog.FileName, itemFormat);
			}
			else if (ext.EndsWith("png"))
			{
				itemFormat = ImageFormat.Png;
				chart.SaveImage(saveFileDialog.FileName, itemFormat);
			}
		}

		private void MenuItemExport_Click(object sender, System.EventArgs e)
		{
			
			// Reset each time because Save As leaves its image filter on the shared dialog.
			this.saveFileDialog.Filter = "CSV files|*.csv";
			this.saveFileDialog.FileName = "trace";
			this.saveFileDialog.DefaultExt = ".csv";
			if (this.saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// Append is false, so an existing file is overwritten.
			StreamWriter textOut = new StreamWriter(this.saveFileDialog.FileName, false);
            ChartDataSeries[] dataSeries = new ChartDataSeries[3];
            dataSeries[0] = this.Chart.ChartGroups[0].ChartData.SeriesList[0];
            dataSeries[1] = this.Chart.ChartGroups[0].ChartData.SeriesList[1];
            dataSeries[2] = this.Chart.ChartGroups[0].ChartData.SeriesList[2];
            
			// Only reads and writes are tested; the total series is built from them in DoWork, so
			// it is empty whenever both of them are.
			if ((dataSeries[0].PointData == null || dataSeries[0].PointData.Length == 0) &&
				(dataSeries[1].PointData == null || dataSeries[1].PointData.Length == 0))
			{
				textOut.WriteLine("No data to export.");
				textOut.Close();
				return;
			}

            for (int i = 0; i < 3; i++)
            {
                if (dataSeries[i].PointData != null && dataSeries[i].PointData.Length != 0)
                {
                    // Copies the points out as PointF; empty series are skipped, so their headers
                    // are not written.
                    PointF[] data = (PointF[])dataSeries[i].PointData.CopyDataOut();

                    switch (i)
                    {
                        case 0:
                            textOut.WriteLine("READS");
                            break;
                        case 1:
                            // The leading newline puts an empty line between one section and the
                            // next.
                            textOut.WriteLine("\nWRITES");
                            break;
                        case 2:
                            textOut.WriteLine("\nTOTAL");
                            break;
                    }
                    for (int j = 0; j < dataSeries[i].PointData.Length; j++)
                    {
                        textOut.WriteLine("{0},{1}", data[j].X, data[j].Y);
                    }
                }
            }
			textOut.Close();
		}
		#endregion

		#region Right-click menu handlers
		private void MenuItemPageSetup_Click(object sender, System.EventArgs e)
		{
			chart.PageSetup();
		}

		private void MenuItemPrint_Click(object sender, System.EventArgs e)
		{
			chart.PrintChart();
		}

		private void MenuItemDesigner_Click(object sender, System.EventArgs e)
		{
			chart.ShowProperties();
		}

		ThroughputViewerProperties propDialog = null;
		/// <summary>
		/// The dialog is created once with this viewer and shown again on later clicks.
		/// </summary>
		private void propertiesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if(propDialog == null)
			{
				propDialog = new ThroughputViewerProperties(this);
			}
			propDialog.Show();
		}
		#endregion

		/// <summary>
		/// Runs on the worker thread and reads DataSource and interval there. Each row adds bytes
		/// to the time buckets it spans, and the read and write totals are kept in sorted maps
		/// keyed by bucket number.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			double startTime = 0;
            double endTime = this.interval;
            double bytes;
            double overlap;
            double requestDuration = 0;

            int startTimeCol, endTimeCol, commandCol, lengthCol;
            int start_index = 0;
            int end_index = 0;
            int curr_start_index = 0;

            SortedDictionary<int, double> sortedReads = new SortedDictionary<int, double>(), sortedWrites = new SortedDictionary<int, double>();            

            // Columns are found by name; the casts below expect double times and lengths and a
            // string command.
            startTimeCol = DataSource.Columns.IndexOf("Start Time");
            endTimeCol = DataSource.Columns.IndexOf("Finish Time");
            commandCol = DataSource.Columns.IndexOf("Command");
            lengthCol = DataSource.Columns.IndexOf("Length");
            
            foreach (System.Data.DataRow row in DataSource.Rows)
            {
                // Buckets are whole multiples of interval. For example, with interval 500000,
                // times 200000 and 800000 fall in buckets 0 and 1.
                start_index = (int)((double)row.ItemArray[startTimeCol] / interval);
                end_index = (int)((double)row.ItemArray[endTimeCol] / interval);

				// Puts a zero entry in both maps for each bucket from the previous row's start
				// bucket up to this row's, so quiet stretches plot as zero instead of being
				// skipped.
				for (int i = curr_start_index; i < start_index; i++)
				{
					if (!sortedReads.ContainsKey(i))
						sortedReads[i] = 0;
					if (!sortedWrites.ContainsKey(i))
						sortedWrites[i] = 0;
				}
				curr_start_index = start_index;

				// Visits every bucket the request touches, including its finish bucket.
				while (start_index <= end_index)
				{
                    startTime = start_index * interval;
                    endTime = startTime + interval;

                    // A request with zero duration puts its whole length into its one bucket,
                    // which also avoids dividing by a zero duration.
                    if ((double)row.ItemArray[endTimeCol] == (double)row.ItemArray[startTimeCol])
                    {
                        bytes = (double)row.ItemArray[lengthCol];
                    }
                    else
                    {
                        requestDuration = (double)row.ItemArray[endTimeCol] - (double)row.ItemArray[startTimeCol];
                        // The overlap is the part of the request that lies inside this bucket.
                        // Continuing the example, a 600-byte request has overlap 500000−200000 =
                        // 300000 of 600000 in bucket 0, so 300 bytes, and 800000−500000 in bucket
                        // 1, another 300.
                        overlap = ((double)row.ItemArray[endTimeCol] > endTime ? endTime : (double)row.ItemArray[endTimeCol]) -
                            ((double)row.ItemArray[startTimeCol] > startTime ? (double)row.ItemArray[startTimeCol] : startTime);

                        bytes = (double)row.ItemArray[lengthCol] * (overlap / requestDuration);
                    }

                    // Any command other than IRP_MJ_READ counts as a write.
                    if ((string)row.ItemArray[commandCol] == "IRP_MJ_READ")
                    {
                        if (sortedReads.ContainsKey(start_index))
                            sortedReads[start_index] += bytes;
                        else
                            sortedReads[start_index] = bytes;

						// Adds a zero point at the next bucket if it has none, so each touched
						// bucket is followed by a point.
						if (!sortedReads.ContainsKey(start_index + 1))
							sortedReads[start_index + 1] = 0;
                    }
                    else
                    {
                        if (sortedWrites.ContainsKey(start_index))
                            sortedWrites[start_index] += bytes;
                        else
                            sortedWrites[start_index] = bytes;

						if (!sortedWrites.ContainsKey(start_index + 1))
							sortedWrites[start_index + 1] = 0;
                    }

                    start_index++;
                }
            }
            
            // SortedDictionary enumerates keys in ascending order, so both arrays come out in time
            // order.
            PointF[] reads = new PointF[sortedReads.Count];
            PointF[] writes = new PointF[sortedWrites.Count];
            
            int sortedLength = sortedReads.Count;
            int index = 0;

            foreach (KeyValuePair<int, double> pair in sortedReads)
            {
                // For example, key 1 with interval 500000 gives X = 0.5, and 300 bytes give Y =
                // 300/500000 = 0.0006.
                reads[index].X = (float)(pair.Key * interval / 1000000);
                reads[index].Y = (float)(pair.Value/interval);
                index++;
            }

            index = 0;
            foreach (KeyValuePair<int, double> pair in sortedWrites)
            {
                writes[index].X = (float)(pair.Key * interval/1000000);
                writes[index].Y = (float)(pair.Value/interval);
                index++;
				// sortedLength ends as the number of distinct bucket keys across reads and writes,
				// which is the size of the merged array.
				if (!sortedReads.ContainsKey(pair.Key))
					sortedLength += 1;
            }     

            PointF[] combined = new PointF[sortedLength];
            int readIndex = 0, writeIndex = 0;
            index = 0;
            // Merges the two time-ordered arrays. Points with equal X are summed into one point,
            // and the others are copied unchanged.
            while (readIndex < reads.Length && writeIndex < writes.Length)
            {
                if (reads[readIndex].X < writes[writeIndex].X)
                    combined[index] = reads[readIndex++];
                else if (reads[readIndex].X > writes[writeIndex].X)
                    combined[index] = writes[writeIndex++];
                else
                {
                    combined[index].Y = reads[readIndex].Y + writes[writeIndex].Y;
                    combined[index].X = reads[readIndex].X;
                    readIndex++;
                    writeIndex++;
                }
                index++;
            }
			// At most one of the arrays still has points left here; they are appended as they are.
			if(reads.Length == readIndex)
			{
				while (writeIndex < writes.Length)
				{
					combined[index].Y = writes[writeIndex].Y;
					combined[index].X = writes[writeIndex].X;
					writeIndex++;
					index++;
				}
			}
			else
			{
				while (readIndex < reads.Length)
				{
					combined[index].Y = reads[readIndex].Y;
					combined[index].X = reads[readIndex].X;
					readIndex++;
					index++;
				}
			}
            
			// backgroundWorker_RunWorkerCompleted shows them in the chart.
			e.Result = new PointF[][] { reads, writes, combined };
		}
	}
}

/*
 * Hosts a histogram chart that fills the control, with a context menu for it. The menu can copy
 * the chart image, save it in one of four image formats, export histogram data as CSV, set up the
 * page, print, and open a properties dialog. The save and export actions share one SaveFileDialog,
 * and image saving happens in its FileOk handler rather than after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1Chart;

namespace ViewerControls
{
	public class HistogramViewer : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private C1.Win.C1Chart.C1Chart chart;
		private ContextMenuStrip contextMenu;
		private ToolStripMenuItem menuItemCopy;
		private ToolStripMenuItem menuItemSaveAs;
		private ToolStripMenuItem menuItemExport;
		private ToolStripMenuItem menuItemPageSetup;
		private ToolStripMenuItem menuItemPrint;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem menuItemProperties;
		private SaveFileDialog saveFileDialog;
		private ToolStripMenuItem menuItemDesigner;
		/// <summary>
		/// Created on the first Properties click and reused afterward, so its settings persist
		/// between openings.
		/// </summary>
		private HistogramProperties propertiesDialog;

		public HistogramViewer()
		{
			InitializeComponent();
			menuItemDesigner.Visible = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistogramViewer));
			this.chart = new C1.Win.C1Chart.C1Chart();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemExport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPageSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDesigner = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// chart
			// 
			this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chart.Location = new System.Drawing.Point(0, 0);
			this.chart.Name = "chart";
			this.chart.PropBag = resources.GetString("chart.PropBag");
			this.chart.Size = new System.Drawing.Size(150, 150);
			this.chart.TabIndex = 0;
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
            this.menuItemProperties,
            this.menuItemDesigner});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.ShowImageMargin = false;
			this.contextMenu.Size = new System.Drawing.Size(136, 186);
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
			// menuItemProperties
			// 
			this.menuItemProperties.Name = "menuItemProperties";
			this.menuItemProperties.Size = new System.Drawing.Size(135, 22);
			this.menuItemProperties.Text = "Pr&operties...";
			this.menuItemProperties.ToolTipText = "Adjust the chart properties.";
			this.menuItemProperties.Click += new System.EventHandler(this.MenuItemProperties_Click);
			// 
			// menuItemDesigner
			// 
			this.menuItemDesigner.Name = "menuItemDesigner";
			this.menuItemDesigner.Size = new System.Drawing.Size(135, 22);
			this.menuItemDesigner.Text = "Designer...";
			this.menuItemDesigner.Visible = false;
			this.menuItemDesigner.Click += new System.EventHandler(this.MenuItemDesigner_Click);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveFileDialog_OK);
			// 
			// HistogramViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ContextMenuStrip = this.contextMenu;
			this.Controls.Add(this.chart);
			this.Name = "HistogramViewer";
			((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties
		public C1Chart Chart
		{
			get
			{
				return this.chart;
			}
		}

		#endregion

		private void MenuItemCopy_Click(object sender, EventArgs e)
		{
			// The format-only overload is used here, unlike the file-path overload in
			// SaveFileDialog_OK.
			chart.SaveImage(System.Drawing.Imaging.ImageFormat.Emf);
		}

		private void MenuItemSaveAs_Click(object sender, EventArgs e)
		{
			saveFileDialog.Filter = "Bitmap (bmp)|*.bmp" +
				"|Windows Metafile (wmf)|*.wmf" +
				"|Enhanced Metafile (emf)|*.emf" +
				"|Portable Network Graphics Format (png)|*.png";
			saveFileDialog.FileName = chart.Name;
			// The result is not checked; the image is written by SaveFileDialog_OK when the user
			// confirms a file.
			saveFileDialog.ShowDialog();
		}

		private void SaveFileDialog_OK(object sender, CancelEventArgs e)
		{
			// Picks the image format from the lowercased extension. A name with no extension, or
			// one outside the four listed, saves nothing. Export's .csv names also reach this
			// handler through the shared dialog and fall through every branch.
			ImageFormat imageFormat = ImageFormat.Bmp;
			string ext = Path.GetExtension(saveFileDialog.FileName);
			ext = ext.ToLower();

			if (ext.EndsWith("bmp"))
			{
				imageFormat = ImageFormat.Bmp;
				chart.SaveImage(saveFileDialog.FileName, imageFormat);
			}
			else if (ext.EndsWith("emf"))
			{
				imageFormat = ImageFormat.Emf;
				chart.SaveImage(saveFileDialog.FileName, imageFormat);
			}
			else if (ext.EndsWith("wmf"))
			{
				imageFormat = ImageFormat.Wmf;
				chart.SaveImage(saveFileDialog.FileName, imageFormat);
			}
			else if (ext.EndsWith("png"))
			{
				imageFormat = ImageFormat.Png;
				chart.SaveImage(saveFileDialog.FileName, imageFormat);
			}
		}

		private void MenuItemExport_Click(object sender, EventArgs e)
		{
			saveFileDialog.Filter = "CSV files|*.csv";
			saveFileDialog.FileName = "trace";
			saveFileDialog.DefaultExt = ".csv";
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// The file is overwritten, not appended to.
			StreamWriter sw = new StreamWriter(saveFileDialog.FileName, false);

			// Copy relevant data to temporary matrices
			ChartHistogram[] h;
			h = new ChartHistogram[2];
			// Series 0 is treated as reads and series 1 as writes, so the chart's first group must
			// hold at least two series.
			h[0] = chart.ChartGroups[0].ChartData.SeriesList[0].Histogram;
			h[1] = chart.ChartGroups[0].ChartData.SeriesList[1].Histogram;

			ChartDataSeriesCollection d = chart.ChartGroups[0].ChartData.SeriesList;

			// Cannot export empty data
			if ((h[0] == null || h[0].IntervalCounts.Length == 0) && (h[1] == null || h[1].IntervalCounts.Length == 0))
			{
				sw.WriteLine("No data to export.");
				sw.Close();
				return;
			}

			// Loop through reads, then writes
			for (int j = 0; j < 2; j++)
			{
				if (h[j] != null)
				{
					string request = (j == 0) ? "READS" : "WRITES";
					// The embedded newline plus WriteLine leaves a blank line after each section
					// header.
					sw.WriteLine("{0}:\n", request);
					// Outliers are samples that fall above or below the interval range.
					sw.WriteLine("Outliers,{0}", h[j].AboveIntervalCount + h[j].BelowIntervalCount);
					sw.WriteLine("Samples,{0}", d[j].Length);
				
					sw.WriteLine("Mean, {0}", d[j].Y.Statistics.Mean);
					sw.WriteLine("StdDev, {0}\n", d[j].Y.Statistics.StdDev);
				
					for (int i = 0; i < h[j].IntervalCounts.Length; i++)
					{
						// IntervalBounds has one more entry than IntervalCounts, so each row is
						// lower bound, upper bound, count. For example, bounds {0,10,20} and
						// counts {3,5} give the rows "0,10,3" and "10,20,5".
						sw.WriteLine("{0},{1},{2}", h[j].IntervalBounds[i], h[j].IntervalBounds[i + 1], 
							h[j].IntervalCounts[i]);
					}
					sw.WriteLine("");
				}
			}
			
			sw.Close();
		}

		private void MenuItemPageSetup_Click(object sender, EventArgs e)
		{
			chart.PageSetup();
		}

		private void MenuItemPrint_Click(object sender, EventArgs e)
		{
			chart.PrintChart();
		}

		private void MenuItemProperties_Click(object sender, EventArgs e)
		{
			if (this.propertiesDialog == null)
			{
				this.propertiesDialog = new HistogramProperties(chart);
			}
			this.propertiesDialog.Show();
		}

		private void MenuItemDesigner_Click(object sender, EventArgs e)
		{
			// This item is hidden in both the designer and the constructor, so this runs only if
			// it is made visible elsewhere.
			this.chart.ShowProperties();
		}
	}
}

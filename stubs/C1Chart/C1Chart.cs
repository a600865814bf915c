// Stand-in for the commercial chart control C1.Win.C1Chart, which no package registry here serves.
// It has only the members this suite calls. Series come from PropBag, and histograms, statistics
// and automatic axis ranges are computed from the series' data. Drawing is plain: bars for a
// histogram, else a line through the points, with the axis titles.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	public enum SeriesDisplayEnum { Show, Hide }
	public enum IntervalMethodEnum { SemiAutomatic }
	public enum DisplayTypeEnum { None, Histogram }
	public enum PlotElementEnum { HLPoint }
	public enum FormatEnum { General, Percent, Custom }

	public class C1Chart : Control, ISupportInitialize
	{
		private string propBag;
		private ChartGroupsCollection chartGroups = new ChartGroupsCollection();
		private ChartArea chartArea;
		private ChartToolTip toolTip;
		private PageSettings pageSettings = new PageSettings();

		public C1Chart()
		{
			chartArea = new ChartArea(this);
			toolTip = new ChartToolTip(this);
			BackColor = Color.White;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary>
		/// One setting per line: "Series=Label,Color" adds a series to the first group, and
		/// "AxisX.Text=" or "AxisY.AnnoFormat=" set an axis.
		/// </summary>
		public string PropBag
		{
			get { return propBag; }
			set
			{
				// The library's PropBag holds an XML layout of the whole chart. This stub reads
				// only "Series=", ".Text" and ".AnnoFormat" lines instead, and it sends every axis
				// key that does not start with "AxisX." to AxisY. Each assignment first drops all
				// series of group 0, so series added in code before this set are lost.
				propBag = value;
				ChartDataSeriesCollection list = chartGroups[0].ChartData.SeriesList;
				list.Clear();
				foreach (string line in (value ?? "").Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq < 0)
						continue;
					string key = line.Substring(0, eq).Trim();
					string text = line.Substring(eq + 1).Trim();
					if (key == "Series")
					{
						string[] parts = text.Split(',');
						list.Add(new ChartDataSeries(this, parts[0], Color.FromName(parts[1])));
						continue;
					}
					ChartAxis axis = key.StartsWith("AxisX.") ? chartArea.AxisX : chartArea.AxisY;
					if (key.EndsWith(".Text"))
						axis.Text = text;
					else if (key.EndsWith(".AnnoFormat"))
						axis.AnnoFormat = (FormatEnum)Enum.Parse(typeof(FormatEnum), text);
				}
				DataChanged();
			}
		}

		public ChartGroupsCollection ChartGroups
		{
			get { return chartGroups; }
		}

		public ChartArea ChartArea
		{
			get { return chartArea; }
		}

		public ChartToolTip ToolTip
		{
			get { return toolTip; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Copies the chart to the clipboard as a bitmap.
		/// </summary>
		public void SaveImage(ImageFormat format)
		{
			// Not disposed: Mono's clipboard reads the image only when another program asks for it.
			Clipboard.SetImage(Render());
		}

		/// <summary>
		/// Mono's GDI+ has no metafile encoder: for Emf and Wmf it writes PNG data.
		/// </summary>
		public void SaveImage(string fileName, ImageFormat format)
		{
			using (Bitmap image = Render())
				image.Save(fileName, format);
		}

		public void PageSetup()
		{
			PageSetupDialog dialog = new PageSetupDialog();
			dialog.PageSettings = pageSettings;
			dialog.ShowDialog(this);
		}

		public void PrintChart()
		{
			PrintDocument document = new PrintDocument();
			document.DefaultPageSettings = pageSettings;
			document.PrintPage += delegate(object sender, PrintPageEventArgs e) { Draw(e.Graphics, e.MarginBounds); };
			PrintDialog dialog = new PrintDialog();
			dialog.Document = document;
			if (dialog.ShowDialog(this) == DialogResult.OK)
				document.Print();
		}

		public void ShowProperties()
		{
			// This stub edits the control in a plain PropertyGrid, where the library opens its own
			// chart properties editor.
			Form form = new Form();
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = this;
			form.Controls.Add(grid);
			form.ShowDialog(this);
		}

		/// <summary>
		/// Series are filled from worker threads too, so the redraw is posted to the control's own.
		/// </summary>
		internal void DataChanged()
		{
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(Invalidate));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Drawn as saved images are: X11 holds no coordinates as far off the plot as narrowed
			// axes put some points.
			using (Bitmap image = Render())
				e.Graphics.DrawImage(image, 0, 0);
		}

		private Bitmap Render()
		{
			Bitmap image = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1));
			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(BackColor);
				Draw(g, new Rectangle(0, 0, image.Width, image.Height));
			}
			return image;
		}

		internal List<ChartDataSeries> ShownSeries()
		{
			List<ChartDataSeries> shown = new List<ChartDataSeries>();
			foreach (ChartDataSeries series in chartGroups[0].ChartData.SeriesList)
				if (series.Display == SeriesDisplayEnum.Show && series.Length > 0)
					shown.Add(series);
			return shown;
		}

		/// <summary>
		/// The extent of the shown data on one axis: a histogram spans its intervals and counts.
		/// </summary>
		internal void DataRange(bool xAxis, out double min, out double max)
		{
			min = double.MaxValue;
			max = double.MinValue;
			foreach (ChartDataSeries series in ShownSeries())
			{
				double[] values;
				if (series.Histogram.DisplayType == DisplayTypeEnum.Histogram)
					values = xAxis ? series.Histogram.IntervalBounds : series.Histogram.IntervalCounts;
				else
					values = xAxis ? series.XValues() : series.Y.Values;
				foreach (double v in values)
				{
					min = Math.Min(min, v);
					max = Math.Max(max, v);
				}
			}
			if (min > max)
			{
				min = 0;
				max = 1;
			}
		}

		internal Rectangle PlotArea(Rectangle bounds)
		{
			return new Rectangle(bounds.X + 70, bounds.Y + 30, Math.Max(bounds.Width - 90, 1), Math.Max(bounds.Height - 75, 1));
		}

		/// <summary>
		/// The axes' current minimum and maximum, X then Y, never an empty span.
		/// </summary>
		internal double[] Ranges()
		{
			double[] r = { chartArea.AxisX.Min, chartArea.AxisX.Max, chartArea.AxisY.Min, chartArea.AxisY.Max };
			if (r[1] <= r[0]) r[1] = r[0] + 1;
			if (r[3] <= r[2]) r[3] = r[2] + 1;
			return r;
		}

		internal PointF ToPixel(Rectangle plot, double[] r, double x, double y)
		{
			return new PointF((float)(plot.Left + (x - r[0]) / (r[1] - r[0]) * plot.Width),
				(float)(plot.Bottom - (y - r[2]) / (r[3] - r[2]) * plot.Height));
		}

		private void Draw(Graphics g, Rectangle bounds)
		{
			Rectangle plot = PlotArea(bounds);
			double[] r = Ranges();
			List<ChartDataSeries> shown = ShownSeries();
			GraphicsState state = g.Save();
			g.SetClip(plot);
			for (int k = 0; k < shown.Count; k++)
			{
				ChartDataSeries series = shown[k];
				ChartHistogram h = series.Histogram;
				if (h.DisplayType == DisplayTypeEnum.Histogram)
				{
					double[] b = h.IntervalBounds, counts = h.IntervalCounts;
					using (Brush brush = new SolidBrush(series.Color))
						for (int i = 0; i < counts.Length; i++)
						{
							// Each shown series takes its own share of the interval.
							double share = (b[i + 1] - b[i]) / shown.Count;
							PointF a = ToPixel(plot, r, b[i] + k * share, counts[i]);
							PointF z = ToPixel(plot, r, b[i] + (k + 1) * share, 0);
							g.FillRectangle(brush, a.X, a.Y, Math.Max(z.X - a.X, 1), z.Y - a.Y);
						}
				}
				else
				{
					double[] xs = series.XValues(), ys = series.Y.Values;
					PointF[] points = new PointF[ys.Length];
					for (int i = 0; i < ys.Length; i++)
						points[i] = ToPixel(plot, r, xs[i], ys[i]);
					using (Pen pen = new Pen(series.Color, 2))
						if (points.Length > 1)
							g.DrawLines(pen, points);
						else
							g.DrawRectangle(pen, points[0].X - 1, points[0].Y - 1, 2, 2);
				}
			}
			g.Restore(state);

			g.DrawRectangle(Pens.Black, plot);
			for (int i = 0; i <= 4; i++)
			{
				double xv = r[0] + (r[1] - r[0]) * i / 4, yv = r[2] + (r[3] - r[2]) * i / 4;
				PointF px = ToPixel(plot, r, xv, r[2]);
				PointF py = ToPixel(plot, r, r[0], yv);
				g.DrawLine(Pens.Black, px.X, plot.Bottom, px.X, plot.Bottom + 4);
				g.DrawLine(Pens.Black, plot.Left - 4, py.Y, plot.Left, py.Y);
				string xs = chartArea.AxisX.Format(xv), ys = chartArea.AxisY.Format(yv);
				g.DrawString(xs, Font, Brushes.Black, px.X - g.MeasureString(xs, Font).Width / 2, plot.Bottom + 6);
				g.DrawString(ys, Font, Brushes.Black, plot.Left - 6 - g.MeasureString(ys, Font).Width, py.Y - Font.Height / 2);
			}
			if (!string.IsNullOrEmpty(chartArea.AxisX.Text))
				g.DrawString(chartArea.AxisX.Text, Font, Brushes.Black, plot.Left + plot.Width / 2 - g.MeasureString(chartArea.AxisX.Text, Font).Width / 2, plot.Bottom + 8 + Font.Height);
			if (!string.IsNullOrEmpty(chartArea.AxisY.Text))
				g.DrawString(chartArea.AxisY.Text, Font, Brushes.Black, bounds.X + 4, bounds.Y + 8);

			// The legend names each series in its colour along the top right.
			float right = bounds.Right - 10;
			List<ChartDataSeries> all = new List<ChartDataSeries>(chartGroups[0].ChartData.SeriesList);
			for (int k = all.Count - 1; k >= 0; k--)
			{
				if (all[k].Display != SeriesDisplayEnum.Show)
					continue;
				right -= g.MeasureString(all[k].Label, Font).Width + 16;
				using (Brush brush = new SolidBrush(all[k].Color))
					g.FillRectangle(brush, right, bounds.Y + 10, 10, 10);
				g.DrawString(all[k].Label, Font, Brushes.Black, right + 12, bounds.Y + 8);
			}
		}
	}

	public class ChartGroupsCollection
	{
		private ChartGroup group = new ChartGroup();

		public ChartGroup this[int index]
		{
			get
			{
				// This stub holds one group and throws for any index but 0. The library's chart
				// has two groups, so ChartGroups[1] is valid there.
				if (index != 0)
					throw new ArgumentOutOfRangeException("index");
				return group;
			}
		}
	}

	public class ChartGroup
	{
		private ChartData chartData = new ChartData();

		public ChartData ChartData
		{
			get { return chartData; }
		}
	}

	public class ChartData
	{
		private ChartDataSeriesCollection seriesList = new ChartDataSeriesCollection();

		public ChartDataSeriesCollection SeriesList
		{
			get { return seriesList; }
		}
	}

	public class ChartDataSeriesCollection : List<ChartDataSeries>
	{
	}

	public class ChartDataSeries
	{
		private C1Chart chart;
		private string label;
		private Color color;
		private SeriesDisplayEnum display = SeriesDisplayEnum.Show;
		private ChartDataArray x, y;
		private ChartPointData pointData;
		private ChartHistogram histogram;

		internal ChartDataSeries(C1Chart chart, string label, Color color)
		{
			this.chart = chart;
			this.label = label;
			this.color = color;
			x = new ChartDataArray(chart);
			y = new ChartDataArray(chart);
			pointData = new ChartPointData(this);
			histogram = new ChartHistogram(this);
		}

		internal C1Chart Chart
		{
			get { return chart; }
		}

		public string Label
		{
			get { return label; }
		}

		public Color Color
		{
			get { return color; }
		}

		public ChartDataArray X
		{
			get { return x; }
		}

		public ChartDataArray Y
		{
			get { return y; }
		}

		public ChartPointData PointData
		{
			get { return pointData; }
		}

		public ChartHistogram Histogram
		{
			get { return histogram; }
		}

		/// <summary>
		/// The number of points, which is the number of Y values.
		/// </summary>
		public int Length
		{
			get { return y.Length; }
		}

		public SeriesDisplayEnum Display
		{
			get { return display; }
			set
			{
				display = value;
				chart.DataChanged();
			}
		}

		/// <summary>
		/// The X of each point: the X values where there are as many, else the point's index.
		/// </summary>
		internal double[] XValues()
		{
			double[] xs = x.Values, ys = y.Values;
			if (xs.Length == ys.Length)
				return xs;
			double[] index = new double[ys.Length];
			for (int i = 0; i < index.Length; i++)
				index[i] = i;
			return index;
		}
	}

	public class ChartDataArray
	{
		private C1Chart chart;
		private double[] values = new double[0];

		internal ChartDataArray(C1Chart chart)
		{
			this.chart = chart;
		}

		internal double[] Values
		{
			get { return values; }
			set
			{
				values = value;
				chart.DataChanged();
			}
		}

		public int Length
		{
			get { return values.Length; }
			set
			{
				double[] resized = (double[])values.Clone();
				Array.Resize(ref resized, value);
				Values = resized;
			}
		}

		public ChartStatistics Statistics
		{
			get { return new ChartStatistics(values); }
		}

		public void Clear()
		{
			Values = new double[0];
		}

		public void CopyDataIn(object data)
		{
			Array array = (Array)data;
			double[] copy = new double[array.Length];
			for (int i = 0; i < copy.Length; i++)
				copy[i] = Convert.ToDouble(array.GetValue(i));
			Values = copy;
		}
	}

	public class ChartStatistics
	{
		private double mean, stdDev;

		internal ChartStatistics(double[] values)
		{
			foreach (double v in values)
				mean += v;
			mean = values.Length > 0 ? mean / values.Length : 0;
			foreach (double v in values)
				stdDev += (v - mean) * (v - mean);
			stdDev = values.Length > 0 ? Math.Sqrt(stdDev / values.Length) : 0;
		}

		public double Mean
		{
			get { return mean; }
		}

		public double StdDev
		{
			get { return stdDev; }
		}
	}

	/// <summary>
	/// The series' X and Y values seen as points.
	/// </summary>
	public class ChartPointData
	{
		private ChartDataSeries series;

		internal ChartPointData(ChartDataSeries series)
		{
			this.series = series;
		}

		public int Length
		{
			get { return series.Length; }
		}

		public void Clear()
		{
			series.X.Clear();
			series.Y.Clear();
		}

		public void CopyDataIn(object data)
		{
			PointF[] points = (PointF[])data;
			double[] xs = new double[points.Length], ys = new double[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				xs[i] = points[i].X;
				ys[i] = points[i].Y;
			}
			series.X.Values = xs;
			series.Y.Values = ys;
		}

		public object CopyDataOut()
		{
			double[] xs = series.XValues(), ys = series.Y.Values;
			PointF[] points = new PointF[ys.Length];
			for (int i = 0; i < points.Length; i++)
				points[i] = new PointF((float)xs[i], (float)ys[i]);
			return points;
		}

		public object CopyDataOut(Type type)
		{
			if (type != typeof(PointF))
				throw new ArgumentException("Only PointF data can be copied out.", "type");
			return CopyDataOut();
		}
	}

	/// <summary>
	/// IntervalNumber intervals of IntervalWidth from IntervalStart, counted over the series' Y
	/// values; the values below the first bound or at or above the last are the outliers.
	/// </summary>
	public class ChartHistogram
	{
		private ChartDataSeries series;
		private IntervalMethodEnum intervalCreationMethod;
		private DisplayTypeEnum displayType;
		private double intervalStart = 0, intervalWidth = 1;
		private int intervalNumber = 10;

		internal ChartHistogram(ChartDataSeries series)
		{
			this.series = series;
		}

		public IntervalMethodEnum IntervalCreationMethod
		{
			get { return intervalCreationMethod; }
			set { intervalCreationMethod = value; }
		}

		public DisplayTypeEnum DisplayType
		{
			get { return displayType; }
			set { displayType = value; series.Chart.DataChanged(); }
		}

		public double IntervalStart
		{
			get { return intervalStart; }
			set { intervalStart = value; series.Chart.DataChanged(); }
		}

		public double IntervalWidth
		{
			get { return intervalWidth; }
			set { intervalWidth = value; series.Chart.DataChanged(); }
		}

		public int IntervalNumber
		{
			get { return intervalNumber; }
			set { intervalNumber = value; series.Chart.DataChanged(); }
		}

		public double[] IntervalBounds
		{
			get
			{
				double[] bounds = new double[Math.Max(intervalNumber, 0) + 1];
				for (int i = 0; i < bounds.Length; i++)
					bounds[i] = intervalStart + i * intervalWidth;
				return bounds;
			}
		}

		public double[] IntervalCounts
		{
			get
			{
				double[] bounds = IntervalBounds;
				double[] counts = new double[bounds.Length - 1];
				foreach (double v in series.Y.Values)
				{
					double i = Math.Floor((v - intervalStart) / intervalWidth);
					if (v >= bounds[0] && i < counts.Length)
						counts[(int)i]++;
				}
				return counts;
			}
		}

		public int BelowIntervalCount
		{
			get { return CountOutside(true); }
		}

		public int AboveIntervalCount
		{
			get { return CountOutside(false); }
		}

		private int CountOutside(bool below)
		{
			double[] bounds = IntervalBounds;
			int n = 0;
			foreach (double v in series.Y.Values)
				if (below ? v < bounds[0] : v >= bounds[bounds.Length - 1])
					n++;
			return n;
		}
	}

	public class ChartArea
	{
		private ChartAxis axisX, axisY;

		internal ChartArea(C1Chart chart)
		{
			axisX = new ChartAxis(chart, true);
			axisY = new ChartAxis(chart, false);
		}

		public ChartAxis AxisX
		{
			get { return axisX; }
		}

		public ChartAxis AxisY
		{
			get { return axisY; }
		}
	}

	/// <summary>
	/// An axis on AutoMax or AutoMin reports the shown data's maximum or minimum (never above 0).
	/// </summary>
	public class ChartAxis
	{
		private C1Chart chart;
		private bool xAxis;
		private string text = "";
		private FormatEnum annoFormat = FormatEnum.General;
		private string annoFormatString = "";
		private bool autoMax = true, autoMin = true;
		private double max = 1, min = 0;

		internal ChartAxis(C1Chart chart, bool xAxis)
		{
			this.chart = chart;
			this.xAxis = xAxis;
		}

		public string Text
		{
			get { return text; }
			set { text = value; chart.DataChanged(); }
		}

		public FormatEnum AnnoFormat
		{
			get { return annoFormat; }
			set { annoFormat = value; chart.DataChanged(); }
		}

		/// <summary>
		/// This stub has no setter, so the string stays empty. In the library it is settable and
		/// supplies the pattern for manual annotation formats.
		/// </summary>
		public string AnnoFormatString
		{
			get { return annoFormatString; }
		}

		public bool AutoMax
		{
			get { return autoMax; }
			set { autoMax = value; chart.DataChanged(); }
		}

		public bool AutoMin
		{
			get { return autoMin; }
			set { autoMin = value; chart.DataChanged(); }
		}

		public double Max
		{
			get
			{
				if (!autoMax)
					return max;
				double low, high;
				chart.DataRange(xAxis, out low, out high);
				return high;
			}
			set { max = value; chart.DataChanged(); }
		}

		public double Min
		{
			get
			{
				if (!autoMin)
					return min;
				double low, high;
				chart.DataRange(xAxis, out low, out high);
				return Math.Min(low, 0);
			}
			set { min = value; chart.DataChanged(); }
		}

		internal string Format(double value)
		{
			// Only Percent changes the output here ("P0", so 0.25 gives "25 %" or similar by
			// culture). General and Custom both fall to "G4" (1234.5 gives "1235"). The library
			// applies AnnoFormatString for a custom format.
			if (annoFormat == FormatEnum.Percent)
				return value.ToString("P0");
			return value.ToString("G4");
		}
	}

	/// <summary>
	/// When enabled, hovering near a point of a line series shows its series, X and Y.
	/// </summary>
	public class ChartToolTip
	{
		private C1Chart chart;
		private bool enabled;
		/// <summary>
		/// This stub stores the value but never reads it. Chart_MouseMove always hit-tests the
		/// points of line series within 4 pixels, whereas the library uses PlotElement to choose
		/// which element raises the tip.
		/// </summary>
		private PlotElementEnum plotElement;
		private System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
		private string shown;

		internal ChartToolTip(C1Chart chart)
		{
			this.chart = chart;
			chart.MouseMove += new MouseEventHandler(Chart_MouseMove);
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public PlotElementEnum PlotElement
		{
			get { return plotElement; }
			set { plotElement = value; }
		}

		private void Chart_MouseMove(object sender, MouseEventArgs e)
		{
			string text = null;
			if (enabled)
			{
				Rectangle plot = chart.PlotArea(chart.ClientRectangle);
				double[] r = chart.Ranges();
				foreach (ChartDataSeries series in chart.ShownSeries())
				{
					if (series.Histogram.DisplayType == DisplayTypeEnum.Histogram)
						continue;
					double[] xs = series.XValues(), ys = series.Y.Values;
					for (int i = 0; i < ys.Length; i++)
					{
						PointF p = chart.ToPixel(plot, r, xs[i], ys[i]);
						if (Math.Abs(p.X - e.X) <= 4 && Math.Abs(p.Y - e.Y) <= 4)
							text = string.Format("{0}: {1:G4}, {2:G4}", series.Label, xs[i], ys[i]);
					}
				}
			}
			if (text != shown)
			{
				shown = text;
				tip.SetToolTip(chart, text);
			}
		}
	}
}

namespace ViewerControls
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Drawing.Drawing2D;
  using System.ComponentModel;
  using TraceData;
  using System.Collections.Generic;

  /// <summary>
  /// Display a trace
  /// </summary>
  public class AccessPatternViewer : System.Windows.Forms.UserControl
  {
    #region Fields
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel xAxisPanel;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel yAxisPanel;
    private System.Windows.Forms.PictureBox pictureBox;
    /// <summary>
    /// This is the cached rendering of the current view, drawn on every paint.
    /// </summary>
    protected System.Drawing.Bitmap image = null;
    protected System.Collections.ArrayList filter = null;
    /// <summary>
    /// l0..l1 and t0..t1 are the current view. lMin..lMax and tMin..tMax are the full extent of the
    /// trace.
    /// </summary>
    private long l0;
    private long l1;
    private long t0;
    private long t1;
    private long lMin;
    private long lMax;
    private long tMax;
    private long tMin;
    private Point down;
    private Point up;
    private System.Collections.Stack zoomStack;
    private Pen m_RubberBandPen;
    private TraceData.TraceDataSet dataSource;
    private BackgroundWorker backgroundWorker;
    /// <summary>
    /// These states are set by the mouse handlers and consumed by the next paint, which returns to
    /// nozoom. zoomselect is the exception and lasts until the button is released.
    /// </summary>
    private enum Zoom { nozoom, zoomin, zoomout, zoompop, zoomselect };
    private Zoom zoom;
    #endregion Fields

    #region Methods
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.xAxisPanel = new System.Windows.Forms.Panel();
      this.yAxisPanel = new System.Windows.Forms.Panel();
      this.pictureBox = new System.Windows.Forms.PictureBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // xAxisPanel
      // 
      this.xAxisPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.xAxisPanel.Location = new System.Drawing.Point(97, 0);
      this.xAxisPanel.Name = "xAxisPanel";
      this.xAxisPanel.Size = new System.Drawing.Size(139, 27);
      this.xAxisPanel.TabIndex = 1;
      this.toolTip.SetToolTip(this.xAxisPanel, "Time shown in hh:mm:ss format.  Hours and minutes are left off if not needed.");
      this.xAxisPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.XAxisPanel_Paint);
      // 
      // yAxisPanel
      // 
      this.yAxisPanel.Dock = System.Windows.Forms.DockStyle.Left;
      this.yAxisPanel.Location = new System.Drawing.Point(0, 0);
      this.yAxisPanel.Name = "yAxisPanel";
      this.yAxisPanel.Size = new System.Drawing.Size(97, 158);
      this.yAxisPanel.TabIndex = 1;
      this.toolTip.SetToolTip(this.yAxisPanel, "File pointer offset.  Shown in hex.");
      this.yAxisPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.YAxisPanel_Paint);
      // 
      // pictureBox
      // 
      this.pictureBox.BackColor = System.Drawing.Color.Black;
      this.pictureBox.Cursor = System.Windows.Forms.Cursors.Cross;
      this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBox.Location = new System.Drawing.Point(97, 0);
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.Size = new System.Drawing.Size(139, 158);
      this.pictureBox.TabIndex = 2;
      this.pictureBox.TabStop = false;
      this.toolTip.SetToolTip(this.pictureBox, "Click and drag to zoom in. Right click to zoom out. Double click to reset.");
      this.pictureBox.DoubleClick += new System.EventHandler(this.PictureBox_DoubleClick);
      this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseDown);
      this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseMove);
      this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.AccessPatternViewer_Paint);
      this.pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseUp);
      this.pictureBox.SizeChanged += new System.EventHandler(this.PictureBox_SizeChanged);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.xAxisPanel);
      this.panel1.Controls.Add(this.panel2);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel1.Location = new System.Drawing.Point(0, 158);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(236, 27);
      this.panel1.TabIndex = 0;
      // 
      // panel2
      // 
      this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(97, 27);
      this.panel2.TabIndex = 0;
      // 
      // backgroundWorker
      // 
      this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
      this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
      // 
      // AccessPatternViewer
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.pictureBox);
      this.Controls.Add(this.yAxisPanel);
      this.Controls.Add(this.panel1);
      this.Name = "AccessPatternViewer";
      this.Size = new System.Drawing.Size(236, 185);
      this.Load += new System.EventHandler(this.AccessPatternViewer_Load);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region New Color Support
    /// <summary>
    /// Get or Set Color array used to draw the points in the trace.
    /// </summary>
    public Color[] Colors
    {
      get
      {
        return this.MyColors;
      }
      set
      {
        // A new palette clears the file colours and rescans the data.
        this.MyColors = value;
        this.OnDataSourceChanged();
      }
    }

    private Color[] MyColors = new Color[] {Color.Aqua,
      Color.Blue, Color.Fuchsia, Color.Green, Color.Lime, Color.Maroon,
      Color.Navy, Color.Olive, Color.Purple, Color.Red, Color.Teal,
      Color.Yellow, Color.LightCyan, Color.Cornsilk, Color.LawnGreen,
      Color.IndianRed, Color.DeepPink, Color.Orange, Color.DarkKhaki,
      Color.RoyalBlue, Color.Sienna, Color.YellowGreen, Color.Crimson,
      Color.LightPink, Color.OrangeRed, Color.Khaki, Color.Orchid,
      Color.PaleTurquoise, Color.Chocolate, Color.LimeGreen, Color.LightSalmon,
      Color.MediumVioletRed, Color.MediumPurple, Color.DodgerBlue,
      Color.Goldenrod, Color.DarkGreen, Color.HotPink, Color.Thistle,
      Color.DeepSkyBlue, Color.SandyBrown, Color.SpringGreen, Color.Indigo,
      Color.LightBlue, Color.SandyBrown, Color.SeaGreen, Color.SteelBlue,
      Color.BurlyWood, Color.DarkCyan };
    #endregion

    /// <summary>
    /// This map persists across createImage calls, so a file keeps its brush through zooms, resizes
    /// and filter changes. It is cleared only in OnDataSourceChanged.
    /// </summary>
    private SortedDictionary<String, Brush> fileToColorMap = new SortedDictionary<String, Brush>();

    /// <summary>
    /// Create an AccessPatternViewer object
    /// </summary>
    public AccessPatternViewer()
    {
      // This call is required by the Windows.Forms Designer.
      this.InitializeComponent();

      // other initialization
      this.m_RubberBandPen = Pens.White;
      // These placeholder bounds give a 10 by 10 range until a data source has been scanned.
      this.lMin = 0;
      this.lMax = 10;
      this.tMax = 10;
      this.tMin = 0;
      this.t0 = 0;
      this.t1 = 10;
      this.l0 = 0;
      this.l1 = 10;
      this.up = new Point(0);
      this.down = new Point(0);
      this.zoomStack = new Stack();
    }

    #region Naive Interface
    /// <summary>
    /// Get or Set Filter used to filter out which files are shown.
    /// </summary>
    public System.Collections.ArrayList Filter
    {
      get
      {
        return this.filter;
      }
      set
      {
        this.filter = value;
        this.OnFilterChanged();
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// 'Ant' crawling box pen color
    /// </summary>
    public Pen RubberBandPen
    {
      get
      {
        return this.m_RubberBandPen;
      }
      set
      {
        this.m_RubberBandPen = value;
      }
    }

    /// <summary>
    /// The DataSet to pull the information from
    /// </summary>
    public TraceDataSet DataSource
    {
      get
      {
        return this.dataSource;
      }
      set
      {
        this.dataSource = value;
        this.OnDataSourceChanged();
      }
    }
    #endregion

    #region Display

    #region Display Preprocessing
    /// <summary>
    /// Find the subrectangle that should be drawn on
    /// </summary>
    /// <param name="size">size of the Image/Visiblesize of the PictureBox</param>
    /// <param name="t0">time to start showing</param>
    /// <param name="t1">time to stop showing</param>
    /// <param name="l0">offset to start showing</param>
    /// <param name="l1">offset to stop showing</param>
    /// <param name="row">row with read information</param>
    /// <returns>the subrectangle to draw on</returns>
    protected RectangleF opRect(Size size, long t0, long t1, long l0, long l1,
                          TraceData.TraceDataSet.traceRow row)
    {
      // Returns the operation's box in unit coordinates, clipped to the view. Offsets grow upward,
      // so y is measured down from the highest offset shown. Each side is at least two pixels
      // wide. Example: with l0=0, l1=100 and a row at offset 25 of length 25, the height is 0.25
      // and y is 0.5 plus one pixel.
      float x, y, width, height;
      float timeRange = t1 - t0;
      float offsetRange = l1 - l0;
      // One pixel expressed in unit coordinates. It is used for the two-pixel minimum and the
      // one-pixel nudges below.
      float unitWidth = 1.0f / size.Width;
      float unitHeight = 1.0f / size.Height;
      long offsetEndTemp = (long)(row.Offset + row.Length);
      long offsetEndWalk = Math.Min(l1, offsetEndTemp);
      long offsetStartWalk = Math.Max(l0, (long)row.Offset);
      long timeEndWalk = Math.Min(t1, (long)row.Finish_Time);
      long timeStartWalk = Math.Max(t0, (long)row.Start_Time);
      if (l0 < l1)
      {
        // Clamping to the view first means a row that runs past l0 or l1 only covers the visible
        // part.
        height = Math.Max((offsetEndWalk - offsetStartWalk) / offsetRange, 2 * unitHeight);
        y = 1 - (offsetEndWalk - l0) / (offsetRange) + unitHeight;
        y = Math.Min(Math.Max(0.0f, y), 1 - unitHeight);
        if (y + height >= 1)
          height = 1 - y;
      }
      else
      {
        height = 1;
        y = 0;
      }
      if (t0 < t1)
      {
        width = Math.Max((timeEndWalk - timeStartWalk) / timeRange, 2 * unitWidth);
        x = ((timeStartWalk - t0) / timeRange - unitWidth);
        // The box is shifted left by one pixel, then kept inside the image. The width is cut so
        // that x + width never exceeds 1.
        x = Math.Min(Math.Max(x, 0.0f), 1 - unitWidth);
        if (x + width >= 1)
          width = 1 - x;
      }
      else
      {
        width = 1;
        x = 0;
      }


      return new RectangleF(x, y, width, height);
    }
    #endregion

    #region This is where all the real work gets done.
    /// <summary>
    /// Create the image that is to be drawn when invalidate is called on the PictureBox window
    /// </summary>
    /// <param name="size">size of Image to be greated</param>
    /// <param name="t0">time to start showing</param>
    /// <param name="t1">time to stop showing</param>
    /// <param name="l0">offset to start showing</param>
    /// <param name="l1">offset to stop showing</param>
    protected virtual void createImage(Size size, long t0, long t1,
                        long l0, long l1)
    {
      if (this.dataSource == null)
      { return; }

      int colorIndex = 0;
      Rectangle rect = new Rectangle(new Point(0, 0), size);

      // if this is a recreate of the image, get rid of the old one
      if (image != null)
      {
        image.Dispose();
      }
      if (size.Width < 1 || size.Height < 1)
      { return; }
      image = new Bitmap(size.Width, size.Height);

      Graphics g = Graphics.FromImage(image);
      // The transform maps the unit square onto the whole bitmap, so every coordinate drawn below
      // is a fraction of the image from 0 to 1 rather than a pixel. This is why opRect and the
      // marker code work in fractions. (Mono's GDI+ ignores the mapping of a BeginContainer.)
      g.ScaleTransform(size.Width, size.Height);
      // This brush is used only for USER_MARK bars.
      Brush readBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 0));
      // This is set for every non-marker row before it is used.
      Brush writeBrush = null;

      g.CompositingMode = CompositingMode.SourceOver;
      long imagesDrawn = 0;

      foreach (TraceDataSet.traceRow point in this.dataSource.trace)
      {
        if (point.Command == "USER_MARK")
        {
          // Markers ignore the filter and the offset range. Only their time has to be inside the
          // view.
          if (point.Start_Time < t0 || point.Start_Time > t1)
            continue;
        }
        else
        {
          // if we don't have a color for this file yet, make one.
          if (fileToColorMap.ContainsKey(point.Filename))
          {
            writeBrush = fileToColorMap[point.Filename];
          }
          else
          {
            writeBrush = new SolidBrush(MyColors[colorIndex]);
            fileToColorMap.Add(point.Filename, writeBrush);
            colorIndex++;
            // When there are more files than palette entries, the colours wrap around and are
            // reused.
            if (colorIndex == MyColors.Length)
            {
              colorIndex = 0;
            }
          }

          // if does not match the filter, or not in the time range, or not in the offset range
          if (point.Finish_Time < t0 || point.Start_Time > t1 ||
              ((this.filter != null) && (this.filter.Contains(point.Filename) || this.filter.Contains(point.Command))) ||
              ((point.Offset + point.Length < l0) || (point.Offset > l1)))
            continue;
        }
        imagesDrawn++;
        // draw the point
        switch (point.Command)
        {
          case "IRP_MJ_READ":
            RectangleF readRect = opRect(size, t0, t1, l0, l1, point);
            // Reads and writes are drawn the same way. Only the file decides the colour.
            g.FillRectangle(writeBrush, readRect);
            break;
          case "IRP_MJ_WRITE":
            RectangleF writeRect = opRect(size, t0, t1, l0, l1, point);
            g.FillRectangle(writeBrush, writeRect);
            break;
          case "USER_MARK":
            float y0 = 0;
            float height = 1;
            float width = 1 / (float)rect.Width;
            // A marker is a full-height bar two pixels wide, centred on its start time.
            float x2 = ((float)(point.Start_Time - t0)) / (float)(t1 - t0);
            g.FillRectangle(readBrush, Math.Max(0, x2 - width), y0, 2 * width, height);
            break;
        }
      }
      readBrush.Dispose();
      g.Dispose();
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Redraw the image with zoom info if something has changed
    /// </summary>
    /// <param name="sender">PictureBox</param>
    /// <param name="e">Paint Event Arguments</param>
    protected void AccessPatternViewer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      if (this.dataSource == null)
      { return; }

      this.yAxisPanel.Invalidate();
      this.xAxisPanel.Invalidate();

      switch (zoom)
      {
        case Zoom.zoomin:
          {
            //determine new parameters
            PointF start = new PointF(0, 0);
            SizeF size = new SizeF(0, 0);

            // The mouse may be released outside the picture box, so the end point is clamped to it
            // before it is scaled.
            up.X = Math.Max(0, up.X);
            up.X = Math.Min(up.X, pictureBox.Width);
            up.Y = Math.Min(up.Y, pictureBox.Height);
            up.Y = Math.Max(0, up.Y);

            start.X = (float)Math.Min(up.X, down.X) / pictureBox.Width;
            start.Y = (float)Math.Min(up.Y, down.Y) / pictureBox.Height;

            size.Width = ((float)Math.Abs(down.X - up.X)) / pictureBox.Width;
            size.Height = ((float)Math.Abs(down.Y - up.Y)) / pictureBox.Height;

            RectangleF rect = new RectangleF(start, size);
            // update our bounds and redraw the image
            if (size.Width > 0 && size.Height > 0)
            {
              long ldif = (l1 - l0);
              // Screen y runs downward while offsets run upward, so the bottom of the selection
              // gives the new l0. Example: with l0=0, l1=1000, start.Y=0.2 and height 0.3, the new
              // range is 500..800.
              long newOffsetL0 = l0 + (long)((double)ldif * (double)(1.0 - (start.Y + size.Height)));
              long newOffsetL1 = l0 + (long)((double)ldif * (double)(1.0 - (start.Y)));

              long tdif = (t1 - t0);
              // Example: with t0=0, t1=1000, start.X=0.1 and width 0.2, the new time range is
              // 100..300.
              long newOffsetT0 = t0 + (long)((double)tdif * (double)start.X);
              long newOffsetT1 = t0 + (long)((double)tdif * (double)((start.X) + size.Width));

              t0 = newOffsetT0;
              t1 = newOffsetT1;
              l0 = newOffsetL0;
              l1 = newOffsetL1;
              createImage(this.pictureBox.Size, t0, t1, l0, l1);

              // The view is pushed after it is applied, so the top of the stack is always the view
              // on screen. zoompop relies on this.
              Rect r = new Rect(t0, t1, l0, l1);
              zoomStack.Push(r);
            }

            e.Graphics.DrawImage(image, 0, 0);
            this.zoom = Zoom.nozoom;
            break;
          }
        case Zoom.zoomout:
          {
            zoomStack.Clear();
            t0 = tMin;
            t1 = tMax;
            l0 = lMin;
            l1 = lMax;
            createImage(this.pictureBox.Size, t0, t1, l0, l1);
            e.Graphics.DrawImage(image, 0, 0);
            this.zoom = Zoom.nozoom;
            break;
          }
        case Zoom.zoomselect:
          {
            // After a data source change the cached image is null and is rebuilt here on demand.
            if (image == null)
            { createImage(pictureBox.Size, t0, t1, l0, l1); }
            // While dragging, the cached image is reused and only the selection box is drawn over
            // it.
            e.Graphics.DrawImage(image, 0, 0);
            int selectX = Math.Min(down.X, up.X);
            int selectY = Math.Min(down.Y, up.Y);
            int selectWidth = Math.Abs(down.X - up.X);
            int selectHeight = Math.Abs(down.Y - up.Y);
            e.Graphics.DrawRectangle(this.RubberBandPen, selectX, selectY, selectWidth, selectHeight);
            break;
          }
        case Zoom.zoompop:
          {
            if (zoomStack.Count > 1)
            {

              // peek because the last item in the stack is the one that we were just at
              zoomStack.Pop();

              Rect r2 = (Rect)zoomStack.Peek();

              this.t0 = r2.t0;
              this.t1 = r2.t1;
              this.l0 = r2.l0;
              this.l1 = r2.l1;
              createImage(this.pictureBox.Size, t0, t1, l0, l1);
              e.Graphics.DrawImage(image, 0, 0);
            }
            else if (zoomStack.Count > 0)
            {
              zoomStack.Clear();
              t0 = tMin;
              t1 = tMax;
              l0 = lMin;
              l1 = lMax;
              createImage(this.pictureBox.Size, t0, t1, l0, l1);
              e.Graphics.DrawImage(image, 0, 0);
            }
            this.zoom = Zoom.nozoom;
            break;
          }
        default:
          {
            if (image == null)
            { createImage(pictureBox.Size, t0, t1, l0, l1); }
            e.Graphics.DrawImage(image, 0, 0);
            this.zoom = Zoom.nozoom;
            break;
          }
      }

    }

    /// <summary>
    /// Zoom out to maximum bounds
    /// </summary>
    /// <param name="sender">PictureBox</param>
    /// <param name="e">Event arguments</param>
    protected void PictureBox_DoubleClick(object sender, System.EventArgs e)
    {
      this.zoom = Zoom.zoomout;
      this.pictureBox.Invalidate();
    }

    /// <summary>
    /// Mouse down event handler
    /// </summary>
    /// <param name="sender">PictureBox</param>
    /// <param name="e">Mouse Event Arguments</param>
    protected void PictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // A selection starts only from the idle state, so a pending zoomin or zoompop is not
      // overwritten before the paint handler consumes it.
      if (e.Button == MouseButtons.Left && this.zoom == Zoom.nozoom)
      {
        down.X = e.X;
        down.Y = e.Y;
        this.zoom = Zoom.zoomselect;
      }
    }

    /// <summary>
    /// Mouse up event handler
    /// </summary>
    /// <param name="sender">PictureBox</param>
    /// <param name="e">Mouse Event Arguments</param>
    protected void PictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left && this.zoom == Zoom.zoomselect)
      {
        up.X = e.X;
        up.Y = e.Y;
        this.zoom = Zoom.zoomin;
        this.pictureBox.Invalidate();

      }
      else if (e.Button == MouseButtons.Right && this.zoom == Zoom.nozoom && zoomStack.Count > 0)
      {
        this.zoom = Zoom.zoompop;
        this.pictureBox.Invalidate();
      }
    }

    /// <summary>
    /// Mouse move event handler
    /// </summary>
    /// <param name="sender">PictureBox</param>
    /// <param name="e">Mouse Event Arguments</param>
    protected void PictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (this.zoom == Zoom.zoomselect)
      {
        up.X = e.X;
        up.Y = e.Y;
        this.pictureBox.Invalidate();
      }
    }

    /// <summary>
    /// Initialize the image when the control is loaded
    /// </summary>
    /// <param name="sender">UserControl</param>
    /// <param name="e">Event arguments</param>
    protected void AccessPatternViewer_Load(object sender, System.EventArgs e)
    {
      // The first image always shows the full extent, not the current view.
      createImage(this.pictureBox.Size, this.tMin, this.tMax, this.lMin, this.lMax);
      this.pictureBox.Invalidate();
    }

    /// <summary>
    /// Redraw the yAxis labels
    /// </summary>
    /// <param name="sender">Panel</param>
    /// <param name="e">Paint event arguments</param>
    protected void YAxisPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      const int fontsize = 12;
      Font font = new Font(FontFamily.GenericMonospace, fontsize, GraphicsUnit.Pixel);
      long ldif = l1 - l0;
      // This picks a power of 16 no larger than ldif/16, then scales it so there are about four to
      // eight major ticks. Example: ldif=0x10000 gives 0x1000, then 0x10000, then 0x4000, which
      // makes four intervals. Ranges of 8 or less get a tick for every offset.
      long majorIncrementL = (long)System.Math.Pow(16, System.Math.Max(0, System.Math.Floor(System.Math.Log((ldif) / 16.0, 16))));

      if (ldif / majorIncrementL >= 16) { majorIncrementL *= 0x10; }
      if (ldif / majorIncrementL >= 8) { majorIncrementL *= 8; }
      if (ldif / majorIncrementL < 4)
      {
        majorIncrementL = Math.Max(majorIncrementL / 4, 4);
      }

      if (ldif <= 8) { majorIncrementL = 1; }


      // Rounds l1 down to a multiple of the step so labels fall on round hex values. When l1
      // equals l0 the loops below do not run, so ldif is never zero inside them.
      long startYL = majorIncrementL * (l1 / majorIncrementL);
      long minorIncrementL = Math.Max(majorIncrementL / 4, 1);
      string lab;

      //handle the ends first since they're special so that we don't get clipping

      if (ldif <= 1)
      {
        // The value is right-aligned in 11 characters of lower-case hex.
        lab = String.Format("{0,11:x}", l0);
        e.Graphics.DrawString(lab, font, Brushes.Black, 0, (float)(yAxisPanel.Height - 1 - fontsize));
        PointF start = new PointF((float)yAxisPanel.Size.Width, (float)(this.yAxisPanel.Height - 1));
        PointF end = new PointF((float)(yAxisPanel.Size.Width - 12), (float)(this.yAxisPanel.Height - 1));
        e.Graphics.DrawLine(Pens.Black, start, end);
      }
      // l0 itself is never reached by the loops, which stop above it. It is labelled here only
      // when it is 0 or the range is at most 1.
      if (l0 == 0)
      {
        lab = String.Format("{0,11:x}", 0);
        e.Graphics.DrawString(lab, font, Brushes.Black, 0, (float)(yAxisPanel.Height - 1 - fontsize));
        PointF start = new PointF((float)yAxisPanel.Size.Width, (float)(this.yAxisPanel.Height - 1));
        PointF end = new PointF((float)(yAxisPanel.Size.Width - 12), (float)(this.yAxisPanel.Height - 1));
        e.Graphics.DrawLine(Pens.Black, start, end);
      }

      for (long i = startYL; i > l0; i -= majorIncrementL)
      {
        float y = (float)((1 - ((float)(i - l0) / (float)ldif)) * this.yAxisPanel.Size.Height);
        lab = String.Format("{0,11:x}", i);
        // A label that would stick out above the panel is skipped, but its tick is still drawn.
        if (y - fontsize >= 0)
        {
          e.Graphics.DrawString(lab, font, Brushes.Black, 0, y - fontsize);
        }
        PointF start = new PointF((float)this.yAxisPanel.Size.Width, y);
        PointF end = new PointF((float)(yAxisPanel.Size.Width - 12), y);
        e.Graphics.DrawLine(Pens.Black, start, end);
      }


      long startMinorYL = minorIncrementL * (l1 / minorIncrementL);
      for (long i = startMinorYL; i > l0; i -= minorIncrementL)
      {
        float y = (float)((1 - ((float)(i - l0) / ldif)) * this.yAxisPanel.Size.Height);
        PointF start = new PointF((float)this.yAxisPanel.Size.Width, y);
        PointF end = new PointF((float)(this.yAxisPanel.Size.Width - 8), y);
        e.Graphics.DrawLine(Pens.Black, start, end);
      }
      font.Dispose();
    }

    /// <summary>
    /// Redraw the xAxis labels
    /// </summary>
    /// <param name="sender">Panel</param>
    /// <param name="e">Paint event arguments</param>
    protected void XAxisPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      const int fontsize = 12;
      Font font = new Font(FontFamily.GenericMonospace, fontsize, GraphicsUnit.Pixel);
      long tdif = t1 - t0;
      long majorIncrement = 1;

      // Times are in microseconds. The step is picked per band (hours, minutes, seconds,
      // microseconds) so that only a few labels fit across.
      if (tdif > 7200000000) // 2 hours
      {
        majorIncrement = 3600000000; //hours
        long durationHours = tdif / majorIncrement;
        majorIncrement = (long)System.Math.Pow(10, System.Math.Max(0, System.Math.Floor(System.Math.Log((durationHours) / 10.0, 10))));
        if (durationHours / majorIncrement >= 100) { majorIncrement *= 100; }
        if (durationHours / majorIncrement >= 10) { majorIncrement *= 10; }
        if (durationHours / majorIncrement >= 5) { majorIncrement *= 5; }
        if (durationHours / majorIncrement >= 2) { majorIncrement *= 2; }
        // With fewer than two steps the hour step is halved, to no less than 2. Example: 50 hours
        // becomes a 25-hour step.
        if (durationHours / majorIncrement < 2) { majorIncrement = Math.Max(majorIncrement / 2, 2); }
        if (durationHours <= 10) { majorIncrement = 1; }
        majorIncrement *= 3600000000; // convert back to microseconds
      }
      else if (tdif > 120000000) // 2 minutes
      {
        majorIncrement = 60000000; //mins
        long durationminutes = tdif / majorIncrement;
        if (durationminutes >= 90) { majorIncrement = 60; }
        else if (durationminutes >= 60) { majorIncrement = 30; }
        else if (durationminutes >= 40) { majorIncrement = 20; }
        else if (durationminutes >= 30) { majorIncrement = 15; }
        else if (durationminutes >= 20) { majorIncrement = 10; }
        else if (durationminutes >= 10) { majorIncrement = 5; }
        else if (durationminutes >= 5) { majorIncrement = 2; }
        else if (durationminutes >= 2) { majorIncrement = 1; }
        else { majorIncrement = 1; }
        majorIncrement *= 60000000; //convert back to microseconds
      }
      else if (tdif > 1000000) // 1 second
      {
        majorIncrement = 1000000; //secs
        long durationsec = tdif / majorIncrement;
        if (durationsec >= 90) { majorIncrement = 60; }
        else if (durationsec >= 60) { majorIncrement = 30; }
        else if (durationsec >= 40) { majorIncrement = 20; }
        else if (durationsec >= 30) { majorIncrement = 15; }
        else if (durationsec >= 20) { majorIncrement = 10; }
        else if (durationsec >= 10) { majorIncrement = 5; }
        else if (durationsec >= 5) { majorIncrement = 2; }
        else { majorIncrement = 1; }
        majorIncrement *= 1000000; //convert back to microseconds
      }
      else
      {
        // majorIncrement is still 1 here, so this equals tdif.
        long durationuSec = tdif / majorIncrement;
        majorIncrement = (long)System.Math.Pow(10, System.Math.Max(0, System.Math.Floor(System.Math.Log((durationuSec) / 10.0, 10))));
        if (durationuSec / majorIncrement >= 100) { majorIncrement *= 100; }
        if (durationuSec / majorIncrement >= 10) { majorIncrement *= 10; }
        if (durationuSec / majorIncrement >= 5) { majorIncrement *= 5; }
        if (durationuSec / majorIncrement >= 2) { majorIncrement *= 2; }
        if (durationuSec / majorIncrement < 2) { majorIncrement = Math.Max(majorIncrement / 2, 2); }
        if (durationuSec <= 5) { majorIncrement = 1; }
      }

      if (tdif > 0) // markings are always relative to the 0 location, not the data
      {
        // see how far along that we are so that we can increment there instead of the beginning
        long startX;
        if (t0 - tMin == 0)
        {
          startX = 0;
        }
        else
        {
          // Labels are measured from tMin. This gives the first multiple of the step after t0.
          // Example: with a 5 s step and t0 - tMin = 12 s, the first label is at 15 s.
          startX = majorIncrement * ((t0 - tMin) / majorIncrement + 1);
        }
        float x = 0.0f;
        for (long i = startX; i <= t1 - tMin; i += majorIncrement)
        {
          x = (float)(((double)(i - (t0 - tMin)) / (double)tdif) * this.xAxisPanel.Size.Width);
          Time lab = new Time(i);
          string label = lab.ToString();
          // timevalues are .xxxxxx, so cut off all the trailing zeros, caused by silly
          // floatpoint values from the percents.

          label = label.TrimEnd('0');
          label = label.TrimEnd('.');

          if (label.StartsWith("0"))
          {
            label = label.Remove(0, 1);
          }

          e.Graphics.DrawString(label, font, Brushes.Black, x, 12);
          PointF start = new PointF(x, 0);
          PointF end = new PointF(x, 12);
          e.Graphics.DrawLine(Pens.Black, start, end);
        }


        // Five minor ticks per major step. They start after t0, so none is drawn at the left edge.
        long minorIncrement = Math.Max(majorIncrement / 5, 1);
        long startMinorX = minorIncrement * ((t0 - tMin) / minorIncrement + 1);
        for (long i = startMinorX; i <= t1 - tMin; i += minorIncrement)
        {
          x = (float)(((double)(i - (t0 - tMin)) / (double)tdif) * this.xAxisPanel.Size.Width);
          PointF start = new PointF(x, 0);
          PointF end = new PointF(x, 8);
          e.Graphics.DrawLine(Pens.Black, start, end);
        }
      }
      else
      {
        //special case for a single time entry.
        float x = 0.0f;

        // With a zero-length range, a single label is drawn at the left edge.
        Time lab = new Time(t0 - tMin);
        string label = lab.ToString();

        // timevalues are .xxxxxx, so cut off all the trailing zeros, caused by silly
        // floatpoint values from the percents.

        label = label.TrimEnd('0');
        label = label.TrimEnd('.');

        if (label.StartsWith("0"))
        {
          label = label.Remove(0, 1);
        }

        e.Graphics.DrawString(label, font, Brushes.Black, x, 12);
        PointF start = new PointF(x, 0);
        PointF end = new PointF(x, 12);
        e.Graphics.DrawLine(Pens.Black, start, end);
      }
      font.Dispose();
    }

    /// <summary>
    /// PictureBox SizeChange event handler
    /// </summary>
    /// <param name="sender">PictureBox</param>
    /// <param name="e">Event Arguments</param>
    protected void PictureBox_SizeChanged(object sender, System.EventArgs e)
    {
      // The bitmap is sized in pixels to the picture box, and the two-pixel minimums depend on
      // that size, so it must be rebuilt on every resize.
      this.createImage(this.pictureBox.Size, t0, t1, l0, l1);
      this.pictureBox.Invalidate();
    }

    /// <summary>
    /// Recreate the image for a filter change
    /// </summary>
    protected void OnFilterChanged()
    {
      // The image is redrawn within the current view. The zoom history is kept.
      this.createImage(this.pictureBox.Size, t0, t1, l0, l1);
      this.pictureBox.Invalidate();
    }

    /// <summary>
    /// Recreate the image based on the new data source
    /// </summary>
    protected void OnDataSourceChanged()
    {
      foreach (Brush brush in this.fileToColorMap.Values)
        brush.Dispose();
      this.fileToColorMap.Clear();
      // Passing true also invalidates the axis panels.
      this.Invalidate(true);
      if (this.image != null)
      {
        // Clearing the cache makes the next paint rebuild the image from the new data.
        this.image.Dispose();
        this.image = null;
      }
      if (this.dataSource == null)
      { return; }
      // The scan only raises lMax and tMax and only lowers tMin from these starting values, so the
      // full view always includes 0 on both axes.
      lMin = 0;
      lMax = 0;
      tMin = 0;
      tMax = 0;
      // BackgroundWorker throws if it is started while a scan is still running, so setting
      // DataSource or Colors again meanwhile scans again once that scan completes.
      if (this.backgroundWorker.IsBusy)
        rescan = true;
      else
        this.backgroundWorker.RunWorkerAsync();
    }

    private bool rescan;

    /// <summary>
    /// Determine the bounds of the trace on a background thread
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // This runs on the worker thread, so it finds the bounds in its own variables and leaves the
      // fields that the paint handlers read to backgroundWorker_RunWorkerCompleted. lMin is never
      // changed here, so offsets always start at 0.
      long lMax = this.lMax, tMax = this.tMax, tMin = this.tMin;
      foreach (TraceDataSet.traceRow point in this.dataSource.trace)
      {
        lMax = Math.Max(lMax, (long)(point.Offset + point.Length));
        tMax = Math.Max(tMax, (long)point.Finish_Time);
        tMin = Math.Min(tMin, (long)point.Start_Time);
      }
      e.Result = new long[] { lMax, tMax, tMin };
    }

    /// <summary>
    /// Shows the whole trace once its bounds are found, on the UI thread. A scan overtaken by a
    /// change is dropped and run again.
    /// </summary>
    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (rescan)
      {
        rescan = false;
        this.backgroundWorker.RunWorkerAsync();
        return;
      }
      long[] bounds = (long[])e.Result;
      lMax = bounds[0];
      tMax = bounds[1];
      tMin = bounds[2];

      t0 = tMin;
      t1 = tMax;
      l0 = lMin;
      l1 = lMax;

      this.up = new Point(0);
      this.down = new Point(0);

      // An image painted during the scan shows the old view.
      createImage(this.pictureBox.Size, t0, t1, l0, l1);
      this.Invalidate(true);
    }

    #endregion Event Handlers
  #endregion
  #endregion

  /// <summary>
  /// One zoom-history entry, holding the view bounds.
  /// </summary>
  private struct Rect
  {
    public long t0;
    public long t1;
    public long l0;
    public long l1;

    public Rect(long t0, long t1, long l0, long l1)
    {
      this.l0 = l0;
      this.l1 = l1;
      this.t0 = t0;
      this.t1 = t1;
    }
  }

  }

  public struct Time : IComparable, IComparer
  {
    public Time(long microseconds)
    {
      this.microseconds = microseconds;
    }

    /// <summary>
    /// Formats microseconds as [h:][mm:]ss.ffffff. Example: 3,723,500,000 gives "1:02:03.500000".
    /// </summary>
    public override string ToString()
    {
      string time = "";
      try
      {
        long seconds = microseconds / 1000000;
        long fraction = microseconds - (seconds * 1000000);

        long minutes = seconds / 60;
        long hours = minutes / 60;
        seconds = (seconds % 60);
        minutes = (minutes % 60);

        time = seconds.ToString("00") + "." + fraction.ToString("000000");
        if (minutes > 0 || hours > 0)
        {
          time = minutes.ToString("00") + ":" + time;
        }

        if (hours > 0)
        {
          time = hours + ":" + time;
        }
      }
      catch (Exception)
      {
      }

      return time;
    }

    public long MicroSeconds
    {
      get { return microseconds; }
      set { microseconds = value; }
    }

    #region IComparable Members

    public int CompareTo(object obj)
    {
      // The difference is clamped to the int range so that large gaps keep their sign.
      long retVal = microseconds - ((Time)obj).microseconds;
      retVal = Math.Max(int.MinValue, retVal);
      retVal = Math.Min(int.MaxValue, retVal);
      return Convert.ToInt32(retVal);
    }

    #endregion

    #region IComparer Members

    public int Compare(object x, object y)
    {
      return ((Time)x).CompareTo(y);
    }

    #endregion

    long microseconds;
  }
}

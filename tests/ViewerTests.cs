/*
 * Tests the ViewerControls charts and their property dialogs on small hand-made data: throughput
 * buckets, histogram interval counts, a percent axis, a narrowed x axis checked on the screen, and
 * the access picture after a scan. AddRow appends an a.dat row to a TraceDataSet's trace table,
 * and AssertPoints compares a series with a flat list of x, y pairs to five decimals. Work done by
 * a viewer's background worker is awaited with Forms.WaitFor before anything is checked.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using TraceData;
using ViewerControls;
using Xunit;

namespace Tests
{
    public class ViewerTests
    {
        private static void AddRow(TraceDataSet data, string command, double start, double finish, double length)
        {
            TraceDataSet.traceRow row = (TraceDataSet.traceRow)data.trace.NewRow();
            row.Command = command;
            row.Filename = "a.dat";
            row.Start_Time = start;
            row.Finish_Time = finish;
            row.Length = length;
            data.trace.AddtraceRow(row);
        }

        private static void AssertPoints(float[] expected, ChartDataSeries series)
        {
            PointF[] points = (PointF[])series.PointData.CopyDataOut();
            // expected holds x, y pairs one after another, so half its length is the point count.
            Assert.Equal(expected.Length / 2, points.Length);
            for (int i = 0; i < points.Length; i++)
            {
                Assert.Equal(expected[2 * i], points[i].X, 5);
                Assert.Equal(expected[2 * i + 1], points[i].Y, 5);
            }
        }

        [Fact]
        public void ThroughputSplitsEachRequestOverItsBuckets()
        {
            TraceDataSet data = new TraceDataSet();
            // A read across buckets 0 and 1 gives each half; a write of no duration sits whole in
            // bucket 2, and writes are zero in the buckets before it.
            AddRow(data, "IRP_MJ_READ", 400000, 600000, 4096);
            AddRow(data, "IRP_MJ_WRITE", 1200000, 1200000, 1000);
            ThroughputViewer viewer = new ThroughputViewer();
            viewer.DataSource = data.trace;
            // A change while the chart is being computed is computed after it.
            viewer.Interval = 500000;
            ChartDataSeriesCollection series = viewer.Chart.ChartGroups[0].ChartData.SeriesList;
            BackgroundWorker worker = Forms.Field<BackgroundWorker>(viewer, "backgroundWorker");
            Forms.WaitFor(() => series[2].PointData.Length > 0 && !worker.IsBusy);

            // With 500000 per bucket, x 0.5 is the second bucket; the read's 4096 bytes split 2048
            // and 2048, and 2048 over half a second is 4096 per second, shown over a million as
            // 0.004096; the write's 1000 bytes give 2000 per second, 0.002.
            AssertPoints(new float[] { 0, 0.004096f, 0.5f, 0.004096f, 1, 0 }, series[0]);
            // Each series ends with a zero point one bucket past its last data.
            AssertPoints(new float[] { 0, 0, 0.5f, 0, 1, 0.002f, 1.5f, 0 }, series[1]);
            AssertPoints(new float[] { 0, 0.004096f, 0.5f, 0.004096f, 1, 0.002f, 1.5f, 0 }, series[2]);

            // The properties dialog sets one-second buckets, and the chart is computed again; OK
            // with the interval unchanged does not compute it again.
            ThroughputViewerProperties dialog = new ThroughputViewerProperties(viewer);
            Forms.Field<NumericUpDown>(dialog, "intervalNumericUpDown").Value = 1000000;
            Forms.Call(dialog, "applyButton_Click");
            Forms.WaitFor(() => series[2].PointData.Length == 3);
            // In one-second buckets the read's 4096 bytes all fall in bucket 0, 0.004096, and the
            // write's 1000 in bucket 1, 0.001.
            AssertPoints(new float[] { 0, 0.004096f, 1, 0.001f, 2, 0 }, series[2]);
            Forms.Call(dialog, "okButton_Click");
            // Checked at once: OK with the same interval starts no new computation, so the three
            // points remain.
            Assert.Equal(3, series[2].PointData.Length);
        }

        [Fact]
        public void HistogramBinCountIsTheSpanOverTheWidthCappedByMaximumBins()
        {
            HistogramViewer viewer = new HistogramViewer();
            ChartDataSeries reads = viewer.Chart.ChartGroups[0].ChartData.SeriesList[0];
            reads.Y.CopyDataIn(new double[] { 50, 150, 950, 1500 });
            HistogramProperties dialog = new HistogramProperties(viewer.Chart);
            Forms.Field<NumericUpDown>(dialog, "firstBinSizeNumericUpDown").Value = 100;
            Forms.Field<NumericUpDown>(dialog, "minBinSizeNumericUpDown").Value = 0;
            Forms.Field<NumericUpDown>(dialog, "maxBinSizeNumericUpDown").Value = 1000;
            Forms.Field<NumericUpDown>(dialog, "maxBinsNumericUpDown").Value = 2000;

            Forms.Call(dialog, "ApplyButton_Click");
            Assert.Equal(10, reads.Histogram.IntervalNumber);

            Forms.Field<NumericUpDown>(dialog, "maxBinsNumericUpDown").Value = 4;
            Forms.Call(dialog, "ApplyButton_Click");
            Assert.Equal(4, reads.Histogram.IntervalNumber);
        }

        [Fact]
        public void PortionOfWholePercentAxisIsEditedInPercent()
        {
            PortionOfWholeHistogramViewer viewer = new PortionOfWholeHistogramViewer();
            viewer.Chart.ChartGroups[0].ChartData.SeriesList[0].PointData.CopyDataIn(
                new PointF[] { new PointF(4, -0.25f), new PointF(16, 0.5f) });
            ChartProperties dialog = new ChartProperties(viewer.Chart);
            NumericUpDown max = Forms.Field<NumericUpDown>(dialog, "yAxisMaxNumericUpDown");
            NumericUpDown min = Forms.Field<NumericUpDown>(dialog, "yAxisMinNumericUpDown");
            // The dialog shows the axis in percent: the data's top 0.5 and bottom -0.25 appear as
            // 50 and -25.
            Assert.Equal(50m, max.Value);
            Assert.Equal(-25m, min.Value);

            CheckBox auto = Forms.Field<CheckBox>(dialog, "autoYAxisCheckBox");
            auto.Checked = false;
            max.Value = 25;
            Forms.Call(dialog, "applyButton_Click");
            Assert.False(viewer.Chart.ChartArea.AxisY.AutoMax);
            // Applying divides by 100 again, so 25 becomes an axis maximum of 0.25 with the
            // automatic maximum off.
            Assert.Equal(0.25, viewer.Chart.ChartArea.AxisY.Max);

            // Edits left unapplied, with the minimum above the chart's maximum, give way to the
            // chart's axis when the box is ticked.
            max.Value = 60;
            min.Value = 40;
            auto.Checked = true;
            // Ticking the box reloads both boxes from the chart's axis: the applied 0.25 shows as
            // 25 and the minimum as -25, discarding the unapplied 60 and 40.
            Assert.Equal(25m, max.Value);
            Assert.Equal(-25m, min.Value);
        }

        [Fact]
        public void NarrowedXAxisStillShowsTheLinesOnScreen()
        {
            PortionOfWholeHistogramViewer viewer = new PortionOfWholeHistogramViewer();
            viewer.Dock = DockStyle.Fill;
            ChartDataSeries reads = viewer.Chart.ChartGroups[0].ChartData.SeriesList[0];
            reads.PointData.CopyDataIn(new PointF[] { new PointF(4, 0.1f), new PointF(16, 0.3f), new PointF(64, 0.8f), new PointF(256, 1) });
            using (Form form = new Form())
            {
                form.ClientSize = new Size(500, 320);
                form.Controls.Add(viewer);
                // The form must be on screen, since the check below copies real screen pixels
                // rather than drawing to a bitmap.
                form.Show();
                // The ends of the segment across 127..128 then lie tens of thousands of pixels off the plot.
                ChartProperties dialog = new ChartProperties(viewer.Chart);
                Forms.Field<CheckBox>(dialog, "autoXAxisCheckBox").Checked = false;
                Forms.Field<NumericUpDown>(dialog, "xAxisMaxNumericUpDown").Value = 128;
                Forms.Field<NumericUpDown>(dialog, "xAxisMinNumericUpDown").Value = 127;
                // With x limited to 127..128 the plot shows only part of the segment from 64 to
                // 256.
                Forms.Call(dialog, "applyButton_Click");

                Bitmap screen = new Bitmap(viewer.Width, viewer.Height);
                Forms.WaitFor(() =>
                {
                    using (Graphics g = Graphics.FromImage(screen))
                        g.CopyFromScreen(viewer.PointToScreen(Point.Empty), Point.Empty, screen.Size);
                    for (int y = 0; y < screen.Height; y++)
                        if (screen.GetPixel(screen.Width / 2, y).ToArgb() == reads.Color.ToArgb())
                            return true;
                    return false;
                });

                // Ticked again, the axis follows the data at both ends.
                Forms.Field<CheckBox>(dialog, "autoXAxisCheckBox").Checked = true;
                Forms.Call(dialog, "applyButton_Click");
                // The automatic minimum is 0 rather than the lowest x of 4, while the maximum is
                // the highest x, 256.
                Assert.Equal(0, viewer.Chart.ChartArea.AxisX.Min);
                Assert.Equal(256, viewer.Chart.ChartArea.AxisX.Max);
            }
        }

        [Fact]
        public void AccessPictureShowsTheScannedTraceAfterChangesDuringTheScan()
        {
            // Each read lies in the later half of the time and the whole offset range, outside
            // the 10 by 10 view that the picture shows before its first scan.
            TraceDataSet data = new TraceDataSet();
            for (int i = 0; i < 20000; i++)
                AddRow(data, "IRP_MJ_READ", 500, 1000, 100);
            using (Form form = new Form())
            {
                AccessPatternViewer viewer = new AccessPatternViewer();
                viewer.Dock = DockStyle.Fill;
                form.Controls.Add(viewer);
                form.Show();
                viewer.DataSource = data;
                viewer.Colors = new[] { Color.Red };
                Forms.Field<PictureBox>(viewer, "pictureBox").Refresh();

                BackgroundWorker worker = Forms.Field<BackgroundWorker>(viewer, "backgroundWorker");
                Forms.WaitFor(() => !worker.IsBusy && Forms.Field<long>(viewer, "t1") == 1000);
                Bitmap image = Forms.Field<Bitmap>(viewer, "image");
                // Three quarters across lies in the later half where the reads are and is red; one
                // quarter across holds no read and stays fully transparent, ARGB 0.
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(image.Width * 3 / 4, image.Height / 2).ToArgb());
                Assert.Equal(0, image.GetPixel(image.Width / 4, image.Height / 2).ToArgb());
            }
        }
    }
}

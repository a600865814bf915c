using System;
using System.Drawing;
using System.Windows.Forms;

namespace ViewerControls.Example
{
	/// <summary>
	/// Shows a PortionOfWholeHistogramViewer with two series of points, so that its menu and its
	/// properties dialog can be tried: the share of reads and of writes at or below each size.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			PortionOfWholeHistogramViewer viewer = new PortionOfWholeHistogramViewer();
			viewer.Dock = DockStyle.Fill;
			viewer.Chart.ChartArea.AxisX.Text = "Transfer Size (KB)";
			viewer.Chart.ChartArea.AxisY.Text = "Portion of Transactions";
			viewer.Chart.ChartGroups[0].ChartData.SeriesList[0].PointData.CopyDataIn(new PointF[] {
				new PointF(4, 0.1f), new PointF(16, 0.3f), new PointF(64, 0.8f), new PointF(256, 1f) });
			viewer.Chart.ChartGroups[0].ChartData.SeriesList[1].PointData.CopyDataIn(new PointF[] {
				new PointF(4, 0.4f), new PointF(16, 0.5f), new PointF(64, 0.7f), new PointF(256, 1f) });

			Form form = new Form();
			form.Text = "PortionOfWholeHistogramViewer";
			form.ClientSize = new Size(500, 320);
			form.Controls.Add(viewer);
			Application.Run(form);
		}
	}
}

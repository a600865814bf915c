/*
 * Drives the analyzer's ResultsForm on the trace files in the data folder, reading its private
 * controls with Forms.Field and firing its private handlers with Forms.Call instead of real input.
 * Each test opens a form through Open, which shows it and polls until its panel is enabled and
 * both statistics workers are idle, so assertions see finished text, grids and charts. Dialogs
 * that the form waits on, such as trace errors and Save As, are answered by a Forms.Answer timer.
 * The expected counts, totals and times come from the contents of the trace files.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1TrueDBGrid;
using FS_Analyze;
using ViewerControls;
using Xunit;

namespace Tests
{
    public class AnalyzerTests
    {
        /// <summary>
        /// Opens a trace as the analyzer's start does and waits until the form is ready.
        /// </summary>
        private static ResultsForm Open(string name)
        {
            ResultsForm form = new ResultsForm(TraceTests.DataFile(name));
            form.Show();
            // Statistics and histograms are filled by background workers after the form shows, so
            // returning earlier would let assertions read half-built text and charts; WaitFor
            // fails the test after 400 polls of 25 ms.
            Forms.WaitFor(() => Forms.Field<Panel>(form, "panel1").Enabled
                && !Forms.Field<BackgroundWorker>(form, "backgroundWorkerStatistics").IsBusy
                && !Forms.Field<BackgroundWorker>(form, "backgroundWorkerHistograms").IsBusy);
            return form;
        }

        private static string[] GridCommands(ResultsForm form)
        {
            C1TrueDBGrid grid = Forms.Field<C1TrueDBGrid>(form, "traceDBGrid");
            // Counts the rows the grid presents, so the result shrinks and grows with the reads
            // and writes checkboxes.
            string[] commands = new string[grid.Rows.Count];
            for (int i = 0; i < commands.Length; i++)
                commands[i] = (string)grid.Rows[i].Cells["Command"].Value;
            return commands;
        }

        [Fact]
        public void GlobalStatisticsDescribeTheTrace()
        {
            using (ResultsForm form = Open("trace.xml"))
            {
                string text = Forms.Field<RichTextBox>(form, "statsRichTextBox").Text;
                Assert.Contains("Device Manufacturer: Acme", text);
                Assert.Contains("Traffic generatated as fast as possible using single transactions", text);
                // The total is the sum of the two directions: 3500 read plus 1024 written gives
                // 4524.
                Assert.Contains("Bytes transferred:\n Reads: 3500\n Writes: 1024\n Total:   4524", text);
                Assert.Contains("Run time: 5.6ms", text);
                Assert.Contains("read transactions completed in\n <1ms: 3\n >1ms: 1", text);
                Assert.Contains("Number of files accessed: 2", text);
                Assert.Equal(2, Forms.Field<C1TrueDBGrid>(form, "PerFileDBGrid").Rows.Count);
            }
        }

        [Fact]
        public void ReadsAndWritesCheckboxesFilterTheTraceGrid()
        {
            using (ResultsForm form = Open("trace.xml"))
            {
                Assert.Equal(7, GridCommands(form).Length);
                CheckBox reads = Forms.Field<CheckBox>(form, "readsCheckBox");
                CheckBox writes = Forms.Field<CheckBox>(form, "writesCheckBox");

                reads.Checked = false;
                // Seven rows are four reads, two writes and the open; with reads unticked only the
                // two writes remain, so the open is hidden too, and the steps below show it back
                // only when both boxes are ticked (4 rows with writes off, 7 with both on).
                Assert.Equal(new[] { "IRP_MJ_WRITE", "IRP_MJ_WRITE" }, GridCommands(form));
                writes.Checked = false;
                Assert.Empty(GridCommands(form));
                reads.Checked = true;
                Assert.Equal(4, GridCommands(form).Length);
                Assert.All(GridCommands(form), command => Assert.Equal("IRP_MJ_READ", command));
                writes.Checked = true;
                Assert.Equal(7, GridCommands(form).Length);
            }
        }

        [Fact]
        public void FileChoiceAndCommandFilterReachTheAccessViewers()
        {
            using (ResultsForm form = Open("trace.xml"))
            {
                FileSelectionDialogBox box = Forms.Field<FileSelectionDialogBox>(form, "fileSelectionBox");
                AccessPatternViewer viewer = Forms.Field<AccessPatternViewer>(form, "perFileAPViewer");
                Control.ControlCollection files = Forms.Field<FlowLayoutPanel>(box, "filePanel").Controls;
                // Smallest total first: b.dat has 1024 bytes, a.dat 3500.
                Assert.Equal("b.dat", files[0].Text);
                Assert.Equal("a.dat", files[1].Text);

                ((CheckBox)files[1]).Checked = false;
                // Unticking a file adds its name to the per-file viewer's filter, which lists what
                // is left out.
                Assert.Equal(new ArrayList { "a.dat" }, viewer.Filter);
                Forms.Field<CheckBox>(form, "readsCheckBox").Checked = false;
                // The command goes ahead of the file name in the per-file filter, while the global
                // viewer's filter gets only the command.
                Assert.Equal(new ArrayList { "IRP_MJ_READ", "a.dat" }, viewer.Filter);
                Assert.Equal(new ArrayList { "IRP_MJ_READ" }, Forms.Field<AccessPatternViewer>(form, "globalAPViewer").Filter);
                ((CheckBox)files[1]).Checked = true;
                Assert.Equal(new ArrayList { "IRP_MJ_READ" }, viewer.Filter);
            }
        }

        [Fact]
        public void HistogramIntervalsFitTheLargestTransfer()
        {
            // Up to 32 KiB the 1024 intervals of 32 bytes are halved while half of them still
            // span more than the largest size's power of two; beyond it the width doubles until
            // they span it, plus one interval.
            foreach (object[] c in new[] { new object[] { "trace.xml", 32.0, 64 }, new object[] { "large.xml", 64.0, 1025 } })
            {
                using (ResultsForm form = Open((string)c[0]))
                {
                    ChartHistogram sizes = Forms.Field<HistogramViewer>(form, "sizeHistogramViewer")
                        .Chart.ChartGroups[0].ChartData.SeriesList[0].Histogram;
                    // Worked through: trace.xml gets 64 intervals of 32 bytes, 2048 bytes in all;
                    // large.xml gets 64-byte intervals, 1024 of them spanning 65536 bytes plus the
                    // extra one, 1025.
                    Assert.Equal((double)c[1], sizes.IntervalWidth);
                    Assert.Equal((int)c[2], sizes.IntervalNumber);
                }
            }
        }

        [Fact]
        public void TraceWithoutRecordsOpensEmptyAndOneThatCannotBeReadIsReported()
        {
            // The header's fields follow each other with no space between them.
            using (ResultsForm form = Open("header.xml"))
            {
                Assert.Empty(GridCommands(form));
                Assert.Contains("Device Manufacturer: Acme\nModel Name: Box 2", Forms.Field<RichTextBox>(form, "statsRichTextBox").Text);
            }

            bool reported = false;
            // The error is shown as a dialog that the code waits on, so this timer answers it with
            // OK from inside that wait; forms with other titles are left alone.
            using (Forms.Answer(dialog =>
            {
                if (dialog.Text != "Trace Error")
                    return;
                reported = true;
                dialog.DialogResult = DialogResult.OK;
            }))
            {
                // Open is not used here; the wait below passes only once the form has disposed
                // itself after the error was reported.
                ResultsForm form = new ResultsForm(TraceTests.DataFile("missing.xml"));
                form.Show();
                Forms.WaitFor(() => form.IsDisposed);
            }
            Assert.True(reported);
        }

        [Fact]
        public void GlobalAccessPictureZoomsInStepsBackAndResets()
        {
            using (ResultsForm form = Open("trace.xml"))
            {
                AccessPatternViewer viewer = Forms.Field<AccessPatternViewer>(form, "globalAPViewer");
                Forms.Field<TabControl>(form, "tabControl").SelectedTab = Forms.Field<TabPage>(form, "globalAccessTabPage");
                PictureBox picture = Forms.Field<PictureBox>(viewer, "pictureBox");
                Func<long[]> view = () => new[] { Forms.Field<long>(viewer, "t0"), Forms.Field<long>(viewer, "t1"),
                    Forms.Field<long>(viewer, "l0"), Forms.Field<long>(viewer, "l1") };
                Action<int, int, int, int> drag = (x0, y0, x1, y1) =>
                {
                    // The handlers are called directly with built mouse arguments: press at the
                    // first point, release at the second, with no move events between them.
                    Forms.Call(viewer, "PictureBox_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
                    Forms.Call(viewer, "PictureBox_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
                };
                long[] full = { 0, 5700, 0, 3000 };
                Forms.WaitFor(() => view().SequenceEqual(full));

                // The top left quarter is the first half of the time and the upper half of the offsets.
                drag(0, 0, picture.Width / 2, picture.Height / 2);
                Forms.WaitFor(() => !view().SequenceEqual(full));
                long[] first = view();
                // After the drag over the top-left quarter, t1 lies near 5700 / 2 = 2850 and l0
                // near 3000 / 2 = 1500, the ranges allowing for whole-pixel drag points, while t0
                // and l1 keep their full values.
                Assert.Equal(0, first[0]);
                Assert.InRange(first[1], 2800, 2900);
                Assert.InRange(first[2], 1450, 1550);
                Assert.Equal(3000, first[3]);

                drag(picture.Width / 4, picture.Height / 4, picture.Width / 2, picture.Height / 2);
                Forms.WaitFor(() => !view().SequenceEqual(first));
                // A right-button release steps back one zoom, from the second drag's view to the
                // first; a double click then returns to the full view.
                Forms.Call(viewer, "PictureBox_MouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                Forms.WaitFor(() => view().SequenceEqual(first));
                Forms.Call(viewer, "PictureBox_DoubleClick");
                Forms.WaitFor(() => view().SequenceEqual(full));
            }
        }

        [Fact]
        public void ChartMenuCopiesAndExportsTheThroughput()
        {
            string csv = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            using (ResultsForm form = Open("trace.xml"))
            {
                ThroughputViewer chart = Forms.Field<ThroughputViewer>(form, "throughputChart");
                // Series 2 holds the totals, so points there mean the chart is computed; the
                // export below is bytes per 0.5 s bucket over a million: 3500 / 0.5 = 7000 gives
                // 0.007 for reads, 1024 / 0.5 = 2048 gives 0.002048 for writes, 0.009048 in all.
                Forms.WaitFor(() => chart.Chart.ChartGroups[0].ChartData.SeriesList[2].PointData.Length > 0);
                // Another program asks for the copied image, and this one hands it over.
                Forms.Call(chart, "MenuItemCopy_Click");
                // The image stays with this process until asked for, so its events must keep being
                // pumped, here and inside WaitFor, for the paste to complete.
                Application.DoEvents();
                Process paste = Process.Start(new ProcessStartInfo("xclip", "-selection clipboard -t BITMAP -o")
                    { UseShellExecute = false, RedirectStandardOutput = true });
                Forms.WaitFor(() => paste.HasExited);
                Assert.NotEmpty(paste.StandardOutput.ReadToEnd());

                using (Forms.Answer(dialog =>
                {
                    if (dialog.Text != "Save As")
                        return;
                    // The file-name box starts as trace and is overwritten with the temporary CSV
                    // path before Save is pressed.
                    dialog.Controls.Cast<Control>().First(c => c.Text == "trace").Text = csv;
                    ((Button)dialog.Controls.Cast<Control>().First(c => c.Text == "Save")).PerformClick();
                }))
                    Forms.Call(chart, "MenuItemExport_Click");
            }
            // Everything falls in the first half second; the open counts as a write of nothing.
            Assert.Equal("READS\n0,0.007\n0.5,0\n\nWRITES\n0,0.002048\n0.5,0\n\nTOTAL\n0,0.009048\n0.5,0\n",
                File.ReadAllText(csv).Replace("\r", ""));
            File.Delete(csv);
        }
    }
}

using System.Collections;
using System.ComponentModel;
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
            Forms.WaitFor(() => Forms.Field<Panel>(form, "panel1").Enabled
                && !Forms.Field<BackgroundWorker>(form, "backgroundWorkerStatistics").IsBusy
                && !Forms.Field<BackgroundWorker>(form, "backgroundWorkerHistograms").IsBusy);
            return form;
        }

        private static string[] GridCommands(ResultsForm form)
        {
            C1TrueDBGrid grid = Forms.Field<C1TrueDBGrid>(form, "traceDBGrid");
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
        public void FilterStringKeepsOneTermAsTermsComeAndGo()
        {
            using (ResultsForm form = Open("trace.xml"))
            {
                BindingSource source = Forms.Field<BindingSource>(form, "traceDataSetBindingSource");
                CheckBox reads = Forms.Field<CheckBox>(form, "readsCheckBox");
                CheckBox writes = Forms.Field<CheckBox>(form, "writesCheckBox");

                writes.Checked = false;
                Assert.Equal("Command = 'IRP_MJ_READ'", source.Filter);
                reads.Checked = false;
                Assert.Equal("Command = 'none'", source.Filter);
                writes.Checked = true;
                Assert.Equal("Command = 'IRP_MJ_WRITE'", source.Filter);
                reads.Checked = true;
                Assert.Equal("", source.Filter);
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
                Assert.Equal(new ArrayList { "a.dat" }, viewer.Filter);
                Forms.Field<CheckBox>(form, "readsCheckBox").Checked = false;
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
                    Assert.Equal((double)c[1], sizes.IntervalWidth);
                    Assert.Equal((int)c[2], sizes.IntervalNumber);
                    ChartHistogram times = Forms.Field<HistogramViewer>(form, "svcTimeHistogramViewer")
                        .Chart.ChartGroups[0].ChartData.SeriesList[0].Histogram;
                    Assert.Equal(1.0, times.IntervalWidth);
                    Assert.Equal(100, times.IntervalNumber);
                }
            }
        }
    }
}

/*
 * Reads a trace file on a background worker while a separate thread keeps a wait box painted, then
 * fills the results tabs once parsing has finished. The constructor starts the parser, and
 * backgroundWorkerParser_RunWorkerCompleted does the rest on the UI thread: it binds both grids to
 * the filled dataset, starts the statistics and histogram workers, builds the throughput chart,
 * the two access pattern viewers and the file selection box, enables the controls and signals the
 * wait box to close. Both workers read the shared trace dataset, and they post their chart and
 * text updates back to the UI thread through Invoke. The Reads and Writes checkboxes show or hide
 * series 0 (reads) and series 1 (writes) on every chart. They then rewrite the grid row filter and
 * the lists of commands hidden by the viewers. Those handlers rely on objects that exist only
 * after parsing completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using TraceData;
using ViewerControls;
using XML_Parser;

namespace FS_Analyze
{
    public partial class ResultsForm : Form
    {
        /// <summary>
        /// Passed by ref to the Parser on the parser worker thread, which fills or replaces it; the
        /// statistics worker later turns each non-null field into a header line.
        /// </summary>
        private XML_Parser.UserSettings userSettings = new XML_Parser.UserSettings();
        /// <summary>
        /// Created in the constructor and filled by the Parser; the grids, charts and workers use
        /// it only from RunWorkerCompleted onward, after parsing has finished.
        /// </summary>
        private TraceDataSet trace;
        /// <summary>
        /// Created in RunWorkerCompleted just before the statistics worker starts, which feeds it
        /// every trace row.
        /// </summary>
        private TraceStatistics stats;
        /// <summary>
        /// Both are created after parsing; CmdCheckBox_CheckedChanged replaces
        /// globalAPViewer.Filter with the list of commands to hide.
        /// </summary>
        private AccessPatternViewer globalAPViewer, perFileAPViewer;
        /// <summary>
        /// Built by FileSelectionBoxInit; its own Filter list is kept in step with the two
        /// checkboxes.
        /// </summary>
        private FileSelectionDialogBox fileSelectionBox;
        /// <summary>
        /// Its series 0 and 1 are shown or hidden by the checkboxes, together with the same series
        /// of both histograms.
        /// </summary>
        private ThroughputViewer throughputChart;
        /// <summary>
        /// Handed to the Parser together with trace when parsing starts.
        /// </summary>
        private NameList filenames;
        /// <summary>
        /// Created unsignaled and set once, after parsing succeeds or fails, to end the wait box
        /// loop.
        /// </summary>
        private AutoResetEvent done;

        /// <summary>
        /// Returns as soon as the parser worker is started; the form is finished off later in
        /// backgroundWorkerParser_RunWorkerCompleted.
        /// </summary>
        public ResultsForm(string filename)
        {
            InitializeComponent();

            /* Because this is a long initialization, put up a wait box */
            UseWaitCursor = true;
            // The form's controls stay disabled until parsing completes. CmdCheckBox_CheckedChanged
            // and fileSelectButton_Click use fileSelectionBox and globalAPViewer, which stay null
            // until then. (Mono gives no mouse input to a form that was shown disabled.)
            panel1.Enabled = tabControl.Enabled = false;
            /* On a new thread to allow other operations to be performed simultaneously */
            done = new AutoResetEvent(false);
            // The wait box lives on this thread rather than the UI thread, so it keeps painting
            // while the form's own thread is busy.
            Thread waitBoxThread = new Thread(showWaitBox);
            waitBoxThread.Start();

            // Both objects must exist before RunWorkerAsync, because the parser's DoWork hands
            // them straight to the Parser.
            trace = new TraceDataSet();
            filenames = new NameList();

            /* Parsing the file on a separate thread will allow the wait box to
             * respond (repaint while waiting for the trace to be processed) */
            backgroundWorkerParser.RunWorkerAsync(filename);
        }

        /* Runs until the file has been parsed */
        private void showWaitBox()
        {
            // The wait box is created on this thread, so it belongs to it, and every call on it
            // has to stay here.
            WaitBox wb = new WaitBox();
            wb.Show();
            // The wait box has no message loop on its thread, so it repaints itself and handles its
            // messages (Mono shows nothing without them) every 100 ms until done is set in
            // backgroundWorkerParser_RunWorkerCompleted.
            while (!done.WaitOne(100, false))
            {
                wb.Refresh();
                Application.DoEvents();
            }
            // Reached only after done is set, so the wait box stays up through the whole parse.
            wb.Close();
        }

        /* Initialize the file selection box with the filenames sorted by total bytes */
        private void FileSelectionBoxInit()
        {
            /* Create an array with the filenames sorted by total bytes */
            int fileCol = trace.perFile.Columns.IndexOf("Filename");
            // The (double) and (string) casts below require the TotalBytes column to hold doubles
            // and Filename to hold strings; any other type throws InvalidCastException.
            int byteCol = trace.perFile.Columns.IndexOf("TotalBytes");
            // Both arrays hold one slot per perFile row, so j ends exactly at Count.
            string[] sortedfilenames = new string[trace.perFile.Count];
            double[] numBytes = new double[trace.perFile.Count];

            int j = 0;
            foreach (DataRow r in trace.perFile)
            {
                sortedfilenames[j] = (string)r.ItemArray[fileCol];
                numBytes[j] = (double)r.ItemArray[byteCol];
                j++;
            }
            // Sorts numBytes in ascending order and moves each filename with its byte count; for
            // example, bytes {300, 100, 200} with names {a, b, c} become names {b, c, a}, smallest
            // total first.
            Array.Sort(numBytes, sortedfilenames);

            /* Initialize the file selection box */
            fileSelectionBox = new FileSelectionDialogBox(sortedfilenames, perFileAPViewer);
        }

        /* Access pattern viewer for a specific file */
        private void PerFileAccessViewerInit(TabPage page)
        {
            // The file selection box is built around this viewer, so this method must run before
            // FileSelectionBoxInit.
            perFileAPViewer = new AccessPatternViewer();
            perFileAPViewer.DataSource = trace;
            page.Controls.Add(perFileAPViewer);
            perFileAPViewer.Dock = DockStyle.Fill;
            perFileAPViewer.Filter = null;
        }

        /* Access pattern viewer for the entire data set */
        private void GlobalAccessViewerInit(TabPage page)
        {
            // CmdCheckBox_CheckedChanged later replaces this viewer's null Filter with a list of
            // the commands to hide.
            globalAPViewer = new AccessPatternViewer();
            page.Controls.Add(globalAPViewer);
            globalAPViewer.DataSource = trace;
            globalAPViewer.Dock = DockStyle.Fill;
            globalAPViewer.Filter = null;
            globalAPViewer.Name = "globalAccessPatternViewer";
        }

        /// <summary>
        /// Gives the reads and writes series the same intervals, which start at 0, so their bars
        /// line up. For example, width 32 and number 1024 cover 0 to 32768.
        /// </summary>
        private void HistogramChartInit(HistogramViewer viewer, double width, int number)
        {
            /* Reads is series 0, writes is series 1 */
            C1.Win.C1Chart.ChartDataSeries series = viewer.Chart.ChartGroups[0].ChartData.SeriesList[0];
            series.Histogram.IntervalCreationMethod = C1.Win.C1Chart.IntervalMethodEnum.SemiAutomatic;
            series.Histogram.IntervalStart = 0;
            series.Histogram.IntervalWidth = width;
            series.Histogram.IntervalNumber = number;
            series.Histogram.DisplayType = C1.Win.C1Chart.DisplayTypeEnum.Histogram;

            // Series 1 gets exactly the same settings as series 0, so the two series share the
            // same interval edges.
            series = viewer.Chart.ChartGroups[0].ChartData.SeriesList[1];
            series.Histogram.IntervalCreationMethod = C1.Win.C1Chart.IntervalMethodEnum.SemiAutomatic;
            series.Histogram.IntervalStart = 0;
            series.Histogram.IntervalWidth = width;
            series.Histogram.IntervalNumber = number;
            series.Histogram.DisplayType = C1.Win.C1Chart.DisplayTypeEnum.Histogram;
        }

        /// <summary>
        /// Reachable only once the tab control is enabled after parsing, by which time
        /// fileSelectionBox has been built.
        /// </summary>
        private void fileSelectButton_Click(object sender, EventArgs e)
        {
            fileSelectionBox.Show();
        }

        /// <summary>
        /// Series 0 is reads on both histograms and the throughput chart; after toggling it, the
        /// filters are rebuilt from the state of both checkboxes.
        /// </summary>
        private void readsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (readsCheckBox.Checked)
            {
                sizeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[0].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Show;
                svcTimeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[0].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Show;
                throughputChart.Chart.ChartGroups[0].ChartData.SeriesList[0].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Show;
            }

            else
            {
                sizeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[0].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Hide;
                svcTimeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[0].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Hide;
                throughputChart.Chart.ChartGroups[0].ChartData.SeriesList[0].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Hide;
            }
            CmdCheckBox_CheckedChanged();
        }

        /// <summary>
        /// Mirrors readsCheckBox_CheckedChanged for series 1, the writes series.
        /// </summary>
        private void writesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (writesCheckBox.Checked)
            {
                sizeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[1].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Show;
                svcTimeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[1].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Show;
                throughputChart.Chart.ChartGroups[0].ChartData.SeriesList[1].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Show;
            }

            else
            {
                sizeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[1].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Hide;
                svcTimeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[1].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Hide;
                throughputChart.Chart.ChartGroups[0].ChartData.SeriesList[1].Display
                    = C1.Win.C1Chart.SeriesDisplayEnum.Hide;
            }
            CmdCheckBox_CheckedChanged();
        }

        /// <summary>
        /// Works from the current BindingSource filter and adds or removes only the three Command
        /// terms, so any other terms survive in their original order. Both boxes start checked, so
        /// the filter starts empty. Clearing Writes sets only flag 1, which gives "Command =
        /// 'IRP_MJ_READ'". Then clearing Reads removes that term, leaving "", and adds the 'none'
        /// term.
        /// </summary>
        private void CmdCheckBox_CheckedChanged()
        {
            ArrayList viewerFilter = new ArrayList();
            StringBuilder sb = new StringBuilder();
            string filter;
            // The grid filter names the commands to keep, while viewerFilter and
            // fileSelectionBox.Filter name the commands to hide. With only reads checked, the grid
            // keeps the READ term and the viewers hide IRP_MJ_WRITE. The 'none' term matches only
            // rows whose Command is literally 'none', which empties the grid when both boxes are
            // cleared.
            string[] filterStrings = { "Command = 'IRP_MJ_WRITE'", "Command = 'IRP_MJ_READ'", "Command = 'none'" };
            bool[] filterFlags = { false, false, false };

            // A null filter is treated as "", so the Contains and Length checks below work on the
            // first pass.
            if (traceDataSetBindingSource.Filter != null)
                filter = traceDataSetBindingSource.Filter;
            else
                filter = "";

            // With both boxes checked, no term is wanted, and both commands leave the selection
            // box's hide list.
            if (readsCheckBox.Checked && writesCheckBox.Checked)
            {
                filterFlags[0] = filterFlags[1] = filterFlags[2] = false;
                // Remove drops an entry from the selection box list, and the Contains checks
                // before each Add keep every command in that list at most once.
                fileSelectionBox.Filter.Remove("IRP_MJ_READ");
                fileSelectionBox.Filter.Remove("IRP_MJ_WRITE");
            }
            else if (readsCheckBox.Checked)
            {
                filterFlags[0] = filterFlags[2] = false;
                filterFlags[1] = true;
                viewerFilter.Add("IRP_MJ_WRITE");
                fileSelectionBox.Filter.Remove("IRP_MJ_READ");
                if (!fileSelectionBox.Filter.Contains("IRP_MJ_WRITE"))
                    fileSelectionBox.Filter.Add("IRP_MJ_WRITE");
            }
            else if (writesCheckBox.Checked)
            {
                filterFlags[1] = filterFlags[2] = false;
                filterFlags[0] = true;
                viewerFilter.Add("IRP_MJ_READ");
                fileSelectionBox.Filter.Remove("IRP_MJ_WRITE");
                if (!fileSelectionBox.Filter.Contains("IRP_MJ_READ"))
                    fileSelectionBox.Filter.Add("IRP_MJ_READ");
            }
            else
            {
                filterFlags[1] = filterFlags[0] = false;
                filterFlags[2] = true;
                viewerFilter.Add("IRP_MJ_WRITE");
                viewerFilter.Add("IRP_MJ_READ");
                if (!fileSelectionBox.Filter.Contains("IRP_MJ_READ"))
                    fileSelectionBox.Filter.Add("IRP_MJ_READ");
                if (!fileSelectionBox.Filter.Contains("IRP_MJ_WRITE"))
                    fileSelectionBox.Filter.Add("IRP_MJ_WRITE");
            }


            /* Why am I doing all this instead of simply putting everything into a string buffer
             * and converting it twice? I want to preserve the order of the subexpressions
             * in case it matters */

            for (int i = 0; i < 3; i++)
            {
                // A wanted term that is missing is appended after " AND ", so the earlier terms
                // keep their position.
                if (filterFlags[i] && !filter.Contains(filterStrings[i]))
                {
                    if (filter.Length == 0)
                        filter = filterStrings[i];
                    else
                    {
                        // sb is only scratch space and is emptied straight after use, so it starts
                        // empty on each use.
                        sb.Append(filter + " AND " + filterStrings[i]);
                        filter = sb.ToString();
                        sb.Remove(0, sb.Length);
                    }
                }

                else if (!filterFlags[i] && filter.Contains(filterStrings[i]))
                {
                    // Removal has three cases. A term that is the whole filter leaves "". A
                    // leading term is removed with the five characters of the " AND " that follows
                    // it, so "A AND B" becomes "B". Otherwise " AND term" is cut out where it
                    // first occurs.
                    if (filter.Length == filterStrings[i].Length)
                        filter = "";
                    else if (filter.StartsWith(filterStrings[i]))
                        filter = filter.Remove(0, filterStrings[i].Length + 5);
                    else
                    {
                        sb.Append(" AND " + filterStrings[i]);
                        filter = filter.Remove(filter.IndexOf(sb.ToString()), sb.Length);
                        sb.Remove(0, sb.Length);
                    }
                }
            }

            // The same expression also goes on the list behind the related currency manager for
            // the trace member, which the trace grid (DataMember "trace") is bound through.
            traceDataSetBindingSource.Filter = filter;
            ((BindingSource)traceDataSetBindingSource.GetRelatedCurrencyManager("trace").List).Filter = filter;
            // The viewers get the commands to hide, and Filter_Changed tells the selection box to
            // apply its updated list.
            globalAPViewer.Filter = viewerFilter;
            fileSelectionBox.Filter_Changed(this, null);
        }

        /// <summary>
        /// Makes one pass over the trace rows and collects sizes and service times for reads and
        /// writes separately; rows with any other command are skipped. The results, together with
        /// the interval settings derived from the largest transfer size, are then put into the
        /// charts on the UI thread.
        /// </summary>
        private void backgroundWorkerHistograms_DoWork(object sender, DoWorkEventArgs e)
        {
            int num_trans = trace.trace.Rows.Count;
            int commandCol = trace.trace.Columns.IndexOf("Command");
            int lengthCol = trace.trace.Columns.IndexOf("Length");
            int startCol = trace.trace.Columns.IndexOf("Start Time");
            int finishCol = trace.trace.Columns.IndexOf("Finish Time");
            double maxlen = 0;
            double svctime;
            SortedDictionary<double, double> readhist = new SortedDictionary<double, double>();
            SortedDictionary<double, double> writehist = new SortedDictionary<double, double>();
            double total_time = 0;
            // Each array is sized for every row, because all rows could be of one kind; only the
            // first n_reads or n_writes entries are filled.
            double[] readsizearr = new double[num_trans];
            double[] writesizearr = new double[num_trans];
            double[] readsvctimearr = new double[num_trans];
            double[] writesvctimearr = new double[num_trans];
            int n_reads = 0, n_writes = 0;

            foreach (DataRow r in trace.trace)
            {
                // The service time is the finish time minus the start time; it is divided by 1000
                // before it goes into the service time histogram, whose axis is labelled in ms.
                svctime = (double)r[finishCol] - (double)r[startCol];
                switch ((string)r[commandCol])
                {
                    case "IRP_MJ_READ":
                        if (readhist.ContainsKey((double)r[lengthCol]))
                            readhist[(double)r[lengthCol]] += svctime;
                        else
                            readhist[(double)r[lengthCol]] = svctime;

                        total_time += svctime;
                        readsizearr[n_reads] = (double)r[lengthCol];
                        maxlen = Math.Max(maxlen, readsizearr[n_reads]);
                        readsvctimearr[n_reads] = svctime / 1000;
                        n_reads++;
                        break;
                    case "IRP_MJ_WRITE":
                        if (writehist.ContainsKey((double)r[lengthCol]))
                            writehist[(double)r[lengthCol]] += svctime;
                        else
                            writehist[(double)r[lengthCol]] = svctime;

                        total_time += svctime;
                        writesizearr[n_writes] = (double)r[lengthCol];
                        maxlen = Math.Max(maxlen, writesizearr[n_writes]);
                        writesvctimearr[n_writes] = svctime / 1000;
                        n_writes++;
                        break;
                }
            }

            // The charts belong to the UI thread, which also changes them when a checkbox is
            // toggled, so they are filled there.
            Invoke((MethodInvoker)delegate
            {
                // Y takes the whole array and is then cut to the filled count, so the unused
                // trailing zeros are not plotted as transactions.
                C1.Win.C1Chart.ChartDataSeries cds = sizeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[0];
                cds.X.Clear();
                cds.Y.CopyDataIn(readsizearr);
                cds.Y.Length = n_reads;

                cds = sizeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[1];
                cds.X.Clear();
                cds.Y.CopyDataIn(writesizearr);
                cds.Y.Length = n_writes;

                cds = svcTimeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[0];
                cds.X.Clear();
                cds.Y.CopyDataIn(readsvctimearr);
                cds.Y.Length = n_reads;

                cds = svcTimeHistogramViewer.Chart.ChartGroups[0].ChartData.SeriesList[1];
                cds.X.Clear();
                cds.Y.CopyDataIn(writesvctimearr);
                cds.Y.Length = n_writes;

                /* Size of histogram intervals */
                double hist_interval = 32;
                /* Number of histogram intervals */
                int hist_count = 1024;
                int power;

                // Finds the smallest power of two, never below 2, that is at least maxlen. For
                // example, maxlen 100000 gives power 131072.
                for (power = 2; power < maxlen; power *= 2) ;
                // With power 131072, 32 × 1024 = 32768 is too small, so the width doubles to 128
                // (128 × 1024 = 131072) and the count becomes 1025. With power 4096, the count
                // halves from 1024 to 256, so the range ends between power and twice power. With
                // no read or write rows, power is 2 and the count halves down to 0.
                if (hist_interval * hist_count < power)
                {
                    for (; hist_interval * hist_count < power; hist_interval *= 2) ;
                    hist_count++;
                }
                else
                {
                    while (hist_interval * hist_count / 2 > power)
                    {
                        hist_count /= 2;
                    }
                }

                HistogramChartInit(sizeHistogramViewer, hist_interval, hist_count);
                // Service times, already in ms, get a fixed set of 100 one-wide intervals covering
                // 0 to 100.
                HistogramChartInit(svcTimeHistogramViewer, 1, 100);
            });
        }

        /// <summary>
        /// Fills a 30-slot array: slots 0–7 hold header lines from userSettings, and the statistics
        /// start at slot 8. At most 20 statistics lines are written, ending at slot 27. string.Join
        /// treats unused or null slots as empty strings, so they show up as blank lines.
        /// </summary>
        private void backgroundWorkerStatistics_DoWork(object sender, DoWorkEventArgs e)
        {
            uint numStatStrings = 8;
            string[] s = new string[30];
            if (userSettings.version != null)
                s[0] = "Test generated with NASPT version " + userSettings.version;
            if (userSettings.manufacturer != null)
                s[1] = "Device Manufacturer: " + userSettings.manufacturer;
            if (userSettings.modelname != null)
                s[2] = "Model Name: " + userSettings.modelname;
            if (userSettings.numDrives != null)
                s[3] = "Number of Disks: " + userSettings.numDrives;
            if (userSettings.raidLevel != null)
                s[4] = "RAID Level: " + userSettings.raidLevel;
            if (userSettings.comment != null)
                s[5] = "Notes: " + userSettings.comment;
            if (userSettings.mode != null)
                s[6] = "Test Mode: " + userSettings.mode;
            if (userSettings.style != null)
            {
                s[7] = "Traffic generatated ";
                // A style other than the three cases below leaves only the opening words and the
                // newline in s[7].
                switch (userSettings.style)
                {
                    case "full speed":
                        s[7] += "as fast as possible";
                        if (userSettings.qDepth != null)
                        {
                            // The queue depth is compared as a string, so only the exact text "1"
                            // gets the single-transaction wording.
                            if (userSettings.qDepth == "1")
                                s[7] += " using single transactions";
                            else
                                s[7] += " using up to " + userSettings.qDepth + " simultaneous transactions";
                        }

                        break;
                    case "original timings":
                        s[7] += "using original application timings";
                        break;
                    case "fixed delay":
                        s[7] += "using a fixed delay";
                        if (userSettings.delay != null)
                            s[7] += " of " + userSettings.delay;
                        break;
                }
                s[7] += "\n";
            }


            // Every row is added before any total is read, because each line below reports figures
            // for the whole trace.
            foreach (TraceDataSet.traceRow t in trace.trace)
            {
                stats.Add(t);

            }

            /* Basic general statistics */

            s[numStatStrings++] = string.Format("Bytes transferred:\n Reads: {0}\n Writes: {1}\n Total:   {2}\n",
                                                               stats.BytesRead, stats.BytesWritten, stats.BytesTotal);

            s[numStatStrings++] = string.Format("Run time: {0}ms\nAverage Throughput: {1:f3}MB/s",
                                                                stats.runTime / 1000, stats.Throughput);

            s[numStatStrings++] = "\nAverage Transfer Sizes (Bytes)";
            // Each line is written only when its transactions occurred, which avoids dividing by a
            // zero count.
            if (stats.NumReads > 0)
                s[numStatStrings++] = string.Format(" Reads:  {0:f0}",
                                                                    stats.BytesRead / stats.NumReads);
            if (stats.NumWrites > 0)
                s[numStatStrings++] = string.Format(" Writes:  {0:f0}",
                                                                    stats.BytesWritten / stats.NumWrites);
            if (stats.NumReads + stats.NumWrites > 0)
                s[numStatStrings++] = string.Format(" Overall: {0:f0}",
                                                                stats.BytesTotal / (stats.NumReads + stats.NumWrites));
            s[numStatStrings++] = "\nAverage Service Times (µs)";
            // The opens lines follow the same rule as reads and writes and appear only when at
            // least one open was counted.
            if (stats.NumReads > 0)
                s[numStatStrings++] = string.Format(" Reads: {0:f1}",
                                                                stats.AvgReadTime);
            if (stats.NumWrites > 0)
                s[numStatStrings++] = string.Format(" Writes: {0:f1}",
                                                                stats.AvgWriteTime);
            if (stats.NumOpens > 0)
                s[numStatStrings++] = string.Format(" Opens: {0:f1}",
                                                                stats.AvgOpenTime);

            s[numStatStrings++] = "\nMaximum Service Times (µs)";
            if (stats.NumReads > 0)
                s[numStatStrings++] = string.Format(" Reads: {0:f1}",
                                                                stats.MaxReadTime);
            if (stats.NumWrites > 0)
                s[numStatStrings++] = string.Format(" Writes: {0:f1}",
                                                                stats.MaxWriteTime);
            if (stats.NumOpens > 0)
                s[numStatStrings++] = string.Format(" Opens: {0:f1}",
                                                                stats.MaxOpenTime);

            if (stats.NumReads > 0)
                s[numStatStrings++] = string.Format("\nNumber of read transactions completed in\n <1ms: {0}\n >1ms: {1}",
                                                                stats.ReadsUnder1ms, stats.ReadsOver1ms);
            if (stats.NumWrites > 0)
                s[numStatStrings++] = string.Format("\nNumber of write transactions completed in\n <1ms: {0}\n >1ms: {1}",
                                                                stats.WritesUnder1ms, stats.WritesOver1ms);
            if (stats.NumOpens > 0)
                s[numStatStrings++] = string.Format("\nNumber of open transactions completed in\n <1ms: {0}\n >1ms: {1}",
                                                                stats.OpensUnder1ms, stats.OpensOver1ms);

            s[numStatStrings++] = string.Format("\nTotal transactions\n Reads: {0}\n Writes: {1}\n Opens: {2}",
                                                                        stats.NumReads, stats.NumWrites, stats.NumOpens);
            // The number of files is the number of rows in the perFile table.
            s[numStatStrings++] = string.Format("\nNumber of files accessed: {0}\n", trace.perFile.Rows.Count);


            /* Calculate average sequentiality across ALL files */
            double totalSeqAccesses = 0, totalAccesses = 0;
            // Sequentiality is the sum of GloballySequentialAccesses over the sum of read and
            // write accesses across all files. With no accesses it is 0 instead of a division by
            // zero.
            foreach (TraceDataSet.perFileRow r in trace.perFile)
            {
                totalAccesses += r.ReadAccesses + r.WriteAccesses;
                totalSeqAccesses += r.GloballySequentialAccesses;
            }
            decimal avgsequentiality = totalAccesses > 0 ? (decimal)(totalSeqAccesses / totalAccesses) : 0;

            // The P format scales the fraction by 100, so 0.25 prints as about 25.00 %, depending
            // on culture.
            s[numStatStrings++] = string.Format("Percentage of sequential accesses: {0:P}\n", avgsequentiality);
            // Several entries already contain their own newlines, so joining with "\n" adds the
            // blank lines between the sections.
            Invoke((MethodInvoker)delegate { statsRichTextBox.Text = string.Join("\n", s); });

        }

        /// <summary>
        /// The Parser constructor does all the work; anything it throws ends up in e.Error in
        /// RunWorkerCompleted.
        /// </summary>
        private void backgroundWorkerParser_DoWork(object sender, DoWorkEventArgs e)
        {
            string filename = (string)e.Argument;
            new Parser(filename, trace, filenames, ref userSettings);
        }

        /// <summary>
        /// Runs on the UI thread because the worker was started from there. Errors are handled
        /// first; otherwise data binding, the workers, the viewers and the file box are set up
        /// before the controls are enabled.
        /// </summary>
        private void backgroundWorkerParser_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A trace that could not be read is reported, and the window closes.
            if (e.Error != null)
            {
                // The wait box loop is ended before the modal message, so the wait box does not
                // stay up behind it.
                done.Set();
                MessageBox.Show(e.Error.Message, "Trace Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            // At design time the DataSource is only the dataset type; from here on it is the
            // filled dataset, and both grids are rebound to it.
            traceDataSetBindingSource.DataSource = trace;
            traceDBGrid.Rebind(true);
            PerFileDBGrid.Rebind(true);

            // stats must exist before the statistics worker starts, because that worker adds rows
            // to it at once.
            stats = new TraceStatistics();
            // Both workers run alongside the rest of this handler, but their Invoke calls can only
            // run on this thread once the handler returns.
            backgroundWorkerStatistics.RunWorkerAsync();
            backgroundWorkerHistograms.RunWorkerAsync();

            // The checkbox handlers use throughputChart, so it is created before the controls are
            // enabled.
            throughputChart = new ThroughputViewer();
            throughputTabPage.Controls.Add(throughputChart);
            throughputChart.Dock = DockStyle.Fill;
            throughputChart.DataSource = trace.trace;

            GlobalAccessViewerInit(globalAccessTabPage);
            PerFileAccessViewerInit(perFileAccessTabPage);


            // The service time axis says ms because the histogram worker divides each service time
            // by 1000.
            sizeHistogramViewer.Chart.ChartArea.AxisX.Text = "Transfer Size (bytes)";
            sizeHistogramViewer.Chart.ChartArea.AxisY.Text = "Observed Transactions";
            svcTimeHistogramViewer.Chart.ChartArea.AxisX.Text = "Service Time (ms)";
            svcTimeHistogramViewer.Chart.ChartArea.AxisY.Text = "Observed Transactions";

            // Must come after PerFileAccessViewerInit, because the file box receives
            // perFileAPViewer.
            FileSelectionBoxInit();
            // Enabling the controls comes after every object that the checkbox and button handlers
            // use has been created.
            panel1.Enabled = tabControl.Enabled = true;
            UseWaitCursor = false;
            // Ends the wait box loop, which then closes the wait box on its own thread.
            done.Set();

        }
    }
}

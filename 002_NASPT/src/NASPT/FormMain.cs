/*
 * Finds the workload traces beside the program and shows one checkbox and status label per test.
 * Run hands the target folder and the checked tests to a background worker, which for each test
 * loads the workload, creates its files on the target if that test is not yet prepared, replays
 * its operations, then reads the written trace back to report throughput. Progress reports carry a
 * kind code (0, 1 or 100) with either the Test or a TestCompleteEventArgs, and the window's thread
 * turns them into status text, the light image and the TestComplete event. Each test's Prepared
 * flag is set there and cleared whenever the target text changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using NASPerf.Properties;
using TraceData;
using XML_Parser;

namespace NASPT
{
    /// <summary>
    /// Lists the workloads beside the program as tests, and replays the checked ones against the
    /// target folder, writing each run's operations as a trace into the results folder.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Sent as the progress percentage only to tag what UserState holds: the Test for Preparing
        /// and Running, a TestCompleteEventArgs for Completed.
        /// </summary>
        private const int Preparing = 0, Running = 1, Completed = 100;

        /// <summary>
        /// The tests in the order SpecialSort returns; rows are laid out in this order, and
        /// ProgressChanged maps result names back to tests through this list.
        /// </summary>
        private ArrayList tests;
        /// <summary>
        /// Created by Replay when needed; each run writes results\&lt;test name&gt;.xml, and
        /// XmlWriter.Create replaces the file a previous run of that test left.
        /// </summary>
        private string resultsPath = Path.Combine(Application.StartupPath, "results");

        /// <summary>
        /// Raised on the window's thread at the end of each preparation and each run.
        /// </summary>
        public event EventHandler<TestCompleteEventArgs> TestComplete;

        public FormMain()
        {
            InitializeComponent();

            /* One test per workload file */
            string workloadPath = Path.Combine(Application.StartupPath, "workloads");
            ArrayList found = new ArrayList();
            // Directory.GetFiles throws if the workloads folder is missing, so the window cannot
            // be built without it.
            foreach (string file in Directory.GetFiles(workloadPath, "*.xml"))
            {
                Test test = new Test();
                // Validate names the test after the last part of a Windows path.
                test.File = workloadPath + "\\" + Path.GetFileName(file);
                test.Description = test.File;
                test.TestSuite = Path.GetFileName(workloadPath);
                test.Validate();
                found.Add(test);
            }
            // Layout and later lookups use the sorted list, not the folder's order.
            tests = Test.SpecialSort(found);

            // Rows sit 24 pixels apart from y = 3, each status label 4 pixels lower at x = 220;
            // the third test's checkbox lands at y = 51 and its label at y = 55.
            int y = 3;
            foreach (Test test in tests)
            {
                test.checkbox = new CheckBox();
                test.checkbox.AutoSize = true;
                test.checkbox.Location = new Point(3, y);
                test.checkbox.Text = test.Name;
                test.statusLabel = new Label();
                test.statusLabel.AutoSize = true;
                test.statusLabel.Location = new Point(220, y + 4);
                // Built with the components container, so the form's Dispose releases every
                // tooltip.
                test.tip = new ToolTip(components);
                test.tip.SetToolTip(test.checkbox, test.Description);
                testsPanel.Controls.Add(test.checkbox);
                testsPanel.Controls.Add(test.statusLabel);
                y += 24;
            }
        }

        /* A test is prepared on one target; another target needs it prepared again */
        private void targetTextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, so any edit, even one typed back, makes the next run
            // prepare every test again.
            foreach (Test test in tests)
                test.Prepared = false;
        }

        private void runButton_Click(object sender, EventArgs e)
        {
            ArrayList selected = new ArrayList();
            foreach (Test test in tests)
            {
                // Only checked tests run; their old status text is cleared so a previous result
                // does not linger beside a new run.
                if (test.checkbox.Checked)
                {
                    test.statusLabel.Text = "";
                    selected.Add(test);
                }
            }
            // With nothing checked the buttons stay as they are and no work starts.
            if (selected.Count == 0)
                return;

            // Run stays disabled until RunWorkerCompleted; RunWorkerAsync throws if called while
            // the worker is busy.
            runButton.Enabled = false;
            stopButton.Enabled = true;
            // The target text is read now, so edits made during the run do not change where it
            // works; DoWork unpacks this array in the same order.
            backgroundWorker.RunWorkerAsync(new object[] { targetTextBox.Text, selected });
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            // Only sets CancellationPending; DoWork checks it before each test and Replay before
            // each operation, so the operation under way finishes first.
            backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Prepares and runs the selected tests in order; each end is reported to the window's
        /// thread.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string target = (string)((object[])e.Argument)[0];
            ArrayList selected = (ArrayList)((object[])e.Argument)[1];
            // A run of more than one test reports the batch statuses and a single test the normal
            // ones, except that cancellation always reports TEST_BATCH_CANCEL.
            bool batch = selected.Count > 1;

            foreach (Test test in selected)
            {
                TestCompleteEventArgs result = new TestCompleteEventArgs(batch ? TestStatus.TEST_BATCH_SUCCESS : TestStatus.TEST_NORMAL_SUCCESS);
                result.Name = test.Name;
                bool targetFound = false;
                try
                {
                    // The flag stays set once Stop is pressed, so every remaining test in the list
                    // still passes through here and reports Cancelled.
                    if (backgroundWorker.CancellationPending)
                        throw new OperationCanceledException();
                    // targetFound is still false only when this check fails, so the catch shows
                    // the folder-missing message instead of the exception text.
                    if (!Directory.Exists(target))
                        throw new DirectoryNotFoundException(target);
                    targetFound = true;
                    TraceDataSet workload = LoadTrace(test.File);
                    // Preparation reports its own Completed result with Prep set, which lets
                    // ProgressChanged mark the test prepared. A fresh result is then built for the
                    // run because ReportProgress hands the first object to the window's thread,
                    // which may read it later; the fresh one also has Prep false. If Prepare
                    // throws, the catch reports the first result with an error status, and the
                    // test stays unprepared.
                    if (!test.Prepared)
                    {
                        result.Prep = true;
                        backgroundWorker.ReportProgress(Preparing, test);
                        Prepare(workload, target);
                        result.Text = "Prepared";
                        backgroundWorker.ReportProgress(Completed, result);
                        result = new TestCompleteEventArgs(result.Status);
                        result.Name = test.Name;
                    }
                    backgroundWorker.ReportProgress(Running, test);
                    // For example, a test named Copy writes results\Copy.xml.
                    string results = Path.Combine(resultsPath, test.Name + ".xml");
                    Replay(workload, target, results);

                    // Throughput comes from the replayed trace read back through the same parser,
                    // not from the workload.
                    TraceStatistics stats = new TraceStatistics();
                    foreach (TraceDataSet.traceRow row in LoadTrace(results).trace)
                        stats.Add(row);
                    // Three decimals: a throughput of 12.3456 shows as "12.346 MB/s".
                    result.Text = string.Format("{0:f3} MB/s", stats.Throughput);
                }
                catch (OperationCanceledException)
                {
                    result.Status = TestStatus.TEST_BATCH_CANCEL;
                    result.Text = "Cancelled";
                }
                catch (Exception ex)
                {
                    result.Status = batch ? TestStatus.TEST_BATCH_ERROR : TestStatus.TEST_NORMAL_ERROR;
                    result.Text = targetFound ? ErrorMessage(ex) : Resources.DNFEMessage;
                }
                // Each selected test gets exactly one Completed report, whether it succeeded,
                // failed or was cancelled.
                backgroundWorker.ReportProgress(Completed, result);
            }
        }

        /// <summary>
        /// For an IOException the low 16 bits of HResult are matched against the listed codes; for
        /// example 0x80070070 masks to 0x70, which is 112 and selects Error112Message. Any other
        /// code, or any other exception type, falls back to the exception's own message.
        /// </summary>
        private static string ErrorMessage(Exception ex)
        {
            if (ex is IOException)
            {
                switch (ex.HResult & 0xFFFF)
                {
                    case 3:
                        return Resources.Error3Message;
                    case 55:
                        return Resources.Error55Mesage;
                    case 64:
                        return Resources.Error64Message;
                    case 39: // a full disk as Mono reports it (ERROR_HANDLE_DISK_FULL)
                    case 112:
                        return Resources.Error112Message;
                }
            }
            return ex.Message;
        }

        /// <summary>
        /// Only the parser's effect on data is used; the Parser object itself is dropped, and each
        /// call gets a fresh settings object and name list so loads share no state.
        /// </summary>
        private static TraceDataSet LoadTrace(string file)
        {
            TraceDataSet data = new TraceDataSet();
            UserSettings settings = new UserSettings();
            new Parser(file, data, new NameList(), ref settings);
            return data;
        }

        /* Creates each file of the workload under the target, as long as the workload needs */
        private static void Prepare(TraceDataSet workload, string target)
        {
            foreach (TraceDataSet.perFileRow file in workload.perFile)
            {
                // FileMode.Create empties a file that already exists before SetLength sizes it;
                // the double FileSize is cast to long, dropping any fraction.
                using (FileStream stream = new FileStream(Path.Combine(target, file.Filename), FileMode.Create))
                    stream.SetLength((long)file.FileSize);
            }
        }

        /// <summary>
        /// Performs the workload's operations one at a time, as fast as possible, and writes
        /// each with its times in microseconds from the start of the run.
        /// </summary>
        private void Replay(TraceDataSet workload, string target, string results)
        {
            Directory.CreateDirectory(resultsPath);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            Dictionary<string, FileStream> streams = new Dictionary<string, FileStream>();
            // Grown to the largest Length seen so far and reused; a write sends its current bytes,
            // zeros until a read has filled part of it.
            byte[] buffer = new byte[0];
            uint sequence = 0;
            // Record times are ticks of this clock since the replay began, converted below to
            // microseconds.
            Stopwatch clock = Stopwatch.StartNew();
            try
            {
                using (XmlWriter writer = XmlWriter.Create(results, settings))
                {
                    writer.WriteStartElement("TRACE");
                    writer.WriteStartElement("HEADER");
                    writer.WriteElementString("TESTVERSION", Application.ProductVersion);
                    writer.WriteElementString("TRAFFICSTYLE", "full speed");
                    // One operation is in flight at a time.
                    writer.WriteElementString("QDEPTH", "1");
                    writer.WriteEndElement();

                    foreach (TraceDataSet.traceRow op in workload.trace)
                    {
                        if (backgroundWorker.CancellationPending)
                            throw new OperationCanceledException();
                        string path = Path.Combine(target, op.Filename);
                        FileStream stream;
                        // An open of a path not yet held leaves stream null; any other operation
                        // on a file seen for the first time opens it here, before the clock is
                        // read, so that open is not counted in its time.
                        if (!streams.TryGetValue(path, out stream) && op.Command != "IRP_MJ_OPEN")
                            stream = streams[path] = Open(path);
                        if (buffer.Length < op.Length)
                            buffer = new byte[(int)op.Length];

                        // Only the operation itself falls between start and finish; commands other
                        // than the three below do nothing but still get a record.
                        long start = clock.ElapsedTicks;
                        switch (op.Command)
                        {
                            // A repeated open closes the handle already held for the path and
                            // stores a new one, so later reads and writes use it.
                            case "IRP_MJ_OPEN":
                                if (stream != null)
                                    stream.Close();
                                streams[path] = Open(path);
                                break;
                            case "IRP_MJ_READ":
                                // Every read and write seeks first, so the operations need not
                                // follow file order.
                                stream.Seek((long)op.Offset, SeekOrigin.Begin);
                                stream.Read(buffer, 0, (int)op.Length);
                                break;
                            case "IRP_MJ_WRITE":
                                stream.Seek((long)op.Offset, SeekOrigin.Begin);
                                stream.Write(buffer, 0, (int)op.Length);
                                break;
                        }
                        long finish = clock.ElapsedTicks;

                        writer.WriteStartElement("RECORD");
                        writer.WriteElementString("TYPE", op.Type);
                        writer.WriteElementString("SEQUENCE_NUMBER", (++sequence).ToString("X"));
                        // Ticks to microseconds: at 10,000,000 ticks per second, 25,000 ticks
                        // becomes 25,000 × 1,000,000 / 10,000,000 = 2500.
                        writer.WriteElementString("START_TIME", (start * 1000000 / Stopwatch.Frequency).ToString());
                        writer.WriteElementString("FINISH_TIME", (finish * 1000000 / Stopwatch.Frequency).ToString());
                        writer.WriteElementString("IRP_MAJOR", op.Command);
                        // Length and offset are written in hex; a length of 4096 becomes "1000".
                        writer.WriteElementString("ARG1", ((ulong)op.Length).ToString("X"));
                        writer.WriteElementString("ARG3", ((ulong)op.Offset).ToString("X"));
                        writer.WriteElementString("FILENAME", op.Filename);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
            finally
            {
                // Runs after a cancel or a failed operation too, so no handle on the target stays
                // open.
                foreach (FileStream stream in streams.Values)
                    stream.Close();
            }
        }

        /* Unbuffered, so that every read and write goes to the target */
        private static FileStream Open(string path)
        {
            // FileMode.Open throws if the file does not exist; FileShare.ReadWrite lets another
            // handle on the same file coexist.
            return new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the window's thread, so it may touch controls.
            switch (e.ProgressPercentage)
            {
                case Preparing:
                    lightPictureBox.Image = Resources.YellowLightOn;
                    ((Test)e.UserState).statusLabel.Text = "Preparing...";
                    break;
                case Running:
                    lightPictureBox.Image = Resources.GreenLightOn;
                    ((Test)e.UserState).statusLabel.Text = "Running...";
                    break;
                case Completed:
                    TestCompleteEventArgs result = (TestCompleteEventArgs)e.UserState;
                    // The result carries only a name; Find maps it back to the test in tests.
                    Test test = Test.Find(result.Name, tests);
                    test.statusLabel.Text = result.Text;
                    // Only a successful preparation report has Prep with a success status; a
                    // failed one leaves Prepared false so the next run prepares again.
                    if (result.Prep && (result.Status == TestStatus.TEST_NORMAL_SUCCESS || result.Status == TestStatus.TEST_BATCH_SUCCESS))
                        test.Prepared = true;
                    if (TestComplete != null)
                        TestComplete(this, result);
                    break;
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs once after the last test, cancelled or not, and returns the light and buttons
            // to idle.
            lightPictureBox.Image = Resources.GreenLightOff;
            runButton.Enabled = true;
            stopButton.Enabled = false;
        }
    }
}

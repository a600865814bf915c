/*
 * Exercises the exerciser's Test helpers and its main form: SpecialSort and Validate on bare Test
 * objects, then whole runs through FormMain against a fresh temporary target folder. Run ticks the
 * named tests, sets the target, presses Run and optionally Stop through the private handlers, and
 * polls until the form's worker is idle, returning each TestCompleteEventArgs raised meanwhile. A
 * run's recorded trace under the results folder is parsed with TraceTests.Parse and compared with
 * its workload. The start-up test invokes the private Program.Main by reflection and answers every
 * window it opens through Forms.Answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NASPT;
using TraceData;
using XML_Parser;
using Xunit;

namespace Tests
{
    public class ExerciserTests
    {
        private static Test Named(string name)
        {
            Test test = new Test();
            test.Name = name;
            return test;
        }

        private static string[] Names(ArrayList tests)
        {
            List<string> names = new List<string>();
            foreach (Test test in tests)
                names.Add(test.Name);
            return names.ToArray();
        }

        [Fact]
        public void SpecialSortPutsKnownWorkloadsFirstInItsOrderThenTheRestByName()
        {
            ArrayList tests = new ArrayList { Named("Zip"), Named("File copy to NAS"), Named("Alpha"),
                Named("HD Video Playback"), Named("hd video playback"), Named("Backup") };
            ArrayList sorted = Test.SpecialSort(tests);
            // Known workloads come first in a fixed order that ignores their input order; the
            // match is case-sensitive, so hd video playback falls among the rest, which sort
            // alphabetically with Zip after it, unlike an ordinal comparison.
            Assert.Equal(new[] { "HD Video Playback", "Backup", "File copy to NAS", "Alpha", "hd video playback", "Zip" },
                Names(sorted));
            // The input list keeps its order, so SpecialSort returns a new list.
            Assert.Equal("Zip", ((Test)tests[0]).Name);
        }

        [Fact]
        public void ValidateNamesATestAfterItsFile()
        {
            Test test = new Test();
            test.File = @"C:\workloads\Office Productivity.xml";
            test.Validate();
            Assert.Equal("Office Productivity", test.Name);
        }

        /// <summary>
        /// Ticks the named tests, sets the target and presses Run, then collects every end.
        /// </summary>
        private static List<TestCompleteEventArgs> Run(FormMain form, string target, bool stop, params string[] names)
        {
            List<TestCompleteEventArgs> ends = new List<TestCompleteEventArgs>();
            // A handler is added on each call and not removed, so on a reused form an earlier
            // call's list keeps collecting later ends; each call returns only its own list.
            form.TestComplete += delegate(object sender, TestCompleteEventArgs e) { ends.Add(e); };
            Forms.Field<TextBox>(form, "targetTextBox").Text = target;
            foreach (string name in names)
                Test.Find(name, Forms.Field<ArrayList>(form, "tests")).checkbox.Checked = true;
            Forms.Call(form, "runButton_Click");
            if (stop)
                Forms.Call(form, "stopButton_Click");
            Forms.WaitFor(() => !Forms.Field<BackgroundWorker>(form, "backgroundWorker").IsBusy);
            return ends;
        }

        private static TraceDataSet Parse(string file)
        {
            UserSettings settings = new UserSettings();
            return TraceTests.Parse(file, ref settings);
        }

        [Fact]
        public void RunPreparesTheTargetAndRecordsTheWorkloadsOperations()
        {
            string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(target);
            using (FormMain form = new FormMain())
            {
                List<TestCompleteEventArgs> ends = Run(form, target, false, "File copy to NAS");

                // One end for the preparation pass and one for the measured run; the prepared
                // copy.dat is 30 × 65536 = 1966080 bytes.
                Assert.Equal(2, ends.Count);
                Assert.True(ends[0].Prep);
                Assert.False(ends[1].Prep);
                Assert.All(ends, e => Assert.Equal(TestStatus.TEST_NORMAL_SUCCESS, e.Status));
                Assert.EndsWith(" MB/s", ends[1].Text);
                Assert.Equal(30 * 65536, new FileInfo(Path.Combine(target, "copy.dat")).Length);

                TraceDataSet workload = Parse(Path.Combine(Application.StartupPath, "workloads", "File copy to NAS.xml"));
                TraceDataSet results = Parse(Path.Combine(Application.StartupPath, "results", "File copy to NAS.xml"));
                // The recorded run must repeat the workload's operations one for one in the same
                // order; only times differ, so just their order within each row is checked.
                Assert.Equal(workload.trace.Count, results.trace.Count);
                for (int i = 0; i < workload.trace.Count; i++)
                {
                    TraceDataSet.traceRow expected = (TraceDataSet.traceRow)workload.trace.Rows[i];
                    TraceDataSet.traceRow actual = (TraceDataSet.traceRow)results.trace.Rows[i];
                    Assert.Equal(expected.Command, actual.Command);
                    Assert.Equal(expected.Filename, actual.Filename);
                    Assert.Equal(expected.Offset, actual.Offset);
                    Assert.Equal(expected.Length, actual.Length);
                    Assert.True(actual.Finish_Time >= actual.Start_Time);
                }
            }
            Directory.Delete(target, true);
        }

        [Fact]
        public void MissingPathAndMissingTargetFolderAreReported()
        {
            string workload = Path.Combine(Application.StartupPath, "workloads", "Subfolder.xml");
            // Copied into the workloads folder before FormMain is built, so the form can find
            // Subfolder among its tests.
            File.Copy(TraceTests.DataFile("Subfolder.xml"), workload, true);
            string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(target);
            try
            {
                using (FormMain form = new FormMain())
                {
                    // The workload's file lies in a folder that the target does not have.
                    List<TestCompleteEventArgs> ends = Run(form, target, false, "Subfolder");
                    // A failing run raises a single end carrying the system's missing-path
                    // message, with no second end after it.
                    Assert.Single(ends);
                    Assert.Equal(TestStatus.TEST_NORMAL_ERROR, ends[0].Status);
                    Assert.Equal("The system cannot find the path specified.", ends[0].Text);

                    // Subfolder is still ticked from the call above, so this run is made against a
                    // folder that does not exist.
                    ends = Run(form, "/no/such/share", false);
                    Assert.Equal("The target folder was not found.", ends[0].Text);
                }
            }
            finally
            {
                File.Delete(workload);
                Directory.Delete(target, true);
            }
        }

        [Fact]
        public void StartAsksAboutLargeMemoryAndOpensTheWindowOnlyToGoOn()
        {
            MethodInfo main = typeof(FormMain).Assembly.GetType("NASPT.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            List<string> seen = new List<string>();
            DialogResult memory = DialogResult.No;
            // Environment's private os field is swapped for a made-up 10.0 system below and
            // restored in finally, so later code sees the real value again.
            FieldInfo os = typeof(Environment).GetField("os", BindingFlags.NonPublic | BindingFlags.Static);
            object system = os.GetValue(null);
            using (Forms.Answer(form =>
            {
                if (!seen.Contains(form.Text))
                    seen.Add(form.Text);
                // The main window is closed as soon as it shows so that Main can return; every
                // other form is answered, No or Yes to the memory question and OK to the rest.
                if (form is FormMain)
                    form.Close();
                else
                    form.DialogResult = form.Text == "Large Memory Size" ? memory : DialogResult.OK;
            }))
            {
                // Every machine here has more than 2 GiB.
                main.Invoke(null, null);
                Assert.Equal(new[] { "Large Memory Size" }, seen);
                memory = DialogResult.Yes;
                seen.Clear();
                main.Invoke(null, null);
                Assert.Equal("Large Memory Size", seen[0]);
                Assert.Equal("Exerciser", seen[seen.Count - 1]);

                // A system that reports 10.0, as Windows 10 does, gets the notice and then the window.
                seen.Clear();
                os.SetValue(null, new OperatingSystem(PlatformID.Unix, new Version(10, 0)));
                try
                {
                    main.Invoke(null, null);
                }
                finally
                {
                    os.SetValue(null, system);
                }
            }
            // With a 10.0 system the support notice comes between the memory question and the main
            // window.
            Assert.Equal(new[] { "Large Memory Size", "NASPT support notice", "Exerciser" }, seen);
        }

        [Fact]
        public void BatchReportsBatchStatusesAndStopCancelsIt()
        {
            string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(target);
            using (FormMain form = new FormMain())
            {
                List<TestCompleteEventArgs> ends = Run(form, target, false, "HD Video Playback", "File copy to NAS");
                Assert.Equal(new[] { "HD Video Playback", "HD Video Playback", "File copy to NAS", "File copy to NAS" },
                    ends.ConvertAll(e => e.Name).ToArray());
                Assert.All(ends, e => Assert.Equal(TestStatus.TEST_BATCH_SUCCESS, e.Status));

                // Both tests are still ticked; Stop makes the last end a batch cancel with the
                // text Cancelled.
                ends = Run(form, target, true);
                Assert.Equal(TestStatus.TEST_BATCH_CANCEL, ends[ends.Count - 1].Status);
                Assert.Equal("Cancelled", ends[ends.Count - 1].Text);
            }
            Directory.Delete(target, true);
        }
    }
}

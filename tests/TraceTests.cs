/*
 * Locates data files in the data folder beside the test binaries and parses traces with Parser,
 * whose constructor fills the given TraceDataSet and updates the settings passed by ref. The tests
 * check that parse of trace.xml, and TraceStatistics fed rows built by hand.
 */
using System;
using System.IO;
using TraceData;
using XML_Parser;
using Xunit;

namespace Tests
{
    public class TraceTests
    {
        public static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        public static TraceDataSet Parse(string file, ref UserSettings settings)
        {
            TraceDataSet data = new TraceDataSet();
            // Constructed only for its effect: the parse happens in the constructor, and the
            // object itself is dropped.
            new Parser(file, data, new NameList(), ref settings);
            return data;
        }

        [Fact]
        public void ParseKeepsReadWriteOpenWithHeaderAndFileTotals()
        {
            UserSettings settings = new UserSettings();
            TraceDataSet data = Parse(DataFile("trace.xml"), ref settings);

            Assert.Equal("Acme", settings.manufacturer);
            Assert.Equal("Box 2", settings.modelname);
            Assert.Equal("full speed", settings.style);
            Assert.Equal("1", settings.qDepth);
            Assert.Null(settings.delay);

            // The IRP_MJ_SET_INFORMATION and IRP_MJ_CLOSE records are skipped, and their values
            // stay out of the rows that follow them.
            Assert.Equal(7, data.trace.Count);
            foreach (TraceDataSet.traceRow row in data.trace)
                Assert.Contains(row.Command, new[] { "IRP_MJ_READ", "IRP_MJ_WRITE", "IRP_MJ_OPEN" });
            TraceDataSet.traceRow open = (TraceDataSet.traceRow)data.trace.Rows[0];
            Assert.Equal(0.0, open.Offset);
            Assert.Equal(0.0, open.Length);

            TraceDataSet.perFileRow a = data.perFile.FindByFilename("a.dat");
            Assert.Equal(4.0, a.ReadAccesses);
            Assert.Equal(0.0, a.WriteAccesses);
            Assert.Equal(3500.0, a.ReadBytes);
            Assert.Equal(1750.0, a.AccessTime);
            Assert.Equal(3000.0, a.FileSize);
            // 1000 follows 0 right after it, 2000 follows 1000 with b.dat between, and 2000+500
            // lies inside the last access.
            Assert.Equal(2.0, a.SequentialAccesses);
            Assert.Equal(1.0, a.GloballySequentialAccesses);
            Assert.Equal(1.0, a.RepeatAccesses);
            // Compared to 10 decimal places, since 2/3 has no exact decimal form.
            Assert.Equal(2m / 3m, a.PercentSequential, 10);
            TraceDataSet.perFileRow b = data.perFile.FindByFilename("b.dat");
            Assert.Equal(2.0, b.WriteAccesses);
            Assert.Equal(1024.0, b.WriteBytes);
            Assert.Equal(1024.0, (double)b["TotalBytes"]);
            Assert.Equal(1024.0, b.FileSize);
            Assert.Equal(1.0, b.SequentialAccesses);
            Assert.Equal(0.0, b.GloballySequentialAccesses);
            Assert.Equal(0.5m, b.PercentSequential);
        }

        [Fact]
        public void ExactlyOneMillisecondCountsAsOverAndAStartAtZeroIsKept()
        {
            TraceDataSet data = new TraceDataSet();
            TraceStatistics stats = new TraceStatistics();
            double start = 0;
            foreach (double time in new double[] { 999, 1000 })
            {
                TraceDataSet.traceRow row = (TraceDataSet.traceRow)data.trace.NewRow();
                row.Command = "IRP_MJ_WRITE";
                row.Start_Time = start;
                // Each row finishes where the next starts: the first spans 0 to 999 and the second
                // 999 to 1999.
                row.Finish_Time = start += time;
                // Rows are given to the statistics without being added to the table.
                stats.Add(row);
            }
            Assert.Equal(1u, stats.WritesUnder1ms);
            // 999 is under 1 ms while 1000 already counts as over, so only durations below 1000
            // are under.
            Assert.Equal(1u, stats.WritesOver1ms);
            // The first record starts at 0, which is a time like any other.
            Assert.Equal(1999.0, stats.runTime);
        }
    }
}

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

            // The IRP_MJ_CLOSE record is skipped.
            Assert.Equal(7, data.trace.Count);
            foreach (TraceDataSet.traceRow row in data.trace)
                Assert.NotEqual("IRP_MJ_CLOSE", row.Command);
            TraceDataSet.traceRow open = (TraceDataSet.traceRow)data.trace.Rows[0];
            Assert.Equal(0.0, open.Offset);
            Assert.Equal(0.0, open.Length);

            TraceDataSet.perFileRow a = data.perFile.FindByFilename("a.dat");
            Assert.Equal(4.0, a.ReadAccesses);
            Assert.Equal(0.0, a.WriteAccesses);
            Assert.Equal(3500.0, a.ReadBytes);
            Assert.Equal(1750.0, a.AccessTime);
            Assert.Equal(3000.0, a.FileSize);
            TraceDataSet.perFileRow b = data.perFile.FindByFilename("b.dat");
            Assert.Equal(2.0, b.WriteAccesses);
            Assert.Equal(1024.0, b.WriteBytes);
            Assert.Equal(1024.0, (double)b["TotalBytes"]);
            Assert.Equal(1024.0, b.FileSize);
        }

        [Fact]
        public void SequentialGloballySequentialAndRepeatAccessesAreToldApart()
        {
            UserSettings settings = new UserSettings();
            TraceDataSet data = Parse(DataFile("trace.xml"), ref settings);

            // a.dat: 1000 follows 0 right after it, 2000 follows 1000 with b.dat between, and
            // 2000+500 lies inside the last access.
            TraceDataSet.perFileRow a = data.perFile.FindByFilename("a.dat");
            Assert.Equal(2.0, a.SequentialAccesses);
            Assert.Equal(1.0, a.GloballySequentialAccesses);
            Assert.Equal(1.0, a.RepeatAccesses);
            Assert.Equal(2m / 3m, a.PercentSequential, 10);
            TraceDataSet.perFileRow b = data.perFile.FindByFilename("b.dat");
            Assert.Equal(1.0, b.SequentialAccesses);
            Assert.Equal(0.0, b.GloballySequentialAccesses);
            Assert.Equal(0.5m, b.PercentSequential);
        }

        [Fact]
        public void StatisticsOverParsedTrace()
        {
            UserSettings settings = new UserSettings();
            TraceDataSet data = Parse(DataFile("trace.xml"), ref settings);
            TraceStatistics stats = new TraceStatistics();
            foreach (TraceDataSet.traceRow row in data.trace)
                stats.Add(row);

            Assert.Equal(4u, stats.NumReads);
            Assert.Equal(2u, stats.NumWrites);
            Assert.Equal(1u, stats.NumOpens);
            Assert.Equal(4524.0, stats.BytesTotal);
            Assert.Equal(5600.0, stats.runTime);
            Assert.Equal(4524.0 / 5600.0, stats.Throughput, 10);
            Assert.Equal(425.0, stats.AvgReadTime);
            Assert.Equal(1000.0, stats.MaxReadTime);
        }

        [Fact]
        public void ExactlyOneMillisecondCountsAsOver()
        {
            TraceDataSet data = new TraceDataSet();
            TraceStatistics stats = new TraceStatistics();
            foreach (double time in new double[] { 999, 1000 })
            {
                TraceDataSet.traceRow row = (TraceDataSet.traceRow)data.trace.NewRow();
                row.Command = "IRP_MJ_WRITE";
                row.Start_Time = 1;
                row.Finish_Time = 1 + time;
                stats.Add(row);
            }
            Assert.Equal(1u, stats.WritesUnder1ms);
            Assert.Equal(1u, stats.WritesOver1ms);
        }

        [Fact]
        public void NameListFindsNothingAfterRemove()
        {
            NameList names = new NameList();
            names.Add("a.dat");
            Assert.Equal("a.dat", names.Find("a.dat").Value);
            names.Remove("a.dat");
            Assert.Null(names.Find("a.dat"));
            names.Add("a.dat");
            Assert.NotNull(names.Find("a.dat"));
        }
    }
}

/*
 * Builds running totals from trace records for read, write and open commands. Each record passed
 * to Add updates the time span, and counts, times and bytes for its command, and the properties
 * derive averages, throughput and run time from those totals. Clear resets everything, so one
 * instance can be reused across batches of records.
 */
namespace TraceData
{
    public class TraceStatistics
    {
        /// <summary>
        /// Only read and write records add their Length here; open records add no bytes.
        /// </summary>
        double bytesWritten, bytesRead;
        /// <summary>
        /// Clear sets the maxima to zero, so a negative duration can never become a maximum.
        /// </summary>
        double maxReadTime, maxWriteTime, maxOpenTime;
        uint readsUnder1ms, writesUnder1ms, opensUnder1ms;
        uint readsOver1ms, writesOver1ms, opensOver1ms;
        uint numReads, numWrites, numOpens;
        double totalReadTime, totalWriteTime, totalOpenTime;
        double start, finish;
        bool started;

        public double BytesTotal
        {
            get { return bytesRead + bytesWritten; }
        }
        public double BytesWritten { get { return bytesWritten; } }
        public double BytesRead { get { return bytesRead; } }
        public double Throughput
        {
            get
            {
                // The span runs from the first record's start to the last record's finish; before
                // any Add both are zero, so 0.0/0.0 gives NaN.
                return (bytesRead + bytesWritten) / (finish - start);
            }
        }

        /// <summary>
        /// With no reads both operands are zero, so the double division yields NaN rather than
        /// throwing; the same holds for writes and opens.
        /// </summary>
        public double AvgReadTime { get { return totalReadTime / numReads; } }
        public double AvgWriteTime { get { return totalWriteTime / numWrites; } }
        public double AvgOpenTime { get { return totalOpenTime / numOpens; } }
        public double MaxReadTime { get { return maxReadTime; } }
        public double MaxWriteTime { get { return maxWriteTime; } }
        public double MaxOpenTime { get { return maxOpenTime; } }

        public uint ReadsUnder1ms { get { return readsUnder1ms; } }
        public uint WritesUnder1ms { get { return writesUnder1ms; } }
        public uint OpensUnder1ms { get { return opensUnder1ms; } }

        public uint ReadsOver1ms { get { return readsOver1ms; } }
        public uint WritesOver1ms { get { return writesOver1ms; } }
        public uint OpensOver1ms { get { return opensOver1ms; } }

        public uint NumReads { get { return numReads; } }
        public uint NumWrites { get { return numWrites; } }
        public uint NumOpens { get { return numOpens; } }

        /// <summary>
        /// This is the same span that Throughput divides by.
        /// </summary>
        public double runTime { get { return finish - start; } }


        public TraceStatistics()
        {
            // Sharing Clear makes a new instance identical to a cleared one.
            Clear();
        }
        /// <summary>
        /// Clearing started lets Add take the next record's start again.
        /// </summary>
        public void Clear()
        {
            maxOpenTime = maxReadTime = maxWriteTime = 0;
            bytesRead = bytesWritten = 0;

            readsUnder1ms = writesUnder1ms = opensUnder1ms = 0;
            readsOver1ms = writesOver1ms = opensOver1ms = 0;

            numReads = numWrites = numOpens = 0;
            totalReadTime = totalWriteTime = totalOpenTime = start = finish = 0;
            started = false;
        }

        public void Add(TraceDataSet.traceRow item)
        {
            // For example, a Start_Time of 5000 and a Finish_Time of 5800 give a dt of 800, which
            // is counted as under 1000.
            double dt = item.Finish_Time - item.Start_Time;

            // Start is the first added record's start, whatever its value. Finish is the last
            // added record's finish, not the latest one, so records are expected in time order.
            if (!started) { start = item.Start_Time; started = true; }
            finish = item.Finish_Time;
            // Any other command string matches no case, so the record changes only start and
            // finish.
            switch (item.Command)
            {
                case "IRP_MJ_READ":
                    totalReadTime += dt;
                    numReads++;
                    bytesRead += item.Length;
                    // A dt of exactly 1000 fails the strict test and is counted as over.
                    if (dt < 1000) readsUnder1ms++;
                    else readsOver1ms++;
                    if (dt > maxReadTime) maxReadTime = dt;
                    break;

                case "IRP_MJ_WRITE":
                    totalWriteTime += dt;
                    numWrites++;
                    bytesWritten += item.Length;
                    if (dt < 1000) writesUnder1ms++;
                    else writesOver1ms++;
                    if (dt > maxWriteTime) maxWriteTime = dt;
                    break;

                case "IRP_MJ_OPEN":
                    totalOpenTime += dt;
                    numOpens++;
                    if (dt < 1000) opensUnder1ms++;
                    else opensOver1ms++;
                    if (dt > maxOpenTime) maxOpenTime = dt;
                    break;
            }
        }
    }
}

/*
 * Holds a trace in two typed DataTables: "trace", one row per record with its command, file,
 * times, offset and length, and "perFile", one row per file name with counters. Each table
 * overrides GetRowType and NewRowFromBuilder so that NewRow and Rows hand back traceRow or
 * perFileRow, whose properties read and write columns by name. The "perFile" table is keyed on
 * Filename, which lets FindByFilename fetch a file's row and rejects a second row with the same
 * name.
 */
using System;
using System.Collections;
using System.Data;

namespace TraceData
{
    /// <summary>
    /// A trace as the parser reads it: one row per kept record in the "trace" table, and the
    /// running totals of each file, keyed by its name, in the "perFile" table.
    /// </summary>
    public class TraceDataSet : DataSet
    {
        /// <summary>
        /// Created once in the constructor and added to Tables, so these fields and Tables["trace"]
        /// and Tables["perFile"] are the same objects.
        /// </summary>
        private traceDataTable tableTrace;
        private perFileDataTable tablePerFile;

        public TraceDataSet()
        {
            DataSetName = "TraceDataSet";
            tableTrace = new traceDataTable();
            tablePerFile = new perFileDataTable();
            Tables.Add(tableTrace);
            Tables.Add(tablePerFile);
        }

        public traceDataTable trace
        {
            get { return tableTrace; }
        }

        public perFileDataTable perFile
        {
            get { return tablePerFile; }
        }

        /// <summary>
        /// Enumerating yields the DataRow objects in Rows, which are traceRow instances because of
        /// the overrides below, so a foreach over traceRow casts cleanly.
        /// </summary>
        public class traceDataTable : DataTable, IEnumerable
        {
            public traceDataTable() : base("trace")
            {
                Columns.Add("Index", typeof(uint));
                Columns.Add("Type", typeof(string));
                Columns.Add("Command", typeof(string));
                Columns.Add("Filename", typeof(string));
                // Index, Type, Command, Filename and both times have no default, so reading one
                // through its property before it is set fails the cast from DBNull.
                Columns.Add("Start Time", typeof(double));
                Columns.Add("Finish Time", typeof(double));
                // Records without ARG1 or ARG3 still get an offset and a length.
                Columns.Add("Offset", typeof(double)).DefaultValue = 0.0;
                Columns.Add("Length", typeof(double)).DefaultValue = 0.0;
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public void AddtraceRow(traceRow row)
            {
                // Rows.Add throws if the row is already in a table.
                Rows.Add(row);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            /// <summary>
            /// With this and NewRowFromBuilder, NewRow builds a traceRow, so rows can be cast to
            /// the typed class.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(traceRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new traceRow(builder);
            }
        }

        public class perFileDataTable : DataTable, IEnumerable
        {
            public perFileDataTable() : base("perFile")
            {
                // Columns.Add returns the new column, so it is added and made the key in one step;
                // adding a second row with the same name throws ConstraintException.
                PrimaryKey = new DataColumn[] { Columns.Add("Filename", typeof(string)) };
                // Counters that the parser only increments start at 0.
                foreach (string name in new string[] { "ReadAccesses", "WriteAccesses", "ReadBytes",
                    "WriteBytes", "AccessTime", "FileSize", "LastOffset", "LastLength",
                    "SequentialAccesses", "GloballySequentialAccesses", "RepeatAccesses" })
                {
                    Columns.Add(name, typeof(double)).DefaultValue = 0.0;
                }
                // Expression columns are computed by the table and cannot be set; 3 reads and 2
                // writes give TotalAccesses 5.
                Columns.Add("TotalAccesses", typeof(double), "ReadAccesses + WriteAccesses");
                Columns.Add("TotalBytes", typeof(double), "ReadBytes + WriteBytes");
                // Unlike the counters this is decimal, starting at 0m.
                Columns.Add("PercentSequential", typeof(decimal)).DefaultValue = 0m;
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public void AddperFileRow(perFileRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Returns null when no row has that name.
            /// </summary>
            public perFileRow FindByFilename(string filename)
            {
                return (perFileRow)Rows.Find(filename);
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(perFileRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new perFileRow(builder);
            }
        }

        /// <summary>
        /// Built only by the table's NewRowFromBuilder, through NewRow.
        /// </summary>
        public class traceRow : DataRow
        {
            internal traceRow(DataRowBuilder builder) : base(builder)
            {
            }

            public uint Index
            {
                get { return (uint)this["Index"]; }
                set { this["Index"] = value; }
            }

            public string Type
            {
                get { return (string)this["Type"]; }
                set { this["Type"] = value; }
            }

            public string Command
            {
                get { return (string)this["Command"]; }
                set { this["Command"] = value; }
            }

            public string Filename
            {
                get { return (string)this["Filename"]; }
                set { this["Filename"] = value; }
            }

            public double Start_Time
            {
                get { return (double)this["Start Time"]; }
                set { this["Start Time"] = value; }
            }

            public double Finish_Time
            {
                get { return (double)this["Finish Time"]; }
                set { this["Finish Time"] = value; }
            }

            /// <summary>
            /// Defaults to 0.0, so a record given no offset reads 0.
            /// </summary>
            public double Offset
            {
                get { return (double)this["Offset"]; }
                set { this["Offset"] = value; }
            }

            public double Length
            {
                get { return (double)this["Length"]; }
                set { this["Length"] = value; }
            }

            /// <summary>
            /// The service time: finish less start.
            /// </summary>
            public double Delta
            {
                // A record started at 100 and finished at 350 gives 250; with either time unset
                // the read fails like the time properties.
                get { return Finish_Time - Start_Time; }
            }
        }

        public class perFileRow : DataRow
        {
            internal perFileRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Filename
            {
                get { return (string)this["Filename"]; }
                set { this["Filename"] = value; }
            }

            public double ReadAccesses
            {
                get { return (double)this["ReadAccesses"]; }
                set { this["ReadAccesses"] = value; }
            }

            public double WriteAccesses
            {
                get { return (double)this["WriteAccesses"]; }
                set { this["WriteAccesses"] = value; }
            }

            public double ReadBytes
            {
                get { return (double)this["ReadBytes"]; }
                set { this["ReadBytes"] = value; }
            }

            public double WriteBytes
            {
                get { return (double)this["WriteBytes"]; }
                set { this["WriteBytes"] = value; }
            }

            public double AccessTime
            {
                get { return (double)this["AccessTime"]; }
                set { this["AccessTime"] = value; }
            }

            public double FileSize
            {
                get { return (double)this["FileSize"]; }
                set { this["FileSize"] = value; }
            }

            public double LastOffset
            {
                get { return (double)this["LastOffset"]; }
                set { this["LastOffset"] = value; }
            }

            public double LastLength
            {
                get { return (double)this["LastLength"]; }
                set { this["LastLength"] = value; }
            }

            public double SequentialAccesses
            {
                get { return (double)this["SequentialAccesses"]; }
                set { this["SequentialAccesses"] = value; }
            }

            public double GloballySequentialAccesses
            {
                get { return (double)this["GloballySequentialAccesses"]; }
                set { this["GloballySequentialAccesses"] = value; }
            }

            public double RepeatAccesses
            {
                get { return (double)this["RepeatAccesses"]; }
                set { this["RepeatAccesses"] = value; }
            }

            /// <summary>
            /// No setter because the column is the expression ReadAccesses + WriteAccesses.
            /// </summary>
            public double TotalAccesses
            {
                get { return (double)this["TotalAccesses"]; }
            }

            public decimal PercentSequential
            {
                // Cast to decimal to match the column's type; a cast to double would throw.
                get { return (decimal)this["PercentSequential"]; }
                set { this["PercentSequential"] = value; }
            }
        }
    }
}

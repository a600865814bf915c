/*
 * Reads an XML trace file in one pass. Values from the children of HEADER are copied into a
 * UserSettings struct, and each RECORD becomes a trace row built from its child elements. Only
 * read, write and open records are kept. Each kept row is added to the trace table and folded into
 * a per-file summary that counts accesses and bytes, tracks the highest end offset, and classifies
 * accesses as sequential or repeat against the previous access to that file. The constructor does
 * all the work and closes the reader even if parsing throws.
 */
using System;
using System.Xml;
using TraceData;
using System.Collections.Generic;

namespace XML_Parser
{
	public class Parser
	{
		XmlReader reader;
		XmlReaderSettings readerSettings = new XmlReaderSettings();
	
		string filename;
									  
		/// <summary>
		/// userSettings is passed by ref so that header values written during parsing reach the
		/// caller's struct.
		/// </summary>
		public Parser(string filename, TraceDataSet data, NameList names,
		              ref UserSettings userSettings)
		{
			reader = XmlReader.Create(filename, readerSettings);
			this.filename = filename;
			try {
				Parse(data, names, ref userSettings);
			}
			finally {
				reader.Close();
			}
		}
		
		private void Parse (TraceDataSet data, NameList names, ref UserSettings settings)
	  	{
			String reading;
			// Create a new element for our table
			TraceDataSet.traceRow row = (TraceDataSet.traceRow)data.trace.NewRow();
			// Only this first row gets explicit zeros; rows created after each RECORD end come
			// straight from NewRow.
			row.Offset = 0;
			row.Length = 0;
		    // Skip prolog until reaching the root element.
			reader.MoveToContent();
			TraceDataSet.perFileRow perRow;
			LinkedListNode<String> node;
			TraceDataSet.traceRow prevRow;
			// Everything before the first RECORD start tag is scanned here; only HEADER is
			// processed and every other node is skipped.
			while (!reader.EOF && !reader.IsStartElement("RECORD")) {
				if (reader.IsStartElement("HEADER")) {
					// This loop reads nodes until the HEADER end tag and copies each known child's
					// text into the settings. ReadElementString already moves past the child, so only
					// other nodes are stepped over.
					while (reader.NodeType != XmlNodeType.EndElement
				       || reader.Name != "HEADER") {
						switch (reader.Name) {
							case "MANUFACTURER":
								settings.manufacturer = reader.ReadElementString();
								break;
							case "MODELNAME":
								settings.modelname = reader.ReadElementString();
								break;
							case "DRIVES":
								settings.numDrives = reader.ReadElementString();
								break;
							case "RAIDLEVEL":
								settings.raidLevel = reader.ReadElementString();
								break;
							case "COMMENT":
								settings.comment = reader.ReadElementString();
								break;
							case "TESTVERSION":
								settings.version = reader.ReadElementString();
								break;
							case "TESTMODE":
								settings.mode = reader.ReadElementString();
								break;
							case "QDEPTH":
								settings.qDepth = reader.ReadElementString();
								break;
							case "TRAFFICSTYLE":
								settings.style = reader.ReadElementString();
								break;
							case "DELAY":
								settings.delay = reader.ReadElementString();
								break;
							default:
								reader.Read();
								break;
						}
					}
				}
				else {
					// Read next node.
					reader.Read();
				}
			}
			// Each field's ReadEndElement already moves to the next node, so only other nodes are
			// stepped over.
			while (!reader.EOF) {
			
			// Fields are matched by element name alone, so a repeated field within one record
			// overwrites the earlier value.
			if (reader.NodeType == XmlNodeType.Element) {
			  switch (reader.Name) {
				case "TYPE":
					reader.ReadStartElement();
					row.Type = reader.ReadString();
					reader.ReadEndElement();
					break;
				case "SEQUENCE_NUMBER":
					reader.ReadStartElement();
					reading = reader.ReadString();
					// The sequence number, ARG1 and ARG3 are parsed as hexadecimal, so "1A"
					// becomes 26; text that is not hex throws and ends parsing.
					row.Index = Convert.ToUInt32(reading, 16);
					reader.ReadEndElement();
					break;
				case "START_TIME":
					reader.ReadStartElement();
					// The time text is read as a long, then stored as a Double.
					row.Start_Time = (Double)(UInt64)reader.ReadContentAsLong();
					reader.ReadEndElement();
					break;
				case "FINISH_TIME":
					reader.ReadStartElement();
					row.Finish_Time = (Double)(UInt64)reader.ReadContentAsLong();
					reader.ReadEndElement();
					break;
				case "IRP_MAJOR":
					reader.ReadStartElement();
					row.Command = reader.ReadString();
					reader.ReadEndElement();
					break;
				case "ARG1":
					reader.ReadStartElement();
					reading = reader.ReadString();
					row.Length = Convert.ToUInt64(reading, 16);
					reader.ReadEndElement();
					break;
				case "ARG3":
					reader.ReadStartElement();
					reading = reader.ReadString();
					row.Offset = Convert.ToUInt64(reading, 16);
					reader.ReadEndElement();
					break;
				case "FILENAME":
					reader.ReadStartElement();
					row.Filename = reader.ReadString();
					// When NameList already holds this name, the stored value replaces the one
					// just read; otherwise the new name is added to the list.
					if ((node = names.Find(row.Filename)) != null) {
						row.Filename = (String)node.Value.Clone();
					}
					else {
						names.Add(row.Filename);
					}
					reader.ReadEndElement();
					break;
				default:
					reader.Read();
					break;
			  }
			}
			else {
			  // If it's the end of a record, add it to the data set
			  if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "RECORD") {
			    // Records with any other command are dropped, though the row is still reset below.
			    if (row.Command == "IRP_MJ_READ" || row.Command == "IRP_MJ_WRITE"
			        || row.Command == "IRP_MJ_OPEN") {
					data.trace.AddtraceRow(row);
					// The first kept row for a file creates its summary; for a read or write the
					// matching counter starts at 1 and the byte count starts at Length.
					if ((perRow = data.perFile.FindByFilename(row.Filename)) == null) {
						perRow = (TraceDataSet.perFileRow)data.perFile.NewRow();
						perRow.Filename = row.Filename;
						if (row.Command == "IRP_MJ_READ") {
							perRow.ReadAccesses = 1;
							perRow.ReadBytes = row.Length;
							perRow.WriteAccesses = perRow.WriteBytes = 0;
						}
						else if (row.Command == "IRP_MJ_WRITE") {
							perRow.WriteAccesses = 1;
							perRow.WriteBytes = row.Length;
							perRow.ReadAccesses = perRow.ReadBytes = 0;
						}
						perRow.AccessTime = row.Delta;
						// FileSize is the end of the highest range seen, e.g. offset 4096 with
						// length 512 gives 4608.
						perRow.FileSize = row.Offset + row.Length;
						perRow.LastOffset = row.Offset;
						perRow.LastLength = row.Length;
						data.perFile.AddperFileRow(perRow);
						
					}
					else {
						// AccessTime sums Delta over every kept row for the file, opens included.
						perRow.AccessTime += row.Delta;
						if (row.Command == "IRP_MJ_READ" || row.Command == "IRP_MJ_WRITE") {
							if (row.Command == "IRP_MJ_READ") {
								perRow.ReadBytes += row.Length;
								perRow.ReadAccesses += 1;
							}
							else {
								perRow.WriteBytes += row.Length;
								perRow.WriteAccesses += 1;
							}
							// Sequential and repeat checks start only once the file has more than
							// one read or write.
							if (perRow.ReadAccesses + perRow.WriteAccesses > 1) {
								// An access is sequential when it starts exactly where the
								// previous access to this file ended, e.g. last 0 and 4096
								// followed by offset 4096; offset 0 never counts. It is also
								// globally sequential when the row just before it in the trace
								// table is for the same file.
								if (row.Offset == perRow.LastOffset + perRow.LastLength
								    && row.Offset != 0) {
									perRow.SequentialAccesses += 1;
									prevRow = (TraceDataSet.traceRow)data.trace.Rows[data.trace.Rows.IndexOf(row) - 1];
									if (row.Filename == prevRow.Filename) {
										perRow.GloballySequentialAccesses += 1;
									}
								}
								else if (row.Offset >= perRow.LastOffset
									&& row.Offset + row.Length <= perRow.LastOffset + perRow.LastLength) {
									// A repeat lies wholly inside the previous range, e.g. last
									// 4096 and 8192 followed by 6000 and 1000.
									perRow.RepeatAccesses += 1;
								}
								try {
									perRow.PercentSequential = (Decimal)(perRow.SequentialAccesses
									               / (perRow.TotalAccesses
														- perRow.RepeatAccesses));
								}
								catch (OverflowException) {
									perRow.PercentSequential = 0;
								}
							}
							// The last range is updated only after the comparisons, so the next
							// access is checked against this one.
							perRow.LastOffset = row.Offset;
							perRow.LastLength = row.Length;
							if (perRow.FileSize < row.Offset + row.Length)
								perRow.FileSize = row.Offset + row.Length;
						}
					}
			    }
			    // Re-initialize row values to nulls for next row
			    row = (TraceDataSet.traceRow)data.trace.NewRow();
			  } // end if
			  // Text, end tags and other non-element nodes are stepped over one node at a time.
			  reader.Read();
			} // end else
			}

		  }
	}
	
	/// <summary>
	/// Header values are kept as the raw element text, with no conversion.
	/// </summary>
	public struct UserSettings
	{
		public String manufacturer;
		public String modelname;
		public String numDrives;
		public String raidLevel;
		public String comment;
		public String version;
		public String mode;
		public String qDepth;
		public String style;
		public String delay;
	}
}

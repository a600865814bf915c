using System;
using System.Windows.Forms;
using System.Drawing;

namespace NASPT
{
	[Serializable]
	public class Test : IComparable
	{
		public System.Windows.Forms.CheckBox checkbox;
		public Label statusLabel;
        public System.Windows.Forms.ToolTip tip;

		// Name of the Test
		private string name;
        private string description;
		private string file;
		private string testsuite;
        private bool prepared;

		/// <summary>
		/// Constructor
		/// </summary>
		public Test()
		{
			name = "";
			file = "";
            description = "";
			testsuite = "";
            prepared = false;
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string File
		{
			get
			{
				return file;
			}
			set
			{
				file = value;
			}
		}

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public bool Prepared
        {
            get
            {
                return prepared;
            }
            // checkbox must be assigned before Prepared is set, because the setter recolours it. A
            // prepared test is drawn in the highlight colour and an unprepared one in the normal
            // text colour.
            set
            {
                prepared = value;
                if (prepared)
                    checkbox.ForeColor = System.Drawing.SystemColors.Highlight;
                else
                    checkbox.ForeColor = System.Drawing.SystemColors.ControlText;
            }
        }

		public string TestSuite
		{
			get
			{
				return testsuite;
			}
			set
			{
				testsuite = value;
			}
		}

		/// <summary>
		/// Sorting function
		/// </summary>
		/// <param name="obj">The Test object to compare against.</param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			if (obj is Test)
			{
				Test test = (Test) obj;

				return Name.CompareTo(test.Name);
			}

			throw new ArgumentException("Test.CompareTo: Passed object is not of type Test.");
		}

		/// <summary>
		/// Validate the test.  This ensures the name will always work.
		/// </summary>
		public void Validate()
		{
			if (name == "")
			{
				string[] strings = file.Split(@"\".ToCharArray());

				if (strings.Length > 0)
				{
					name = strings[strings.Length - 1].Replace(".xml", "");
				}
				else
				{
					name = file;
				}
			}
		}

		/// <summary>
		/// Every element of list must be a string, or the foreach cast throws. The match is exact
		/// and case-sensitive.
		/// </summary>
		public static bool IsInList(string name, System.Collections.ArrayList list)
		{
			foreach(string s in list)
			{
				if (s == name)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the first test whose name matches exactly, or null when there is none or the
		/// list is null. Every element must be a Test.
		/// </summary>
		public static Test Find(string name, System.Collections.ArrayList tests)
		{
			if (tests == null)
				return null;

			foreach(Test test in tests)
			{
				if (test.name == name)
					return test;
			}

			return null;
		}

		/// <summary>
		/// Returns the zero-based position of the first exact match, counting every entry before
		/// it. It returns -1 when there is no match or the list is null.
		/// </summary>
		public static int IndexOf(string name, System.Collections.ArrayList tests)
		{
			if (tests == null)
				return -1;

			int i = 0;

			foreach(Test test in tests)
			{
				if (test.name == name)
					return i;

				i ++;
			}

			return -1;
		}

		/// <summary>
		/// Returns a new list: the named workloads first, in the order of the blocks below, then
		/// every other test sorted by name. The input list keeps its order.
		/// </summary>
		public static System.Collections.ArrayList SpecialSort(System.Collections.ArrayList tests)
		{
			// We need to place these tests in a specific order at the front.  First, get a clone of the tests
			// so that we dont mess up the orignal order.
			System.Collections.ArrayList old = (System.Collections.ArrayList) tests.Clone();
			// Each found test is removed from old so it cannot be added again when the rest are
			// appended. Names are matched exactly and case-sensitively, and a name that is absent
			// is skipped. Only the first test with a given name is moved; any duplicate stays with
			// the rest.
			System.Collections.ArrayList reordered = new System.Collections.ArrayList();

			// Add the App Launch at the front and remove it from the old list
			int index = IndexOf("App Launch", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the HD Playback will move to the top of the list
			index = IndexOf("HD Video Playback", old);

			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the 2x HD Playback will move to the top of the list
			index = IndexOf("2x HD Playback", old);

			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the 3x HD Playback will move to the top of the list
			index = IndexOf("3x HD Playback", old);

			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the 4x HD Playback will move to the top of the list
			index = IndexOf("4x HD Playback", old);

			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the HD Video Record
			index = IndexOf("HD Video Record", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the HD Playback and Recond
			index = IndexOf("HD Playback and Record", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the HD 2xPlayback 2xRecord
			index = IndexOf("HD 2xPlayback 2xRecord", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the HD Playback with Office
			index = IndexOf("HD Playback with Office", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the HD Playback with Backup
			index = IndexOf("HD Playback with Backup", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the Content Creation test
			index = IndexOf("Content Creation", old);

			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the Office Productivity test
			index = IndexOf("Office Productivity", old);

			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the Backup
			index = IndexOf("Backup", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the Restore
			index = IndexOf("Restore", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the File Copy to NAS
			index = IndexOf("File copy to NAS", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the File Copy from NAS
			index = IndexOf("File copy from NAS", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the Dir Copy to NAS
			index = IndexOf("Dir copy to NAS", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the Dir Copy from NAS
			index = IndexOf("Dir copy from NAS", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Add the Photo Album
			index = IndexOf("Photo Album", old);
			if (index != -1)
			{
				reordered.Add(old[index]);
				old.RemoveAt(index);
			}

			// Next sort the rest of the tests
			old.Sort();

			foreach(Test t in old)
			{
				reordered.Add(t);
			}
			return reordered;
		}
	}
}

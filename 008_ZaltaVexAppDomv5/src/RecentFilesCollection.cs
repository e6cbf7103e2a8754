/*
 * Keeps recently used file paths as full paths, seeded from settings and written back to settings
 * after every change. A new entry goes to the front and replaces any duplicate that differs only
 * in case. After files that no longer exist are dropped, the list is trimmed to Max.
 */
using System;
using System.IO;
using System.Linq;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public class RecentFilesCollection : WithEventsList<string>
	{
		private int _max;

		public RecentFilesCollection()
		{
			SuspendEvents();
			AddRange(DomSettings.Dom.RecentFiles.Mrus ?? new string[0]);
			_max = DomSettings.Dom.RecentFiles.MaxCount;
			ResumeEvents();
		}


		public int Max
		{
			get { return _max; }
			set
			{
				_max = value;
				TrimToMax();
			}
		}

		public void RemoveMissingFiles()
		{
			for (int i = 0; i < Count; i++)
			{
				var file = this[i];
				if (!File.Exists(file))
				{
					RemoveAt(i);
					i--;
				}
			}
		}

		private void TrimToMax()
		{
			RemoveMissingFiles();

			// A Max of 0 means no limit, though missing files are still removed.
			if (Max == 0)
				return;

			while (Count > Max)
				RemoveAt(Count - 1);
		}

		protected override void Set(int index, string value, bool insert)
		{
			value = System.IO.Path.GetFullPath(value);

			// While events are suspended, a value is stored at the given index with no reordering,
			// deduplication or trimming.
			if (AreEventsSuspended)
			{
				base.Set(index, value, insert);
				return;
			}

			// remove duplicates
			int dupIndex = -1;
			for (int i = 0; i < Count; i++)
			{
				if (String.Compare(this[i], value, true) == 0)
				{
					dupIndex = i;
					break;
				}
			}
			if (dupIndex >= 0)
			{
				SuspendEvents();
				RemoveAt(dupIndex);
				ResumeEvents();
			}

			// The index and insert flag are ignored: adding a.txt to [b.txt, a.txt] removes slot
			// 1, then inserts at 0, giving [a.txt, b.txt].
			base.Set(0, value, true);
			TrimToMax();
		}

		protected override void OnChanged(ListEventArgs<string> e)
		{
			base.OnChanged(e);

			DomSettings.Dom.RecentFiles.Mrus = this.ToArray<string>();
		}
	}
}

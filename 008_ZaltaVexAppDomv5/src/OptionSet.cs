/*
 * A tree of named option pages: each set pairs a name with an OptionEditor and holds its own child
 * sets.
 */
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public class OptionSet
	{
		private string _name;
		private OptionEditor _editor;
		private OptionSetCollection _subOptions = new OptionSetCollection();

		public OptionSet()
		{ }

		public OptionSet(string name, OptionEditor editor)
		{
			_name = name;
			_editor = editor;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public OptionEditor Editor
		{
			get { return _editor; }
			set { _editor = value; }
		}

		public OptionSetCollection SubOptions
		{ get { return _subOptions; } }
	}

	public class OptionSetCollection : WithEventsList<OptionSet>
	{
		public OptionSetCollection()
		{ }

		/// <summary>
		/// Searches by case-sensitive exact name. Direct members are checked first, then each
		/// member's subtree in list order, so a shallower match wins over a deeper one with the
		/// same name. Returns null when no set matches.
		/// </summary>
		public OptionSet this[string name]
		{
			get
			{
				foreach (OptionSet os in this)
					if (os.Name == name)
						return os;

				OptionSet subResult;

				foreach (OptionSet os in this)
				{
					subResult = os.SubOptions[name];
					if (subResult != null)
						return subResult;
				}

				return null;
			}
		}
	}
}

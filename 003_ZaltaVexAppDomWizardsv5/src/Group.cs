using System;
using System.Collections;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>
	/// The stages of one wizard step (or of start-up and clean-up), run in order as Stage runs its
	/// tasks. Canceled follows the work step's cancel; IgnoreCancel runs everything regardless.
	/// </summary>
	public class Group : IDisposable
	{
		private readonly StageCollection _stages;

		public Group(string name)
		{
			Name = name;
			_stages = new StageCollection(this);
		}

		public string Name { get; set; }

		public string Key { get; set; }

		public StageCollection Stages
		{
			get { return _stages; }
		}

		public WizardData WizardData { get; set; }

		public WorkStep WorkStep
		{
			get { return this.WizardData == null ? null : this.WizardData.WorkStep; }
		}

		public bool IgnoreCancel { get; set; }

		public bool Canceled
		{
			get { return this.WorkStep != null && this.WorkStep.IsCanceled; }
		}

		internal protected bool DoInit()
		{
			foreach (Stage stage in _stages)
				if (!stage.DoInit() && !IgnoreCancel)
					return false;
			return true;
		}

		internal protected bool DoExecute()
		{
			foreach (Stage stage in _stages)
				if (!stage.DoExecute() && !IgnoreCancel)
					return false;
			return true;
		}

		/// <summary>Commits the stages that completed.</summary>
		internal protected bool DoCommit()
		{
			foreach (Stage stage in _stages)
				if (stage.IsComplete && !stage.DoCommit() && !IgnoreCancel)
					return false;
			return true;
		}

		/// <summary>Rolls back the completed stages, last first; true when all rolled back.</summary>
		internal protected bool DoRollBack()
		{
			bool result = true;
			for (int i = _stages.Count - 1; i >= 0; i--)
				if (_stages[i].IsComplete && !_stages[i].DoRollBack())
					result = false;
			return result;
		}

		public void Dispose()
		{
			_stages.Dispose();
		}
	}

	/// <summary>The groups of a wizard, by key, in the order they run.</summary>
	public class GroupCollection : CollectionBase, IDisposable
	{
		private readonly WizardData _wizardData;

		public GroupCollection(WizardData wizardData)
		{
			_wizardData = wizardData;
		}

		public Group this[int index]
		{
			get { return (Group)List[index]; }
		}

		public Group this[string key]
		{
			get
			{
				foreach (Group group in List)
					if (group.Key == key)
						return group;
				return null;
			}
		}

		public int Add(string key, Group group)
		{
			group.Key = key;
			group.WizardData = _wizardData;
			return List.Add(group);
		}

		public void AddRange(Group[] groups)
		{
			foreach (Group group in groups)
				Add(group.Key, group);
		}

		public void Insert(int index, string key, Group group)
		{
			group.Key = key;
			group.WizardData = _wizardData;
			List.Insert(index, group);
		}

		public void Remove(Group group)
		{
			List.Remove(group);
		}

		public bool Contains(Group group)
		{
			return List.Contains(group);
		}

		public int IndexOf(Group group)
		{
			return List.IndexOf(group);
		}

		public void Dispose()
		{
			foreach (Group group in List)
				group.Dispose();
			Clear();
		}
	}
}

/*
 * A grid that edits an IDictionary of string keys and values as Name/Value rows and keeps both
 * sides in step. Setting Dictionary detaches any previous change source, rebuilds the mapper rows
 * from the entries and enables the grid only when a dictionary is set. It also subscribes to
 * Changed when the dictionary implements IChange. Grid edits reach the dictionary through mapper
 * events: BeforeEdit records the row's key, AfterEdit renames or updates the entry, and
 * AfterAddNew and AfterRemove add and drop keys. Changes made elsewhere come back through
 * _change_Changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using ZaltaVex.AppDom.v5;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class ValuesCollectionEditor : Grid
	{
		#region Fields
		private IDictionary _dictionary;
		/// <summary>
		/// Set only when the dictionary implements IChange, and kept so its handler can be detached
		/// when the dictionary is replaced.
		/// </summary>
		private IChange _change;
		private string _propertyName;
		/// <summary>
		/// The key of the row being edited, captured in _mapper_BeforeEdit. AfterEdit uses it to
		/// find the old entry when a name changes.
		/// </summary>
		private string _currentKey;
		#endregion

		#region Constructors
		public ValuesCollectionEditor()
		{
			// Column order matters: handlers read row[0] as the key and row[1] as the value.
			CollectionMapper.MappedProperty p = new CollectionMapper.MappedProperty();
			p.Name = "Name";
			p.VirtualType = "System.String";
			_mapper.Properties.Add(p);

			p = new CollectionMapper.MappedProperty();
			p.Name = "Value";
			p.VirtualType = "System.String";
			_mapper.Properties.Add(p);

			AutoDelete = true;

			_mapper.AfterRemove +=new Elrora.Shared.CollectionMapperEventHandler(_mapper_AfterRemove);
			_mapper.BeforeAddNew += new Elrora.Shared.CollectionMapperEventHandler(_mapper_BeforeAddNew);
			_mapper.AfterAddNew += new Elrora.Shared.CollectionMapperEventHandler(_mapper_AfterAddNew);
			_mapper.Validate += new Elrora.Shared.CollectionMapperEventHandler(_mapper_Validate);
			_mapper.AfterEdit += new Elrora.Shared.CollectionMapperEventHandler(_mapper_AfterEdit);
			_mapper.BeforeEdit += new Elrora.Shared.CollectionMapperEventHandler(_mapper_BeforeEdit);

			DataSource = _mapper;
			NewPrompt = "New Value...";
		}

		/// <summary>
		/// Field initializers run before the constructor body, so the mapper exists when the
		/// constructor adds properties and hooks events.
		/// </summary>
		private CollectionMapper _mapper = new CollectionMapper();
		#endregion


		[DefaultValue(null)]
		public IDictionary Dictionary
		{
			get
			{
				return _dictionary;
			}
			set
			{
				// Detaching first stops the old dictionary's changes from reaching this grid.
				if (_change != null)
				{
					_change.Changed -= new ZaltaVex.Licensing.v5.ChangeEventHandler(_change_Changed);
					_change = null;
				
				}

				_dictionary = value;
				_mapper.BeginUpdate();
				_mapper.Clear();
				if (value != null)
                {
					foreach (DictionaryEntry s in value)
					{
						// A key or value that is not a string becomes a null cell.
						_mapper.Add(new string[] { s.Key as string, s.Value as string });
					}
				}
				_mapper.EndUpdate();

				Enabled = (value != null);

				_change = value as IChange;
				if (_change != null) 
				{
					_change.Changed += new ZaltaVex.Licensing.v5.ChangeEventHandler(_change_Changed);
				}
				
			}
		}

		public string PropertyName
		{
			get
			{
				// Once the grid has a column, the live header caption is the source of truth.
				// Before that, the stored value is returned.
				return (DisplayLayout.Bands.Count > 0 && DisplayLayout.Bands[0].Columns.Count > 0) ?
				    DisplayLayout.Bands[0].Columns[0].Header.Caption : _propertyName;
			}
			set
			{
				_propertyName = value;
				if (DisplayLayout.Bands.Count > 0 && DisplayLayout.Bands[0].Columns.Count > 0)
                {
					DisplayLayout.Bands[0].Columns[0].Header.Caption = value;
                }
			}
		}

		protected override void OnInitializeLayout(InitializeLayoutEventArgs e)
		{
			base.OnInitializeLayout(e);
			// Reapplies the stored name when the layout is built, so a PropertyName set before the
			// grid had columns still shows.
			DisplayLayout.Bands[0].Columns[0].Header.Caption = _propertyName;
		}
        private void _mapper_AfterAddNew(object sender, CollectionMapperEventArgs e)
        {
            string[] row = e.Instance as string[];
            if (_dictionary != null)
                _dictionary[row[0]] = row[1];
        }
        private void _mapper_Validate(object sender, CollectionMapperEventArgs e)
        {
            switch (e.Property)
            {
                case "Name":
                    string value = e.Value as string;
                    // Only Name is checked, so null or empty names are refused with this reason
                    // while values may be empty.
                    if (value == null || value.Length == 0)
                        e.CancelReason = "Names cannot be empty.";
                    break;
            }
        }
        private void _mapper_BeforeAddNew(object sender, CollectionMapperEventArgs e)
        {
            // The default key is "NewKey" plus the current row count, so a grid holding 3 rows
            // proposes "NewKey3".
            e.Instance = new string[] { "NewKey" + _mapper.Count, "" };
        }
        private void _mapper_AfterRemove(object sender, CollectionMapperEventArgs e)
        {
            string[] row = e.Instance as string[];
            if (_dictionary != null)
                _dictionary.Remove(row[0]);
        }
        private void _mapper_AfterEdit(object sender, CollectionMapperEventArgs e)
        {
            if (_dictionary == null) return;
            string[] row = e.RootInstance as string[];
            switch (e.Property)
            {
                case "Name":
                    // The old key is removed first. Renaming "a" (value "1") to "b" therefore
                    // removes "a" and then sets "b" to "1", leaving only b=1.
                    if (_currentKey != null)
                    {
                        _dictionary.Remove(_currentKey);
                    }

                    _currentKey = e.Value as string;

                    // When the value cell is null, the new key is not added until a value is
                    // entered.
                    if (row != null && row[1] != null)
                    {
                        _dictionary[_currentKey] = row[1];
                    }

                    break;

                case "Value":
					// Without a recorded key there is no entry to update, so the value edit is
					// refused.
					if (_currentKey == null)
					{
						e.CancelReason = "Please enter a name before entering a value.";
						return;
					}

                    if (row != null)
                    {
                        _dictionary[_currentKey] = row[1];
                    }

                    break;
            }
        }
        private void _mapper_BeforeEdit(object sender, CollectionMapperEventArgs e)
        {
            // Only the event with no Property set records the key. Per-cell BeforeEdit events
            // leave _currentKey unchanged, so AfterEdit still sees the name from before the edit.
            if (e.Property == null)
            {
                _currentKey = (e.RootInstance as string[])[0];
            }
        }

		private void _change_Changed(object sender, ChangeEventArgs e)
		{
			// Only item-level changes are handled, and the item is cast to DictionaryEntry.
			if (e.CollectionItem != null)
			{
                DictionaryEntry item = (DictionaryEntry)e.CollectionItem;

				string[] match = null;
				object matchObject = null;

				foreach (object mapped in _mapper)
				{
					string[] real = _mapper.GetRealObject(mapped) as string[];
					// String == compares by value, so rows match on key text.
					if (real[0] == (item.Key as string))
					{
						matchObject = mapped;
						match = real;
						break;
					}
                }
				switch (e.CollectionAction)
				{
					case System.ComponentModel.CollectionChangeAction.Refresh:
                        // Refresh rewrites the row's value only when it differs from the
                        // dictionary's.
                        if (match != null && match[1] != (item.Value as string))
                        {
							_mapper.BeginUpdate();
							match[1] = item.Value as string;
							_mapper.EndUpdate();
                        }
						break;
					case System.ComponentModel.CollectionChangeAction.Remove:
						if (matchObject != null)
							_mapper.Remove(matchObject);
						break;
					case System.ComponentModel.CollectionChangeAction.Add:
						// An Add for a key already in the grid does not create a second row.
						if (matchObject != null)
                            break;
						_mapper.Add(new string[] {item.Key as string, item.Value as string});
						break;
				}
            }
        }

    }
}

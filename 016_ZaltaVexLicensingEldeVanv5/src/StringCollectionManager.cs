/*
 * Keeps a StringCollection and a CollectionMapper in two-way sync, with each mapper row being a
 * one-element object array that holds the string. Edits, additions and removals in the mapper are
 * written into the collection. Any Changed event from the collection rebuilds every mapper row.
 * The _updating flag marks writes that come from the mapper side, so the Changed event they raise
 * does not rebuild the rows being edited.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	class StringCollectionManager
	{
		readonly StringCollection _collection;
		readonly CollectionMapper _mapper;
		bool _updating;


		public StringCollectionManager(StringCollection collection, CollectionMapper mapper)
		{
			_mapper = mapper;
			_collection = collection;
			_mapper.SetValue += new CollectionMapperEventHandler(_mapper_SetValue);
			_mapper.GetValue += new CollectionMapperEventHandler(_mapper_GetValue);
			_mapper.BeforeAddNew += new CollectionMapperEventHandler(_mapper_BeforeAddNew);
			_mapper.AfterAddNew += new CollectionMapperEventHandler(_mapper_AfterAddNew);
			_mapper.AfterEdit += new CollectionMapperEventHandler(_mapper_AfterEdit);
			_mapper.AfterRemove += new CollectionMapperEventHandler(_mapper_AfterRemove);
			collection.Changed += new ChangeEventHandler(StringCollection_Changed);

			_mapper.BeginUpdate();
			foreach (String s in collection)
			{
				_mapper.Add(new Object[] { s });
			}
			_mapper.EndUpdate();
		}

		private void StringCollection_Changed(object sender, ChangeEventArgs e)
		{
			if (_updating)
				return;

			_mapper.BeginUpdate();
			// This is a full rebuild: all rows are cleared and re-added whichever item changed.
			_mapper.Clear();
			foreach (String s in _collection)
			{
				_mapper.Add(new Object[] { s });
			}
			_mapper.EndUpdate();
		}

		void _mapper_AfterEdit(object sender, CollectionMapperEventArgs e)
		{
			// New rows are skipped here because AfterAddNew already appends them.
			if (!e.IsNew)
			{
				Object[] values = e.RootInstance as Object[];
				_updating = true;
				// The row's position in the mapper is used as the collection index, which relies
				// on both keeping the same order.
				_collection[_mapper.IndexOf(values)] = values[0] as String;
				_updating = false;
			}
		}

		void _mapper_AfterAddNew(object sender, CollectionMapperEventArgs e)
		{
			Object[] values = e.RootInstance as Object[];
			_updating = true;
			_collection.Add(values[0] as String);
			_updating = false;
		}

		void _mapper_AfterRemove(object sender, CollectionMapperEventArgs e)
		{
			Object[] values = e.RootInstance as Object[];
			_updating = true;
			// Removal is by string value, not by row position.
			_collection.Remove(values[0] as String);
			_updating = false;
		}

		void _mapper_BeforeAddNew(object sender, CollectionMapperEventArgs e)
		{
			// New rows start out holding an empty string.
			e.Instance = new Object[] { "" };
		}

		void _mapper_GetValue(object sender, CollectionMapperEventArgs e)
		{
		}

		void _mapper_SetValue(object sender, CollectionMapperEventArgs e)
		{
		}
	}
}

/*
 * Keeps an ordered list of Stage objects that are looked up by string key and that all belong to
 * one Group. Every path that stores a stage through this class, meaning the keyed Insert and Add
 * methods and both indexers, sets the stage's Group to that owner, and the keyed paths also write
 * the key onto the stage. Insert replaces the stage already held under a key, while Add refuses
 * duplicate keys. Both rely on the linear key search in IndexOf.
 */
using System;
using System.Collections;

namespace ZaltaVex.AppDom.Wizards.v5
{
    /// <summary>
    /// Summary description for StageCollection.
    /// </summary>
    public class StageCollection : CollectionBase, IList, ICollection, IEnumerable, IDisposable
    {
        /// <summary>
        /// Owner written onto each stored stage; dropped to null on dispose.
        /// </summary>
        Group _group;

        public StageCollection(Group group)
        {
            _group = group;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each stage is disposed before the list is cleared, so the stage objects cannot
                // be reused afterwards.
                foreach (Stage stage in this)
                {
                    stage.Dispose();
                }
                Clear();
                _group = null;
            }
        }

        public Stage this[string key]
        {
            get
            {
                int index = IndexOf(key);
                // Returns null rather than throwing when no stage has the key; the setter does an
                // insert-or-replace through Insert.
                return index != -1 ? this[index] : null;
            }
            set
            {
                Insert(key, value);
            }
        }

        public Stage this[int index]
        {
            get { return List[index] as Stage; }
            set
            {
                List[index] = value;
                value.Group = _group;
            }
        }

        object IList.this[int index]
        {
            get { return InnerList[index]; }
            set
            {
                if (!(value is Stage))
                    throw new ArgumentException("Value is not a Stage.", "Indexer");

                InnerList[index] = value;

                ((Stage)value).Group = _group;
            }
        }


        /// <summary>
        /// Insert-or-replace by key. For example, with keys "a" and "b", Insert("a", s) replaces
        /// position 0 and returns 0, while Insert("c", s) appends and returns 2.
        /// </summary>
        public int Insert(string key, Stage stage)
        {
            int index = IndexOf(key);

            stage.Key = key;
            stage.Group = _group;

            if (index == -1)
                return List.Add(stage);

            this[index] = stage;
            return index;
        }

        public Stage Insert(string key, string name)
        {
            Stage stage = new Stage(name);

            Insert(key, stage);
            return stage;
        }

        public int Add(string key, Stage stage)
        {
            // A duplicate key throws before the stage is touched.
            if (Contains(key))
                throw new InvalidOperationException("A Stage with the given key already exists in the collection.");

            return Insert(key, stage);
        }

        public int Add(string key, string name, Stage stage)
        {
            if (Contains(key))
                throw new InvalidOperationException("A Stage with the given key already exists in the collection.");

            // The name is set only after the duplicate check, so a rejected call leaves the stage
            // unchanged.
            stage.Name = name;
            return Add(key, stage);
        }

        public Stage Add(string key, string name)
        {
            Stage stage = new Stage(name);

            Add(key, stage);
            return stage;
        }

        public void Remove(Stage stage)
        {
            List.Remove(stage);
        }

        public void Remove(string key)
        {
            int index = IndexOf(key);
            if (index != -1)
                RemoveAt(index);
        }

        public bool Contains(Stage stage)
        {
            return List.Contains(stage);
        }

        public int IndexOf(Stage stage)
        {
            return List.IndexOf(stage);
        }

        public int IndexOf(string key)
        {
            // The first match wins, using case-sensitive string equality, and a null key matches a
            // stage whose Key is null; the search walks the whole list when the key is absent.
            for (int i = 0; i < List.Count; i++)
            {
                if (this[i].Key == key)
                    return i;
            }
            return -1;
        }

        public bool Contains(string key)
        {
            return IndexOf(key) != -1;
        }
    }
}

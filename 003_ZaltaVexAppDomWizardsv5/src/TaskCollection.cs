/*
 * Keeps an ordered list of Task objects that are looked up by string key and all owned by one
 * Stage, which every storing path writes onto the task. Insert replaces the task under an existing
 * key or appends a new one. Add does the same but throws on a duplicate key. Both depend on the
 * linear search in IndexOf.
 */
using System;
using System.Collections;

namespace ZaltaVex.AppDom.Wizards.v5
{
    public class TaskCollection : CollectionBase, IList, ICollection, IEnumerable, IDisposable
    {
        Stage _stage;

        public TaskCollection(Stage stage)
        {
            _stage = stage;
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
                // Tasks are disposed first, then the list is cleared and the owning stage is
                // dropped.
                foreach (Task task in this)
                {
                    task.Dispose();
                }
                Clear();
                _stage = null;
            }
        }

        public Task this[string key]
        {
            get
            {
                int index = IndexOf(key);
                return index != -1 ? this[index] : null;
            }
            set
            {
                Insert(key, value);
            }
        }

        public Task this[int index]
        {
            get { return List[index] as Task; }
            set
            {
                List[index] = value;
                value.Stage = _stage;
            }
        }

        object IList.this[int index]
        {
            get { return InnerList[index]; }
            set
            {
                // Non-Task values are rejected before anything is written. The write then goes to
                // InnerList directly.
                if (!(value is Task))
                    throw new ArgumentException("Value is not a Task.", "Indexer");

                InnerList[index] = value;

                ((Task)value).Stage = _stage;
            }
        }

        /// <summary>
        /// For example, with keys "x" and "y", Insert("y", t) overwrites position 1 and returns 1,
        /// while Insert("z", t) appends and returns 2.
        /// </summary>
        public int Insert(string key, Task task)
        {
            int index = IndexOf(key);

            task.Key = key;
            task.Stage = _stage;

            if (index == -1)
                return List.Add(task);

            this[index] = task;
            return index;
        }

        public int Add(string key, Task task)
        {
            if (Contains(key))
                throw new InvalidOperationException("A Task with the given key already exists in the collection.");

            return Insert(key, task);
        }

        public void Remove(Task task)
        {
            List.Remove(task);
        }

        public void Remove(string key)
        {
            int index = IndexOf(key);
            if (index != -1)
                RemoveAt(index);
        }

        public bool Contains(Task task)
        {
            return List.Contains(task);
        }

        public bool Contains(string key)
        {
            return IndexOf(key) != -1;
        }

        public int IndexOf(Task task)
        {
            return List.IndexOf(task);
        }

        public int IndexOf(string key)
        {
            // The first match wins, using case-sensitive string equality. The method returns -1
            // when the key is absent, which Remove(string) treats as nothing to do.
            for (int i = 0; i < List.Count; i++)
            {
                if (this[i].Key == key)
                    return i;
            }
            return -1;
        }

    }
}

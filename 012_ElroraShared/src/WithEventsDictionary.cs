using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elrora.Shared
{
    /// <summary>
    /// A dictionary that raises Changed after each add and remove. Replacing a value through the
    /// indexer raises Remove for the old value, then Add for the new one.
    /// </summary>
    public class WithEventsDictionary<K, T> : IDictionary<K, T>
    {
        private readonly Dictionary<K, T> _items = new Dictionary<K, T>();

        public event DictionaryEventHandler<K, T> Changed;

        protected virtual void OnChanged(DictionaryEventArgs<K, T> e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        public T this[K key]
        {
            get { return _items[key]; }
            set
            {
                Remove(key);
                Add(key, value);
            }
        }

        public ICollection<K> Keys
        {
            get { return _items.Keys; }
        }

        public ICollection<T> Values
        {
            get { return _items.Values; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(K key, T value)
        {
            _items.Add(key, value);
            OnChanged(new DictionaryEventArgs<K, T>(CollectionChangeAction.Add, key, value));
        }

        public bool Remove(K key)
        {
            T value;
            if (!_items.TryGetValue(key, out value))
                return false;
            _items.Remove(key);
            OnChanged(new DictionaryEventArgs<K, T>(CollectionChangeAction.Remove, key, value));
            return true;
        }

        public void Clear()
        {
            foreach (K key in new List<K>(_items.Keys))
                Remove(key);
        }

        public bool ContainsKey(K key)
        {
            return _items.ContainsKey(key);
        }

        public bool TryGetValue(K key, out T value)
        {
            return _items.TryGetValue(key, out value);
        }

        void ICollection<KeyValuePair<K, T>>.Add(KeyValuePair<K, T> item)
        {
            Add(item.Key, item.Value);
        }

        bool ICollection<KeyValuePair<K, T>>.Contains(KeyValuePair<K, T> item)
        {
            return ((ICollection<KeyValuePair<K, T>>)_items).Contains(item);
        }

        void ICollection<KeyValuePair<K, T>>.CopyTo(KeyValuePair<K, T>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<K, T>>)_items).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<K, T>>.Remove(KeyValuePair<K, T> item)
        {
            return ((ICollection<KeyValuePair<K, T>>)_items).Contains(item) && Remove(item.Key);
        }

        public IEnumerator<KeyValuePair<K, T>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}

/*
 * Carries a dictionary change notification: the key, the value and the CollectionChangeAction of
 * the affected entry. The key is fixed when the object is built, while handlers can still change
 * Value and Action afterwards.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Elrora.Shared {
    public class DictionaryEventArgs<K, T> : EventArgs {
        private K _key;
        private T _value;
        private CollectionChangeAction _action;

        /// <summary>
        /// Leaves key, value and action at their defaults, and nothing here can set the key later.
        /// </summary>
        public DictionaryEventArgs() {}

        public DictionaryEventArgs(CollectionChangeAction action, KeyValuePair<K, T> element)
            : this(action, element.Key, element.Value) {
        }

        public DictionaryEventArgs(CollectionChangeAction action, K key, T value) {
            _key = key;
            _value = value;
            _action = action;
        }

        public K Key {
            get { return _key; }
        }

        public T Value {
            get { return _value; }
            set { _value = value;}
        }
        public CollectionChangeAction Action {
            get {return _action;}
            set {_action = value;}
        }

    }
}

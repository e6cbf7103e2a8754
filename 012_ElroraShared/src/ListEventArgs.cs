/*
 * Carries a list change notification: the action, the affected element and its index, all settable
 * after construction. DecayList's change handler reads Element and Action to keep its per-item
 * decay entries in step with the list.
 */
using System;
using System.ComponentModel;

namespace Elrora.Shared {
    public class ListEventArgs<T> : EventArgs {
        private T _element;
        private CollectionChangeAction _action;
        private int _index;

        /// <summary>
        /// Leaves element, action and index at their defaults.
        /// </summary>
        public ListEventArgs() {
        }

        public ListEventArgs(CollectionChangeAction action, T element, int index)
        {
            _element = element;
            _action = action;
            _index = index;
        }

        public T Element
        {
            get { return _element; }
            set { _element = value;}
        }
        
        public CollectionChangeAction Action
        {
            get {return _action;}
            set {_action = value;}
        }

        public int Index
        {
            get {return _index;}
            set {_index = value;}
        }
    }
}

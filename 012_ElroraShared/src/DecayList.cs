using System;
using System.Collections.Generic;
using Elrora.Shared;

namespace Elrora.Shared {
    /// <summary>
    /// A list keeps track of when and items were added and how long it has 
    /// been since items were accessed. An Purge() method can be called to 
    /// remove items that get outside the decay range.
    /// </summary>
    public class DecayList<T> : WithEventsList<T> {
        private List<DecayEntry> _decayData = new List<DecayEntry>();
        private bool _updateDecayOnGet;
        private bool _useSlidingDecay;
        private TimeSpan _decay;
        private bool _isPurging;   // skip decay bookkeeping while purging

        /// <summary>
        /// Sliding sets both UseSlidingDecay and UpdateDecayOnGet. The two can be changed
        /// independently afterwards.
        /// </summary>
        public DecayList(TimeSpan decay, bool sliding) {
            _decay = decay;
            _useSlidingDecay = sliding;
            _updateDecayOnGet = sliding;
        }

        public DecayList(TimeSpan decay)
            : this(decay, false) {
        }

        /// <summary>
        /// DateTime.Now minus any Added time can never exceed TimeSpan.MaxValue, so by default no
        /// item ever decays.
        /// </summary>
        public DecayList()
            : this(TimeSpan.MaxValue, false) {
        }

        /// <summary>
        /// Gets or sets a value indicating if calling get will update the time stamp 
        /// of the item.
        /// </summary>
        public bool UpdateDecayOnGet {
            get { return _updateDecayOnGet; }
            set { _updateDecayOnGet = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if calling get or set will update the time stamp 
        /// of the item.
        /// </summary>
        public bool UseSlidingDecay {
            get { return _useSlidingDecay; }
            set { _useSlidingDecay = value; }
        }

        /// <summary>
        /// Gets and sets the TimeSpan when an item will be removed from the list.
        /// </summary>
        public TimeSpan Decay {
            get { return _decay; }
            set { _decay = value; }
        }

        /// <summary>
        /// Decayed items are purged before every enumeration, so an enumeration never yields them.
        /// </summary>
        protected override void OnEnumerating(EventArgs e) {
            Purge();
            base.OnEnumerating(e);
        }

        protected override void OnChanged(ListEventArgs<T> e) {
            base.OnChanged(e);
            // Purge removes items and their decay entries together, so the bookkeeping below must
            // not run a second time for those removals.
            if (_isPurging)
                return;

            // The position comes from IndexOf, so it is the first element equal to e.Element.
            int index = IndexOf(e.Element);

            switch (e.Action) {
                case System.ComponentModel.CollectionChangeAction.Add:
                    // _decayData must stay parallel to the items, with one entry per item at the
                    // same index. An index past the end means the two lists have diverged.
                    if (index == _decayData.Count) {
                        _decayData.Add(new DecayEntry());
                    }
                    else if (index < _decayData.Count) {
                        _decayData.Insert(index, new DecayEntry());
                    }
                    else {
                        throw new InvalidOperationException("Decay data out of sync.");
                    }
                    break;
                case System.ComponentModel.CollectionChangeAction.Remove:
                    // The element must still be found at an index that exists in the decay data.
                    if (index < 0 || index >= _decayData.Count) {
                        throw new InvalidOperationException("Decay data out of sync.");
                    }
                    _decayData.RemoveAt(index);
                    break;
            }
        }

        protected override T Get(int index) {
            // A decayed item reads as default(T) and is not removed here. Removal waits for Purge
            // or the next enumeration, and its stamp is not refreshed.
            if (IsDecayed(_decayData[index]))
                return default(T);
            if (_updateDecayOnGet && index < _decayData.Count)
                _decayData[index].Updated = DateTime.Now;
            return base.Get(index);
        }

        protected override void Set(int index, T value, bool insert) {
            base.Set(index, value, insert);
            // Every set refreshes Updated, even when sliding decay is off. This relies on the
            // decay entry at index existing once base.Set returns.
            _decayData[index].Updated = DateTime.Now;
        }

        /// <summary>
        /// Takes all the items that are outside of the Decay Time and removes them from the list.
        /// </summary>
        public void Purge() {
            _isPurging = true;
            // Any change reported by ChangePoint during the loop aborts the purge with
            // InvalidOperationException.
            int cp = ChangePoint();
            try {
                for (int i = 0; i < this.Count; i++) {
                    if (cp != ChangePoint())
                        throw new System.InvalidOperationException("The list has changed.");
                    if (IsDecayed(_decayData[i])) {
                        // Item and decay entry are removed together. Stepping i back re-checks the
                        // element that moved into this slot: removing index 2 of 5 checks the new
                        // index 2 next.
                        this.List.RemoveAt(i);
                        _decayData.RemoveAt(i);
                        i--;
                    }
                }
            }
            finally {
                // Resetting here keeps a throw mid-purge from leaving decay bookkeeping switched
                // off.
                _isPurging = false;
            }
        }

        /// <summary>
        /// Resets the Update value of the specified item.
        /// </summary>
        public void UpdateAt(int index) {
            if (index < 0 || index >= _decayData.Count)
                throw new IndexOutOfRangeException();
            _decayData[index].Updated = DateTime.Now;
        }

        /// <summary>
        /// Resets the update value of the specified item.
        /// </summary>
        public void Update(T value) {
            // Only the first equal item is refreshed. Values not in the list are ignored.
            int index = IndexOf(value);
            if (index != -1)
                _decayData[index].Updated = DateTime.Now;
        }

        /// <summary>
        /// Sliding decay measures from the last update, otherwise from when the item was added. The
        /// comparison is strict, so an item exactly Decay old is still live.
        /// </summary>
        private bool IsDecayed(DecayEntry e) {
            if (_useSlidingDecay)
                return (DateTime.Now - e.Updated) > _decay;
            else
                return (DateTime.Now - e.Added) > _decay;
        }
    }
}

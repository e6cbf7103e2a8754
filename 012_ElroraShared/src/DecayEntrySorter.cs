/*
 * Orders key/entry pairs newest first: by last update when sliding, with ties broken by time
 * added, and otherwise by time added alone.
 */
using System.Collections.Generic;
using Elrora.Shared;

namespace Elrora.Shared {
    internal class DecayEntrySorter<K> : IComparer<KeyValuePair<K, DecayEntry>> {
        private bool _sliding;

        public DecayEntrySorter(bool sliding) {
            _sliding = sliding;
        }

        public int Compare(KeyValuePair<K, DecayEntry> x, KeyValuePair<K, DecayEntry> y) {
            int delta = 0;
            if (_sliding) {
                delta = x.Value.Updated.CompareTo(y.Value.Updated);
                if (delta != 0)
                    return -delta;
            }

            // Negation reverses CompareTo, so an entry added at 11:00 sorts before one added at
            // 10:00.
            return -x.Value.Added.CompareTo(y.Value.Added);
        }
    }
}

using System;

namespace Elrora.Shared
{
    /// <summary>
    /// When an item of a DecayList was added and last used.
    /// </summary>
    public class DecayEntry
    {
        private DateTime _added = DateTime.Now;
        private DateTime _updated = DateTime.Now;

        public DateTime Added
        {
            get { return _added; }
            set { _added = value; }
        }

        public DateTime Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
    }
}

/*
 * Keeps one CachedStateEntry per SkinState of a skin, looked up by state id. GetEntry creates the
 * entry on first use and sizes its bitmap, which clears IsUpToDate only when the size changed.
 * Invalidate marks every entry stale but keeps the bitmaps, while Dispose frees them. Entries are
 * keyed by SkinState object, so replacing Skin keeps the entries built for the old skin's states.
 */
namespace Elrora.Shared.Skinning
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Security;
    using System.Security.Permissions;
    using System.Xml.XPath;

    public sealed class StateCache : IDisposable
    {
        private readonly Dictionary<SkinState, CachedStateEntry> _images = new Dictionary<SkinState, CachedStateEntry>();
        private Skin _skin;

        public StateCache(Skin skin)
        {
            if (skin == null)
                throw new ArgumentNullException("skin");

            _skin = skin;
        }

        public void Dispose()
        {
            foreach (KeyValuePair<SkinState, CachedStateEntry> item in _images)
            {
                item.Value.Dispose();
            }
            _images.Clear();
        }

        public Skin Skin
        {
            get { return _skin; }
            set { _skin = value; }
        }

        public CachedStateEntry GetEntry(SkinStateId stateId, Size size)
        {
            // An id missing from the skin throws IndexOutOfRangeException here, before any entry
            // is created.
            SkinState skinState = _skin.GetSkinState(stateId);
            CachedStateEntry entry;
            if (!_images.TryGetValue(skinState, out entry))
            {
                entry = new CachedStateEntry();
                _images.Add(skinState, entry);
            }
            entry.InitializeImage(size);

            return entry;
        }

        public void Invalidate()
        {
            foreach (KeyValuePair<SkinState, CachedStateEntry> item in _images)
            {
                item.Value.IsUpToDate = false;
            }
        }

    }
}

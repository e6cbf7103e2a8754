using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Elrora.Shared.Skinning
{
    /// <summary>
    /// The named elements that draw one state of a skin. A state that inherits another uses that
    /// state's elements, read from the skin image at this state's StateOffset instead.
    /// </summary>
    public class SkinState : IDisposable
    {
        private readonly SkinElementDictionary _elements;
        private Point _stateOffset;
        private SkinStateId _inheritStateId;

        public SkinState()
        {
            _elements = new SkinElementDictionary(this);
        }

        public Skin Skin { get; internal set; }

        public SkinElementDictionary Elements
        {
            get { return _elements; }
        }

        /// <summary>Where this state's area starts in the skin image.</summary>
        public Point StateOffset
        {
            get { return _stateOffset; }
            set { _stateOffset = value; }
        }

        /// <summary>The state whose elements this one uses; NotSet for none.</summary>
        public SkinStateId InheritStateIdId
        {
            get { return _inheritStateId; }
            set { _inheritStateId = value; }
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, SkinElement> pair in _elements)
                pair.Value.Dispose();
        }

        public void AddElement(string name, int x, int y, int width, int height)
        {
            _elements[name] = new ImageSkinElement(new Rectangle(x, y, width, height));
        }

        /// <summary>
        /// Own element first, then the inherited state's; null when neither has one.
        /// </summary>
        public SkinElement GetElement(string name)
        {
            SkinElement element;
            if (_elements.TryGetValue(name, out element))
                return element;
            SkinState inherited = InheritedState;
            return inherited == null ? null : inherited.GetElement(name);
        }

        private SkinState InheritedState
        {
            get
            {
                SkinState state;
                if (_inheritStateId == SkinStateId.NotSet || Skin == null || !Skin.States.TryGetValue(_inheritStateId, out state) || state == this)
                    return null;
                return state;
            }
        }

        /// <summary>Draws the element at its own size.</summary>
        public void Draw(RenderAttributes ra, SkinElement element, Point location)
        {
            Draw(ra, element, new Rectangle(location, element.Bounds.Size));
        }

        /// <summary>
        /// Draws the element into bounds from the skin image; an element of another state is
        /// read from the same place relative to this state's offset.
        /// </summary>
        public void Draw(RenderAttributes ra, SkinElement element, Rectangle bounds)
        {
            Point offset = element.Bounds.Location;
            SkinState owner = element.State;
            if (owner != null && owner != this)
                offset = new Point(offset.X - owner.StateOffset.X + _stateOffset.X, offset.Y - owner.StateOffset.Y + _stateOffset.Y);
            element.Draw(ra, bounds, offset, Skin == null ? null : Skin.Image);
        }

        /// <summary>
        /// Reads a State element: its "inherit" and "offset" attributes and its element children
        /// (Image, Color, Gradient, Text, Null), each named by a "name" attribute.
        /// </summary>
        public void ReadFromXml(XmlTextReader reader, Skin skin)
        {
            string value = reader.GetAttribute("inherit");
            if (value != null)
                _inheritStateId = (SkinStateId)Enum.Parse(typeof(SkinStateId), value);
            value = reader.GetAttribute("offset");
            if (value != null)
            {
                string[] parts = value.Split(',');
                _stateOffset = new Point(int.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 0);
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return;
            }
            reader.ReadStartElement();
            while (reader.IsStartElement())
            {
                SkinElement element;
                switch (reader.Name)
                {
                    case "Image": element = new ImageSkinElement(); break;
                    case "Color": element = new ColorSkinElement(); break;
                    case "Gradient": element = new GradientSkinElement(); break;
                    case "Text": element = new TextSkinElement(); break;
                    case "Null": element = new NullSkinElement(); break;
                    default: reader.Skip(); continue;
                }
                string name = reader.GetAttribute("name");
                element.ReadFromXml(reader, this, skin);
                if (name != null)
                    _elements[name] = element;
            }
            reader.ReadEndElement();
        }
    }
}

/*
 * Loads a skin from XML and renders from it: a shared image, a default font and text shadow, and
 * states keyed by SkinStateId, built from Panel and State elements. RenderPanel lays a state's
 * nine frame pieces (corners, edges, fill) over a rectangle. RenderText draws one text element,
 * falling back to the skin's font and shadow and then to the reference control's font and colour.
 * Image paths go to ResolveImage handlers before the file system. Images and fonts created while
 * reading are tracked and released by Dispose, along with every state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace Elrora.Shared.Skinning
{
	//===========================================================================
    public sealed partial class Skin : IDisposable
	{
        private string _name;
        private readonly SkinStateDictionary _states;
        private Image _image;
        private Font _font;
        private DropShadow _textShadow;
        public event ResolveSkinImageHandler ResolveImage;
        /// <summary>
        /// Images and fonts this skin created while reading. Dispose releases them. System fonts
        /// returned unchanged by ReadFont are never added.
        /// </summary>
        private List<IDisposable> _disposableItems = new List<IDisposable>();

		//===========================================================================
        public Skin()
        {
            _states = new SkinStateDictionary(this);
        }

		//===========================================================================
		public void Dispose()
		{
			foreach (KeyValuePair<SkinStateId, SkinState> pair in _states)
			{
				pair.Value.Dispose();
            }
            // Values assigned through the Image and Font setters are not in this list, so Dispose
            // leaves them to whoever supplied them.
            foreach (IDisposable d in _disposableItems)
            {
                d.Dispose();
            }
            _disposableItems.Clear();
		}

		//===========================================================================
		public string Name
		{
            set { _name = value; }
            get { return _name; }
        }

		//===========================================================================
        public SkinStateDictionary States
        {
            get { return _states; }
		}

		//===========================================================================
		public Image Image
		{
            set { _image = value; }
            get { return _image; }
        }

		//===========================================================================
		public Font Font
		{
            set { _font = value; }
            get { return _font; }
        }

		//===========================================================================
		public DropShadow TextShadow
		{
            set { _textShadow = value; }
            get { return _textShadow; }
        }

		//===========================================================================
		public Image ReadImage(XmlTextReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			string path = reader.GetAttribute("path");
			// Without a path the element is skipped and null is returned; ReadFromXml then stores
			// that null as the skin image.
			if (path == null)
			{
				reader.Skip();
				return null;
            }
            // The reader is advanced before any file fallback, so a failing file open leaves it
            // past the Image element.
            Image img = GetExternalImage(path);
            reader.Skip();

            if (img == null)
            {
                // The path is read as a file only when no handler supplied an image; a missing
                // file makes File.OpenRead throw.
                img = Image.FromStream(System.IO.File.OpenRead(path));
            }

            if (img != null)
            {
                // Images from handlers are tracked too, so Dispose also disposes images that
                // ResolveImage returned.
                _disposableItems.Add(img);
            }

            return img;
        }

        public Image GetExternalImage(string address)
        {
            if (ResolveImage == null)
                return null;

            ResolveSkinImageEventArgs args = new ResolveSkinImageEventArgs();
            args.ImageAddress = address;
                
            // Handlers are invoked one by one through reflection rather than as a multicast call.
            // The first return value that is a non-null Image wins, and later handlers are not
            // called. An exception inside a handler surfaces wrapped in a
            // TargetInvocationException.
            foreach (ResolveSkinImageHandler handler in ResolveImage.GetInvocationList())
            {
                if (handler.Method != null && (handler.Method.IsStatic || handler.Target != null))
                {
                    Image img = handler.Method.Invoke(handler.Target, new object[] { args }) as Image;
                    if (img != null)
                        return img;
                }
            }
            return null;
        }

		//===========================================================================
		public Font ReadFont(XmlTextReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// A missing family means "{Default}", that is, SystemFonts.DefaultFont.
			string family = reader.GetAttribute("family") ?? "{Default}";
			string size = reader.GetAttribute("size");
			string style = reader.GetAttribute("style");
			reader.Skip();

            // Braced names pick a system font, compared case-insensitively; a braced name that
            // matches none of them leaves baseFont null.
            if (family.StartsWith("{"))
            {
                Font baseFont = null;
                if (String.Compare(family, "{Dialog}", true) == 0)
                    baseFont = SystemFonts.DialogFont;
                else if (String.Compare(family, "{Caption}", true) == 0)
                    baseFont = SystemFonts.CaptionFont;
                else if (String.Compare(family, "{Default}", true) == 0)
                    baseFont = SystemFonts.DefaultFont;
                else if (String.Compare(family, "{IconTitle}", true) == 0)
                    baseFont = SystemFonts.IconTitleFont;
                else if (String.Compare(family, "{Menu}", true) == 0)
                    baseFont = SystemFonts.MenuFont;
                else if (String.Compare(family, "{MessageBox}", true) == 0)
                    baseFont = SystemFonts.MessageBoxFont;
                else if (String.Compare(family, "{SmallCaption}", true) == 0)
                    baseFont = SystemFonts.SmallCaptionFont;
                else if (String.Compare(family, "{Status}", true) == 0)
                    baseFont = SystemFonts.StatusFont;

                // A system font returned unchanged is not added to _disposableItems, so Dispose
                // does not touch it.
                if (size == null && style == null)
                    return baseFont;

                Font f;
                FontStyle fStyle;

                // For example, family "{Dialog}" with size "9" and no style gives the dialog
                // font's family at 9 points with its original style.
                if (size == null)
                {
                    fStyle = (FontStyle)Enum.Parse(typeof(FontStyle), style);
                    f = new Font(baseFont, fStyle);
                    _disposableItems.Add(f);
                    return f;
                }
                if (style == null)
                {
                    f = new Font(baseFont.FontFamily, float.Parse(size), baseFont.Style);
                    _disposableItems.Add(f);
                    return f;
                }
                    
                // Style goes through Enum.Parse on FontStyle, so a comma list such as "Bold,
                // Italic" combines the flags.
                fStyle = (FontStyle)Enum.Parse(typeof(FontStyle), style);
                f = new Font(baseFont.FontFamily, float.Parse(size), fStyle);
                _disposableItems.Add(f);
                return f;
            }
            else
            {
                // A named family defaults to 10 points and Regular; family "Arial" with style
                // "Bold" gives Arial 10 Bold.
                float fSize = size == null ? 10 : float.Parse(size);
                FontStyle fStyle = style == null ? FontStyle.Regular : (FontStyle)Enum.Parse(typeof(FontStyle), style);

                Font f = new Font(family, fSize, fStyle);
                _disposableItems.Add(f);
                return f;
            }
		}

		//===========================================================================
		public DropShadow ReadShadow(XmlTextReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			DropShadow ds = new DropShadow();
			ds.ReadFromXml(reader, true);
			// The reader is skipped after the shadow reads, so ReadFromXml's loop resumes at the
			// next sibling.
			reader.Skip();
			return ds;
		}

		//===========================================================================
        public void AddPanelElements(int leftWidth, int topHeight, int rightWidth, int bottomHeight, Rectangle firstState, params SkinStateId[] stateIds)
        {
            // With no ids nothing is built or added.
            if (stateIds == null || stateIds.Length == 0)
                return;

            SkinState skinState = new SkinState();
            skinState.StateOffset = firstState.Location;

            skinState.AddElement("topLeft",     firstState.X,                           firstState.Y,                           leftWidth,                                  topHeight);
            skinState.AddElement("top",         firstState.X + leftWidth,               firstState.Y,                           firstState.Width - leftWidth - rightWidth,  topHeight);
            skinState.AddElement("topRight",    firstState.Right - rightWidth,          firstState.Y,                           rightWidth,                                 topHeight);
            skinState.AddElement("left",        firstState.X,                           firstState.Y + topHeight,               leftWidth,                                  firstState.Height - topHeight - bottomHeight);
            skinState.AddElement("fill",        firstState.X + leftWidth,               firstState.Y + topHeight,               firstState.Width - leftWidth - rightWidth,  firstState.Height - topHeight - bottomHeight);
            skinState.AddElement("right",       firstState.Right - rightWidth,          firstState.Y + topHeight,               rightWidth,                                 firstState.Height - topHeight - bottomHeight);
            skinState.AddElement("bottomLeft",  firstState.X,                           firstState.Bottom - bottomHeight,       leftWidth,                                  bottomHeight);
            skinState.AddElement("bottom",      firstState.X + leftWidth,               firstState.Bottom - bottomHeight,       firstState.Width - leftWidth - rightWidth,  bottomHeight);
            skinState.AddElement("bottomRight", firstState.Right - rightWidth,          firstState.Bottom - bottomHeight,       rightWidth,                                 bottomHeight);

            // Only the first id holds the nine elements.
            _states.Add(stateIds[0], skinState);

            // Each later id gets an empty state that inherits the first id's elements, with its
            // offset one firstState height lower. With the example above, the second id sits at
            // y=20 and the third at y=40.
            for (int i = 1; i < stateIds.Length; i++)
            {
                firstState.Y = firstState.Y + firstState.Height;

                skinState = new SkinState();
                skinState.InheritStateIdId = stateIds[0];
                skinState.StateOffset = firstState.Location;

                _states.Add(stateIds[i], skinState);
            }
        }

        /// <summary>
        /// Row-major order, topLeft to bottomRight. RenderPanel reads indices 0 to 8 in this
        /// layout, so custom arrays must match it.
        /// </summary>
        private static readonly string[] _panelElementNames = new string[] {
            "topLeft", "top", "topRight",
            "left", "fill", "right",
            "bottomLeft", "bottom", "bottomRight"
            };

		//===========================================================================
        public void RenderPanel(Graphics g, Rectangle bounds, SkinStateId stateId, string[] elementNames)
        {
            if (g == null)
                throw new ArgumentNullException("g");

            // A zero or negative width or height draws nothing and skips the state lookup.
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;

            // GetSkinState throws IndexOutOfRangeException for an id this skin lacks.
            SkinState skinState = GetSkinState(stateId);
            if (elementNames == null)
            {
                // In a caller's array, a null or empty entry skips that piece, while a non-empty
                // name missing from the state throws.
                elementNames = _panelElementNames;
            }
            else if (elementNames.Length != 9)
            {
                throw new ArgumentException("elementNames expects 9 names.");
            }

            SkinElement element = null;
            // remaining is the interior not yet covered. The top-left shifts it on both axes, the
            // top-right and top-left narrow it, and the bottom-left shortens it.
            Rectangle remaining = bounds;

            RenderAttributes ra = new RenderAttributes(g);

            // Top-left
            element = GetNamedElement(elementNames, skinState, 0);
            if (element != null)
            {
                // Corners are drawn at their natural size with the Point overload. Example: bounds
                // (0,0,100,60) with a 4x5 top-left give remaining (4,5,96,55).
                skinState.Draw(ra, element, bounds.Location);
                Size sz = element.Bounds.Size;
                remaining.Offset(sz.Width, sz.Height);
                remaining.Width -= sz.Width;
                remaining.Height -= sz.Height;

				// Drawing stops only when the corner has used up both dimensions.
				if (remaining.Width <= 0 && remaining.Height <= 0)
					return;
            }

            // Top-right
            element = GetNamedElement(elementNames, skinState, 2);
            if (element != null)
            {
                // The top-right sits flush with the right edge but never left of remaining.X.
                // Continuing the example with a 4-wide piece: x=96 and remaining width 92.
                skinState.Draw(ra, element, new Point(Math.Max(remaining.X, bounds.Right - element.Bounds.Width), bounds.Top));
                remaining.Width = remaining.Width - element.Bounds.Width;

                if (remaining.Width <= 0 && remaining.Height <= 0)
                    return;
            }

            // Top
            if (remaining.Width > 0)
            {
                element = GetNamedElement(elementNames, skinState, 1);
                if (element != null)
                {
                    // The top edge spans the gap between the corners at its own element height.
                    skinState.Draw(ra, element, new Rectangle(remaining.X, bounds.Y, remaining.Width, element.Bounds.Height));
                }
            }

            // Bottom-left
            element = GetNamedElement(elementNames, skinState, 6);
            if (element != null)
            {
                // remaining is shortened first, so remaining.Bottom becomes the top of the bottom
                // strip. A 5-high bottom-left gives height 50, bottom 55, and is drawn at y=55.
                remaining.Height = remaining.Height - element.Bounds.Height;
                skinState.Draw(ra, element, new Point(bounds.X, Math.Max(remaining.Bottom, bounds.Bottom - element.Bounds.Height)));
            }

            // Bottom-right
            element = GetNamedElement(elementNames, skinState, 8);
            if (element != null)
            {
                // Placed like the top-right horizontally and like the bottom-left vertically; it
                // does not change remaining.
                skinState.Draw(ra, element, new Point(Math.Max(remaining.X, bounds.Right - element.Bounds.Width), Math.Max(remaining.Bottom, bounds.Bottom - element.Bounds.Height)));
            }

            // Bottom
            if (remaining.Width > 0)
            {
                element = GetNamedElement(elementNames, skinState, 7);
                if (element != null)
                {
                    skinState.Draw(ra, element, new Rectangle(remaining.Left, remaining.Bottom, remaining.Width, element.Bounds.Height));
                }
            }

            // The left and right edges and the fill are drawn only when vertical room remains;
            // they span remaining.Y to remaining.Bottom.
            if (remaining.Height > 0)
            {
                // Left
                element = GetNamedElement(elementNames, skinState, 3);
                if (element != null)
                {
                    skinState.Draw(ra, element, new Rectangle(bounds.X, remaining.Y, element.Bounds.Width, remaining.Height));
                }

                // Right
                element = GetNamedElement(elementNames, skinState, 5);
                if (element != null)
                {
                    // Uses the same x rule as the top-right corner.
                    skinState.Draw(ra, element, new Rectangle(Math.Max(remaining.X, bounds.Right - element.Bounds.Width), remaining.Y, element.Bounds.Width, remaining.Height));
                }

                if (remaining.Width > 0)
                {
                    element = GetNamedElement(elementNames, skinState, 4);
                    if (element != null)
                    {
                        // The fill covers exactly the interior left by the corners.
                        skinState.Draw(ra, element, remaining);
                    }
                }
            }
        }

        private static SkinElement GetNamedElement(string[] elementNames, SkinState skinState, int index)
        {
            // An empty slot means "no piece here" and returns null, unlike a missing name, which
            // throws in GetElement.
            if (String.IsNullOrEmpty(elementNames[index]))
                return null;
            SkinElement element = GetElement(skinState, elementNames[index]);
            return element;
        }

        private static SkinElement GetElement(SkinState skinState, string elementName)
        {
            if (elementName == null)
                return null;

            SkinElement element = skinState.GetElement(elementName);
            // A non-empty name that the state lacks throws an exception that names the element,
            // instead of being skipped.
            if (element == null)
                throw new ArgumentNullException("Missing element named " + elementName);

            return element;
        }

		//===========================================================================
        public void RenderText(Graphics g, Control referenceControl, Rectangle bounds, SkinStateId stateId, string elementName, string text, Image textIcon)
        {
            if (g == null)
                throw new ArgumentNullException("g");

            if (referenceControl == null)
                throw new ArgumentNullException("referenceControl");

            // An empty element name or an empty target draws nothing and returns before the state
            // lookup.
            if (elementName == null || elementName.Length == 0)
                return;

            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;

            SkinState skinState = GetSkinState(stateId);
            SkinElement element = GetElement(skinState, elementName);
            if (element == null)
                return;

            TextSkinElement textElement = element as TextSkinElement;
            // Only TextSkinElement can render text; any other element type throws.
            if (textElement == null)
                throw new ArgumentException(string.Format("Element '{0}' is not a TextSkinElement.", elementName), "elementName");

            // Opacity becomes the alpha over the element colour, or over the control's ForeColor
            // when the element colour is Empty. Opacity 128 with black ForeColor gives
            // half-transparent black. FromArgb throws for values outside 0 to 255.
            Color color = Color.FromArgb(textElement.Opacity, (textElement.Color == Color.Empty) ? referenceControl.ForeColor : textElement.Color);
            // Shadow and font fall back from the element to the skin; the font falls back finally
            // to the control's font.
            DropShadow shadow = textElement.Shadow ?? _textShadow;
            Font font = textElement.Font ?? _font ?? referenceControl.Font;

            RenderAttributes ra = new RenderAttributes(g, referenceControl, font, color, shadow);
            ra.Text = text;
            ra.Icon = textIcon;

            Rectangle r = textElement.Bounds;
            // Special case: if a width or height of -1 is specified, take the width or height from the bounds parameter.
            if (r.Width == -1)
                r.Width = bounds.Width;
            if (r.Height == -1)
                r.Height = bounds.Height;

            // The element bounds are relative to the target. Element (2,3,-1,14) in bounds
            // (10,20,80,30) becomes (12,23,80,14).
            r.Offset(bounds.X, bounds.Y);
            // No image or source offset is passed; text, icon, font, colour and shadow all travel
            // in ra.
            textElement.Draw(ra, r, Point.Empty, null);
        }

		//===========================================================================
		public SkinState GetSkinState(SkinStateId stateId)
		{
			SkinState skinState;
			// Missing ids throw IndexOutOfRangeException rather than returning null, so callers
			// such as StateCache.GetEntry fail immediately.
			if (!_states.TryGetValue(stateId, out skinState))
				throw new IndexOutOfRangeException("State not found.");
			return skinState;
        }

		//===========================================================================
		public void Load(System.IO.Stream stream)
		{
            if (stream == null)
                throw new ArgumentNullException("stream");

            using (XmlTextReader reader = new XmlTextReader(stream))
			{
                // DTDs are refused and no resolver is set, so no external entity is fetched; a
                // document with a DTD throws XmlException.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                ReadFromXml(reader);
			}
		}

		//===========================================================================
		public void Load(string path)
		{
			if (path == null || path.Length == 0)
				throw new ArgumentNullException("path");
			// The path must be non-empty; the opened file stream goes straight to Load(Stream).
			Load(System.IO.File.OpenRead(path));
		}

		//===========================================================================
		public void ReadFromXml(XmlTextReader reader)
		{
            // MoveToContent skips the declaration and whitespace. The name is read from the root
            // before ReadStartElement checks that the root is Skin, which throws if it is not.
            reader.MoveToContent();
            this._name = reader.GetAttribute("name");

			// An empty root element leaves the existing states untouched.
			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("Skin");
			// Each case consumes its whole element, so continue always looks at the next node. The
			// first node that is not a start element (IsStartElement also skips whitespace) must
			// be the closing Skin tag.
			while (!reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
					// Image, Font and Shadow replace any earlier value, so a later element of the
					// same kind wins.
					case "Image":
						_image = ReadImage(reader);
						break;

					case "Font":
						_font = ReadFont(reader);
						break;

					case "Shadow":
						_textShadow = ReadShadow(reader);
						break;

					case "Panel":
                        ReadPanel(reader);
						break;

					case "State":
						{
							string stateIdString = reader.GetAttribute("id");
							// A State without an id is skipped silently.
							if (stateIdString == null)
							{
								reader.Skip();
                                break;
							}
							// Enum.Parse throws on an unknown id name.
							SkinStateId id = (SkinStateId)Enum.Parse(typeof(SkinStateId), stateIdString);

							SkinState skinState;
							// An existing state, such as one created by an earlier Panel, is
							// extended rather than replaced, so a State that follows a Panel can
							// add elements to it.
							if (!_states.TryGetValue(id, out skinState))
							{
								skinState = new SkinState();
								_states[id] = skinState;
							}
							skinState.ReadFromXml(reader, this);
							break;
						}

					default:
						reader.Skip();
						break;
					}
					continue;
				}
				reader.ReadEndElement();
				break;
			}
        }

        private void ReadPanel(XmlTextReader reader)
        {
            int lw, th, rw, bh;
            Rectangle firstStateBounds = new Rectangle();
            SkinStateId[] states;
            string s;

            // Each size attribute defaults to 0 when absent; int.Parse throws on non-numeric text.
            s = reader.GetAttribute("leftWidth");
            if (s != null)
                lw = int.Parse(s);
            else lw = 0;
            s = reader.GetAttribute("rightWidth");
            if (s != null)
                rw = int.Parse(s);
            else rw = 0;
            s = reader.GetAttribute("topHeight");
            if (s != null)
                th = int.Parse(s);
            else th = 0;
            s = reader.GetAttribute("bottomHeight");
            if (s != null)
                bh = int.Parse(s);
            else bh = 0;

            // Format "x,y,width,height"; missing trailing parts stay 0, so "0,20" gives
            // (0,20,0,0).
            s = reader.GetAttribute("firstStateBounds");
            if (s != null)
            {
                string[] parts = s.Split(',');
                if (parts.Length > 0)
                {
                    firstStateBounds.X = int.Parse(parts[0]);
                    if (parts.Length > 1)
                    {
                        firstStateBounds.Y = int.Parse(parts[1]);
                        if (parts.Length > 2)
                        {
                            firstStateBounds.Width = int.Parse(parts[2]);
                            if (parts.Length > 3)
                            {
                                firstStateBounds.Height = int.Parse(parts[3]);
                            }
                        }
                    }
                }
            }

            // Comma-separated state names; the first one owns the elements and the rest inherit
            // them (see AddPanelElements). Without the attribute only Default is built.
            s = reader.GetAttribute("states");
            if (s != null)
            {
                string[] parts = s.Split(',');
                states = new SkinStateId[parts.Length];
                for (int i = 0; i < states.Length; i++)
                {
                    states[i] = (SkinStateId)Enum.Parse(typeof(SkinStateId), parts[i]);
                }
            }
            else
            {
                states = new SkinStateId[] { SkinStateId.Default };
            }

            AddPanelElements(lw, th, rw, bh, firstStateBounds, states);

            // Attributes are read before Skip, because Skip moves the reader off this element.
            reader.Skip();
        }

		//===========================================================================
		public static Skin GetEmbedded(string name, Type scopeType)
		{
			// Looks for the resource name plus ".skin" relative to scopeType and returns null when
			// the resource is absent.
			if (name == null || name.Length == 0)
				throw new ArgumentNullException("name");

			if (scopeType == null)
				throw new ArgumentNullException("scopeType");

            using (System.IO.Stream stream = ResourceUtility.GetEmbeddedResource(name + ".skin", scopeType))
			{
				if (stream == null)
					return null;

				Skin skin = new Skin();
				skin.Load(stream);
                // If the XML set no Image, the PNG of the same name is used. It is assigned
                // through the setter, so Dispose does not release it.
                if (skin.Image == null)
                {
                    skin.Image = ResourceUtility.GetEmbeddedImage(name + ".png", scopeType);
                }
                return skin;
            }
		}
    }
}

// Stand-in for the core of Infragistics.Win (not the vendor's code): appearances, enums and the
// UI element types that the project's files name, as plain values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum HeaderStyle { Default, Standard, WindowsVista, WindowsXPCommand, XPThemed }
    public enum TextPlacement { Left, Right, Above, Below, Over }
    public enum UIElementBorderStyle { Default, None, Dotted, Etched, InsetSoft, Solid, SolidInnerRaised }
    public enum UIElementButtonStyle
    {
        Default, Borderless, Button, Button2003, Button3D, ButtonSoft, Flat, FlatBorderless, General, None,
        Office2007RibbonButton, Office2007RibbonQuickAccessToolbar, Office2010CommandButton, Office2010ScrollbarButton,
        ScaleGlyph, VistaToolbar, VisualStudio2005Button, WindowsVista, WindowsVistaButton,
    }
    public enum GradientStyle
    {
        Default, None, Vertical, Horizontal, Continuous, Elliptical, ForwardDiagonal, GlassBottom20, GlassBottom37,
        GlassTop50, HorizontalBump, HorizontalWithGlassTop50, VerticalBump, VerticalWithGlassTop50,
    }
    public enum Office2010ColorScheme { Blue, Silver, Black, Managed }
    public enum ButtonDisplayStyle { Always, Never, OnMouseEnter }
    public enum EmbeddableElementDisplayStyle { Default, Office2010, StandardAllState }

    /// <summary>Nullable integer with a default state.</summary>
    public struct DefaultableInteger
    {
        public DefaultableInteger(int value) { Value = value; }
        public int Value;
        public static implicit operator DefaultableInteger(int value) { return new DefaultableInteger { Value = value }; }
    }

    /// <summary>How something is drawn: colours, image, font and alignment.</summary>
    public class Appearance
    {
        public Appearance() { }
        public Appearance(string key) { Key = key; }
        public string Key { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BackColorDisabled { get; set; }
        public Color BackColorDisabled2 { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color ForeColor { get; set; }
        public Color ForeColorDisabled { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public string TextHAlignAsString { get { return TextHAlign.ToString(); } set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); } }
        public string UnderlineAsString { get { return Underline.ToString(); } set { Underline = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value); } }
        public Color BorderColor3DBase { get; set; }
        public Alpha BorderAlpha { get; set; }
        private object _image;
        public object Image { get { return _image; } set { _image = value; Changed(AppearancePropIds.Image); } }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public Alpha ImageAlpha { get; set; }
        public Alpha ForegroundAlpha { get; set; }
        public Image ImageBackground { get; set; }
        public Alpha ImageBackgroundAlpha { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public DefaultableBoolean FontBold { get; set; }
        public string FontName { get; set; }
        public int AlphaLevel { get; set; }
        public Cursor Cursor { get; set; }
        public Appearance FontData { get { return this; } }
        public DefaultableBoolean Bold { get { return FontBold; } set { FontBold = value; } }
        public DefaultableBoolean Underline { get; set; }
        public float SizeInPoints { get; set; }
        public string Name { get { return FontName; } set { FontName = value; } }
        public event Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChanged;
        public void Reset() { BackColor = BackColor2 = ForeColor = BorderColor = Color.Empty; Image = null; }
        internal void Changed(object propId) { SubObjectPropChanged?.Invoke(new Infragistics.Shared.PropChangeInfo(this, propId)); }
    }

    public class AppearancesCollection : System.Collections.ObjectModel.Collection<Appearance>
    {
        public Appearance Add(string key)
        {
            Appearance appearance = new Appearance(key);
            Add(appearance);
            return appearance;
        }
    }

    public class ValueListItem
    {
        public ValueListItem() { }
        public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
        public object DataValue { get; set; }
        public string DisplayText { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public override string ToString() { return DisplayText ?? (DataValue == null ? "" : DataValue.ToString()); }
    }

    public class ValueListItemsCollection : List<ValueListItem>
    {
        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            Add(item);
            return item;
        }

        public ValueListItem Add(object dataValue)
        {
            return Add(dataValue, dataValue == null ? "" : dataValue.ToString());
        }
    }

    /// <summary>A list of values with display texts, for grid cells and combos.</summary>
    public class ValueList
    {
        public ValueList() { }
        public ValueList(int key) { Key = key.ToString(); }
        public string Key { get; set; }
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
        public ValueListDisplayStyle DisplayStyle { get; set; }
        public DefaultableBoolean SortStyle { get; set; }
    }

    public enum ValueListDisplayStyle { Default, DisplayText, DataValue, DisplayTextAndPicture }

    /// <summary>A drawn part of a control.</summary>
    public class UIElement : IDisposable
    {
        public UIElement() { }
        public UIElement(UIElement parent) { Parent = parent; parent?.ChildElements.Add(this); }
        public Control Control { get; set; }
        public bool Enabled { get; set; } = true;
        public void Dispose() { }
        public UIElement GetDescendant(Type type) { foreach (UIElement c in ChildElements) { if (type.IsInstanceOfType(c)) return c; UIElement d = c.GetDescendant(type); if (d != null) return d; } return null; }
        public UIElement ElementFromPoint(Point point) { foreach (UIElement c in ChildElements) if (c.Rect.Contains(point)) return c.ElementFromPoint(point) ?? c; return Rect.Contains(point) ? this : null; }
        public UIElement Parent { get; set; }
        public Rectangle Rect { get; set; }
        public Rectangle ClipRect { get { return Rect; } }
        public UIElementsCollection ChildElements { get; } = new UIElementsCollection();
        public virtual object GetContext(Type type) { return Parent == null ? null : Parent.GetContext(type); }
        public UIElement GetAncestor(Type type) { for (UIElement e = Parent; e != null; e = e.Parent) if (type.IsInstanceOfType(e)) return e; return null; }
        public T GetAncestor<T>() where T : UIElement { for (UIElement e = Parent; e != null; e = e.Parent) if (e is T t) return t; return null; }
    }

    public class UIElementsCollection : System.Collections.Generic.List<UIElement> { }

    public class ImageAndTextUIElement : UIElement
    {
        public class ImageAndTextDependentTextUIElement : UIElement { }
        public class ImageAndTextDependentImageUIElement : UIElement { }
    }

    public class PopupGalleryItemUIElement : UIElement { }
    public class GalleryPreviewItemUIElement : UIElement { }

    public class CheckBoxUIElement : UIElement
    {
        public CheckBoxUIElement(UIElement parent) : base(parent) { }
        public CheckState CheckState { get; set; }
        public Size CheckSize { get { return new Size(13, 13); } }
        public event UIElementEventHandler ElementClick;
        internal void OnClick() { ElementClick?.Invoke(this, new UIElementEventArgs { Element = this }); }
    }

    public class TextUIElement : UIElement
    {
        public TextUIElement(UIElement parent, string text) : base(parent) { Text = text; }
        public string Text { get; set; }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

    public class UIElementEventArgs : EventArgs
    {
        public UIElement Element { get; set; }
    }

    public interface IUIElementCreationFilter
    {
        void AfterCreateChildElements(UIElement parent);
        bool BeforeCreateChildElements(UIElement parent);
    }

    /// <summary>The colours of the Office 2010 look.</summary>
    public static class Office2010ColorTable
    {
        public static Office2010ColorScheme ColorScheme { get; set; }
        public static readonly MicrosoftColorTable Colors = new MicrosoftColorTable();
    }

    public enum AppearancePropIds { BackColor, ForeColor, Image, BorderColor, FontData }

    /// <summary>Named colours of a look, taken from the system colours.</summary>
    public class MicrosoftColorTable
    {
        public Color PopupMenuToolOpenForecolor { get { return SystemColors.ControlText; } }
        public Color ApplicationMenu2010BorderColor { get { return SystemColors.ControlDark; } }
        public Color ApplicationMenu2010ButtonPressedGradientDark { get { return SystemColors.ControlDark; } }
        public Color ApplicationMenu2010ButtonPressedGradientLight { get { return SystemColors.Highlight; } }
        public Color ApplicationMenu2010NavigationAreaSelectedItemGradientDark { get { return SystemColors.ControlDark; } }
        public Color ApplicationMenu2010NavigationAreaSelectedItemGradientLight { get { return SystemColors.Highlight; } }
        public Color ButtonCheckedGradientDark { get { return SystemColors.ControlDark; } }
        public Color ButtonCheckedGradientLight { get { return SystemColors.Highlight; } }
        public Color ButtonHighlightBorderColor { get { return SystemColors.ControlDark; } }
        public Color ButtonHighlightCheckedBorderColor { get { return SystemColors.ControlDark; } }
        public Color ButtonHighlightCheckedBorderInner { get { return SystemColors.ControlDark; } }
        public Color ButtonHighlightCheckedGradientDark { get { return SystemColors.ControlDark; } }
        public Color ButtonHighlightCheckedGradientLight { get { return SystemColors.Highlight; } }
        public Color ButtonHighlightGradientDark { get { return SystemColors.ControlDark; } }
        public Color ButtonHighlightGradientLight { get { return SystemColors.Highlight; } }
        public Color EditorBorder { get { return SystemColors.ControlDark; } }
        public Color EditorButtonHotTrackEditorGradientDark { get { return SystemColors.ControlDark; } }
        public Color EditorButtonHotTrackEditorGradientLight { get { return SystemColors.Highlight; } }
        public Color EditorForeColor { get { return SystemColors.ControlText; } }
        public Color FloatingToolbarCaption { get { return SystemColors.ControlLight; } }
        public Color GalleryPreviewButtonForeColor { get { return SystemColors.ControlText; } }
        public Color MenuItemForeColor { get { return SystemColors.ControlText; } }
        public Color PagerButtonPressedBorderColor { get { return SystemColors.ControlDark; } }
        public Color PagerButtonPressedGradientLight { get { return SystemColors.Highlight; } }
        public Color RibbonCaptionAreaActiveBackColor2 { get { return SystemColors.ControlLight; } }
        public Color RibbonCaptionAreaActiveForeColor { get { return SystemColors.ControlText; } }
        public Color RibbonCaptionAreaInactiveForeColor { get { return SystemColors.ControlText; } }
        public Color RibbonCaptionButtonHotTrackedGradientDark { get { return SystemColors.ControlDark; } }
        public Color RibbonCaptionButtonHotTrackedGradientLight { get { return SystemColors.Highlight; } }
        public Color RibbonCaptionButtonPressedGradientDark { get { return SystemColors.ControlDark; } }
        public Color RibbonGroupButtonBorderColor { get { return SystemColors.ControlDark; } }
        public Color RibbonGroupButtonForeColor { get { return SystemColors.ControlText; } }
        public Color RibbonGroupButtonGradientDark { get { return SystemColors.ControlDark; } }
        public Color RibbonGroupButtonGradientLight { get { return SystemColors.ControlLight; } }
        public Color RibbonGroupSeparatorDark { get { return SystemColors.ControlDark; } }
        public Color RibbonTabAreaBackColorGradientDark { get { return SystemColors.ControlDark; } }
        public Color RibbonTabAreaBackColorGradientLight { get { return SystemColors.ControlLight; } }
        public Color SelectedTabForeColor { get { return SystemColors.ControlText; } }
        public Color TabBorderColor { get { return SystemColors.ControlDark; } }
        public Color TabSelectedBackColor { get { return SystemColors.Highlight; } }
        public Color TabSelectedBorderColor { get { return SystemColors.ControlDark; } }
        public Color TaskPaneBorder { get { return SystemColors.ControlDark; } }
        public Color TaskPaneNavigationArea { get { return SystemColors.ControlLight; } }
        public Color TaskPaneNavigationToolSeparatorDark { get { return SystemColors.ControlDark; } }
        public Color TearawayStrip { get { return SystemColors.ControlLight; } }
        public Color ToolBorder { get { return SystemColors.ControlDark; } }
        public Color ToolDisabledForecolor { get { return SystemColors.ControlText; } }
        public Color ToolTipBorder { get { return SystemColors.ControlDark; } }
        public Color ToolTipForecolor { get { return SystemColors.ControlText; } }
        public Color ToolTipGradientDark { get { return SystemColors.ControlDark; } }
        public Color ToolTipGradientLight { get { return SystemColors.ControlLight; } }
        public Color ToolbarCornerShadowLight { get { return SystemColors.ControlDark; } }
        public Color ToolbarGradientDark { get { return SystemColors.ControlDark; } }
        public Color ToolbarGradientLight { get { return SystemColors.ControlLight; } }
        public Color ToolbarUnderline { get { return SystemColors.ControlDark; } }
    }
}

namespace Infragistics.Shared
{
    /// <summary>Describes a change to a property of a sub-object such as an appearance.</summary>
    public class PropChangeInfo
    {
        public PropChangeInfo(object source, object propId) { Source = source; PropId = propId; }
        public object Source { get; }
        public object PropId { get; }
    }

    public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

    public class DateTimeIncrement
    {
        public int Years { get; set; }
        public int Months { get; set; }
        public int Days { get; set; }
        public int Hours { get; set; }
        public int Minutes { get; set; }
        public int Seconds { get; set; }
    }
}

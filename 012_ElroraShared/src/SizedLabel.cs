using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// A label whose font is picked by size name from the nearest IProvideLabelFonts among its
    /// parents, or from LabelFontContainer.DefaultContainer.
    /// </summary>
    public class SizedLabel : Label
    {
        private SizeableFontSize _fontSize = SizeableFontSize.Normal;
        private bool _monospace;
        private bool _bold;

        [Category("Appearance")]
        [DefaultValue(SizeableFontSize.Normal)]
        public SizeableFontSize FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; UpdateFont(); }
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        public bool Monospace
        {
            get { return _monospace; }
            set { _monospace = value; UpdateFont(); }
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        public bool Bold
        {
            get { return _bold; }
            set { _bold = value; UpdateFont(); }
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            UpdateFont();
        }

        private void UpdateFont()
        {
            Font = DetermineFont(Parent ?? this, _fontSize, _monospace, _bold);
        }

        public static Font DetermineFont(Control control, SizeableFontSize size)
        {
            return DetermineFont(control, size, false, false, null);
        }

        public static Font DetermineFont(Control control, SizeableFontSize size, bool monospace)
        {
            return DetermineFont(control, size, monospace, false, null);
        }

        public static Font DetermineFont(Control control, SizeableFontSize size, bool monospace, bool bold)
        {
            return DetermineFont(control, size, monospace, bold, null);
        }

        /// <summary>
        /// The font of the given size from the first IProvideLabelFonts found from control up
        /// through its parents; when there is none, from the default container, or from
        /// fallback's own fonts when a fallback control is given.
        /// </summary>
        public static Font DetermineFont(Control control, SizeableFontSize size, bool monospace, bool bold, Control fallback)
        {
            for (Control c = control; c != null; c = c.Parent)
            {
                IProvideLabelFonts provider = c as IProvideLabelFonts;
                if (provider != null)
                    return provider.GetFont(size, monospace, bold);
            }
            LabelFontContainer container = fallback == null ? LabelFontContainer.DefaultContainer : new LabelFontContainer(fallback);
            return container.GetFont(size, monospace, bold);
        }
    }
}

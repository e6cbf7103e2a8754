using System.ComponentModel;
using System.Windows.Forms;
using Elrora.Shared.Skinning;

namespace Elrora.Shared
{
    /// <summary>
    /// A flat button that may carry a Skin for its look; without one it draws as a flat button.
    /// ShouldDrawFocus turns the focus rectangle off.
    /// </summary>
    public class SkinnedButton : Button
    {
        private bool _shouldDrawFocus = true;

        public SkinnedButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Skin Skin { get; set; } = new Skin { TextShadow = new DropShadow() };

        [DefaultValue(true)]
        public bool ShouldDrawFocus
        {
            get { return _shouldDrawFocus; }
            set { _shouldDrawFocus = value; }
        }

        protected override bool ShowFocusCues
        {
            get { return _shouldDrawFocus && base.ShowFocusCues; }
        }
    }
}

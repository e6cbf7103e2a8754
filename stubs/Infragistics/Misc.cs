// Stand-in for Infragistics.Win.Misc (not the vendor's code): buttons and panels on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraButton : Button
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance PressedAppearance { get; set; } = new Appearance();
        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool ShowFocusRect { get; set; }
        public bool ShowOutline { get; set; }
        public bool UseHotTracking { get; set; }
        public bool UseOsThemes { get; set; }
        public DefaultableBoolean UseAppStyling { get; set; }
        public Size ImageSize { get; set; }
        public bool WrapText { get; set; }
    }

    /// <summary>A panel whose controls live in ClientArea.</summary>
    public class UltraPanel : Panel
    {
        public UltraPanel()
        {
            ClientArea = this;
        }

        public Control ClientArea { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle2 { get; set; }
    }
}

using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace Elrora.Shared.Skinning
{
    /// <summary>The colours of footers and progress bars.</summary>
    public class Theme
    {
        public static Theme Current { get; } = new Theme();

        public Color FooterGradientColor1 { get; set; } = SystemColors.Control;
        public Color FooterGradientColor2 { get; set; } = SystemColors.ControlLight;
        public Color FooterBorderColor { get; set; } = SystemColors.ControlDark;
        public Color WarningColor1 { get; set; } = Color.Gold;
        public Color WarningColor2 { get; set; } = Color.DarkGoldenrod;
        public Color ProgressColor1 { get; set; } = Color.LimeGreen;
        public Color ProgressColor2 { get; set; } = Color.DarkGreen;
    }

    public static class FontManager
    {
        /// <summary>The Public Sans family where it is installed, else the family of the given font.</summary>
        public static FontFamily GetPublicSans(Font fallback)
        {
            using (var fonts = new InstalledFontCollection())
                return fonts.Families.FirstOrDefault(f => f.Name == "Public Sans") ?? fallback.FontFamily;
        }
    }
}

namespace Elrora.Shared
{
    public static class SystemServices
    {
        public static void StartProcess(string path)
        {
            Process.Start(path);
        }

        /// <summary>Shows the folder; the title is the caption of a browser where a folder is to be picked.</summary>
        public static void OpenFolder(string title, string path)
        {
            Process.Start(path);
        }

        public static void HandleException(IWin32Window owner, System.Exception ex)
        {
            MessageBoxEx.ShowException(owner, ex);
        }
    }
}

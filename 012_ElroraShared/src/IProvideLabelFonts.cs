/*
 * Declares a source of fonts chosen by size, monospace and boldness.
 */
using System.Drawing;

namespace Elrora.Shared
{
    public interface IProvideLabelFonts
    {
        Font GetFont(SizeableFontSize size, bool monospace, bool bold);
    }


}

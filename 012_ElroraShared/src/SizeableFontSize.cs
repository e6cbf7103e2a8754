/*
 * Names the font sizes passed to GetFont; the values are sequential integers, from Large at 0 to
 * Diag at 14.
 */
namespace Elrora.Shared
{
    public enum SizeableFontSize
    {
        Large,
        Medium,
        Normal,
        Small,
        Title,
        Automatic,
        M,
        Size08,
        VeryLarge,
        x5Pt,
        Larger,
        Control,
        S10,
        Huge,
        Diag
    }


}

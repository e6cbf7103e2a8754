/*
 * Delegate that returns the Image resolved for a skin image request.
 */
using System.Drawing;

namespace Elrora.Shared.Skinning
{
    public delegate Image ResolveSkinImageHandler(object sender, ResolveSkinImageEventArgs e);
}

using System;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// Tells the EditionMapper what the appropriate controls to use for a property on an object.
	/// </summary>
	[Flags()]
	public enum PropertyFlags
	{
		NotSet = 0,

		Important = 0x1,

		/// <summary>
		/// Tells the EditionMapper to show this property only in the Advanced user interface mode.
		/// </summary>
		Advanced = 0x2,

		Resource = 0x4,

		Url = 0x8,

		SingleAddress = 0x10,

		Image = 0x20,

		/// <summary>
		/// Tells the EditionMapper to show the property editor in its own grid row so that
		/// it is fully wide.
		/// </summary>
		FullWidth = 0x40,

		/// <summary>
		/// ExpandedFullWidth takes 0x200, the next free bit after Indent, even though it is
		/// declared earlier.
		/// </summary>
		ExpandedFullWidth = 0x200,

		/// <summary>
		/// Tells the EditionMapper to render the property to be all upper case letters.
		/// </summary>
		UpperCase = 0x80,

		/// <summary>
		/// For white label property pages. Indents a property slightly to appear secondary.
		/// </summary>
		Indent = 0x100,

		/// <summary>
		/// A mask containing both the Resource and Url flags.
		/// </summary>
		ResourceOrUrl = Resource | Url,

		/// <summary>
		/// These sit in higher bits, leaving 0x400 through 0x8000 unassigned.
		/// </summary>
		NoAutoMap = 0x10000,
		ManualRefreshMap = 0x20000,
	}
}

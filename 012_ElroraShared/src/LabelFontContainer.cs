using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Shared
{
	/// <summary>
	/// A helper class used to provide a default theme for labels based on their size and style.
	/// </summary>
	public class LabelFontContainer : IProvideLabelFonts, IDisposable
	{
		private static readonly LabelFontContainer _defaultContainer;
		private readonly Dictionary<string, Font> _fonts = new Dictionary<string, Font>();
		private readonly Control _control;

		static LabelFontContainer()
		{
			_defaultContainer = new LabelFontContainer(new Control());
		}

		/// <summary>
		/// Creates a new <see cref="LabelFontContainer"/> instance bound to the given <paramref name="control"/>. The control
		/// is used as the source for the fonts.
		/// </summary>
		/// <exception cref="ArgumentNullException">The <paramref name="control"/> parameter is null.</exception>
		public LabelFontContainer(Control control)
		{
			if (control == null)
                throw new ArgumentNullException("control");

			_control = control;
			control.FontChanged += control_fontChanged;
			control.Disposed += control_Disposed;
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		public void Dispose()
		{
			ResetAutoFonts();
		}

		/// <summary>
		/// Releases cached fonts when the bound control goes away.
		/// </summary>
		private void control_Disposed(object sender, EventArgs e)
		{
			Dispose();
		}

		/// <summary>
		/// Returns a default <see cref="LabelFontContainer"/> using a dummy <see cref="Control"/> as the source for the font information.
		/// </summary>
		public static LabelFontContainer DefaultContainer
		{
			get
			{
				return _defaultContainer;
			}
		}

		/// <summary>
		/// Returns the font used by this container.
		/// </summary>
		public Font Font
		{
			get
			{
				return _control.Font;
			}
			set
			{
				_control.Font = value;
			}
		}

		private Font CreateOneOf(float size, FontStyle style, params string[] names)
		{
			foreach (string name in names)
			{
				try
				{
					Font font = new Font(name, size, style);
					// GDI+ substitutes another family when the name is not installed, so a
					// mismatch means the font is unavailable and the next name is tried.
					if (font.FontFamily.Name == name)
						return font;
				}
				catch { }
			}

			// No candidate matched, so the control's own font is returned.
			return this.Font;
		}

		/// <summary>
		/// Returns a <see cref="Font"/> to be used in a <see cref="IProvideLabelFonts"/>-implementing class.
		/// </summary>
		/// <param name="size">The size of the font to use.</param>
		/// <param name="monospace">If true, a monospace font is preferred.</param>
		/// <param name="bold">If true, a bold font is preferred.</param>
		public Font GetFont(SizeableFontSize size, bool monospace, bool bold)
		{
			// One cached font per size, monospace and bold combination.
			string key = MakeFontKey(size, monospace, bold);
			Font font;

			if (_fonts.TryGetValue(key, out font))
				return font;

			// Sizes derive from the base size; for a 9pt base: Small 8, Medium 10.5, Large 12,
			// Title 13.5.
			float fsize = this.Font.Size;
			switch (size)
			{
				case SizeableFontSize.Large:
					fsize += 3f;
					break;
				case SizeableFontSize.Small:
					fsize -= 1f;
					break;
				case SizeableFontSize.Medium:
					fsize += 1.5f;
					break;
				case SizeableFontSize.Title:
					fsize *= 1.5f;
					break;
			}

			FontStyle style = this.Font.Style;
			if (bold)
				style |= FontStyle.Bold;

			string mainFont = this.Font.FontFamily.Name;
			if (monospace)
				mainFont = "Consolas";
			else if (size == SizeableFontSize.Title)
				mainFont = "Segoe UI";

			// The base family is the second candidate, so a missing Consolas or Segoe UI falls
			// back to it at the derived size.
			font = CreateOneOf(fsize, style, mainFont, Font.FontFamily.Name);
			_fonts[key] = font;

			return font;
		}

		/// <summary>
		/// Cached fonts were built from the old base font, so they are discarded and rebuilt on the
		/// next request.
		/// </summary>
		private void control_fontChanged(object sender, EventArgs e)
		{
			ResetAutoFonts();
		}

		private string MakeFontKey(SizeableFontSize size, bool monospace, bool bold)
		{
			return string.Format("{0}:{1}:{2}", size, monospace, bold);
		}
		
		private void ResetAutoFonts()
		{
			foreach (KeyValuePair<string, Font> pair in _fonts)
			{
				pair.Value.Dispose();
			}

			_fonts.Clear();
		}
    }
}

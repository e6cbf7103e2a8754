using System;
using System.Drawing;
using System.Xml;

namespace Elrora.Shared.Skinning
{
	/// <summary>
	/// A skin element that fills its bounds with a solid color.
	/// </summary>
	public class ColorSkinElement : SkinElement
	{
		#region Fields

		private Color _color;
		/// <summary>
		/// Created on first use of Brush, then cached until Dispose.
		/// </summary>
		private Brush _brush;

		#endregion
		
		#region Constructors

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		public ColorSkinElement()
		{
		}

		/// <summary>
		/// Initializes an instance of this class with the specified values.
		/// </summary>
		/// <param name="bounds">The bounds of the skin on the image.</param>
		public ColorSkinElement( Rectangle bounds ) : base( bounds )
		{
		}

		/// <summary>
		/// Initializes an instance of this class with the specified values.
		/// </summary>
		/// <param name="bounds">The bounds of the skin on the image.</param>
		/// <param name="color">The color to fill with.</param>
		public ColorSkinElement( Rectangle bounds, Color color ) : base( bounds )
		{
			_color = color;
		}

		#endregion

		#region Overrides

		protected override void Dispose( bool disposing )
		{
			// On the finalizer path the brush is left to its own finalizer.
			if ( disposing && _brush != null )
			{
				_brush.Dispose();
				_brush = null;
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the color to fill with.
		/// </summary>
		public Color Color
		{
			get{ return _color; }
			set{ _color = value; }
		}

		/// <summary>
		/// Gets the Brush object that will be used when drawing.
		/// </summary>
		public Brush Brush
		{
			get
			{
				if ( _brush == null )
					_brush = new SolidBrush( _color );
				return _brush;
			}
		}

		#endregion

		#region Methods

        /// <summary>
        /// Draws the skin based on specific values.
        /// </summary>
        /// <param name="ra">The RenderAtrributes to use when drawing.</param>
        /// <param name="bounds">The rectangle bounds to draw into.</param>
        /// <param name="offset">The offset from the upper-left corner of the image that corresponds with the top-left corder of the skin.</param>
        /// <param name="img">The image that is the source for the skin.</param>
		public override void Draw( RenderAttributes ra, Rectangle bounds, Point offset, Image img )
		{
			// When Bounds is set, only its size matters, clamped to the target. Bounds 10x4 with
			// target (5,5,20,20) fills (5,5,10,4).
			if ( Bounds == Rectangle.Empty )
				ra.Graphics.FillRectangle( Brush, bounds );
			else
			{
				Rectangle drawRect = new Rectangle( bounds.X, bounds.Y,
					Math.Min( Bounds.Width, bounds.Width ),
					Math.Min( Bounds.Height, bounds.Height ) );

				ra.Graphics.FillRectangle( Brush, drawRect );
			}
		}

		/// <summary>
		/// Reads the skin XML and uses it to modify its configuration.
		/// </summary>
		/// <param name="reader">XmlReader pointed at the "Skin" element, and in the "Parent" state.</param>
		/// <param name="skinState">The current skin state.</param>
        /// <param name="skin">The skin object.</param>
		public override void ReadFromXml( XmlTextReader reader, SkinState skinState, Skin skin )
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");
			if ( skinState == null )
				throw new ArgumentNullException("skinState");
			if ( skin == null )
				throw new ArgumentNullException("skin");

			// Bounds are read before the color.
			ReadCommonAttributes( reader );

			string value = reader[ "color" ];
			if ( value != null )
                _color = ImageEffects.FromRGBHex( value );

			// Moves past the whole element, including its children, so the caller resumes at the
			// next sibling.
			reader.Skip();
		}

		#endregion
	}
}

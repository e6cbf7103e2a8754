using System;
using System.Drawing;
using System.Xml;

namespace Elrora.Shared.Skinning
{
	/// <summary>
	/// Base class for the elements that make up a skin.
	/// </summary>
	public abstract class SkinElement : IDisposable
	{
		#region Fields

		private SkinState _state;
		/// <summary>
		/// Rectangle.Empty until set. ColorSkinElement treats Empty as "fill the whole target".
		/// </summary>
		private Rectangle _bounds;

		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		public SkinElement()
		{
		}

		/// <summary>
		/// Initializes an instance of this class with specific values.
		/// </summary>
		/// <param name="bounds">The bounds of the skin on the image.</param>
		public SkinElement( Rectangle bounds )
		{
			_bounds = bounds;
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// The finalizer still runs later and calls Dispose(false), so overrides must leave managed
		/// objects alone when disposing is false.
		/// </summary>
		public void Dispose()
		{
			Dispose( true );
		}

		protected virtual void Dispose( bool disposing )
		{
		}

		~SkinElement()
		{
			Dispose( false );
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the SkinState associated with this class.
		/// </summary>
		public SkinState State
		{
			get
			{
				return _state;
			}
			// Only this assembly assigns the state.
			internal set
			{
				_state = value;
			}
		}

		/// <summary>
		/// Gets or sets the bounds of the skin on the image.
		/// </summary>
		public Rectangle Bounds
		{
			get{ return _bounds; }
			set{ _bounds = value; }
		}

		/// <summary>
		/// Indicates if this skin requires an image.
		/// </summary>
		public virtual bool NeedsImage
		{
			// Overrides return false when Draw does not use img.
			get
			{
				return true;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Derived classes can use this method to record the X, Y, Width, and Height attributes determining their drawing bounds.
		/// </summary>
		/// <param name="reader">XmlReader pointed at the "Skin" element, and in the "Parent" state.</param>
		protected void ReadCommonAttributes( XmlTextReader reader )
		{
			// Missing attributes stay 0. For example, x="4" width="10" gives (4, 0, 10, 0).
			// int.Parse uses the current culture and throws FormatException or OverflowException
			// on bad text.
			Rectangle bounds = new Rectangle();

			string value = reader.GetAttribute( "x" );
			if ( value != null )
				bounds.X = int.Parse( value );
                       
			value = reader.GetAttribute( "y" );
			if ( value != null )
				bounds.Y = int.Parse( value );

			value = reader.GetAttribute( "width" );
			if ( value != null )
				bounds.Width = int.Parse( value );

			value = reader.GetAttribute( "height" );
			if ( value != null )
				bounds.Height = int.Parse( value );

			// Assigned only after all four parse, so a failure leaves the previous bounds in
			// place.
			_bounds = bounds;
		}

        /// <summary>
        /// When implemented by a derived class, draws the skin based on specific values.
        /// </summary>
        /// <param name="ra">The RenderAtrributes to use when drawing.</param>
        /// <param name="bounds">The rectangle bounds to draw into.</param>
        /// <param name="offset">The offset from the upper-left corner of the image that corresponds with the top-left corder of the skin.</param>
        /// <param name="img">The image that is the source for the skin.</param>
		public abstract void Draw( RenderAttributes ra, Rectangle bounds, Point offset, Image img );

		/// <summary>
		/// When implemented by a derived class, this method reads the skin XML and uses it to modify its configuration.
		/// </summary>
		/// <param name="reader">XmlReader pointed at the "Skin" element, and in the "Parent" state.</param>
		/// <param name="skinState">The skin state associated with this skin object.</param>
        /// <param name="skin">The skin object.</param>
		public abstract void ReadFromXml( XmlTextReader reader, SkinState skinState, Skin skin );

		#endregion
	}
}

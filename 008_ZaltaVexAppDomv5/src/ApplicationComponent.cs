using Elrora.Shared;
using System.Drawing;
using System.Windows.Forms;
using ZaltaVex.AppDom.v5.Framework;

namespace ZaltaVex.AppDom.v5
{
	public abstract class ApplicationComponent
	{
		private readonly bool _builtIn;
		private Image _smallIcon;

		public ApplicationComponent(bool builtIn)
		{
			_builtIn = builtIn;
		}

		public virtual string Description
		{
			get { return ""; }
		}

		public virtual string Name
		{
			get { return this.GetType().Name; }
		}

		public virtual string ShortName
		{
			get { return this.Name; }
		}

		public virtual bool CanRemove
		{
			get { return !_builtIn; }
		}

		public virtual bool Hidden
		{
			get { return !this.CanRemove; }
		}

		public bool BuiltIn
		{
			get { return _builtIn; }
		}

		public bool LoadAtStartup
		{
			get { return DomSettings.Dom.Components[this.GetType().FullName].Load; }
			set
			{
				DomSettings.Dom.Component comp = DomSettings.Dom.Components[this.GetType().FullName];
				if (comp == null)
					comp = DomSettings.Dom.Components.Add(this.GetType().FullName);
				comp.Load = value;
			}
		}

		public virtual ImageOrIndex Icon
		{
			get { return null ; }
		}

		public virtual Image SmallIcon
		{
			get 
			{
				if (_smallIcon == null && this.Icon != null && this.Icon.Value != null)
				{
					_smallIcon = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				
					using (Graphics g = Graphics.FromImage(_smallIcon))
					{
						g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

						Image image = this.Icon.ToImage();
						g.DrawImage(image, new Rectangle(0, 0, 16, 16), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
					}
				}

				return _smallIcon; 
			}
		}

  		public virtual void Added()
		{
		}

		public virtual void Removed()
		{
		}

		public virtual void LazyInitialize()
		{
		}

		public abstract void Initialize();

		public virtual void Uninitialize()
		{
		}

		protected static T GetTargetDocument<T>(TargetElementEventArgs e)
			where T : Document
		{
			T document = e.Target as T;
			if (document == null)
				document = Document.Active as T;
			return document;
		}
	}
}

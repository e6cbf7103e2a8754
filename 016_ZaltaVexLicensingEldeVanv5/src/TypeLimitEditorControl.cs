/*
 * A one-button control for a type limit that keeps the limit in an ObjectMapper, wrapped in a
 * DataChangeWrapper. Limit and Mapper expose that state, and the UseMiniMode setter switches the
 * height between 24 and 100.
 */
using System;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class TypeLimitEditorControl : UserControl, IMiniLimitEditor, ICanMapLimit
	{
		private readonly ObjectMapper _mapper;
		private Button _pickTypes;
		private bool _useMiniMode;

		public TypeLimitEditorControl()
		{
			InitializeComponent();
			
			_mapper = new ObjectMapper();
		}

		private void InitializeComponent()
		{
			this._pickTypes = new SkinnedButton();
			this.SuspendLayout();
			
			//
			//	_pickTypes
			//
			this._pickTypes.Dock = DockStyle.Fill;
			this._pickTypes.Location = new System.Drawing.Point(0, 0);
			this._pickTypes.Name = "_pickTypes"; 
			this._pickTypes.Size = new System.Drawing.Size(144, 24);
			this._pickTypes.TabIndex = 0;
			this._pickTypes.Text = "&Pick Types";
			this._pickTypes.UseVisualStyleBackColor = true;
			this._pickTypes.Click += new EventHandler(_pickTypes_Click);
			
			//
			//	TypeLimitEditorControl...
			//
			this.Controls.Add(this._pickTypes);
			this.Name = "TypeLimitEditorControl";
			this.Size = new System.Drawing.Size(144, 24);
			
            this.ResumeLayout(false);
		}

		public Limit Limit
		{
			get
			{
				return (_mapper.ObjectInstance == null) ? null : _mapper.ObjectInstance.RealObject as Limit;
			}
			set
			{
				// Assigning null clears the mapper's instance instead of wrapping null.
				_mapper.ObjectInstance = (value == null) ? null : new DataChangeWrapper(value);
			}
		}
		public ObjectMapper Mapper
		{
			get
			{
				return _mapper;
			}
		}

		public bool UseMiniMode
		{
			get
			{
				return _useMiniMode = true;
			}
			set
			{
				_useMiniMode = value;
				if (value)
					Height = 24;
				else
					Height = 100;
			}
		}

		public void InitTips(PowerTip tips)
		{
		}
	}
}

/*
 * A one-button control that edits a feature limit by opening a PickFeaturesForm on it. The limit
 * lives inside the ObjectMapper, wrapped in a DataChangeWrapper. Limit unwraps it again, and
 * Mapper hands the same mapper to callers. The UseMiniMode setter switches the height between 24
 * and 100.
 */
using System;
using System.Windows.Forms;
using ZaltaVex.Licensing.v5;
using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class FeatureLimitEditorControl : UserControl, IMiniLimitEditor, ICanMapLimit
	{
		private readonly ObjectMapper _mapper;
		private SkinnedButton _pickFeatures;
		private bool _useMiniMode;

		public FeatureLimitEditorControl()
		{
			InitializeComponent();
			
			_mapper = new ObjectMapper();
		}

		private void InitializeComponent()
		{
			this._pickFeatures = new Elrora.Shared.SkinnedButton();
			this.SuspendLayout();
			
			//
			//	_pickFeatures
			//
			this._pickFeatures.Dock = DockStyle.Fill;
			this._pickFeatures.Location = new System.Drawing.Point(0, 0);
			this._pickFeatures.Name = "_pickFeatures"; 
			this._pickFeatures.Size = new System.Drawing.Size(144, 24);
			this._pickFeatures.TabIndex = 0;
			this._pickFeatures.Text = "&Pick Features";
			this._pickFeatures.UseVisualStyleBackColor = true;
			this._pickFeatures.Click += new EventHandler(_pickFeatures_Click);
			
			//
			//	FeatureLimitEditorControl...
			//
			this.Controls.Add(this._pickFeatures);
			this.Name = "FeatureLimitEditorControl";
			this.Size = new System.Drawing.Size(144, 24);
			
            this.ResumeLayout(false);
		}

		public Limit Limit
		{
			get
			{
				// Returns null when no limit is set or when the wrapped object is not a Limit.
				return (_mapper.ObjectInstance == null) ? null : _mapper.ObjectInstance.RealObject as Limit;
			}
			set
			{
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
		#region UI Events
		private void _pickFeatures_Click(object sender, EventArgs e)
		{
			// The form receives null when the current limit is not a FeatureLimit. Any edits are
			// made by the dialog itself, and this handler does nothing further with its result.
			using (PickFeaturesForm f = new PickFeaturesForm(Limit as FeatureLimit, "Feature"))
				if (f.ShowDialog(this) != DialogResult.OK) return;
		}



		#endregion

	}
}

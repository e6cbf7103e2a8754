using System.Windows.Forms;
using System.Threading;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public abstract class DocumentEditor
		: Element
	{
		private Control _control;
		private Document _document;
		private bool _isReadOnly;

		private bool _isSaving;
		private int _isHostClosing;
		private BaseEditorControl _editorControl;

		#region Initialization and Disposal

		public abstract string Name { get; }

		public DocumentEditor()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_control != null)
				{
					_control.Dispose();
					_control = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Properties

		public Control HostControl
		{
			get { return _control; }
			set { _control = value; }
		}

		public Document Document
		{
			get
			{
				if (_document == null && this.Parent != null)
				{
					for (Element parent = this.Parent as Element; parent != null; parent = parent.Parent as Element)
					{
						Document doc = parent as Document;
						if (doc != null)
						{
							_document = doc;
							break;
						}
					}
				}

				return _document;
			}
			set 
			{ 
				if (_document != null)
					throw new AppDomException("E_PropertyIsReadOnly", "Document");
				_document = value;

				_document.Closed += new ElementEventHandler(_document_Closed);
			}
		}

		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			set { _isReadOnly = value; }
		}

		public bool IsSaving
		{
			get { return _isSaving; }
			set { _isSaving = value; }
		}

		public bool IsHostClosing
		{
			get { return _isHostClosing > 0; }
		}

		public BaseEditorControl EditorControl
		{
			get { return _editorControl; }
			set
			{
				if (_editorControl != value)
				{
					_editorControl = value;
					this.OnChanged("EditorControl");
				}
			}
		}

		public static Control ActiveHostControl
		{
			get
			{
				if (ZaltaVex.AppDom.v5.Document.Active != null && ZaltaVex.AppDom.v5.Document.Active.ActiveEditor != null)
					return ZaltaVex.AppDom.v5.Document.Active.ActiveEditor.HostControl;

				return null;
			}
		}

		#endregion

		#region Methods To Override

		public abstract void AddToHost();
		public abstract bool LoadFromDocument(bool liveOk);
		#endregion

		#region Methods

		public void BeginHostClosing()
		{
			Interlocked.Increment(ref _isHostClosing);
		}

		public void EndHostClosing()
		{
			Interlocked.Decrement(ref _isHostClosing);
		}

		protected override void OnChanged(PropertyChangeEventArgs e)
		{
			base.OnChanged(e);
			
			if (e.Property == "IsDirty" && _document != null && this.IsDirty)
				_document.IsDirty = true;
		}

		protected override void OnSelectedChanged(ElementEventArgs e)
		{
			base.OnSelectedChanged(e);
			if (!this.IsSelected && this.Document.Editors.Count > 1 && this.IsDirty)
			{
				this.Document.BeginUpdate();
				this.SaveToDocument(true, this.Document.Path);
				this.Document.EndUpdate();
				this.Document.ActiveEditor.LoadFromDocument(true);
			}
		}

		protected override void OnShown(ElementEventArgs e)
		{
			base.OnShown(e);
		}

		public virtual bool SaveToDocument(bool liveOk, string targetPath)
		{
			return false;
		}

		private void _document_Closed(object sender, ElementEventArgs e)
		{
			if (!this.IsClosed && !this.IsClosing)
				this.Close();
		}

		public virtual bool ShowContextHelp()
		{
			return this.EditorControl != null && this.EditorControl.ShowContextHelp();
		}
		#endregion
	}
}

/*
 * Plain event-argument carriers for the application layer. Most expose settable properties, so
 * handlers can read inputs and also write results back. SuccessEventArgs adds a Success flag that
 * handlers set once they have done the work. FileEventArgs pairs that flag with a document and a
 * path, as the Opening and Saving handlers in PlainTextComponent use it. HelpEventArgs carries
 * input addresses plus one resolved output.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	public class SuccessEventArgs : EventArgs
	{
		private bool _success;
	
		public SuccessEventArgs()
		{
		}

		/// <summary>
		/// Starts false. A handler that completes the requested work sets it to true, as the
		/// text-file open and save handlers do.
		/// </summary>
		public bool Success
		{
			get { return _success; }
			set { _success = value; }
		}
	}

	public class FileEventArgs : SuccessEventArgs
	{
		private string _path;
		private Document _document;

		public FileEventArgs()
		{
		}
		
		public FileEventArgs(Document document, string path)
		{
			_document = document;
			_path = path;
		}

		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}

		public Document Document
		{
			get { return _document; }
			set { _document = value; }
		}
	}
		
	public class DocumentEventArgs : ElementEventArgs
	{
		public DocumentEventArgs(Document document)
			: base(document)
		{
		}

		/// <summary>
		/// Views the base Element as a Document and gives null if the element is some other kind.
		/// The setter replaces the base Element.
		/// </summary>
		public Document Document
		{
			get { return Element as Document; }
			set { Element = value; }
		}
	}
	
	public class DialogEventArgs : ElementEventArgs
	{
		private DialogResult _dialogResult;
		
		public DialogEventArgs(Element element) : base(element)
		{
		}

		/// <summary>
		/// Holds DialogResult.None until a handler assigns a result.
		/// </summary>
		public DialogResult DialogResult
		{
			get { return _dialogResult; }
			set { _dialogResult = value; }
		}
	}

	public class StringEventArgs : SuccessEventArgs
	{
		private string _value;

		public StringEventArgs(string value)
		{
			_value = value;
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}

	public class ProgressEventArgs : EventArgs
	{
		private int _value;
		private int _minimum;
		private int _maximum;

		/// <summary>
		/// Stores the three numbers as given; nothing here checks that min &lt;= value &lt;= max.
		/// </summary>
		public ProgressEventArgs(int value, int min, int max)
		{
			_value = value;
			_minimum = min;
			_maximum = max;
		}

		public int Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public int Minimum
		{
			get { return _minimum; }
			set { _minimum = value; }
		}

		public int Maximum
		{
			get { return _maximum; }
			set { _maximum = value; }
		}
	}

	public class HelpEventArgs : EventArgs
	{
		// inputs
		private string _helpAddress;
		private Element _sourceElement;
		
		// output
		private string _resolvedAddress;

		public HelpEventArgs()
		{ }

		public HelpEventArgs(string helpAddress, Element sourceElement)
		{
			_helpAddress = helpAddress;
			_sourceElement = sourceElement;
		}

		public string HelpAddress
		{
			get { return _helpAddress; }
			set { _helpAddress = value; }
		}

		public Element SourceElement
		{
			get { return _sourceElement; }
			set { _sourceElement = value; }
		}

		/// <summary>
		/// An output slot for a handler to fill after resolving HelpAddress. It stays null until
		/// then.
		/// </summary>
		public string ResolvedAddress
		{
			get { return _resolvedAddress; }
			set { _resolvedAddress = value; }
		}
	}

	/// <summary>
	/// Unlike the other types here, this one does not derive from EventArgs. The context id,
	/// document and editor are fixed at construction. Only ShouldShow, which starts false, is left
	/// for handlers to set.
	/// </summary>
	public class ContextGroupEventArgs
	{
		public string ContextId { get; private set; }
		public Document Document { get; private set; }
		public DocumentEditor Editor { get; private set; }

		public bool ShouldShow { get; set; }

		public ContextGroupEventArgs(string contextId, Document document, DocumentEditor editor)
		{
			this.ContextId = contextId;
			this.Document = document;
			this.Editor = editor;
		}
	}
}

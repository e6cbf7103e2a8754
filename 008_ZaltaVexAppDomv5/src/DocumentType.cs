/*
 * Describes one kind of document: its id, display names, file extensions, editor types, runtime
 * class, icons and command bar. It also builds file-dialog filter strings from these values.
 * Extensions given to the full constructor pass through an Adding hook, which normalizes them to
 * lowercase dotted form and rejects any extension already held by a type in
 * DomApplication.DocumentTypes. FindByExtension searches that same global registry, and
 * DocumentTypeCollection.Add(typeId) resolves ids against it. MakeNewName keeps a counter for each
 * type to number untitled documents.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using ZaltaVex.AppDom;
using Elrora.Shared;
using Type = System.Type;

namespace ZaltaVex.AppDom.v5
{
	public class DocumentType
	{
		private string _typeId;
		private string _name;
		private string _newFileName;
		private string _description;
		private bool _showInOpenFileSave = true;
		private StringCollection _extensions = new StringCollection();
		private TypeCollection _editors = new TypeCollection();
		private CommandBar _primaryCommandBar;
		/// <summary>
		/// Defaults to Document itself unless a subclass type is assigned.
		/// </summary>
		private Type _documentRuntimeType = typeof(Document);

		/// <summary>
		/// Starts at 1 and is post-incremented by each MakeNewName call, separately for each
		/// DocumentType instance.
		/// </summary>
		private int _newNameIndex = 1;
		
		public DocumentType()
		{ }

		public DocumentType(string typeId, string name, string newFileName, params string[] extensions)
		{
			_typeId = typeId;
			_name = name;
			_newFileName = newFileName;
			
			// The hook is attached before AddRange, so the constructor's own extensions are also
			// normalized and checked. Only this constructor attaches the hook.
			_extensions.Adding += _extensions_Adding;
			
			_extensions.AddRange(extensions);
		}

		public string TypeId
		{
			get { return _typeId; }
			set
			{
				// Write-once: the id can be assigned only while it is still null, for example
				// after the parameterless constructor. Any later set throws E_PropertyIsReadOnly.
				if (_typeId != null)
					throw new AppDomException("E_PropertyIsReadOnly", "TypeId");

				_typeId = value;
			}
		}
		
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Falls back to Name when no new-file name was set.
		/// </summary>
		public string NewFileName
		{
			get
			{
				if (_newFileName != null)
					return _newFileName;

				return _name;
			}
			set { _newFileName = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public bool ShowInOpenFileSave
		{
			get { return _showInOpenFileSave; }
			set { _showInOpenFileSave = value; }
		}

		public StringCollection Extensions
		{ get { return _extensions; } }

		public TypeCollection Editors
		{ get { return _editors; } }

		public Type DocumentRuntimeType
		{
			get { return _documentRuntimeType; }
			set { _documentRuntimeType = value; }
		}

		public CommandBar PrimaryCommandBar
		{
			get { return _primaryCommandBar; }
			set { _primaryCommandBar = value; }
		}

		private ImageOrIndex _icon;
		private ImageOrIndex _icon32;

		public ImageOrIndex Icon
		{
			get
			{
				// A missing icon, or one whose Value is null, yields the shared 16-pixel Page
				// icon. Icon32 does the same at 32 pixels.
				if (_icon == null || _icon.Value == null)
					return Icons.GetIconAt(CommonIconIndex.Page, 16);

				return _icon;
			}
			set { _icon = value; }
		}

		public ImageOrIndex Icon32
		{
			get
			{
				if (_icon32 == null || _icon32.Value == null)
					return Icons.GetIconAt(CommonIconIndex.Page, 32);

				return _icon32;
			}
			set { _icon32 = value; }
		}


		/// <summary>
		/// Rewrites each extension in place before it is stored. Null or empty throws, and a
		/// missing leading dot is added before lowercasing, so "TXT" becomes ".txt".
		/// </summary>
		private void _extensions_Adding(object sender, ListEventArgs<string> e)
		{
			string extension = e.Element;
			
			if (extension == null || extension.Length == 0)
				throw new ArgumentNullException("Extension");
			
			if (extension[0] != '.')
				extension = '.' + extension;
			
			extension = extension.ToLowerInvariant();
			
			// Compares the normalized value against every registered type. An extension owned by
			// any of them throws E_DocumentTypeWithExtensionExists.
			foreach (DocumentType dt in DomApplication.DocumentTypes)
				if (dt._extensions.Contains(extension))
					throw new AppDomException("E_DocumentTypeWithExtensionExists");
			
			e.Element = extension;
		}
		
		/// <summary>
		/// Builds one filter entry of the form "Name Files (patterns)|patterns". For example, Name
		/// "Text File" with .txt and .log gives "Text File Files (*.txt;*.log)|*.txt;*.log".
		/// </summary>
		public string MakeFilter()
		{
			StringBuilder sb = new StringBuilder();

			foreach (string ext in _extensions)
			{
				if (sb.Length > 0)
					sb.Append(';');

				sb.Append('*');
				sb.Append(ext);
			}
			
			string exts = sb.ToString();

			// Reuses the builder: it is cleared, then the pattern list is wrapped as
			// label|patterns.
			sb.Length = 0;
			sb.Append(Name);
			sb.Append(" Files (");
			sb.Append(exts);
			sb.Append(")|");
			sb.Append(exts);
			
			return sb.ToString();
		}

		/// <summary>
		/// Merges the extensions of the listed types into one filter entry and returns null when
		/// types is null. Types with ShowInOpenFileSave false are skipped unless includeHidden is
		/// set. For example, .txt and .txt;.md give "Supported Files (*.txt;*.md)|*.txt;*.md".
		/// </summary>
		public static string MakeSupportedFiles(string supportedName, DocumentTypeCollection types, bool includeHidden)
		{
			if (types == null)
				return null;

			StringBuilder sb = new StringBuilder();
			ArrayList exts = new ArrayList();
			
			foreach (DocumentType dt in types)
			{
				if (!includeHidden && !dt.ShowInOpenFileSave)
					continue;

				foreach (string ext in dt._extensions)
				{
					// Each extension is listed once even when several types share it. This
					// ArrayList match is case-sensitive.
					if (exts.Contains(ext))
						continue;

					exts.Add(ext);

					if (sb.Length > 0)
						sb.Append(';');

					sb.Append('*');
					sb.Append(ext);
				}
			}

			if (supportedName == null)
				supportedName = "Supported Files";

			string allExts = sb.ToString();

			sb.Length = 0;
			sb.Append(supportedName);
			sb.Append(" (");
			sb.Append(allExts);
			sb.Append(")|");
			sb.Append(allExts);

			return sb.ToString();			
		}

		/// <summary>
		/// With NewFileName "Text", successive calls give "Untitled Text 1", then "Untitled Text
		/// 2".
		/// </summary>
		public string MakeNewName()
		{
			return "Untitled " + this.NewFileName + " " + (this._newNameIndex++);
		}

		/// <summary>
		/// Makes two case-insensitive passes over the registry. The first pass returns a type whose
		/// first (primary) extension matches, so primary ownership outranks secondary lists. Only
		/// after that are all extensions of types with more than one searched. Returns null when
		/// nothing matches. Stored extensions carry a leading dot, so the argument needs one too.
		/// </summary>
		public static DocumentType FindByExtension(string extension)
		{
			foreach (DocumentType dt in DomApplication.DocumentTypes)
				if (dt._extensions.Count > 0 && string.Compare(dt._extensions[0], extension, true) == 0)
					return dt;

			foreach (DocumentType dt in DomApplication.DocumentTypes)
				if (dt._extensions.Count > 1)
					foreach (string ext in dt._extensions)
						if (string.Compare(ext, extension, true) == 0)
							return dt;

			return null;
		}
	}

	/// <summary>
	/// An observable list of document types. The string indexer does a linear, exact match on
	/// TypeId and returns null when nothing matches.
	/// </summary>
	public class DocumentTypeCollection : WithEventsList<DocumentType>
	{
		public DocumentTypeCollection()
		{ }

		public DocumentType this[string typeId]
		{
			get
			{
				foreach (DocumentType dt in this)
					if (dt.TypeId == typeId)
						return dt;

				return null;
			}
		}

		/// <summary>
		/// Looks the id up in the global DomApplication.DocumentTypes registry, not in this list,
		/// and adds whatever that lookup returns.
		/// </summary>
		public void Add(string typeId)
		{
			base.Add(DomApplication.DocumentTypes[typeId]);
		}
	}

	/// <summary>
	/// Holds System.Type values; DocumentType.Editors stores editor classes such as PlainTextEditor
	/// in it.
	/// </summary>
	public class TypeCollection : WithEventsList<Type> { }
}

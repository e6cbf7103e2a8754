/*
 * Appends each processed exception to an XML log file. If the file is missing, it is created with
 * a declaration, an optional XSLT stylesheet instruction and an Exceptions root. ProcessException
 * settles the path from configSettings, the constructor values or the running application's name,
 * and may switch to a dated partition file. It then loads the document, lets ExceptionManager add
 * the exception node, saves an optional screenshot and rewrites the file. Config values "file",
 * "partition" and "stylesheet" override the constructor values on each call.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Elrora.Shared
{
	/// <summary>
	/// Logs exceptions to an Xml file.
	/// </summary>
	public class XmlLogExceptionProcessor : DefaultExceptionProcessor
	{
		private string _file;
		private TimeSpan _partition = TimeSpan.Zero;
		/// <summary>
		/// "*" selects the default exceptions.xslt written beside the log; null or empty omits the
		/// stylesheet instruction.
		/// </summary>
		private string _stylesheet = "*";

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		public XmlLogExceptionProcessor()
		{
		}

		/// <summary>
		/// Initializes an instance of this class with specific arguments.
		/// </summary>
		/// <param name="file">The path to the file to log to, or null for "&lt;AppName&gt; Exception Log.xml".</param>
		/// <param name="partition">A time interval to wait to before starting a new log file.</param>
		/// <param name="stylesheet">"*" for default, "null" or "" for none, path to custom stylesheet located at exception processing folder.</param>
		public XmlLogExceptionProcessor( string file, TimeSpan partition, string stylesheet )
		{
			_file = file;
			_partition = partition;
			_stylesheet = stylesheet;
		}

		public override bool ProcessException( Exception ex, NameValueCollection additionalInformation, NameValueCollection configSettings, Hashtable state )
		{
			string file = _file;
			TimeSpan partition = _partition;

			if ( configSettings[ "file" ] != null )
				file = configSettings[ "file" ];
			else if ( file == null )
			{
				// With no file given, the name comes from the entry assembly or, when there is
				// none, from the web application or the AppDomain name.
				Assembly asm = Assembly.GetEntryAssembly();
				if ( asm == null )
				{
					if ( SettingsManager.IsWebRequest )
					{
						string path = System.Web.HttpContext.Current.Request.ServerVariables[ "INSTANCE_META_PATH" ];
						if ( path == null || path.Length == 0 )
						{
							path = System.Web.HttpContext.Current.Request.PhysicalApplicationPath;
							// Turns the physical application path into one file name by replacing
							// directory separators and the drive colon with underscores.
							path = path.Substring( 0, path.Length - 1 ); // chop off ending slash
							path = path.Replace( Path.DirectorySeparatorChar, '_' );
							path = path.Replace( Path.AltDirectorySeparatorChar, '_' );
							path = path.Replace( ':', '_' );
						}
						file = path + " Exception Log.xml";
					}
					else
						file = AppDomain.CurrentDomain.SetupInformation.ApplicationName + " Exception Log.xml";
				}
				else
					file = asm.GetName().Name + " Exception Log.xml";

				file = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ) + @"\ELRORA INC\", file );
			}

			// Path.Combine returns file unchanged when it is already rooted, so only relative
			// names are placed under the settings root folder.
			file = Path.Combine( SettingsManager.Application.RootFolder, file );
			string dir = Path.GetDirectoryName( file );
			if ( !Directory.Exists( dir ) )
				Directory.CreateDirectory( dir );

			// this is for partitioned files; skip this section if no partioniong is being used
			if ( partition != TimeSpan.Zero || configSettings[ "partition" ] != null )
			{
				if ( configSettings[ "partition" ] != null )
					partition = XmlConvert.ToTimeSpan( configSettings[ "partition" ] );

				string found = null;
				DateTime dtMax = DateTime.MinValue;

				foreach ( string path in Directory.GetFiles( Path.GetDirectoryName( file ), Path.GetFileNameWithoutExtension( file ) + "*.*" ) )
				{
					try
					{
						string main = Path.GetFileNameWithoutExtension( file );
						string part = Path.GetFileNameWithoutExtension( path );

						// extract the date part
						string text = null;
						// Partition names are the base name, one separator character, then a
						// ten-character date. For a 17-character base name, a name must be at
						// least 28 long and its date is read from position 18. Names that fail to
						// parse are skipped by the catch.
						if ( part.Length >= main.Length + 11 )
							text = part.Substring( main.Length + 1, 10 );

						if ( text != null )
						{
							DateTime dt = DateTime.ParseExact( text, new string[] { "yyyy-MM-dd", @"s" }, CultureInfo.InvariantCulture, DateTimeStyles.None );
							if ( dt > dtMax )
							{
								found = path;
								dtMax = dt;
							}
						}
					}
					catch( Exception )
					{
						// this is OK, just ignore the exception.
					}
				}

				// The newest file is reused until its date plus the partition has passed. dtMax is
				// the parsed date, so with a seven-day partition a file dated day D is replaced on
				// the first log after D plus seven days.
				if ( found == null || dtMax + partition < DateTime.Now )
				{
					// Partitions shorter than a day put the time in the name with the sortable
					// date-time format; longer ones use only the date.
					if ( partition < TimeSpan.FromDays(1) )
						found = Path.GetFileNameWithoutExtension( file ) + DateTime.Now.ToString("-s",CultureInfo.InvariantCulture);
					else
						found = Path.GetFileNameWithoutExtension( file ) + DateTime.Now.ToString("-yyyy-MM-dd",CultureInfo.InvariantCulture);
				}

				file = Path.ChangeExtension( Path.Combine( Path.GetDirectoryName( file ), found ), Path.GetExtension( file ) );
			}

			XmlDocument doc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities.
			doc.XmlResolver = null;
			if ( File.Exists( file ) )
				doc.Load( file );
			else
			{
				doc.AppendChild( doc.CreateXmlDeclaration( "1.0", "UTF-8", null ) );
			
				string stylesheet = _stylesheet;
				if ( configSettings[ "stylesheet" ] != null )
					stylesheet = configSettings[ "stylesheet" ];

				if ( stylesheet != null && stylesheet.Length > 0 )
				{
					
					if ( stylesheet == "*" ) // means use default
					{
						stylesheet = Path.Combine( Path.GetDirectoryName( file ), "exceptions.xslt" );
						if ( !File.Exists( stylesheet ) )
						{
							using ( Stream fs = new FileStream( stylesheet, FileMode.Create ) )
							using ( Stream mfs = GetType().Assembly.GetManifestResourceStream( GetType(), "exceptions.xslt" ) )
							{
								byte[] buffer = new byte[mfs.Length];
								mfs.Read( buffer, 0, buffer.Length );
								fs.Write( buffer, 0, buffer.Length );
								fs.Flush();
								fs.Close();
							}
						}
					}
					// A stylesheet in the log's own folder is referenced by file name alone, so
					// the href resolves relative to the log.
					if ( String.Compare( Path.GetDirectoryName( stylesheet ), Path.GetDirectoryName( file ), true, CultureInfo.CurrentCulture ) == 0 )
						stylesheet = Path.GetFileName( stylesheet );

					doc.AppendChild( doc.CreateProcessingInstruction( "xml-stylesheet", string.Format( @"type=""text/xsl"" href=""{0}""", stylesheet ) ) );
				}

				doc.AppendChild( doc.CreateElement( "Exceptions" ) );
			}

			XmlNode node = ExceptionManager.MakeXmlForException( doc.DocumentElement, ex, additionalInformation, true );
			// The new node's id attribute names the PNG in the ExScrnSt subfolder, linking
			// screenshot and entry. Web requests skip this, and any failure while saving is
			// swallowed so logging still completes.
			if ( state[ "ScreenShot" ] != null && !SettingsManager.IsWebRequest )
			{
				// This is a common location for the screen shot
				try
				{
					string dir2 = Path.Combine( Path.GetDirectoryName( file ), "ExScrnSt" );
					if ( !Directory.Exists( dir2 ) )
						Directory.CreateDirectory( dir2 );

					Image img = state[ "ScreenShot" ] as Image;
					img.Save( Path.Combine( dir2, node.Attributes[ "id" ].Value + ".png" ), ImageFormat.Png );
				}
				catch
				{
				}
			}

			// The whole document is rewritten each time, as UTF-8 without a byte-order mark,
			// indented by two spaces.
			XmlTextWriter writer = new XmlTextWriter( file, new System.Text.UTF8Encoding( false ) ); 
			writer.Formatting = Formatting.Indented;
			writer.Indentation = 2;
			writer.IndentChar = ' ';
			doc.Save( writer );
			writer.Flush();
			writer.Close();

			Toolbox.GrantEveryoneAccess( file );

			return false;
		}
	}
}

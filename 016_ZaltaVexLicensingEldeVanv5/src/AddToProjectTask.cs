/*
 * Edits an MSBuild project file that is held as XML in the wizard's shared data, then writes it
 * back once through Save at the end of Execute. It writes a keys source file and a LicenseHelper
 * skeleton beside the project and adds both as Compile items. It creates and signs a default
 * runtime.lic as an embedded resource unless one exists, adds licensing runtime references, and
 * pins AnyCPU configurations to x86. Earlier steps must store ProjectFile, ProjectNode,
 * NamespaceManager (with the "vs20" prefix), ProjectType, KEYS and the target flags. Written files
 * are backed up first so that RollBack can restore them.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.Wizards.v5;
using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;

using Elrora.Shared;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class AddToProjectTask : Task
	{
		public override string GetTaskDescription(bool presentTense)
		{
			return string.Format("{0} project.", presentTense ? "Configuring" : "Configure");
		}

		protected override bool Execute()
		{
			string projectPath = this.WizardData.SharedData["ProjectFile"] as string;
			string projectFolder = Path.GetDirectoryName(projectPath);

			XmlNode projectNode = this.WizardData.SharedData["ProjectNode"] as XmlNode;
			XmlDocument projectDocument = projectNode.OwnerDocument;
			
			XmlNamespaceManager ns = this.WizardData.SharedData["NamespaceManager"] as XmlNamespaceManager;

			// Backs up the project before any edit so that RollBack can restore it.
			this.BackupFile( projectPath, false );

			// Any ProjectType other than "CSHARP" (compared case-insensitively), including a
			// missing one, produces Visual Basic files.
			bool useVb = string.Compare( this.WizardData.SharedData["ProjectType"] as string, "CSHARP", true ) != 0;

			// These Compile items must be added before AddRuntimeReference runs, because that
			// method places references in the first ItemGroup that holds a Compile item.
			this.AddItem( this.CreateZaltaVexKeys( projectFolder, useVb ), "Compile", projectNode, ns );
			this.AddItem( this.CreateSkeletonClass( projectFolder, useVb ), "Compile", projectNode, ns );

			this.AddDefaultLicense( projectFolder, projectNode, ns );

			// These casts unbox directly, so TargetIsUniversal and TargetNetworking must be
			// present in shared data as bool values.
			if ( !(bool)this.WizardData.SharedData["TargetIsUniversal"] )
			{
				this.AddRuntimeReference( "ZaltaVex.Licensing.v5", projectNode, ns );
			}

			if ( (bool)this.WizardData.SharedData["TargetNetworking"] )
			{
				this.AddRuntimeReference( "ZaltaVex.Licensing.Nlm.v5", projectNode, ns );
			}

			this.SetCpuType( projectNode, ns );

			projectDocument.Save( projectPath );
				
			return true;
		}

		private void AddDefaultLicense(string folder, XmlNode projectNode, XmlNamespaceManager ns)
		{
			LicenseDocument doc = new LicenseDocument( DocumentType.FindByExtension( ".lic" ) );
			doc.InitializeDefaults();
			
			string licPath = Path.Combine( folder, "runtime.lic" );
			// The path is added to the recent files even when the method returns early below.
			DomApplication.RecentFiles.Add( licPath );

			if ( File.Exists( licPath ) )
				return;

			// XPath substring is 1-based, so for Include "a.lic" (length 5) substring(@Include, 2)
			// is ".lic" and the node matches; any embedded .lic already in the project stops a new
			// one being made.
			XmlNode licNode = projectNode.SelectSingleNode("//vs20:EmbeddedResource[ substring( @Include, string-length( @Include ) - 3 ) = '.lic' ]", ns);
			if ( licNode != null )
				return;

			LicenseKey key = this.WizardData.SharedData[ "KEYS" ] as LicenseKey;
			// Each default license is signed with the key stored in shared data under KEYS before
			// the file is saved.
			foreach ( SecureLicense sl in doc.LicenseFile.Licenses )
			{
				key.SignLicense( sl );
			}
			doc.LicenseFile.Save( licPath, false, LicenseSaveType.LicenseFile );
			
			this.AddItem( licPath, "EmbeddedResource", projectNode, ns );
		}

		protected override bool RollBack()
		{
			string projectPath = this.WizardData.SharedData["ProjectFile"] as string;	
			string folder = Path.GetDirectoryName(projectPath);

			string projectType = this.WizardData.SharedData["ProjectType"] as string;
			// Only a ProjectType equal to "VB" (compared case-insensitively) selects the .vb file
			// name here.
			bool isVb = string.Compare( projectType, "VB", true ) == 0;

			string newFilePath = Path.Combine( folder, "ZaltaVexKeys" + (isVb ? ".vb" : ".cs") );
			this.RestoreFile( newFilePath );
			this.RestoreFile( projectPath );

			return true;
		}

		private void SetCpuType(XmlNode projectNode, XmlNamespaceManager ns)
		{
			// The "//" searches the whole document, picking every PropertyGroup whose Condition
			// contains "|AnyCPU" and that has no PlatformTarget child. Groups that already set a
			// platform are left alone.
			XmlNodeList nodes = projectNode.SelectNodes( "//vs20:PropertyGroup[ contains(@Condition,'|AnyCPU')  and not(vs20:PlatformTarget) ]", ns );
			if ( nodes != null )
			{
				string n;
				XmlElement pt;
				foreach ( XmlNode node in nodes )
				{
					n = ns.LookupNamespace("vs20");
					// The element is created in the vs20 namespace so that it matches the
					// project's own elements.
					pt = node.OwnerDocument.CreateElement( "PlatformTarget", n);
					pt.InnerText = "x86";
					node.AppendChild( pt );
				}
			}
		}

		private string CreateZaltaVexKeys(string folder, bool isVb)
		{
			LicenseKey keys = this.WizardData.SharedData["KEYS"] as LicenseKey;

			string path = Path.Combine( folder, "ZaltaVexKeys" + (isVb ? ".vb" : ".cs") );
			this.BackupFile( path, false );

			// Overwrites any existing file (append is false) and writes it as UTF-8.
			using ( StreamWriter f = new StreamWriter( path, false, System.Text.Encoding.UTF8 ) )
			{
				f.Write( KeyManager.MakeZaltaVexKeys( keys, isVb ) );
				f.Flush();
				f.Close();
			}
			
			return path;
		}

		private string CreateSkeletonClass(string folder, bool isVb)
		{
			string path = Path.Combine( folder, "_LicenseHelper" + (isVb ? ".vb" : ".cs") );
			this.BackupFile( path, false );

			// The embedded resource is chosen by language, for example
			// "Wizards.ProjectWizard.Skeleton.cs" for C#.
			string text = ResourceUtility.GetEmbeddedText("Wizards.ProjectWizard.Skeleton." + (isVb ? "vb" : "cs" ), typeof(AddToProjectTask));

			using ( StreamWriter f = new StreamWriter( path, false, System.Text.Encoding.UTF8 ) )
			{
				f.Write( text );
				f.Flush();
				f.Close();
			}
			
			return path;		
		}

		private void AddRuntimeReference( string name, XmlNode projectNode, XmlNamespaceManager ns )
		{
			XmlDocument doc = projectNode.OwnerDocument;

			// If a Reference with this Include already exists anywhere in the document, nothing is
			// changed.
			XmlNode reference = doc.SelectSingleNode( "//vs20:Reference[ @Include='" + name + "' ]", ns );

			XmlNode itemGroup = projectNode.SelectSingleNode( "//vs20:ItemGroup[ vs20:Compile ]", ns );
						
			if ( reference == null )
			{
				reference = doc.CreateElement( "Reference", ns.LookupNamespace( "vs20" ) );

				XmlAttribute attr = doc.CreateAttribute( "Include" );
				attr.Value = name;

				reference.Attributes.Append( attr );

				itemGroup.AppendChild( reference );

				XmlNode child = doc.CreateElement( "SpecificVersion", ns.LookupNamespace( "vs20" ) );
				child.InnerText = "False";
				reference.AppendChild( child );

				child = doc.CreateElement( "HintPath", ns.LookupNamespace( "vs20" ) );

				string frameworkVersion = this.WizardData.SharedData[ "TargetFrameworkVersion" ] as string;
				bool clientProfile = (bool)this.WizardData.SharedData["IsClientProfile"];
				// Picks the redistributable folder, for example "v3.5" without client profile
				// gives "Redistributable\.NET 2.0\Any CPU". Any other or missing version also
				// falls back to the .NET 2.0 folder.
				string subfolder = frameworkVersion switch
				{
					"v4.0" => (clientProfile ? @"Redistributable\.NET 4.0 Client Profile\Any CPU" : @"Redistributable\.NET 4.0\Any CPU"),
					"v3.5" => (clientProfile ? @"Redistributable\.NET 3.5 Client Profile\Any CPU" : @"Redistributable\.NET 2.0\Any CPU"),
					_ => @"Redistributable\.NET 2.0\Any CPU",
				};
				string folder = Path.Combine( SettingsManager.Application.RootFolder, subfolder );

				// The result is RootFolder\subfolder\name.dll, for example ending in
				// "ZaltaVex.Licensing.v5.dll".
				child.InnerText = Path.Combine( folder, name + ".dll" );
				reference.AppendChild( child );
			}
		}

		/// <summary>
		/// Reuses an item whose Include ends with the file name, or else creates one. The Include
		/// is then set to the bare name, so "Sub\ZaltaVexKeys.cs" becomes "ZaltaVexKeys.cs".
		/// </summary>
		private void AddItem( string path, string nodeType, XmlNode projectNode, XmlNamespaceManager ns )
		{
			string filename = Path.GetFileName( path );
			XmlDocument doc = projectNode.OwnerDocument;

			// When contains() is given a node-set, XPath uses only the first matching child's
			// Include. If no group matches, a new ItemGroup is appended to the project node.
			XmlNode itemGroup = projectNode.SelectSingleNode( "//vs20:ItemGroup[ contains( vs20:" + nodeType + "/@Include, '" + filename + "' ) ]", ns );
			if ( itemGroup == null )
			{
				itemGroup = doc.CreateElement( "ItemGroup", ns.LookupNamespace( "vs20" ) );
				projectNode.AppendChild( itemGroup );
			}

			XmlNode item = null;
			XmlAttribute include = null;

			foreach ( XmlNode check in itemGroup )
			{
				// A group can be found by contains() without any item whose Include ends with the
				// file name; in that case a new item is created below.
				if ( check.LocalName == nodeType && check.Attributes["Include"] != null && check.Attributes["Include"].Value.EndsWith( filename ) )
				{
					item = check;
					include = check.Attributes["Include"];
					break;
				}
			}

			if ( item == null )
			{
				item = doc.CreateElement( nodeType, ns.LookupNamespace( "vs20" ) );

				include = doc.CreateAttribute( "Include" );
				item.Attributes.Append( include );

				itemGroup.AppendChild( item );
			}
			
			include.Value = Path.GetFileName( path );
		}
	}
}

/*
 * At install time, loads the add-in description XML embedded in this assembly and points its
 * Assembly element at the assembly's current location. It then writes the result into the Addins
 * folder of three Visual Studio versions under the user's documents folder. Uninstall deletes
 * those three files, and InstallAddIn runs the install steps outside the installer, reporting
 * success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ZaltaVex.CodeVeil.VsTools
{
	[RunInstaller(true)]
	public partial class VsToolsInstaller : Installer
	{
		private const string AddInFileName = "ZaltaVex.CodeVeil.VsTools.AddIn";
		private const string ResourceStreamName = "ZaltaVex.CodeVeil.VsTools.ZaltaVex.CodeVeil.VsTools.AddIn";

		public VsToolsInstaller()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The base installer runs first, and the add-in files are written afterwards.
		/// </summary>
		public override void Install(System.Collections.IDictionary stateSaver)
		{
			base.Install(stateSaver);
			DoInstall();
		}

		private void DoInstall()
		{
			Assembly thisAssembly = typeof(VsToolsInstaller).Assembly;
			XmlDocument doc = new XmlDocument();
			using (Stream stream = thisAssembly.GetManifestResourceStream(ResourceStreamName))
				doc.Load(stream);

			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("ns", "http://schemas.microsoft.com/AutomationExtensibility");

			// Without the Assembly element under Addin in the automation namespace, the template
			// cannot be pointed at this assembly, so installation stops.
			XmlNode path = doc.SelectSingleNode("//ns:Addin/ns:Assembly", ns);
			if (path == null)
				throw new Exception("Corrupt addin template file.");
			path.InnerText = thisAssembly.Location;

			// SpecialFolder.Personal resolves to the user's documents folder.
			string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			SaveTo(doc, appDataDir, "Visual Studio 2005\\Addins");
			SaveTo(doc, appDataDir, "Visual Studio 2008\\Addins");
			SaveTo(doc, appDataDir, "Visual Studio 2010\\Addins");
		}

		/// <summary>
		/// Creates the version folder when it is absent and overwrites any existing add-in file
		/// there.
		/// </summary>
		private void SaveTo(XmlDocument doc, string root, string version)
		{
			string dir = Path.Combine(root, version);
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			
			doc.Save(Path.Combine(dir, AddInFileName));
		}
		private void EnsureDirectory(string dir)
		{
			if (Directory.Exists(dir))
				return;

			string parent = Path.GetDirectoryName(dir);
			EnsureDirectory(parent);

			Directory.CreateDirectory(dir);
		}

		public override void Uninstall(System.Collections.IDictionary savedState)
		{
			base.Uninstall(savedState);

			string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			DeleteIfExists(appDataDir, "Visual Studio 2005\\Addins");
			DeleteIfExists(appDataDir, "Visual Studio 2008\\Addins");
			DeleteIfExists(appDataDir, "Visual Studio 2010\\Addins");
		}

		/// <summary>
		/// A missing file is ignored, and the folders are left in place.
		/// </summary>
		private void DeleteIfExists(string root, string version)
		{
			string dir = Path.Combine(root, version);
			string file = Path.Combine(dir, AddInFileName);
			if (File.Exists(file))
				File.Delete(file);
		}

		/// <summary>
		/// Any exception from the install steps is swallowed and reported only as false.
		/// </summary>
		public static bool InstallAddIn()
		{
			VsToolsInstaller inst = new VsToolsInstaller();
			try
			{
				inst.DoInstall();
				return true;
			}
			catch (Exception) { }
			return false;
		}
	}
}

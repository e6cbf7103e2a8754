/*
 * Creates a new key file in the configured key folder, naming it from the NEWKEYS entry in shared
 * data, and stores the resulting LicenseKey under KEYS for AddToProjectTask to use.
 */
using System.IO;
using System.Threading;

using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.Wizards.v5;
using ZaltaVex.Licensing.Management.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class CreateKeysTask : Task
	{
		public CreateKeysTask()
		{}

		protected override bool Execute()
		{
			string keyname = this.WizardData.SharedData["NEWKEYS"] as string;
			string folder = Settings.LicensingEldeVan.KeyFolder;
			string path = Path.Combine( folder, keyname + ".lsk" );

			LicenseKey key = KeyManager.CreateNewKeysAt( path, 1024, true );
			this.WizardData.SharedData["KEYS"] = key;
			
			// Blocks the task thread for 15 seconds after the key has been stored, so Execute
			// never returns sooner than that.
			Thread.Sleep( 15000 );

			return true;
		}

		public override string GetTaskDescription(bool presentTense)
		{
			return string.Format("{0} keys.", presentTense ? "Creating" : "Create");
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Elrora.App.v5;
using Elrora.Shared;
using Elrora;

namespace ZaltaVex.Herald.v5
{
	public class CommonArguments
	{
        public const string GENERAL_GROUP = "General";
        public const string SYNDICATE_GROUP = "Syndication";
        public const string MISC_GROUP = "Misc";

		/// <summary>
		/// When true, Herald will check for updates to products in the syndicate.
		/// </summary>
		[ArgumentAttribute(ArgumentOptions.Action | ArgumentOptions.Combinable, ShortName = "c", Name = "check", Group = GENERAL_GROUP, HelpText = "Check for updates.")]
		public bool Check { get; set; }

		/// <summary>
		/// When true, Herald will download any new updates.
		/// </summary>
		[ArgumentAttribute(ArgumentOptions.Action | ArgumentOptions.Combinable, ShortName = "d", Name = "download", ValueName = "folder", RequiredParameters = 0, HelpText = "Download any available updates.")]
		public bool Download { get; set; }

		/// <summary>
		/// When true, Herald will install any downloads that are pending.
		/// </summary>
		[ArgumentAttribute(ArgumentOptions.Action | ArgumentOptions.Combinable, ShortName = "i", Name = "install", HelpText = "Install downloaded updates.")]
		public bool Install { get; set; }

		/// <summary>
		/// When true, Herald will perform check, download, and/or install operations if the required amount of time has passed since the last operation.
		/// </summary>
		[ArgumentAttribute(ArgumentOptions.Action | ArgumentOptions.Combinable, ShortName = "", Name = "autoRun", ValueName = "forceCheck", Parameters = 1, RequiredParameters = 0, ValidValues = "force", HelpText = "Perform automatic weekly or monthly operations. Whe <forceCheck> is true, Herald will check for updates even if the regular update period has not yet elapsed.")]
		public string[] AutoRun { get; set; }
        
        /// <summary>
        /// When true, Herald will overwrite any existing downloads.
        /// </summary>
        [ArgumentAttribute(ShortName = "w", Name = "overwrite", ValueName = "value", HelpText = "Overwrite existing product update downloads.")]
        public bool Overwrite { get; set; }

        /// <summary>
        /// Used to manually specify the current version of a product.
        /// </summary>
		[ArgumentAttribute(ArgumentOptions.Combinable, ShortName = "v", Name = "version", ValueName = "productID,version,releaseDate", RequiredParameters = 1, Parameters = 3, HelpText = "Indicates the current version of an installed product.")]
		public string[] Versions { get; set; }
        
        /// <summary>
        /// Provides a username and password to use when downloading updates from a secure location.
        /// </summary>
        [ArgumentAttribute(ShortName = "u", Name = "credentials", ValueName = "username,password", RequiredParameters = 2, Parameters = 2, HelpText = "Username and password for downloading secured updates.")]
		public string[] Credentials { get; set; }

		/// <summary>
        /// The syndicate ID
        /// </summary>
		[ArgumentAttribute(ShortName = "", Name = "syndicate", ValueName = "id,type", Group = SYNDICATE_GROUP, Parameters = 2, RequiredParameters = 1, HelpText = "The <id> of the Herald syndicate to work with. If present, the <type> indicates the runtime type of the syndicate to use. This will automatically register the syndicate.")]
        public string[] Syndicate { get; set; }
        public string SyndicateId { get; set; }
        public string SyndicateType { get; set; }
        
        /// <summary>
        /// Adds a new syndicate to use when syncronizing.
        /// </summary>
		[ArgumentAttribute(ShortName = "", Name = "addSyndicate", ValueName = "id,type,default", RequiredParameters = 2, Parameters = 3, HelpText = "Adds a syndicate to the list of syndicates that Herald can communicate with.")]
        public string[] AddSyndicate { get; set; }

        /// <summary>
        /// Removes the syndicate with the given id.
        /// </summary>
		[ArgumentAttribute(ShortName = "", Name = "removeSyndicate",  ValueName = "id", HelpText = "Removes the syndicate with the given id.")]
        public string RemoveSyndicate { get; set; }

        /// <summary>
        /// Displays the preferences dialog box.
        /// </summary>
		[ArgumentAttribute(ArgumentOptions.Action, ShortName = "", Name = "preferences", ValueName = "value", HelpText = "Shows a form to edit the update settings for the syndicate.")]
        public bool Preferences { get; set; }

        /// <summary>
        /// Displays the help for this application.
        /// </summary>
		[ArgumentAttribute(ArgumentOptions.Action, ShortName = "?", Group = MISC_GROUP, HelpText = "Shows this help text.")]
        public bool Help { get; set; }

		/// <summary>
		/// Enforces the implicit rules supported by the arguments. If <see cref="AutoRun"/> is true, <see cref="Check"/>,
		/// <see cref="Download"/>, and <see cref="Install"/> are ignored because AutoRun controls them. Otherwise, if
		/// <see cref="Download"/> is true, <see cref="Check"/> is set to true as well. Finally, if neither Check,
		/// Download, nor Install is true, <see cref="Check"/> is set.
		/// </summary>
		public virtual void ResolveImplicit()
		{
			if (this.AutoRun != null)
			{
				this.Check = false;
				this.Download = false;
				this.Install = false;
			}
			if (this.Download) 
                this.Check = true; 
			if (this.AutoRun == null && !this.Download && !this.Install)
				this.Check = true;

            if (this.Syndicate != null)
            {
                this.SyndicateId = this.Syndicate[0];
                this.SyndicateType = this.Syndicate[1];
            }
		}
		public virtual void CopyToRunnerOptions(RunnerOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");
			this.ResolveImplicit();
			options.Check = this.Check;
			options.Install = this.Install;
			options.Download = this.Download;
			options.AutoRun = this.AutoRun != null;
			if (this.AutoRun != null)
				options.ForceCheck = this.AutoRun[0] == "force";
            options.OverwriteDownloads = this.Overwrite;
            options.InstalledVersions = this.GetInstalledVersions();
            if (this.Credentials != null)
            {
                options.Username = this.Credentials[0];
                options.Password = this.Credentials[1];
            }
		}

        private IDictionary<string, InstalledVersion> GetInstalledVersions()
        {
            Dictionary<string, InstalledVersion> result = new Dictionary<string, InstalledVersion>();
            if (this.Versions == null || this.Versions.Length == 0) return result;
            for (int i = 0; i < this.Versions.Length; i += 3)
            {
                result.Add(this.Versions[i].ToUpperInvariant(), new InstalledVersion()
                {
                    ProductID = this.Versions[i],
                    Version = this.Versions[i + 1] != null ? new ParsedVersion(this.Versions[i + 1]).ToVersion() : null,
                    InstallDate = this.Versions[i + 2] == null ? null : (DateTime?)DateTime.Parse(this.Versions[i + 2]).ShimToUniversalTime()
                });
            }
            return result;
        }
	}
}

/*
 * Returns, as the exit code, the highest runtime version that the folder's DLLs target; Go fills
 * the attributed properties through CommandLine.Parse before scanning.
 */
using System;
using System.IO;
using System.Reflection;

using Elrora.App.v5;

namespace FindHighestVersion {
	class Program {
		private string _folder;
		private bool _help;

		[Argument(ArgumentOptions.Required | ArgumentOptions.EnsureExists | ArgumentOptions.Default, Name = "folder", ValueName = "path", Default = true, HelpText = "Folder to search.")]
		public string Folder {
			get { return _folder; }
			set { _folder = value; }
		}

		[Argument(ShortName = "?", Name = "help", HelpText = "Show this help.")]
		public bool Help {
			get { return _help; }
			set { _help = value; }
		}

		public int Go(string[] args) {
			if (CommandLine.Parse(this, args)) {
				try {
					Version result = null;
					foreach (string dll in Directory.GetFiles(_folder, "*.dll")) {
						// Files that fail to load or parse are skipped silently.
						try {
							Assembly a = Assembly.LoadFrom(dll);
							// Drops the leading character of the runtime string, so "v4.0.30319"
							// parses as 4.0.30319.
							Version v = new Version(a.ImageRuntimeVersion.Substring(1));
							if (result == null || v > result) {
								result = v;
							}
						}
						catch {
						}
					}

					if (result == null) {
						return 0;
					}
					else {
						// Packs the major version above the minor, so 4.0 gives 1024 and 2.0 gives
						// 512.
						return (result.Major << 8) | result.Minor;
					}
				}
				catch (Exception ex) {
					CommandLine.ReportError(ex.Message);
				}
			}

			// Reached when parsing fails or the scan throws.
			CommandLine.ShowErrorOrUsage(this, _help);
			return -1;
		}

		static int Main(string[] args) {
			return new Program().Go(args);
		}
	}
}

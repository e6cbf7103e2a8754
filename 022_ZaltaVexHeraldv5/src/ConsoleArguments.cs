/*
 * Declares the command-line options for server address, quiet output, logo suppression and
 * download folder through Argument attributes. CopyToRunnerOptions then moves them onto the
 * RunnerOptions that the runners read.
 */
using System;
using Elrora.App.v5;

namespace ZaltaVex.Herald.v5
{
  public class ConsoleArguments : CommonArguments
  {
    [Argument(ShortName = "s", Name = "server", ValueName = "server", HelpText = "Overrides the remote address of the syndicate service.", Group = "General")]
    public System.Uri Server { get; set; }

    [Argument(ArgumentOptions.IsSwitch, Name = "quiet", Group = "Misc", HelpText = "Output only critical messages and errors.")]
    public bool Quiet { get; set; }

    [Argument(ArgumentOptions.IsSwitch, Group = "Misc", HelpText = "Suppresses the copyright notice at startup.")]
    public bool NoLogo { get; set; }

    [Argument(ShortName = "df", Name = "downloadFolder", ValueName = "folder", Group = "General", HelpText = "Download updates to the given <folder>.")]
    public string DownloadFolder { get; set; }

    public override void CopyToRunnerOptions(RunnerOptions options)
    {
      // The base copy runs first, so the values assigned below win over anything the base sets on
      // the same three properties.
      base.CopyToRunnerOptions(options);

      options.DownloadFolder = this.DownloadFolder;
      options.Server = this.Server;
      options.Quiet = this.Quiet;
    }
  }
}

/*
 * Mutable settings shared by the runners. ConsoleArguments fills DownloadFolder, Server and Quiet,
 * while GuiRunner's dialogs rewrite Download and Install from the user's choice.
 */
using System;
using System.Collections.Generic;
using Elrora.App.v5;

namespace ZaltaVex.Herald.v5
{
  public class RunnerOptions
  {
    public bool Check { get; set; }
    public bool Download { get; set; }
    public string DownloadFolder { get; set; }
    public bool Install { get; set; }
    public bool AutoRun { get; set; }
    public bool ForceCheck { get; set; }
    /// <summary>
    /// Keyed by product ID and looked up per product during the update check.
    /// </summary>
    public System.Collections.Generic.IDictionary<string, InstalledVersion> InstalledVersions { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public Uri Server { get; set; }
    public bool Quiet { get; set; }
    public bool OverwriteDownloads { get; set; }
  }
}

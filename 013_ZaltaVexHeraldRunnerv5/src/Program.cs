/*
 * Parses the command line into GUI arguments, then either edits the syndicate registry by adding
 * triples or removing entries, or instantiates the chosen syndicate and runs the GUI runner or its
 * preferences dialog. Anything that does not complete that path falls through to a message box
 * with usage text or collected errors. The exit code is 0 only after a successful parse with no
 * exception.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Elrora.App.v5;
using Elrora.Shared;
using ZaltaVex.Herald.v5;

namespace ZaltaVex.Herald.Runner.v5 {

	public class Program {

		[STAThread]
		static int Main() {
			return new Program().Go();
		}

		public int Go() {
            GuiArguments options = new GuiArguments();

            try {
                bool parsed = CommandLine.Parse(options);
                options.ResolveImplicit();

                if (parsed) {
                    bool did_manage_syndicate = false;
                    var sm = new SyndicateManager();

                    if (options.AddSyndicate != null) {
                        // AddSyndicate is read as flat triples of id, type and a flag that is true
                        // only for the exact string "true", so six entries add two syndicates.
                        for (int i = 0; i < options.AddSyndicate.Length; i += 3) {
                            sm.AddSyndicate(options.AddSyndicate[i], options.AddSyndicate[i + 1], options.AddSyndicate[i + 2] == "true");
                        }

                        did_manage_syndicate = true;
                    }

                    if (options.RemoveSyndicate != null) {
                        sm.RemoveSyndicate(options.RemoveSyndicate);
                        did_manage_syndicate = true;
                    }

                    // Running and managing are exclusive: the runner starts only when nothing was
                    // added or removed in this call.
                    if ( ! did_manage_syndicate) {
                        // When a type is given, the id is registered with the flag false before it
                        // is instantiated.
                        if (options.SyndicateType != null) {
                            sm.AddSyndicate(options.SyndicateId, options.SyndicateType, false);
                        }

                        var syndicate = sm.InstantiateSyndicate(options.SyndicateId);

                        RunnerOptions runner_options = new RunnerOptions();
                        options.CopyToRunnerOptions(runner_options);
                        GuiRunner runner = new GuiRunner(runner_options, syndicate);

                        if (options.Preferences) {
                            runner.ShowPreferences(null);
                        } else {
                            runner.Run();
                        }
                    }

                    return 0;
                }
            } catch (IOException) {
            } catch (Exception ex) {

                // With AutoRun set, an error exits with 1 at once, without reports or a message
                // box.
                if (options.AutoRun != null) {
                    return 1;
                }

                CommandLine.ReportError(ex.Message, null);
                if (ex.InnerException != null) {
                    CommandLine.ReportError(ex.InnerException.Message, null);
                }
            }

            // Reached after a failed parse or a caught exception. Usage is shown when help was
            // asked for or no errors were recorded, otherwise the error report. Both paths return
            // 1.
            if (options.Help || ! CommandLine.HasErrors) {
                var message = CommandLine.MakeUsageString(options, 80, CommandLineUsageFormat.EachOnItsOwnLine, null);

                MessageBoxEx.Show(message, "Usage", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return 1;
            } else {
                var message = CommandLine.MakeErrorReport();

                MessageBoxEx.Show(message, "Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return 1;
            }
		}
	}
}

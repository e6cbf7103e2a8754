/*
 * Command-line tool that merges per-assembly map files into one project map, or splits a project
 * map back into per-assembly files. CommandLine.Parse fills the attributed fields and properties
 * of Program. Go then checks the option combination and loads the existing project map if there is
 * one. It either writes out each batch's maps or loads each given map, dates it and saves the
 * merged project. Errors and caught exceptions both end in ShowErrorOrUsage, whose result becomes
 * the exit code.
 */
using System;
using Elrora.App.v5;
using System.IO;
using ZaltaVex.CodeVeil.Core.v5;
using Elrora.Shared;

namespace OpmMerge
{
    class Program
    {
		private const string Copyright = @"Obfuscation Map Merge Utility v3.2
Copyright (C) 2002-2011 Northwind Tools Inc. All rights reserved.";

        [Argument(ArgumentOptions.HideOption, HelpText = "Suppresses the copyright notice at startup.")]
        public bool NoLogo = false;

        [Argument(ArgumentOptions.HideOption, ShortName = "?", HelpText = "Shows this help text.")]
        public bool Help = false;

        private string _projectMap;
        private string _output;
        private string[] _obfuscationMap;
        /// <summary>
        /// Defaults to true, and every Save call below receives its negation, so leaving it on
        /// gives compressed output.
        /// </summary>
        private bool _compress = true;
        private bool _split = false;

        [Argument(ArgumentOptions.Optional | ArgumentOptions.DefaultOption, Default = true, Name="projectMap", ValueName="projectMap", HelpText="Path to the project map file to merge the assembly obfuscation maps into. Created if it doesn't already exist.")]
        public string ProjectMap
        {
            get { return _projectMap; }
            set { _projectMap = value; }
        }

        [Argument(ArgumentOptions.Optional, ShortName="o", Name="output", ValueName="path", HelpText="Path where the merged project map should be saved. If omitted, overwrites the original map")]
        public string Output
        {
            get { return _output; }
            set { _output = value; }
        }

        [Argument(ArgumentOptions.Optional, ShortName="m", Name="obfuscationMap", ValueName="path", HelpText="Path to an obfuscation map (OMP) file to merge. Standard wildcards are permitted.")]
        public string[] ObfuscationMap
        {
            get { return _obfuscationMap; }
            set { _obfuscationMap = value; }
        }
        
        [Argument(ArgumentOptions.Optional, ShortName = "c", Name = "compress", ValueName = "", HelpText="Indicates if the project map should be compressed after merging.")]
        public bool Compress
        {
            get { return _compress; }
            set { _compress = value; }
        }

        [Argument(ArgumentOptions.Optional | ArgumentOptions.HideOption, ShortName = "split", Name = "split", ValueName = "", HelpText="Splits a project map into individual obfuscation maps.")]
        public bool Split
        {
            get { return _split; }
            set { _split = value; }
        }
        public int Go()
        {
            try {
                bool parsed = CommandLine.Parse(this);
				// The notice is printed even when parsing fails, so it comes before any usage or
				// error text.
				if (!NoLogo) {
					Console.WriteLine(Copyright);
				}

                if (parsed) {
                    string projectMap = CommandLine.ResolveFileArgument(_projectMap);
                    if (_split && !File.Exists(projectMap)) CommandLine.ReportError("Project map does not exist.", "projectMap");
                    // When not splitting, the map list may be omitted only if compression is
                    // turned off; the project map is then just loaded and saved again
                    // uncompressed.
                    if (_obfuscationMap == null && !_split && _compress) CommandLine.ReportError("Must provide a list of obfuscation maps or use the /split command.", "obfuscationMap");

                    if (CommandLine.HasErrors) return CommandLine.ShowErrorOrUsage(this, Help);

                    var project = new ProjectMap();
                    if(File.Exists(_projectMap))
                        project.Load(projectMap);
                    
                    if (_split) {
                        foreach (var batch in project.Batches) {
                            // The backslash escapes m so it stays literal, giving an underscore,
                            // six date digits and ".omp". The merge branch later parses the same
                            // six-digit form back from file names.
                            var batchStr = batch.Date.ToString("_yyMMdd.o\\mp");
                            foreach (var map in batch.Maps) {
                                var nameInfo = new ParsedAssemblyName(map.ForAssembly);
                                // The file name has no directory, so files go to the current
                                // working directory, named by the assembly's parsed name plus the
                                // batch suffix.
                                map.Save(nameInfo.Name + batchStr, !_compress);
                            }
                        }
                    }
                    else {
                        // The third argument is passed as true so that wildcard patterns in the
                        // map list expand to matching paths.
                        foreach (var path in CommandLine.ResolveFileArgument(_obfuscationMap, null, true)) {
                            var map = new ObfuscationMap();
                            map.Load(path);

                            var date  = DateTime.Today;
                            var fileName = Path.GetFileName(path);
                            // The six characters after the last underscore are read as yyMMdd, so
                            // "Lib_110305.omp" gives "110305". With no underscore the file's
                            // creation date is used instead. The initial Today value is always
                            // overwritten. A name with fewer than six characters after the
                            // underscore, or with non-digits there, throws and is caught below.
                            var index = fileName.LastIndexOf('_');
                            if (index == -1) date = File.GetCreationTime(path).Date;
                            else date = DateTime.ParseExact(fileName.Substring(index + 1, 6), "yyMMdd", null);

                            project.AddObfuscationMap(map, date);
                        }

                        // Without an output path, the merged map overwrites the resolved project
                        // map path.
                        if (_output != null) projectMap = CommandLine.ResolveFileArgument(_output);
                        project.Save(projectMap, !_compress);
                    }

                    return 0;
                }
            }
            catch(Exception ex) {
                CommandLine.ReportError(ex.Message);
            }

            return CommandLine.ShowErrorOrUsage(this, Help);
        }

        /// <summary>
        /// Main passes no arguments, so Parse receives only the target object.
        /// </summary>
        static int Main()
        {
            Program prog = new Program();
            return prog.Go();
        }

    }

}

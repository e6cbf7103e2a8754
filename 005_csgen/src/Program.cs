/*
 * Builds a precompiled XmlSerializer assembly for the web-service client proxy types in a given
 * assembly. Command-line arguments are bound onto the Program's own properties. Go then loads the
 * target assembly through CollectTargetTypes, which fills two shared lists: the accepted types and
 * the XML mappings generated for them. Both lists are passed to XmlSerializer.GenerateSerializer
 * along with compiler settings from BuildCompilerParameters, so collection must finish before
 * generation starts.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Elrora.App.v5;

namespace csgen {
    class Program {
        private readonly List<Type> _importedTypes = new List<Type>();
        /// <summary>
        /// An untyped list because HttpWebClientProtocol.GenerateXmlMappings appends into an IList.
        /// Go converts it to an XmlMapping array just before generation.
        /// </summary>
        private readonly ArrayList _mappings = new ArrayList();

        [Argument(ArgumentOptions.Required | ArgumentOptions.Optional, Default = true, ShortName = "", Name = "assembly", ValueName = "path", HelpText = "The assembly to generate a pre-gen XmlSerializer assembly for.")]
        public string AssemblyPath { get; set; }

        [Argument(ArgumentOptions.Optional, ShortName = "key", Name = "strongNameKeys", ValueName = "path", HelpText = "Path to the strong name keys to use when signing the serializer assembly.")]
        public string StrongNameKeys { get; set; }

        [Argument(ArgumentOptions.None, ShortName = "", Name = "debug", ValueName = "value", HelpText = "Generate a debugable version of the serializer and leave the generated code on disk.")]
        public bool Debug { get; set; }

        [Argument(ArgumentOptions.Optional | ArgumentOptions.Swtich, ShortName = "k", Name = "keepFiles", ValueName = "value", HelpText = "Keeps the generated temporary files on disk.")]
        public bool KeepFiles { get; set; }

        [Argument(ArgumentOptions.Hidden, ShortName = "", Name = "pause", ValueName = "value", HelpText = "")]
        public bool Pause { get; set; }

        [Argument(ArgumentOptions.Swtich, HelpText="Suppresses the copyright notice at startup.")]
        public bool NoLogo { get; set; }

        [Argument(ArgumentOptions.Swtich, ShortName="?", HelpText="Shows this help text.")]
        public bool Help { get; set; }

        public int Go() {
            try
            {
                try
                {
                    // The logo is printed whether or not parsing succeeded, unless NoLogo is set.
                    bool parsed = CommandLine.Parse(this);
                    if (!NoLogo)
                    {
                        CommandLine.ShowCopyright(this);
                    }

                    if (parsed)
                    {
                        AssemblyPath = CommandLine.ResolveFileArgument(AssemblyPath, null);

                        CollectTargetTypes();
                        // A target with no qualifying proxy types counts as success, and no
                        // serializer is generated.
                        if (_importedTypes.Count == 0)
                        {
                            return 0;
                        }

                        var compilerParameters = BuildCompilerParameters();

                        XmlMapping[] mappings = _mappings.ToArray(typeof(XmlMapping)) as XmlMapping[];
                        var assembly = XmlSerializer.GenerateSerializer(_importedTypes.ToArray(), mappings, compilerParameters);
                        // Exit code 1 means GenerateSerializer returned no assembly. Compile
                        // failures that throw are handled by the catch below instead.
                        return assembly != null ? 0 : 1;
                    }
                }
                catch (Exception ex)
                {
                    CommandLine.ReportError(ex.Message, null);
                }

                // Reached after a failed parse or any caught exception. Help is passed so an
                // explicit help request can be told apart from an error.
                return CommandLine.ShowErrorOrUsage(this, Help);
            }
            finally
            {
                // The pause sits in finally, so it also runs after the early returns on success or
                // on an empty type list.
                if (Pause)
                {
                    Console.ReadLine();
                }
            }
        }

        /// <summary>
        /// Collects the types to generate serializers for.
        /// </summary>
        private void CollectTargetTypes() {
            Type[] types;
            Assembly serviceAssembly;
            try {
                // A failure to load the file itself is not caught here. It propagates to the catch
                // in Go and is reported there.
                serviceAssembly = Assembly.LoadFrom(AssemblyPath);
                types = serviceAssembly.GetTypes();
            } catch (ReflectionTypeLoadException e) {
                // On a partial load failure, the types that did load are still processed. Entries
                // for types that failed are null, which is why nulls are skipped below.
                types = e.Types;
            }

            foreach (var type in types) {
                if (type == null) {
                    continue;
                }

                // Only an Obsolete attribute with IsError set excludes a type. A warning-level
                // Obsolete type is still processed.
                bool isObsolete = false;
                foreach (object attribute in type.GetCustomAttributes(typeof(ObsoleteAttribute), false)) {
                    isObsolete |= ((ObsoleteAttribute)attribute).IsError;
                }

                // The type is kept only if GenerateXmlMappings returns true, which signals that it
                // added mappings for the type to _mappings.
                if (!isObsolete && HttpWebClientProtocol.GenerateXmlMappings(type, _mappings)) {
                    _importedTypes.Add(type);
                }
            }
        }


        private CompilerParameters BuildCompilerParameters() {
            // Temporary files go next to the target assembly and are deleted unless KeepFiles is
            // set. Debug only adds debug information here.
            CompilerParameters compilerParameters = new CompilerParameters {
                                                                            GenerateInMemory = false,
                                                                            IncludeDebugInformation = Debug,
                                                                            TempFiles = new TempFileCollection(Path.GetDirectoryName(AssemblyPath), KeepFiles)
                                                                        };

            // build off command line options
            if (StrongNameKeys != null) {
                if (StrongNameKeys.StartsWith("container://")) {
                    compilerParameters.CompilerOptions = string.Format("/keycontainer:\"{0}\"", StrongNameKeys.Substring("container://".Length));
                }
                else {
                    compilerParameters.CompilerOptions = string.Format("/keyfile:\"{0}\"", StrongNameKeys);
                }
            }

            return compilerParameters;
        }

        private static int Main() {
            return new Program().Go();
        }
    }
}

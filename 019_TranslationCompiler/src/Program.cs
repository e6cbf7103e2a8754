/*
 * Compiles an XML translation project into one satellite resource assembly per culture. Go loads
 * the project, checks that it has Translation elements and a target attribute, then loads the
 * target assembly to get its name and version. For each culture it emits a dynamic assembly whose
 * resources are the source entries, using the translated text where FindTranslatedValue finds one.
 * It saves that assembly in the temp directory and copies it into a culture-named folder beside
 * the target. Signing keys come from the command line, or else from the project's snk attribute.
 */
using System;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Reflection.Emit;
using System.Reflection;
using Elrora.App.v5;
using Elrora.Shared;

namespace TranslationCompiler
{
    class Program
    {
        private const string Copyright = @"ZaltaVex Translation Compiler v1.0.
Copyright (C) 2002-2011 Example Software Inc. All rights reserved.";

        [Argument(HelpText = "Suppresses the copyright notice at startup.")]
        public bool NoLogo;
        [Argument(ShortName = "?", HelpText = "Shows this help text.")]
        public bool Help;

        private string _translation;
        /// <summary>
        /// Positional and required: the path of the project XML, which Go loads first.
        /// </summary>
        [Argument(ArgumentOptions.ValueRequired | ArgumentOptions.PositionalRequired | ArgumentOptions.AllowUnspecifiedDefaults, Default=true, Name = "translation", HelpText="Path to the translation project to compile.")]
        public string Translation
        {
            get { return _translation; }
            set { _translation = value; }
        }
        private string _strongNameKeys;
        [Argument(ArgumentOptions.ValueRequired | ArgumentOptions.StringValue, ShortName="snk", ValueName="keys", HelpText="Specifies the location of the strong name keys (.snk) to use when signing the translation assemblies.")]
        public string StrongNameKeys
        {
            get { return _strongNameKeys; }
            set { _strongNameKeys = value; }
        }

        /// <summary>
        /// Returns 0 only after every culture is built; validation failures and any caught
        /// exception end in ShowErrorOrUsage's result.
        /// </summary>
        public int Go()
        {
            try
            {
                bool processArgs = CommandLine.Parse(this);

                if (!NoLogo)
                {
                    Console.WriteLine(Copyright);
                }

                if (processArgs)
                {
                    XmlDocument profile = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the project are
                    // not fetched during Load.
                    profile.XmlResolver = null;
                    profile.Load(_translation);

                    XmlNodeList translations = profile.SelectNodes("//Translation");
                    // Errors are only recorded here, so both checks report before HasErrors gates
                    // the build.
                    if ((translations == null) || (translations.Count == 0))
                    {
                        CommandLine.ReportError("Project does not contain any translations.");
                    }

                    string target = null;
                    if (profile.DocumentElement.Attributes["target"] == null)
                    {
                        CommandLine.ReportError("Project does not have a target.");
                    }
                    else
                    {
                        target = profile.DocumentElement.Attributes["target"].Value;
                    }

                    if (!CommandLine.HasErrors)
                    {
                        // The source file name without extension becomes the resource base name: a
                        // path "Strings.resx" with culture "fr" gives "Strings.fr.resources".
                        string source = profile.SelectSingleNode("//Source").Attributes["path"].Value;

                        string assemblyName = Path.GetFileNameWithoutExtension(target);
                        string baseDirectory = Path.GetTempPath();
                        string targetPath = Path.GetDirectoryName(target);
                        string resourceName = Path.GetFileNameWithoutExtension(source);

                        Assembly sourceAssembly = TypeHelper.LoadAssemblyFrom(target);

                        Version version = sourceAssembly.GetName().Version;
                        // A SatelliteContractVersion on the target overrides its own version, so
                        // the satellites carry the version the resource manager probes for.
                        SatelliteContractVersionAttribute satelliteContractVersion = Attribute.GetCustomAttribute(sourceAssembly, typeof(SatelliteContractVersionAttribute)) as SatelliteContractVersionAttribute;
                        if (satelliteContractVersion != null)
                        {
                            version = new Version(satelliteContractVersion.Version);
                        }

                        // Relative paths resolved after this point, such as a key file path, are
                        // taken against the temporary directory.
                        Environment.CurrentDirectory = baseDirectory;

                        // A key given on the command line wins over the project's attribute.
                        if ((_strongNameKeys == null) && (profile.DocumentElement.Attributes["snk"] != null))
                        {
                            _strongNameKeys = profile.DocumentElement.Attributes["snk"].Value;
                        }

                        foreach (XmlNode translation in translations)
                        {
                            string code = translation.Attributes["code"].Value;
                            Console.WriteLine("Compiling {0} culture...", code);

                            string language = string.Format("{0}.{1}", resourceName, code);

                            // Starts from the target's full name, then replaces version and
                            // culture and appends ".resources", so "App" becomes "App.resources".
                            AssemblyName name = new AssemblyName(sourceAssembly.FullName);
                            name.Version = version;
                            name.Name += ".resources";
                            name.CultureInfo = CultureInfo.GetCultureInfo(code);
                            if (_strongNameKeys != null)
                            {
                                name.Flags |= AssemblyNameFlags.PublicKey;

                                if (_strongNameKeys.StartsWith("container://"))
                                {
                                    name.KeyPair = new StrongNameKeyPair(_strongNameKeys.Substring(12));
                                }
                                else
                                {
                                    name.KeyPair = new StrongNameKeyPair(File.Open(_strongNameKeys, FileMode.Open, FileAccess.Read));
                                }
                            }

                            AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.RunAndSave, baseDirectory);
                            // The module file name matches the assembly name, such as
                            // "App.resources.dll".
                            ModuleBuilder module = assemblyBuilder.DefineDynamicModule(name.Name + ".dll", name.Name + ".dll");

                            IResourceWriter writer = module.DefineResource(language + ".resources", null);

                            // Output follows the source entries, so a translated name with no
                            // source entry is never written, and an untranslated one keeps its
                            // source value.
                            foreach (XmlNode resource in profile.DocumentElement.SelectNodes("Source/root/data"))
                            {
                                XmlNode translated = FindTranslatedValue(translation, resource.Attributes["name"].Value);
                                if (translated == null)
                                {
                                    writer.AddResource(resource.Attributes["name"].Value, resource["value"].InnerText);
                                }
                                else
                                {
                                    writer.AddResource(resource.Attributes["name"].Value, translated.InnerText);
                                }
                            }

                            // Every culture saves to the same temp file name, so the copy below
                            // must finish before the next iteration overwrites it.
                            assemblyBuilder.Save(assemblyName + ".resources.dll");

                            // Satellites go in a culture subfolder next to the target:
                            // "C:\app\App.exe" with code "de" gives "C:\app\de\App.resources.dll".
                            string path = Path.Combine(targetPath, code);
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }

                            string localResource = Path.Combine(path, assemblyName + ".resources.dll");
                            File.Copy(Path.Combine(baseDirectory, assemblyName + ".resources.dll"), localResource, true);
                        }

                        return 0;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing Source element or attribute, ends here and
                // falls through to the error or usage output.
                CommandLine.ReportError(e.Message);
            }

            return CommandLine.ShowErrorOrUsage(this, Help);
        }

        /// <summary>
        /// Scans the culture's root/data entries in document order and returns the first matching
        /// entry's value element, skipping matches that lack one; returns null so the caller falls
        /// back to the source text.
        /// </summary>
        private static XmlNode FindTranslatedValue(XmlNode translation, string resourceName)
        {
            foreach (XmlNode data in translation.SelectNodes("root/data"))
            {
                XmlAttribute nameAttribute = data.Attributes["name"];
                if (nameAttribute != null && nameAttribute.Value == resourceName)
                {
                    XmlNode value = data.SelectSingleNode("value");
                    if (value != null)
                    {
                        return value;
                    }
                }
            }

            return null;
        }

        static int Main()
        {
            // The exit code is Go's result.
            return new Program().Go();
        }
    }
}

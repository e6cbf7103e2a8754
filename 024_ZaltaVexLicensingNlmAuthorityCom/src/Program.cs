/*
 * Builds a network license authority assembly from the command line by generating a
 * global-namespace class deriving from NetworkLicenseAuthority with CodeDom and compiling it to
 * disk. Go parses arguments into the properties, loads the key and license files and packs the
 * support details into a SupportInfo. It then calls CreateAuthority, which first checks the
 * asserted license and then adds the key, version and optional support attributes. CreateAuthority
 * embeds the server license and any client license as resources and compiles the unit. The process
 * exits with 0 on success, 1 on a failed build, or the usage/error code.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;

using ZaltaVex.Licensing.v5;
using ZaltaVex.Licensing.Management.v5;
using ZaltaVex.Licensing.Nlm.Core.v5;
using ZaltaVex.Licensing.Nlm.v5;
using Microsoft.CSharp;

namespace ZaltaVex.Licensing.Nlm.AuthorityCompiler.v5
{
	internal class Program
	{
		[Elrora.App.v5.ArgumentAttribute(Elrora.App.v5.ArgumentOptions.Required, ShortName = "k", Name = "key", ValueName = "path", HelpText = "Path to the key file used to sign licenses protected by the authority.")]
		public string Key
		{
            get;
		    set;
		}

		/// <summary>
		/// Index 0 holds the server license path and index 1 the optional client path; Go treats a
		/// null or identical second entry as "use the server license".
		/// </summary>
		[Elrora.App.v5.ArgumentAttribute(Elrora.App.v5.ArgumentOptions.Required, Name = "license", ValueName = "server,client", Parameters = 2, RequiredParameters = 1, HelpText = "The server and optional client license used to license the network service.")]
		public string[] License
		{
            get;
		    set;
		}

        [Elrora.App.v5.ArgumentAttribute(Elrora.App.v5.ArgumentOptions.Required, Default = true, Name = "file", ValueName = "path", HelpText = "Path where the network authority should be saved.")]
        public string File
        {
            get;
            set;
        }
        
        [Elrora.App.v5.ArgumentAttribute(Name = "company", ValueName = "name", Group = "Support Info", HelpText = "The name of the company to contact for support issues.")]
        public string Company
        {
            get;
            set;
        }

        [Elrora.App.v5.ArgumentAttribute(Name = "website", ValueName = "url", Group = "Support Info", HelpText = "The the website for support issues.")]
        public string Website
        {
            get;
            set;
        }

        [Elrora.App.v5.ArgumentAttribute(Name = "phone", ValueName = "number", Group = "Support Info", HelpText = "The phone number to contact for support issues.")]
        public string Phone
        {
            get;
            set;
        }

        [Elrora.App.v5.ArgumentAttribute(Name = "email", ValueName = "address", Group = "Support Info", HelpText = "The email address to contact for support issues.")]
        public string Email
        {
            get;
            set;
        }

        [Elrora.App.v5.ArgumentAttribute(Name = "product", ValueName = "name", Group = "Support Info", HelpText = "The name of product for reference when submitting support issues.")]
        public string Product
        {
            get;
            set;
        }

		[Elrora.App.v5.ArgumentAttribute(Elrora.App.v5.ArgumentOptions.Switch, ShortName = "?", HelpText = "Shows this help text.")]
		public bool Help
		{
            get;
		    set;
		}

		[Elrora.App.v5.ArgumentAttribute(Elrora.App.v5.ArgumentOptions.Switch, HelpText = "Suppresses the copyright notice at startup.")]
		public bool NoLogo
		{
            get;
		    set;
		}

        /// <summary>
        /// Returns false, without throwing, when the license check fails or compilation reports
        /// anything. The argument null checks come after the license checks, so a null key only
        /// throws once those checks have passed.
        /// </summary>
        public static bool CreateAuthority(LicenseKey key, LicenseFile serverLicense, LicenseFile clientLicense, SupportInfo supportInfo, string fileName)
        {
            var secureLicense = LicenseKey.AssertLicense(null);
            if (secureLicense == null)
                return false;

            // A license carrying a "network" value stops the build here with false.
            if (secureLicense.Values["network"] != null)
                return false;

            if (key == null)
                throw new ArgumentNullException("key");
            if (serverLicense == null)
                throw new ArgumentNullException("serverLicense");
            if (fileName == null || fileName.Length == 0)
                throw new ArgumentNullException("fileName");

            // An empty namespace name places the generated class in the global namespace.
            CodeCompileUnit cu = new CodeCompileUnit();
            CodeNamespace cn = new CodeNamespace("");
            cu.Namespaces.Add(cn);

            // The generated code derives from types in these assemblies, so the compiler must be
            // able to load each of them from disk by location.
            cu.ReferencedAssemblies.Add(typeof (SecureLicense).Assembly.Location);
            cu.ReferencedAssemblies.Add(typeof (NetworkLicenseAuthority).Assembly.Location);
            cu.ReferencedAssemblies.Add(typeof (NetworkLicenseCertificate).Assembly.Location);
            cu.ReferencedAssemblies.Add(typeof (XmlTextReader).Assembly.Location);
            cu.ReferencedAssemblies.Add(typeof (LicenseProvider).Assembly.Location);

            // Key attribute
            cu.AssemblyCustomAttributes.Add(
                new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof (LicenseKeyAttribute)),
                    new CodeAttributeArgument(new CodeSnippetExpression(key.MakeZaltaVexKeyString(false)))
                )
            );

            // Version attribute
            cu.AssemblyCustomAttributes.Add(
                new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof (AssemblyVersionAttribute)),
                    new CodeAttributeArgument(new CodePrimitiveExpression(typeof (Program).Assembly.GetName().Version.ToString()))
                )
            );

            AddSupportAttribute(cu, supportInfo);

            // The authority
            var ct = new CodeTypeDeclaration("ConcreteNetworkLicenseAuthority");
            cn.Types.Add(ct);
            ct.BaseTypes.Add(typeof (NetworkLicenseAuthority));

            CSharpCodeProvider cp = new CSharpCodeProvider();

            CompilerParameters cm = new CompilerParameters();
            // The assembly is written to fileName rather than kept in memory; debug information is
            // emitted alongside it.
            cm.GenerateInMemory = false;
            cm.IncludeDebugInformation = true;
            cm.OutputAssembly = fileName;

            CompilerParameters cxx = cm;

            // If the server license was detached from its file, then it may not
            // work with Require.FromAuthority when Required is specified, so it
            // is saved to a temporary file before being embedded.
            string path;
            // For example, a license loaded from "licenses/runtime.lic" is embedded as it is. One
            // loaded from "licenses/app.lic", or one with no location, is first saved as
            // runtime.lic in the temp directory.
            if (serverLicense.Location == null || Path.GetFileName(serverLicense.Location) != "runtime.lic")
            {
                path = Path.GetTempPath();
                path = Path.Combine(path, "runtime.lic");
                serverLicense.Save(path, false, LicenseSaveType.None);
            }

            cxx.EmbeddedResources.Add(serverLicense.Location);

            if (clientLicense != null)
            {
                // The client license is cloned and saved as client.license when it has no file, is
                // the same object as the server license, or shares its location. When Go passes no
                // client path, clientLicense is the server object, so this branch always runs.
                // That yields a second resource rather than the same file embedded twice.
                if (clientLicense.Location == null || clientLicense == serverLicense || clientLicense.Location == serverLicense.Location)
                {
                    clientLicense = (LicenseFile) clientLicense.Clone();
                    path = Path.GetTempPath();
                    path = Path.Combine(path, "client.license");
                    clientLicense.Save(path, false, LicenseSaveType.None);
                }

                cxx.EmbeddedResources.Add(clientLicense.Location);
            }

            CompilerResults cr = cp.CompileAssemblyFromDom(cxx, cu);
            // CompilerResults.Errors also holds warnings, so any warning fails the build here, and
            // the messages are not reported.
            if (cr.Errors.Count > 0)
            {
                return false;
            }
            return true;
        }

		private static int Main(string[] args)
		{
			return new Program().Go(args);
		}

        /// <summary>
        /// Adds a LicenseHelpAttribute carrying only the non-empty support fields as named
        /// arguments. If supportInfo is null or every field is null or empty, no attribute is added
        /// at all.
        /// </summary>
        private static void AddSupportAttribute(CodeCompileUnit cu, SupportInfo supportInfo)
        {
            if (supportInfo == null)
                return;

            var attribDec = new CodeAttributeDeclaration(new CodeTypeReference(typeof(LicenseHelpAttribute)));

            if (supportInfo.Company != null && supportInfo.Company.Length > 0)
                attribDec.Arguments.Add(new CodeAttributeArgument("Company", new CodePrimitiveExpression(supportInfo.Company)));
            if (supportInfo.Website != null && supportInfo.Website.Length > 0)
                attribDec.Arguments.Add(new CodeAttributeArgument("Website", new CodePrimitiveExpression(supportInfo.Website)));
            if (supportInfo.Phone != null && supportInfo.Phone.Length > 0)
                attribDec.Arguments.Add(new CodeAttributeArgument("Phone", new CodePrimitiveExpression(supportInfo.Phone)));
            if (supportInfo.Email != null && supportInfo.Email.Length > 0)
                attribDec.Arguments.Add(new CodeAttributeArgument("Email", new CodePrimitiveExpression(supportInfo.Email)));
            if (supportInfo.Product != null && supportInfo.Product.Length > 0)
                attribDec.Arguments.Add(new CodeAttributeArgument("Product", new CodePrimitiveExpression(supportInfo.Product)));

            if (attribDec.Arguments.Count > 0)
                cu.AssemblyCustomAttributes.Add(attribDec);
        }

        /// <summary>
        /// Returns the CreateAuthority result code when parsing succeeds. Otherwise, and after any
        /// exception, it falls through to ShowErrorOrUsage, which receives the Help switch.
        /// </summary>
        private int Go(string[] args)
		{
			try
			{
			    var success = Elrora.App.v5.CommandLine.Parse(this);
				
                if (!NoLogo)
                    Elrora.App.v5.CommandLine.ShowCopyright(this);

				if (success)
				{
                    var key = new LicenseKey(Key);
                    var serverLicense = new LicenseFile(License[0]);
                    // A missing second license, or one naming the same path as the first, reuses
                    // the server LicenseFile instance; CreateAuthority then detects this by
                    // reference equality.
                    var clientLicense = (License[1] == null || License[1] == License[0] ? serverLicense : new LicenseFile(License[1]));
                    SupportInfo supportInfo = new SupportInfo();
                    supportInfo.Phone = Phone;
                    supportInfo.Company = Company;
                    supportInfo.Website = Website;
                    supportInfo.Email = Email;
                    supportInfo.Product = Product;

                    return CreateAuthority(key, serverLicense, clientLicense, supportInfo, File) ? 0 : 1;
				}
			}
			catch (Exception x)
			{
				// Exceptions from loading files or compiling are reported by message only, and
				// control continues to the usage/error return below.
				Elrora.App.v5.CommandLine.ReportError(x.Message, null);
			}
			return Elrora.App.v5.CommandLine.ShowErrorOrUsage(this, Help);
		}
	}
}

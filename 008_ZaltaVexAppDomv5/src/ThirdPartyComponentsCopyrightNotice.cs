using System.ComponentModel;
using System.Windows.Forms;
using System.Web;

namespace ZaltaVex.AppDom.v5
{
	/// <summary>
	/// ToolboxItem(false) keeps the class out of the designer toolbox.
	/// </summary>
	[ToolboxItem(false)]
	class ThirdPartyComponentsCopyrightNotice : ApplicationComponent, ILicensedComponent
	{
		public ThirdPartyComponentsCopyrightNotice()
			: base(true)
		{
		}

		public override void Initialize()
		{
		}

		public override string Name
		{
			get { return "Third-party copyright notices"; }
		}

		public string GetLicenseInfo()
		{
			return @"
Ionic ZIP
Copyright 2009 Sam Sample
http://dotnetzip.codeplex.com/license

Mono Cecil
Copyright 2005 Pat Placeholder
http://www.mono-project.com/Cecil

Silk Icons
Copyright Fam Fam Fam
http://www.famfamfam.com/lab/icons/silk/
";
		}
	}
}

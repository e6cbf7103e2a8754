using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public class VirtualMachineLimitEditor : SuperFormLimitEditor
	{
		public VirtualMachineLimitEditor(ZaltaVex.AppDom.v5.DocumentEditor documentEditor)
			: base(documentEditor)
		{
			// ContextHelp is a page name, while ReferenceHelp is a full garrovel-help URI.
			ContextHelp = "Virtual Machine Limit.html";
			ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/VirtualMachineFilter Limit.html";
		}

		/// <summary>
		/// All limit properties go into one group, "Other Properties", which is not marked
		/// important.
		/// </summary>
		protected override PropertyGroup[] GetPropertyGroups()
		{
			return new PropertyGroup[] {
				new PropertyGroup("Other Properties", false, GetLimitProperties())
			};
		}
	}
}

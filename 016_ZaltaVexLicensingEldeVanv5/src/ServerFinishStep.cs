/*
 * Final wizard page; its text and layout come from the designer file.
 */
using ZaltaVex.AppDom.Wizards.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class ServerFinishStep : FinishStep
	{
		public ServerFinishStep()
		{
			InitializeComponent();
		}
	}
}

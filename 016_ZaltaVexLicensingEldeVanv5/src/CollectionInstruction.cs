/*
 * Operations that can be applied to a collection, starting with taking no action.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
	public enum CollectionInstruction
	{
		NoAction = 0,
		Add,
		Remove,
		Clear,
		Set
	}
}

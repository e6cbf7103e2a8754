/*
 * Three numbered actions on limits: adding one, removing one or modifying one.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
	public enum EditionAction
	{
		AddLimit = 0,
		RemoveLimit = 1,
		ModifyLimit = 2
	}
}

/*
 * Kinds of suggestions for a URI text box: none, servers, or a purchase URL.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
	public enum UriTextBoxSuggestionType
	{
		None = 0,
		Servers = 1,
		PurchaseUrl = 2,
	}
}

/*
 * Declares the contract for a product that can report its installed version.
 */
namespace ZaltaVex.Herald.v5 {
	public interface IHeraldManagedProduct {
		InstalledVersion GetInstalledVersion();
	}
}

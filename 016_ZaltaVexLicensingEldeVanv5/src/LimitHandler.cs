using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// Handles creating an instance of a Limit when the user
	/// wants to add one. The supplied prototype will contain default values
	/// for the new limit that the user is editing.
	/// </summary>
	/// <param name="prototype">The limit defaults to instantiate.</param>
	/// <returns>An instance of the editted limit, or null if the user cancelled.</returns>
	public delegate Limit LimitHandler(Limit prototype);
}

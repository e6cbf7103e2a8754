using Elrora.Shared;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// An UltraTextEditor implementing this interface is able to provide an ObjectMapper
	/// with this editor specific property mappings.
	/// </summary>
	public interface ICanMapLimit
	{
		ObjectMapper Mapper { get; }
	}

	/// <summary>
	/// Adds the limit being edited and a mini mode switch to ICanMapLimit.
	/// </summary>
	public interface IMiniLimitEditor : ICanMapLimit
	{
		Limit Limit { get; set; }
		bool UseMiniMode { get; set; }
	}
}

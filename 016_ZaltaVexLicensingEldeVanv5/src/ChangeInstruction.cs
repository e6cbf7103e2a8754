/*
 * Holds one edit to a license: a property path, the value to write there and a collection action.
 * Every constructor leaves Set true, and IgnoreDifferences is false unless the four-argument form
 * passes it.
 */
namespace ZaltaVex.Licensing.EldeVan.v5
{
	/// <summary>
	/// Describes a single change to apply to a license at a property path.
	/// </summary>
	public struct ChangeInstruction
	{
		public readonly string Path;
		/// <summary>
		/// Value is the only field that is not readonly, so a holder of the struct can replace the
		/// value after construction.
		/// </summary>
		public object Value;
		public readonly CollectionInstruction CollectionInstruction;
		public readonly bool Set;
		public readonly bool IgnoreDifferences;

		public ChangeInstruction(string path, object value)
			: this(path, value, ZaltaVex.Licensing.EldeVan.v5.CollectionInstruction.NoAction)
		{
			Set = true;
		}

		public ChangeInstruction(string path, object value, CollectionInstruction collectionInstruction)
			: this(path, value, collectionInstruction, false)
		{
		}

		public ChangeInstruction(string path, object value, CollectionInstruction collectionInstruction, bool ignoreDifferences)
		{
			Path = path;
			Value = value;
			this.CollectionInstruction = collectionInstruction;
			Set = true;
			IgnoreDifferences = ignoreDifferences;
		}
	}
}

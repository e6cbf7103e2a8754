namespace Elrora.Shared
{
    /// <summary>
    /// An IDataChange that stands for another object, given by RealObject.
    /// </summary>
    public interface IDataChangeWrapper : IDataChange
    {
    }
}

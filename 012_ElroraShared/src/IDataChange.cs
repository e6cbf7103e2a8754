namespace Elrora.Shared
{
    /// <summary>
    /// Describes a type of object that supports the IDataChange pattern for object change notification.
    /// The IDataChange pattern is as follows:
    /// 1. Only objects that implement IDataChange can track changes and notify others of their changes.
    /// 2. Objects that implement IDataChange should also include a static method that accepts a standard type as an argument
    /// and returns an instance of the IDataChange object of the same type that has the given value.
    /// 3. Objects that implement IDataChange should not accept a value argument in a member function and then change that value.
    /// Instead, they should return a new object with the changed object and leave the original object untouched.
    /// 4. All IDataChange objects must contain a public field called RealObject.
    /// 5. Classes must not expose IDataChange objects in their interfaces.
    /// 6. Always choose the least change that can still communicate what kind of change the object has experienced.
    /// </summary>
    public interface IDataChange
    {
        /// <summary>
        /// Uses DataChangeEventHandler, which carries a sender; DataChangeBubblerHandler is the
        /// form without one.
        /// </summary>
        event DataChangeEventHandler Changed;
        object RealObject { get; }
        bool IsReadOnly { get; }
        /// <summary>
        /// The interface has no way to make an object writable again once this is called.
        /// </summary>
        void MakeReadOnly();
    }


}

namespace Fenvovia.Libs.Base.Interfaces
{
    /// <summary>
    /// Marks a master logic (poObjectLogicMaster&lt;T&gt;)
    /// </summary>
    public interface IpoObjectLogicMaster
    {
    }

    /// <summary>
    /// Marks an array logic (poObjectLogicArray&lt;T&gt;)
    /// </summary>
    public interface IpoObjectLogicArray
    {
    }
}

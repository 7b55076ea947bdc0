namespace Ixlerio
{
    /// <summary>
    /// The view that hosts an editor (implemented by the platform views and the headless wrapper).
    /// The implementers share no member under one name, so the contract holds none.
    /// </summary>
    public interface IIxlerioWrapperView
    {
    }
}

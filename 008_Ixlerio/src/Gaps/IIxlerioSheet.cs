namespace Ixlerio
{
    /// <summary>
    /// A sheet (note, table, code ...) that an editor view draws. The implementers share no
    /// member under one name, so the contract holds none.
    /// </summary>
    public interface IIxlerioSheet
    {
    }
}

/*
 * Event data that carries one read-only boolean, set once in the constructor.
 */
namespace Ixlerio.__x___x_xxx__xx_xxxxxx;
public class FlagEventArgs : System.EventArgs
{
    public readonly bool Value;
    public FlagEventArgs(bool value)
    {
        Value = value;
    }
}

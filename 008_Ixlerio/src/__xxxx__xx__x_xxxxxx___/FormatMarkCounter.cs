namespace Ixlerio.__xxxx__xx__x_xxxxxx___;

/// <summary>
/// Keeps a running count per flag kind.
/// </summary>
public class FormatMarkCounter
{
    public FormatMarkCounter() { }
    private System.Collections.Generic.Dictionary<FormatMarkKind,int> ____x_x__xxxx__xx_xxx__x =
        new System.Collections.Generic.Dictionary<FormatMarkKind, int>();

    /// <summary>
    /// Adds one when the flag is set and subtracts one otherwise. A kind not yet seen starts at
    /// zero, so a count can go below zero.
    /// </summary>
    public void __xxx_xx_x_x_xxx__xx_xx(
        FormatMark _x__xx____xxx___x__x_xx)
    {
        if (!____x_x__xxxx__xx_xxx__x.ContainsKey(
                _x__xx____xxx___x__x_xx.Kind))
        {
            ____x_x__xxxx__xx_xxx__x[
                _x__xx____xxx___x__x_xx.Kind] = 0;
        }

        ____x_x__xxxx__xx_xxx__x[
            _x__xx____xxx___x__x_xx.Kind] +=
            _x__xx____xxx___x__x_xx.IsOn  ? 1 : -1;
    }

    /// <summary>
    /// Unknown kinds and counts of zero or below both read as false.
    /// </summary>
    public bool __x__xx_xxx_xxxx____xx_(
        FormatMarkKind _x__x_xx__x_x_xx_x_x_)
    {
        return ____x_x__xxxx__xx_xxx__x.ContainsKey(_x__x_xx__x_x_xx_x_x_)
               && ____x_x__xxxx__xx_xxx__x[_x__x_xx__x_x_xx_x_x_] > 0;
    }

    public void ____xxx__x_x__x___xxx__()
    {
        ____x_x__xxxx__xx_xxx__x.Clear();
    }
}

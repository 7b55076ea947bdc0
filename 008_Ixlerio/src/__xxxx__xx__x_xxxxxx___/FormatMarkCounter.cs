/*
 * Keeps a running total per mark kind: an on mark adds one and an off mark subtracts one, starting
 * from 0 for an unseen kind. A kind is active only while its total is above zero, so an off mark
 * arriving first leaves it negative and inactive.
 */
namespace Ixlerio.__xxxx__xx__x_xxxxxx___;

public class FormatMarkCounter
{
    public FormatMarkCounter() { }
    private System.Collections.Generic.Dictionary<FormatMarkKind,int> _counts =
        new System.Collections.Generic.Dictionary<FormatMarkKind, int>();

    public void Apply(
        FormatMark _x__xx____xxx___x__x_xx)
    {
        if (!_counts.ContainsKey(
                _x__xx____xxx___x__x_xx.Kind))
        {
            _counts[
                _x__xx____xxx___x__x_xx.Kind] = 0;
        }

        _counts[
            _x__xx____xxx___x__x_xx.Kind] +=
            _x__xx____xxx___x__x_xx.IsOn  ? 1 : -1;
    }

    public bool IsActive(
        FormatMarkKind _x__x_xx__x_x_xx_x_x_)
    {
        return _counts.ContainsKey(_x__x_xx__x_x_xx_x_x_)
               && _counts[_x__x_xx__x_x_xx_x_x_] > 0;
    }

    public void Clear()
    {
        _counts.Clear();
    }
}

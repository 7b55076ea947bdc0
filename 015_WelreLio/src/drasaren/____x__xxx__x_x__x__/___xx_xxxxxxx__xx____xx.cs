/*
 * Asks for a name through a dialog, creates a brain under that name, and opens it by the first
 * route that is available. It then picks one item at random from a fetched list and runs it. When
 * the list held more than one item, it builds a new object around the pick, stores it in a static
 * property and calls two methods on it. If the name is null, empty or whitespace, nothing else
 * happens.
 */
using System;
using WelreLio._______x____xxxxx_x_xxxx;

namespace WelreLio.drasaren.____x__xxx__x_x__x__;

[_xxxxx__xx_x_xx__x_____("Brain.CreateBrain")]
public class ___xx_xxxxxxx__xx____xx : _xx__x____xx____xxxxxx
{
    /// <summary>
    /// Replaced on every execution. Its callback writes the entered name into a local of the
    /// running call.
    /// </summary>
    private _x_xxx__x____x_xx_x _createDialog;

    /// <summary>
    /// Disabled while note generation is running or awaiting confirmation; otherwise the result is
    /// the static flag alone.
    /// </summary>
    public override bool __x___xxxxxxx_xxx___(
        _xxxx_xx_xx_xx___x_x parameter)
    {
        if (__x_x____xx_x_x_____x.IsNoteGenerationInProgress
            || __x_x____xx_x_x_____x.IsNoteGenerationPendingConfirmation)
        {
            return false;
        }

        return ___x__x___xxx__xxxx_____._xx___x__xx_x_x_xxxxx_xx;
    }

    protected override void ____x________xxxx__x__xx(
        _xxxx_xx_xx_xx___x_x parameter)
    {
        string? brainName = null;
        _createDialog = new _x_xxx__x____x_xx_x(value => { brainName = value; });
        // The name is read right after this call returns, so the callback must have run by then.
        // If it never runs, brainName stays null and the command ends here.
        _createDialog.___xx_x_x__x_x__xxxx___x(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x);
        if (!string.IsNullOrWhiteSpace(brainName))
        {
            _xx___x_xxx_x_x_x_x_xxx? brain = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._xxx_______x___xxxxx____(___x__x___xxx__xxxx_____.___xxxx_________xxxxx___, brainName);
            if (brain != null)
            {
                // Only one route opens the brain: the static object's member if that object
                // exists, else the window method with true, else the static fallback.
                if (_xx__x_xx_x_____x_x_xxx._x____xx_x_xx__xx_x__xx_ != null)
                {
                    _xx__x_xx_x_____x_x_xxx._x____xx_x_xx__xx_x__xx_.__xx_____xxxx_x_xx__x_xx.Invoke(brain);
                }
                else if (_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x != null)
                {
                    _xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x.____xx_x_x___x_xxxxxx__x(brain, true);
                }
                else
                {
                    _xx__x_xx_x_____x_x_xxx.____xx_xx_x__xxxxx_xxx__(brain);
                }
            }

            _xxxx_xxx__x______x_xx[] items = _xxxx_xxx__x______x_xx._xxx__xxxxxxxxx__xx___x_();
            if (items.Length > 0)
            {
                // The index is uniform over 0 to Length-1; for example, with three items Next(3)
                // returns 0, 1 or 2.
                _xxxx_xxx__x______x_xx selected = items[new Random().Next(items.Length)];
                selected._xx_xxx_x___xxx_xxx__xxx();
                if (items.Length > 1)
                {
                    ___x__x___xxx__xxxx_____._____xxxxx__xxxx_x__ = new _x_xxx_____xxxxx____xxxx(
                        _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__,
                        _x_xxx_____xxxxx____xxxx._xx__xx_xxx_xxxx_x_x__x_._x__x__xxx_____x_x__xx__,
                        selected
                    );
                    ___x__x___xxx__xxxx_____._____xxxxx__xxxx_x__.__x____x___xxxxxxx_xxx(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x);
                    ___x__x___xxx__xxxx_____._____xxxxx__xxxx_x__._x_x__x___x_xx___xxxx_x();
                }
            }
        }
    }
}

/*
 * Command that copies to the clipboard the string form of a member of the open
 * ___x___x_xxx__xx__xxxxx window; it is available while at least one such window is open.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[_xx_xx____xxx___xx_x_x__("Brain.CopyId")]
public class CT_CopyId : _xx____x__x___x___xx_x_
{
    public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
    {
        return System.Linq.Enumerable.Any<__x__x_xx_x_xx__xxxxxx__>((System.Collections.Generic.IEnumerable<__x__x_xx_x_xx__xxxxxx__>)__x__x_xx_x_xx__xxxxxx__._xxxxxx_xx_x_x__xxx_x_(), new System.Func<__x__x_xx_x_xx__xxxxxx__, bool>((__x__x_xx_x_xx__xxxxxx__ window) => {
            return (object)window is ___x___x_xxx__xx__xxxxx;
        }));
    }

    protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
    {
        // Single needs exactly one matching window: the check guarantees at least one, and with
        // two or more open it throws InvalidOperationException.
        Xwt.Clipboard.SetText(((___x___x_xxx__xx__xxxxx)(object)System.Linq.Enumerable.Single<__x__x_xx_x_xx__xxxxxx__>((System.Collections.Generic.IEnumerable<__x__x_xx_x_xx__xxxxxx__>)__x__x_xx_x_xx__xxxxxx__._xxxxxx_xx_x_x__xxx_x_(), new System.Func<__x__x_xx_x_xx__xxxxxx__, bool>((__x__x_xx_x_xx__xxxxxx__ window) => {
            return (object)window is ___x___x_xxx__xx__xxxxx;
        })))._x_x_xxx_xx___x___xx_x.ToString());
    }
}

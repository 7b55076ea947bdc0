/*
 * Copies the string form of a property of the open window of one specific type to the clipboard,
 * and is enabled only while at least one such window exists.
 */
using System.Linq;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Brain.CopyId")]
public class CopyIdContextAction : _x_x_x__xx__xxx___x_xx__
{
	public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx ___xxx_x_xx_x__x_xxx_xx_)
	{
		return _x__xx_xxx___x____xx__._xx____xx_x_x__().Any((_x__xx_xxx___x____xx__ window) => window is _x___x__x____x____);
	}

    protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx _xx____x_x___xx________x)
    {
		// Single expects exactly one matching window and throws if there are none or several.
		Clipboard.SetText(((_x___x__x____x____)_x__xx_xxx___x____xx__._xx____xx_x_x__().Single((_x__xx_xxx___x____xx__ window) => window is _x___x__x____x____))._xx__x_xx__x___xx______.ToString());
    }
}

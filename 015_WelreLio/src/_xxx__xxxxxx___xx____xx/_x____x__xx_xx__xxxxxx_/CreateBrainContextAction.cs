/*
 * Asks the user for a path with a dialog, creates a brain there, opens it in whichever host is
 * available, and may then show a randomly chosen tip. The dialog callback writes into a local
 * variable, so the code after the dialog call reads whatever path was chosen. A null or whitespace
 * path skips everything else.
 */
using System;
using Xwt;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;
using WelreLio._xxx__x_xx____xxx_xxxx;
using WelreLio._xxx_x_xx_x__x_xxx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Brain.CreateBrain")]
public class CreateBrainContextAction : _x_x_x__xx__xxx___x_xx__
{
	private __x_x_x____x__x__x_____x _createDialog;

	public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx ___xxx_x_xx_x__x_xxx_xx_)
	{
		// Disabled while note generation is running or waiting for confirmation; otherwise the
		// application flag decides.
		if (_x_xxxxxxxxx_xxx_x_xx_x.IsNoteGenerationInProgress || _x_xxxxxxxxx_xxx_x_xx_x.IsNoteGenerationPendingConfirmation)
		{
			return false;
		}
		return __x__x_xx__x_x_xx___x_x._x__x_xxx_x_xxxxx_xxx___;
	}

    protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx _xx____x_x___xx________x)
    {
		string selectedPath = null;
		_createDialog = new __x_x_x____x__x__x_____x(delegate(string path)
		{
			selectedPath = path;
		});
		_createDialog._x__x_____x_x_xx_xxxx__x(______xxxxx_xx__xxxx___x);
		// With no usable path, neither creation nor the tip step runs.
		if (!string.IsNullOrWhiteSpace(selectedPath))
		{
			WelreLio._xxxx__xxx_x___x__xx_xx.__xxx_x___x___xxx______ brain = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x_x____xx___xx_x__xxx__(__x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_, selectedPath);
			if (brain != null)
			{
				// Opening tries the host object first, then the base-class window object (with
				// true), then the static fallback. A null brain skips opening, but the tip step
				// still runs.
				if (______x_xxx____xx__xx_xx.__xx__xx__x_x_xx__xxx___ != null)
				{
					______x_xxx____xx__xx_xx.__xx__xx__x_x_xx__xxx___.____x_x____xxxx__xxx_xx(brain);
				}
				else if (______xxxxx_xx__xxxx___x != null)
				{
					______xxxxx_xx__xxxx___x._x_x____xxx_x__xxx_x(brain, true);
				}
				else
				{
					______x_xxx____xx__xx_xx._____x_xx__xxxxxxx__x__x(brain, null, null);
				}
			}
			_x_x_x_x_xx____x___x_x__[] tips = _x_x_x_x_xx____x___x_x__.__x__xx_xx___xxx_x____(null);
			if (tips.Length != 0)
			{
				// Next returns a value in [0, Length). For example, with 3 tips the index is 0, 1
				// or 2.
				_x_x_x_x_xx____x___x_x__ tip = tips[new Random().Next(tips.Length)];
				tip._xx____xxx_xx__xx_xx__xx();
				// The chosen tip's method always runs. The extra window is built, shown and given
				// its follow-up call only when there are at least two tips.
				if (tips.Length > 1)
				{
					__x__x_xx__x_x_xx___x_x.___xx____x_x__xx____xx = new ____xxxxxx_xxxx_x___xx_x(__x___xx___xxxx_x_xxx__, ____xxxxxx_xxxx_x___xx_x._x_x__xx_____________x_._xx_xx____xx_x___x_x_x_, tip);
					__x__x_xx__x_x_xx___x_x.___xx____x_x__xx____xx.__x_x_x_x__x_x_xx_x____x(______xxxxx_xx__xxxx___x);
					__x__x_xx__x_x_xx___x_x.___xx____x_x__xx____xx._x__x_x____x___x_xx_xxxx();
				}
			}
		}
    }
}

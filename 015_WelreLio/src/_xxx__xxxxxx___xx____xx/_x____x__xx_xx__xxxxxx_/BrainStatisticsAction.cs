/*
 * Keeps at most one window per brain, keyed by the brain's identifier. A repeat invocation for a
 * brain that is already open shows the stored window again instead of building a new one.
 * Otherwise a freshly resolved data object is initialized for the brain and wrapped in a new
 * window. That window's Closed handler removes the dictionary entry and passes false to a method
 * on that data object.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Brain.Statistics")]
public class BrainStatisticsAction : __xx___x___xx______xx___
{
    /// <summary>
    /// Keys are brain identifiers. Entries are added when a window is built and removed in that
    /// window's Closed handler, so the keys match the windows currently open.
    /// </summary>
    private readonly Dictionary<Guid, _x___x__x____x____> _openWindows = new Dictionary<Guid, _x___x__x____x____>();

    protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx _xx____x_x___xx________x)
    {
		WelreLio._xxxx__xxx_x___x__xx_xx.__xxx_x___x___xxx______ brain = _x________x_____x____x_;
		// Reuse path: calling Show on the stored window avoids a second window and a second data
		// object for the same brain.
		if (_openWindows.ContainsKey(brain._x__x___x___x____xxxx___))
		{
			((WindowFrame)_openWindows[brain._x__x___x___x____xxxx___]).Show();
			return;
		}
		WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx brainData = __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx>();
		brainData._xxx_xx_xxxx_x_x_xx__xx(brain, (string)null, false);
		_x___x__x____x____ window = new _x___x__x____x____(brainData);
		// The window is registered before it is shown, so the key exists for the window's whole
		// lifetime.
		_openWindows.Add(brain._x__x___x___x____xxxx___, window);
		((WindowFrame)window).Closed += delegate
		{
			// Removing the key lets the next invocation for this brain build a new window and data
			// object.
			_openWindows.Remove(brain._x__x___x___x____xxxx___);
			brainData._x__x____xx_xx_____(false);
		};
		window.__x_x_x_x__x_x_xx_x____x(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_);
    }

	public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx ___xxx_x_xx_x__x_xxx_xx_)
	{
		// Enabled only when the inherited flag is true and the brain's boolean property is false.
		return __xx____x_xx_x_x_x___x__ && !_x________x_____x____x_.___xx__x__x_x_x_xx___xx_;
	}

	public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx __xx_xxx_x_xx_x_x___x__x)
	{
		return __xx____x_xx_x_x_x___x__;
	}
}

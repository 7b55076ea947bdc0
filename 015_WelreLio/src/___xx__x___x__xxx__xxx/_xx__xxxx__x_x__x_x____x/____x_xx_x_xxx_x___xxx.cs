/*
 * Asks for a brain name, creates the brain and hands it to whichever opener is available, then may
 * show a startup tip. The name dialog's callback is the only thing that sets brainName, and the
 * name is read after the show call returns. Tips are shown only after a non-blank name was
 * entered.
 */
using System;
using System.Text.Json;
using OpenAI;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
	[___x_________xxxx______x("Brain.CreateBrain")]
	public class ____x_xx_x_xxx_x___xxx : _x___xx_x_xx__xxx___xx_x
	{
		__xxx__xxxx_xxx__x____x_ _nameDialog;

		/// <summary>
		/// Unlike the guided variant, this one needs only the flag once note generation is idle; it
		/// does not require a main window reference.
		/// </summary>
		public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
		{
			if (__x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationInProgress ||
				__x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationPendingConfirmation)
				return false;
			return _xx_____xx_xxxx_xx__xxx_._x__xx__xx__xx_x___xxxxx;
		}

		protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx _x___x_x__xx__xx_____xx_)
		{
			var brainName = (string?)null;
			_nameDialog = new __xxx__xxxx_xxx__x____x_(name => { brainName = name; });
			_nameDialog.____xx_______xxx_xxx_xx_(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx);
			if (string.IsNullOrWhiteSpace(brainName))
				return;
			var brain = _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._xxx_x_x_x_xx__x_x____(_xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__, brainName);
			if (brain != null)
			{
				// The opener is picked in order: the handler object, then the main window
				// reference with true, then the fallback method.
				if (_x_xxx____x_x_x_xxxx_xxx._xxxx_x__x__x__x____xx_ != null)
					_x_xxx____x_x_x_xxxx_xxx._xxxx_x__x__x__x____xx_._x____x_xx_x_xx_x__x_xx.Invoke(brain);
				else if (_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx != null)
					_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx._xxxxxx____xxxxx__xx_x__(brain, true);
				else
					_x_xxx____x_x_x_xxxx_xxx._xx_x_x__xxxxx_xxxxxxxx(brain);
			}
			// The tips are looked up even when creation returned null, as long as a name was
			// entered.
			var tips = ___xx_xxx_x__xx_xx__xx_._x_xx_x__xxx_x___x___x_x(null);
			if (tips.Length <= 0)
				return;
			// Random.Next(n) returns 0 to n-1, so any tip can be picked; with three tips the index
			// is 0, 1 or 2.
			var tip = tips[new Random().Next(tips.Length)];
			tip.____x___xx_x_xx_x_xxxx_x();

			// A single tip is only applied; an extra display object is created and shown only when
			// there are at least two tips.
			if (tips.Length <= 1)
				return;
			_xx_____xx_xxxx_xx__xxx_.___x_xx_____x_xx_x__x = new _xxxxxx_xx____x__x_xx___(_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x, _xxxxxx_xx____x__x_xx___.__x____xx_x_______xxx_x._____xx_x_x_xx_xx___, tip);
			_xx_____xx_xxxx_xx__xxx_.___x_xx_____x_xx_x__x.__xxx_xx___x_x___x_x_x_x(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx);
			_xx_____xx_xxxx_xx__xxx_.___x_xx_____x_xx_x__x._xxxxxxx_xxx_x_xx___xx();
		}
	}
}

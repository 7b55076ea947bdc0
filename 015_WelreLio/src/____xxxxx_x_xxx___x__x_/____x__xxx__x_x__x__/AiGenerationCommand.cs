/*
 * Defines the context command "Brain.AiGeneration", which opens a settings dialog. Its
 * availability check first scans the items from __x_x_xx_x_xx_x__xxxx_x_ and refuses if any item
 * is a _x_xxxxx_x____xx_xx_x_. It then requires two static flags before it returns a third.
 * Execution either builds a new settings object or reuses the stored one. Both paths take their
 * source fields from the brain data of _x__xxxxx_xxx__xx__. The settings then go to a dialog
 * placed at the centre of the screen bounds.
 */
using System.Diagnostics.CodeAnalysis;
using Brain.XwtUI;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.____xxxxxx_x_x__xxx_x_;
using WelreLio.__x_____x_x__xx_x_x___.Model;
using WelreLio.____x__xxx__x_x__x__xx_;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[ExportCtxCommand("Brain.AiGeneration")]
	public class AiGenerationCommand : _xx__x____xx____xxxxxx
	{
		[SuppressMessage( "Roslynator", "RCS1163:Unused parameter", Justification = "Requirement of design by contract pattern" )]
		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			// One matching item is enough to disable the command, whatever the flags below say.
			foreach (_xxx___x_x____x___xxx_ item in _x___xx__xx_xx____x___x.__x_x_xx_x_xx_x__xxxx_x_())
			{
				if (item is _x_xxxxx_x____xx_xx_x_)
				{
					return false;
				}
			}
			// Both flags must be true. The result then comes from
			// ___x__x___xxx__xxxx_____._xx_x__x___xxxx_x___x___, so it can still be false.
			if (_xx__x____xx____xxxxxx._x____x____x_x_x__xx_x__ && (___x__x___xxx__xxxx_____.___x_x___xxxxxxxx__x_xx_))
			{
				return ___x__x___xxx__xxxx_____._xx_x__x___xxxx_x___x___;
			}
			return false;
		}

		protected override void ____x________xxxx__x__xx( _xxxx_xx_xx_xx___x_x context )
		{
			__x_xxxxx____xxxx_x_xx_._xxx__x_x_xxx_xxx_x__ settings;
			// Both fields are read through an explicit cast of _x__xxxxx_xxx__xx__. The cast
			// throws InvalidCastException if that object is not a _xxx_xxxxxxxx____xx___x.
			if (___x__x___xxx__xxxx_____._x_xxxx_xxxx__x_xxxxx___ == null)
			{
				settings = new __x_xxxxx____xxxx_x_xx_._xxx__x_x_xxx_xxx_x__
				{
					__xxx__xxx_xx___x____ = ((_xxx_xxxxxxxx____xx___x) _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__)._x_x_x_xx_xx_____xxx_xxx.__xxxx_xx_xxxx__xx__x_,
					_xx_x_xx____x_x_xxxx___ = ((_xxx_xxxxxxxx____xx___x) _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__)._x_x_x_xx_xx_____xxx_xxx
				};
			}
			else
			{
				// The stored object is changed in place, so the dialog and
				// ___x__x___xxx__xxxx_____ share one instance.
				settings = ___x__x___xxx__xxxx_____._x_xxxx_xxxx__x_xxxxx___;
				settings.__xxx__xxx_xx___x____ = ((_xxx_xxxxxxxx____xx___x) _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__)._x_x_x_xx_xx_____xxx_xxx.__xxxx_xx_xxxx__xx__x_;
				settings._xx_x_xx____x_x_xxxx___ = ((_xxx_xxxxxxxx____xx___x) _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__)._x_x_x_xx_xx_____xxx_xxx;
				// These two fields are reset so that values left from an earlier run are not
				// passed on. A new object never has them set.
				settings._xx__xx______xx__x_xx__ = null;
				settings.____x_x___x__x_xx___xx = false;
			}
			__xxx____x_xxx__x_x_x__x dialog = new __xxx____x_xxx__x_x_x__x(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x.Screen, _xx__x____xx____xxxxxx._x________xx_x__xxxx_xxx.__x___xx_xxx___x_xx__xx, _xx__x____xx____xxxxxx._x__x_xx__x_____x_x_xxx, _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__, settings);
			Point center = _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_.___x__xxx_____x____x___.ScreenBounds.Center;
			// Taking half the dialog size off the centre puts the dialog's middle on that centre.
			// For example, a centre of (960, 540) and a 400×300 dialog give a location of (760,
			// 390).
			Point location = new Point(center.X - dialog.Width / 2, center.Y - dialog.Height / 2);
			dialog.___x__xx___x_______x_xxx(location);
			dialog._xx_xxx_xx__x_xxxxxxx_x(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x.Screen);
			dialog.Show();
		}
	}
}

/*
 * Media commands share a base that reaches the player and its view through a null-conditional
 * chain on one shared provider. The base treats a command as available only when the view exists
 * and a view string is non-empty. The base execute hook forwards to ExecuteMediaCommand.
 * Subclasses implement it as play/pause, a seek of minus or plus 10.0, or an open call.
 */
using Newtonsoft.Json.Linq;


using WelreLio.Date;
using WelreLio.Sys;
using WelreLio.Data;



using WelreLio.Data.Items;
using WelreLio.Client;


using WelreLio._x__x_xx__xx_xxx___._x_x_xxx__xxxxxxx_xx_xx_xxx__xx__x.__x_x_xx___x_x_xx___x_;



using WelreLio.Media;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_ {
	public abstract class MediaCommand : _x_x_xxxxx___x___x__xxxx {
		/// <summary>
		/// MediaPlayer is null if any link in the chain is null.
		/// </summary>
		protected IMediaPlayer MediaPlayer => _x_x_x__xx__xxx___x_xx__.______xxxxx_xx__xxxx___x?.___x_xxxxx__xx_________x?.____x___x___x__?._x_xx____x_xxx______x___?._x__xxxxx__x_xxxxxxxx_x_;

		protected __x____xxx__x_x_x__xxx MediaView => _x_x_x__xx__xxx___x_xx__.______xxxxx_xx__xxxx___x?.___x_xxxxx__xx_________x?.____x___x___x__?._x_xx____x_xxx______x___;

		/// <summary>
		/// Returns false when the view is missing or its string member is null or empty.
		/// </summary>
		public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context) {
			if (MediaView != null) {
				return !string.IsNullOrEmpty(MediaView.__xx_x__x___x__x_x__xx_);
			}
			return false;
		}

		protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx context) {
			ExecuteMediaCommand(context);
		}

		protected abstract void ExecuteMediaCommand(_x_xxxx_xxxx_xx_xxxx__xx context);
	}
	[__xxx_xx_x__x______x_("Media.PlayPause")]
	public class PlayPauseMediaCommand : MediaCommand {
		protected override void ExecuteMediaCommand(_x_xxxx_xxxx_xx_xxxx__xx context) {
			MediaPlayer.____xxx_xxx___x_x_xx__xx();
		}
	}
	[__xxx_xx_x__x______x_("Media.Back10Seconds")]
	public class BackTenSecondsMediaCommand : MediaCommand {
		protected override void ExecuteMediaCommand(_x_xxxx_xxxx_xx_xxxx__xx context) {
			// Passes -10.0; the forward command passes 10.0 to the same method.
			MediaPlayer.__xx_xx___x__xx_x_x_xxx_(-10.0);
		}
	}
	[__xxx_xx_x__x______x_("Media.Forward10Seconds")]
	public class ForwardTenSecondsMediaCommand : MediaCommand {
		protected override void ExecuteMediaCommand(_x_xxxx_xxxx_xx_xxxx__xx context) {
			MediaPlayer.__xx_xx___x__xx_x_x_xxx_(10.0);
		}
	}
	[__xxx_xx_x__x______x_("Media.Open")]
	public class OpenMediaCommand : MediaCommand {
		protected override void ExecuteMediaCommand(_x_xxxx_xxxx_xx_xxxx__xx context) {
			MediaPlayer.___x__xx____x__xxxxx__();
			// After the player call, resolves a command instance by type and runs it with the same
			// context.
			_x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<__x_xxxxxx___x_________x>()._xxxx__x__xx_xxxx(context);
		}
	}
}

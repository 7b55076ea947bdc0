/*
 * Lets the user pick one image file and hand its path on as an icon for the selected element. The
 * command is offered only when the selected object's Kind is Area, BackgroundArea or
 * ForegroundArea, and it runs only when a further static flag on the base class is also set.
 * Running it opens a single-select file dialog with one of two filters. It then sends the chosen
 * path either to the static object `___xxx_xx_xxx_xx_xxx_xx_`, when that object exists, or to a
 * call that takes the selected element's Id. While the dialog is open, the
 * `_xx_xx__x_xx_xxxx____xx_` flag on that static object is held true.
 */
using Xwt;
using WelreLio;
using WelreLio.Api.V1.Json;
using WelreLio.Api.V1.Sharp;
using WelreLio.Ng;
using WelreLio.Ng.Attributes;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.Ng.Constants;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Icon.ChooseIconFile")]
    public class ChooseIconFileCommand : _xxxxxxx_x__xxxx___xx
    {
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            return ___x__x_xxx_x_x_xx_x_(context)&&_xxxxxxx_x__xxxx___xx.______x_x_xxxxxx______xx;
        }
		public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // The casts run only after `____xx__xxx_xxx_x______` is true, because `&&`
            // short-circuits.
            return _xxxxxxx_x__xxxx___xx.____xx__xxx_xxx_x______&&(((__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x).Kind==__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Area||((__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x).Kind==__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.BackgroundArea||((__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x).Kind==__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.ForegroundArea);
        }
        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
			// This flag is set true before the dialog opens and set false after it closes, whether
			// or not the user confirmed.
			if(_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_!=null)_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_._xx_xx__x_xx_xxxx____xx_ = true;
			var dialog = new OpenFileDialog(_x___xx__x_____x__xxxxxx.GetText(Unscramble("DnoysD\u0004x[P(c\u0007>\u000E\u000C\u0013\u00037\u00E6\u00E3\u00FD\u00DC\u00C8\u00C4\u00CA", ""), 0, false));
            Xwt.FileDialogFilter filter;
            // Each branch builds one filter with a label and four patterns; the static flag
            // `___xxxx__xxx_xx_xxxxx_x` picks which one.
            if( _____x_xxxx__xxxxx__x__x.___xxxx__xxx_xx_xxxxx_x )
            {
				filter = new Xwt.FileDialogFilter(Unscramble("", "R2\u00DE\u0005d`\u00B2k2S"), new [] {Unscramble("AB^", ""), Unscramble("\u00D2\u00CF\u00A3\u00AA", "\u00A4\u00A8g\u0004T\u00DBv\u00E8J\u00DA\u0087\u0002'"), Unscramble("\u00F3\u00E4\u00F6", ""), Unscramble("\u00F6\u00F1\u00F9", "\u00F4\u008F<\u00D0$j\u00DA\u00A3")});
			} else {
				filter = new Xwt.FileDialogFilter(Unscramble("\u00DC\u00F1\u00C2\u00CD\u00D4\u00CB", ""), new [] {Unscramble("ne8)\u0007", "K\u001C\u00FC\u00DFr\u00A6]"), Unscramble("':qRLW", "e\u00CB\u0005\u00D6k9;\u0083$\u00D3"), Unscramble("", "\u00A3d\u00998m\u00CA\u0092"), Unscramble("\u00DF\u00D2cbt", "\u00A7\u00D0,Q\u00B8F\u00B74\u00B6\u00DC\u009F\u00E3\u00D3\u009C")});
			}
            dialog.Filters.Add(filter);
            dialog.ActiveFilter = filter;
            // With multiselect off, FileName holds exactly one path after a confirmed Run.
            dialog.Multiselect = false;
			if( dialog.Run() )
            {
				var fileName = dialog.FileName;
                // When the static object is present it takes the path, and the selected element's
                // Id is not used.
                if(_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_!=null)_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_.______xx____x__xxx_x_x__(fileName);
                else _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x_x_xxxx_xx__x_xx__xx(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x.Id, fileName);
            }
			if(_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_!=null)_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_._xx_xx__x_xx_xxxx____xx_ = false;
        }
		static string Unscramble(string text, string key)
		{char seed = (char)(key[0]+key[1]+key[2]+key[3]);char[] chars =text.ToCharArray();for(int i=0;i<chars.Length;i++){chars[i]=(char)(chars[i]^(seed+i*7)%255);}return new string(chars);}
    }
}

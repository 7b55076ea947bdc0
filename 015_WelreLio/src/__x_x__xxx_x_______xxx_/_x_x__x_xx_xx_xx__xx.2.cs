/*
 * A partial class that gates startup on a language check, prints a framed title, and fetches
 * per-server user info. IsLanguageSupported passes a title, a message naming the current language
 * and two option strings to a helper, and accepts only when the result equals the first option.
 * Start runs that check first, then some setup, then writes the title block and exits the Xwt
 * application. GetCommercialUserInfo and UpdateEntitlement build the same request chain from a
 * server member and read request.Item only when the success check passes. Failures in either are
 * logged with the server member and the exception text.
 */
using System;
using System.Text;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class _x_x__x_xx_xx_xx__xx
	{
		public static bool IsLanguageSupported()
		{
			// The language check runs only when this call returns true; otherwise the method
			// returns true without asking anything.
			if (__x_xx____xxxx__xx__x__._xx___xx_x_xx_xx____x_())
			{
				string expected = Translator.GetText(_xxxx_x___xx__xxxxx__xx("", "\u000C²ª;ç{«<·º\u00AD®$øº|RgD"), 0, false);
				var language = __x_xx____xxxx__xx__x__.__xxxxxxxxx_x_xx_x_xx_x();
				// The first option string is kept in expected so the helper's answer can be
				// compared with it; any other result, including the second option, counts as
				// rejection.
				if (_x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
					Translator.GetText(_xxxx_x___xx__xxxxx__xx("ÊüýÏÅÖ\u0096ï´¢·¾\u0091\u009A¼\u009E\u0098cjazPM\u001EcW1 6", "ßÄðø\u0003yÚ\u0093]"), 0, false),
					string.Format(Translator.GetText(_xxxx_x___xx__xxxxx__xx("9íêþöÇ\u0089þÇÓ\u00A0¯¢«\u0093\u008F\u008B\u0091\u009Cvkc|1v_[V2=", "=\u00165ô@\u0089"), 0, false), language),
					new string[] { expected, Translator.GetText(_xxxx_x___xx__xxxxx__xx("(\u0004\u000C\u000BéãºØÃÇÓÒÒ", ""), 0, false) }) != expected)
				{
					return false;
				}
			}
			return true;
		}

		public static bool Start(bool firstFlag, bool hideBuildSuffix, bool thirdFlag, bool fourthFlag = true, bool fifthFlag = false)
		{
			// The null-conditional call is skipped entirely when that member is null.
			_x_x____x__xx___xxx_xxxx?._x__x__xx_x__xx_x_x___();
			// The check runs before any setup, so a rejected language leaves the setup and title
			// steps undone.
			if (!IsLanguageSupported())
			{
				return false;
			}
			_x_xxx_x___xx_____xx_xx.____x_x_xx_x_x__x_xx___x();
			__xx____xxxx_xxx_xx_x__(firstFlag, hideBuildSuffix, thirdFlag, fourthFlag, fifthFlag);
			// When hideBuildSuffix is true the suffix is empty and the title carries only the
			// prefix, version and trailing text.
			string suffix = hideBuildSuffix ? "" : _xxxx_x___xx__xxxxx__xx("åª²¹\u0084\u008CÏ\u0097\u0093%iahNZ\u0003\u0016U%/r-\u000FG\u000C\u0010\\àæþëúÂ\u008DÕÕ¦", "<B$#»÷=");
			// The entry assembly version goes through string.Format, so a null version adds
			// nothing to the title.
			string title = _xxxx_x___xx__xxxxx__xx("`S'\u000B\"67\u000BL[\u000C", "\nÂº¬\nN÷\\") + string.Format("{0}", System.Reflection.Assembly.GetEntryAssembly().GetName().Version) + _xxxx_x___xx__xxxxx__xx("`", "Ít6Ð94r") + suffix + _xxxx_x___xx__xxxxx__xx("¤üóê\u0080ÔÛÖß¦¹¢¾ª\u008A\u0081\u008DÛ`f~kzB\u0003", "íÑ\u001B©\u0098$ÁÚö}\u0018");
			var titleLength = title.Length;
			var border = new StringBuilder();
			// The border gets one copy of the decoded string for each title character, so a
			// 30-character title gives 30 copies.
			for (var i = 0; i < titleLength; i++)
			{
				border.Append(_xxxx_x___xx__xxxxx__xx("*", "©\u0087éí°ª¢°ö\u00A0\u0091Ç"));
			}
			// The title and the border are joined with decoded separators and passed with an empty
			// argument array.
			_xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xxxx_x___xx__xxxxx__xx("ê", "·+»BÁrY]6U") + title + _xxxx_x___xx__xxxxx__xx("\u007F", "s¡\u0099ÆC\u009A") + border.ToString() + _xxxx_x___xx__xxxxx__xx("¼·Î", "rRT\u009D.÷5Ì¥¿|2"), Array.Empty<object>()));
			// Start calls Exit after writing the title block and then returns true.
			Xwt.Application.Exit();
			return true;
		}

		/// <summary>
		/// The setter is private, so only this class can change the value.
		/// </summary>
		public static bool IsConnected { get; private set; }

		/// <summary>
		/// Returns Unknow both for a null server and when no user info could be read.
		/// </summary>
		public static _x____x_____xxxx_xxx_xx_ GetAccountType(___xx________xx_xxxx__x server)
		{
			if (server != null)
			{
				var currentCommercialUserInfo = GetCommercialUserInfo(server);
				if (currentCommercialUserInfo != null)
				{
					return currentCommercialUserInfo.AccountType;
				}
			}
			return _x____x_____xxxx_xxx_xx_.Unknow;
		}

		/// <summary>
		/// A null server skips the request and returns null. A failed success check also returns
		/// null, and an exception is logged before returning null.
		/// </summary>
		static ______x_xxx__xx_x_x___._x_xx___x_xxxxx__x___xx GetCommercialUserInfo(___xx________xx_xxxx__x server)
		{
			if (server != null)
				try
				{
					var request = __xx____x__x_xxx_x_x_xxx._x_x__xxx_xxx_xxx_xxxx_x(server.____x_xxx_xx__xxx__xxx_)._x_______xx__xx_x_xxx__x(_x__xx____xxxx_x____.__x__x_xxxx__x_x_x_xxxxx);
					// The request is cast to its generic interface so the success check can run
					// before Item is read.
					if (((__x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<______x_xxx__xx_x_x___._x_xx___x_xxxxx__x___xx>>)request)._x_x___xxxxx__xxxx___x__())
					{
						return request.Item;
					}
				}
				catch (Exception ex)
				{
					_xx__xxx___x_xxx_x__xx_x._xx_x___xx_xxxx_xx_x__x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xxxx_x___xx__xxxxx__xx("ÌèôûÕØÚÕ¯è¬·¨\u0083\u0083\u0086Ùv`fzx\u0004_@@)))u(\u000CJ\u0004\u0008\u001Bçùñ»ÃÊÓØË«¸ó³\u008F\u008E\u0080Ö\u009Bj~3oRM]\u0016t\0k", "Ì3HA.@.>ærZ") + string.Format("{0}", server.____x_xxx_xx__xxx__xxx_) + _xxxx_x___xx__xxxxx__xx("õö", "\u008EÑ.A") + string.Format("{0}", ex), Array.Empty<object>()));
				}
			return null;
		}

		/// <summary>
		/// Unlike GetCommercialUserInfo, there is no null check on server here.
		/// </summary>
		public static void UpdateEntitlement(___xx________xx_xxxx__x server, bool force = false)
		{
			try
			{
				var request = __xx____x__x_xxx_x_x_xxx._x_x__xxx_xxx_xxx_xxxx_x(server.____x_xxx_xx__xxx__xxx_)._x_______xx__xx_x_xxx__x(_x__xx____xxxx_x____.__x__x_xxxx__x_x_x_xxxxx);
				if (((__x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<______x_xxx__xx_x_x___._x_xx___x_xxxxx__x___xx>>)request)._x_x___xxxxx__xxxx___x__())
				{
					// On success the item, another server member and the force flag are handed on
					// together.
					__x_xxxxxx___xx_x_x_x__._xxxxxxxxx__x__x_xx_x___(request.Item, server._x____x__xxx_____xx__, force);
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so callers get no sign that the update
				// failed.
				_xx__xxx___x_xxx_x__xx_x._xx_x___xx_xxxx_xx_x__x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xxxx_x___xx__xxxxx__xx(@"巹㯤⨵䉣㕾⣗⡖⿔❉☀◁ⱃⱊⱊⰈ⾋ⶴⷯⅪ⎑⚏ↄⰜ⫭⭼┽Ⓞ┽ⷄ⭩⫒⩆⫽╽ⅳ␇⺜⫷▊⣐⶟⥕ㄎ⢔Ⓢ⣵ⱁ₦∘⤇⥔⡎㍰㊗㚺㏹㉗ℼ⮇┤⟾⟼⡃ⳣ╰⩓⤟ⳃ⩹Ấ", "侤j") + string.Format("{0}", server.____x_xxx_xx__xxx__xxx_) + _xxxx_x___xx__xxxxx__xx("áÂ", "") + string.Format("{0}", ex), Array.Empty<object>()));
			}
		}
	}
}

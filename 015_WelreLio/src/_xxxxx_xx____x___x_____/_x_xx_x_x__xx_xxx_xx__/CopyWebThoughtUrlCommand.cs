/*
 * Command that asks the container's service for a Web-kind value for the selected item. When one
 * comes back it copies it to the clipboard, and in every case it reports the result in a WebLink
 * notice. It is enabled only when the flag holds and the container's storage kind is Mind or
 * AzureSQL, while the other check uses the flag alone.
 */
using CalsaVia.ManagedCode;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxx__xx__x___xxxxx__;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
	[______xx_x_xxxxx_x_x_x_("Edit.CopyWebThoughtURL")]
	public class CopyWebThoughtUrlCommand : __xx____xx_x_xxxx__xx__x
	{
		public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			// Short-circuit && means the cast runs only when the flag is true; a container of
			// another type then throws InvalidCastException.
			return __xx____xx_x_xxxx__xx__x._x__x____xx__xxxxxx__x_ &&
				(((___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx).Brain._x____x_xxx_xxx_x_xxxx_x == ___xxx_xxx__x_xxx_xxx__x.Mind ||
				((___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx).Brain._x____x_xxx_xxx_x_xxxx_x == ___xxx_xxx__x_xxx_xxx__x.AzureSQL);
		}

		public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			return __xx____xx_x_xxxx__xx__x._x__x____xx__xxxxxx__x_;
		}

		/// <summary>
		/// async void: callers cannot await or observe completion, so errors are handled only by
		/// this method's own catch, including those raised after the await.
		/// </summary>
		protected override async void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			try
			{
				var thoughtItem = (__x___x_x_xxx_x_xx_x)__xx____xx_x_xxxx__xx__x._x__xx_xxx_xx_x______xxx;
				var brain = (___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx;
				var result =
					await brain.Brain.______x____xx_xxxx__x_x_.___xx_xx_x__xx_x___x___(brain.BrainId,
						thoughtItem.Id, _x___xxx_x_xxx_xx__x__x.Web);

				string text;
				// A null Item means nothing was returned. The clipboard keeps its old contents and
				// a different message is shown.
				if (result.Item != null)
				{
					global::Xwt.Clipboard.SetText(result.Item);
					text = _x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "]Ræ=×O"), new string[] { thoughtItem.Name });
				}
				else
				{
					text = _x___x_xx____xxx_x_xxx__.GetText(DecodeString("$\u0015\u0004\räëö´äÌÆÂ\u0093\u0087¤¢\u00A0·\u0082\u008C¡\u0094k~uqTr|yz\"#=", ""), 0, false);
				}

				var message = Notice.___x__x_x__x__xxx_x__x_x(
					text,
					brain.BrainId,
					brain.Brain.UserId,
					Notice.NoticeKind.WebLink,
					NoticeOptions.None);

				_x_xxx____x___x__x_____x.Dialogs.ShowNotification(message);
			}
			catch (global::System.Exception e)
			{
				_x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(_x___x_xx____xxx_x_xxx__.GetText(DecodeString("¼\u009Dstory\roUQKh\u000E;+\u001B=\u0018\u0018\u000BâäçßÓÚÀÄ", ""), 0, false), e.Message);
			}
		}

		/// <summary>
		/// Same XOR scheme as the other commands; the key needs at least four chars.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}

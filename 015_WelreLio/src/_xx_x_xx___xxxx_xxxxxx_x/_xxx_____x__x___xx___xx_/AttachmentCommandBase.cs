/*
 * Shared base for the attachment commands. It provides a default availability check tied to one
 * static flag and a HasAttachments query on the current attachment source. It also provides
 * NormalizeUrl, which may add up to two decoded prefixes to a URL, and a static logger whose name
 * is produced by the same XOR decoder the subclasses each repeat.
 */
using Xwt;
using WelreLio;
using WelreLio.___x_____xx_x_x_xx__x_.___xxx____x_xx_xx__x___;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.__xx__x___xx____xx_xx____.______xxxx_x______xxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	public abstract class AttachmentCommandBase : _xxxxxxx_x_____x_x__xxxx
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			return _xx_xxxx_xxxxxxxx__xxx_.__x_x____xxxx_x_xx_xx___;
		}

		protected bool HasAttachments
		{
			get
			{
				// Looks up the current source by its Id and another of its properties, with two
				// false flags, and reports true only if the returned item list has at least one
				// entry.
				return _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxx_xxx___xx_x_x_x_x__(_xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___.Id, _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___.______x_x__x_xx__xxx_xx_, false, false).Item.Count > 0;
			}
		}


		/// <summary>
		/// Runs two checks in order, and each may prepend a decoded prefix. The second check sees
		/// the URL as the first step left it, so both prefixes can be added, with the second placed
		/// in front of the first. LinkToUrlCommand runs the second check again on the result to
		/// decide whether to reject it.
		/// </summary>
		public static string NormalizeUrl(string url)
		{
			if (WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__xxx_xxx_x_x___xxx__xxx(url))
			{
				url = DecodeString("Ô¡®¢¡³Ù", "\u001Aé!\u0094õ¡") + url;
			}
			if (!WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x._____x__xx_x_xx_x___xxx_(url, false))
			{
				url = DecodeString("W29$aMF", "ç&æJc %") + url;
			}
			return url;
		}

		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] arr = value.ToCharArray();
			for (int i = 0; i < arr.Length; i++)
			{
				arr[i] = (char)(arr[i] ^ ((c + i * 7) % 255));
			}
			return new string(arr);
		}

		/// <summary>
		/// This static readonly field is set when the type is first used, so the decoder runs once
		/// to name the logger that subclasses share.
		/// </summary>
		protected static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(DecodeString("\u00036\0.\u0001\u001Bèæ¡Òø×ÀÆÖ°é\u008Dº±\u008E\u008B\u009F\u009Cs)B|rH~^}G2(&5\u0003\u00051\u0003\näïû÷ÄÆÛõÒ©¦³·\u0084", "\u0095·Í<´"));
	}
}

/*
 * Holds the logger and the URL normalisation shared by attachment commands. NormalizeUrl prepends
 * a fixed prefix to a bare host, then another fixed prefix if the result still fails IsValidUrl.
 */
namespace WelreLio.Desktop.Commands
{
	public abstract partial class AttachmentCommandBase
	{
		protected static readonly WelreLio.Common.Logging.ILogger Logger = WelreLio.Common.Logging.LogManager.GetLogger(DecodeString("\u008F\u008A\u008C²\u0085\u009Foc:_GZ[CQ5b\u00105\u000C\u0005\u000E\u0018\u0019÷¥ÞðÎÌúÚù»¾´ª±\u0087\u0081µ\u008FwkrprCC@x-$=60\u0001", "\t5±ë¾\u0008"));

		/// <summary>
		/// The two checks run in sequence, so a bare host can receive both prefixes if the first
		/// does not make it valid; an input that is not a bare host and is already valid is
		/// returned unchanged.
		/// </summary>
		public static string NormalizeUrl(string url)
		{
			if (WelreLio.Common.UrlHelper.IsBareHost(url))
			{
				url = DecodeString("\u0016ãàüãñ\u009F", "i\u0089{\r\u009A¸ïüT`") + url;
			}

			if (!WelreLio.Common.UrlHelper.IsValidUrl(url, false))
			{
				url = DecodeString("\u0092v}`-1\n", "M÷£\u0012Fë©ÎÒ") + url;
			}

			return url;
		}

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

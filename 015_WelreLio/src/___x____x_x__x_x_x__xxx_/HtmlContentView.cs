/*
 * Shows HTML in a platform web view. The header and footer templates are read once from embedded
 * resources into static fields. SetContent fills placeholders in the header, wraps the body
 * between header and footer, and points the web view at a URL built from the instance id. Each
 * instance registers under an increasing id in a static dictionary, so GetContentStream can serve
 * that instance's html by id, and Dispose removes the entry. Clicked links go to LinkClicked when
 * it is set, otherwise they open externally or load in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using ___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class HtmlContentView : IDisposable
	{
		private static string htmlHeader;

		private static string htmlFooter;

		private static readonly ILogger logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("7\u0002\u0014:\rçäúµæÌÃÜÊª¼ý\u0089\u0088\u0085\u009F\u009A\u0098RiqMSI_FX6", "\u001D¡¾å&QàËu\u0089\u0093Á÷"));

		private static int nextId = 0;

		private static Dictionary<int, HtmlContentView> instances = new Dictionary<int, HtmlContentView>();

		private readonly int id;

		private string html;

		private IAttachmentWebView webView;

		public Action<string> LinkClicked { get; set; }

		public Xwt.Widget View { get; private set; }

		public bool OpenLinksExternally { get; set; } = true;

		public HtmlContentView()
		{
			// Only the first construction loads the templates, and both fields are filled then.
			if (htmlHeader == null)
			{
				Assembly assembly = Assembly.GetAssembly(typeof(HtmlContentView));
				using (Stream stream = assembly.GetManifestResourceStream(DecodeString("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¾\u009D\u0096sftOzDzFZ295%\u000E\u0017\t\u0015\u0013ù¦ûîé", "\\@È\u0011Ì\"ºÚòÎ*4çßí")))
				{
					using (StreamReader streamReader = new StreamReader(stream))
					{
						htmlHeader = streamReader.ReadToEnd();
					}
				}
				using (Stream stream2 = assembly.GetManifestResourceStream(DecodeString("CA1RL NHD@)#t9n}=.7?40@DJD", "rtGDEJTNDN\t\u0016îú\u0002|O<6_Grpt|brE?7Es2}k9p<-qªÃÏ÷¡Ê¼ª")))
				{
					using (StreamReader streamReader2 = new StreamReader(stream2))
					{
						htmlFooter = streamReader2.ReadToEnd();
					}
				}
			}
			webView = _xxxxx_____x_xxxx___x.Platform._x___xx_xx_____xx______(_xx__xxxxxx_xxxx_x____xx.__x_xx_x_xxxx_x__x_x_x__, OnNavigate);
			View = global::Xwt.Toolkit.CurrentEngine.WrapWidget(webView);
			// The id is read before the increment, so ids start at 0 and each instance gets the
			// next one.
			id = nextId;
			nextId++;
			instances.Add(id, this);
		}

		private void OnNavigate(string url)
		{
			// LinkClicked takes precedence, and OpenLinksExternally only matters when no handler
			// is set.
			if (LinkClicked != null)
			{
				LinkClicked(url);
			}
			else if (OpenLinksExternally)
			{
				_x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx(url, true);
			}
			else
			{
				// This assigns the same web view property that SetContent sets, so the link loads
				// inside this view.
				webView.__x____x_x_x_xx___x_x__ = url;
			}
		}

		public void SetContent(string body, int fontSize, int width, int height, bool isDark)
		{
			// The chained replacements insert width, height, a background color chosen by isDark,
			// a second fixed color and the font size.
			string header = htmlHeader.Replace(DecodeString("aLI]QT*6", "\u00AD^ë\"ã<[ùð"), width.ToString()).Replace(DecodeString("jh~BI]U%4", "kº&~õ·£"), height.ToString()).Replace(DecodeString("Ü", "µ\u0011\u0017³í+\u00AD($o¸"), isDark ? _x__xx__xx__xxxx_xx__x_.PanelBackground.ToHexString(false) : _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_.ToHexString(false))
				.Replace(DecodeString("U", "x³\u0091(;Ð"), _x__xx__xx__xxxx_xx__x_._____xx_____x__x__xx_x.ToHexString(false))
				.Replace(DecodeString("I", ">$u\u0018"), fontSize.ToString());
			html = header + body + htmlFooter;
			// The URL ends with the id and the html's hash, so new content for the same view
			// usually produces a different URL.
			webView.__x____x_x_x_xx___x_x__ = DecodeString("{wTB\\[]/p~w;\u001F\u0003\u0015\u0016ëê¿", "ªW+?8Q") + $"{id}" + DecodeString("Æ", "J\u009B\nùº?") + $"{html.GetHashCode()}";
		}

		public void Dispose()
		{
			// After removal, GetContentStream for this id takes the not-found path.
			instances.Remove(id);
		}

		public static Stream GetContentStream(int viewId)
		{
			// An unknown id is logged with the requested id and the current nextId, and a one-byte
			// stream is returned instead of null.
			if (!instances.ContainsKey(viewId))
			{
				logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("X", "L^Z") + $"{viewId}" + DecodeString("ñ¶°\u0092Í\u0095\u008Dbc}y}JH\u001A\u001B\u000F()w6\u0004\u001A\u0016Zãíêø½ÀÂÁÉ¬¨½°¸ÍÊ²\u0097uizpn\u0019\n", "I\u0016¦ËÏ\u000F\u0011_~QD~0þè") + $"{nextId}" + DecodeString("n", "2Js{yu_sß¦³¤¡ÛÆ¬¹¹¸¥")), 90);
				return new MemoryStream(new byte[1]);
			}
			return new MemoryStream(Encoding.UTF8.GetBytes(instances[viewId].html));
		}

		public static string GetUrlScheme(int viewId)
		{
			// viewId is ignored, so every view gets the same scheme.
			return DecodeString("drfQ\u0003[N,$", "ÉmþÙÑÝx\u0004");
		}

		private static string DecodeString(string text, string key)
		{
			// The seed is the sum of the key's first four chars, so the key needs at least four.
			// Each char is then XORed with (seed + 7·i) mod 255.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}

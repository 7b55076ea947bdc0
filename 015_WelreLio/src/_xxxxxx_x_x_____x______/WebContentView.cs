/*
 * Wraps a platform web view showing HTML built from an embedded header template, a caller-supplied
 * body and an embedded footer. Header and footer are read from assembly resources on first
 * construction and shared by all instances. Each instance takes an id from a static counter and is
 * registered in a static table, so GetContentStream can return its page by id; LoadContent builds
 * the page and points the view at an address carrying that id, and Dispose removes the entry.
 */
using System;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______;

public class WebContentView : IDisposable {
		private static string _htmlHeader, _htmlFooter;
		readonly int _id;
		string _html;
		IAttachmentWebView _webView;

		public Action<string> NavigationHandler { get; set; }
		public Widget          View { get; private set; }
		public bool            OpenLinksExternally { get; set; } = true;

		public WebContentView () {
				// Only the first construction reads the resources; later instances reuse the
				// cached text.
				if (_htmlHeader == null) {
						System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(WebContentView));

						using (var stream = assembly.GetManifestResourceStream(Unscramble(
							  "Ì÷ÃïÆÚ«§þ\u0093»\u0096\u0087\u0087\u0095r'C~sU@Vm$*\u0018$<\u0014\u001B\u0017\u000BÐõëóõÛ\u0084ÅÀË", ""
						))) {
								using (var reader = new System.IO.StreamReader(stream)) {
										_htmlHeader = reader.ReadToEnd();
								}
						}

						using (var stream = assembly.GetManifestResourceStream(Unscramble(
							  "", "\nF\u0014eÛ"
						))) {
								using (var reader = new System.IO.StreamReader(stream)) {
										_htmlFooter = reader.ReadToEnd();
								}
						}
				}

				_webView = ___xxxx_x_x_xx__x_____x.
					   Platform
					   .__xx_x____xxxx___xxx_x(
							 __x_x__x__x_xx__xxx_xx_.__xx_x_xxx_x_xxx__xx____,
							 new Action<string>(OnNavigate)
					   );

				View =
						Toolkit.CurrentEngine.WrapWidget(
							_webView, NativeWidgetSizing.External, true
						);
				_id = _nextId++;
				_instances.Add(_id, this);
		}

		private void OnNavigate(string url) {
				// A set NavigationHandler takes every navigation; otherwise the URL opens
				// externally or loads in this view.
				if (NavigationHandler != null) {
						NavigationHandler(url);
						return;
				}

				if (OpenLinksExternally)
						DistribHelpers._x_x_x___x_xxxxx_x__x_x_(url, true);
				else
						_webView._____x___xxx___xxx_ = url;
		}

		/// <summary>
		/// Each character is XORed with the seed plus seven times its index, modulo 255, since the
		/// modulo binds before the XOR; the seed is the sum of the key's first four characters.
		/// </summary>
		private static string Unscramble(string text, string key) {
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
						chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				return new string(chars);
		}

		public void LoadContent(string body, int angle, int firstValue, int secondValue, bool useAlternateColor)
		{
			// Header placeholders are replaced by the two values, a colour picked by
			// useAlternateColor, a second colour and the angle.
			var content = _htmlHeader.Replace(Unscramble("Q\\YM!$:&", "HóB«z(\u0017ìs\u009A"), firstValue.ToString())
				  .Replace(Unscramble("TF\\ /;7\u0007\u001A", ""), secondValue.ToString())
				  .Replace(Unscramble("vvzABWEQ0\"7\u0019\u000E\u0004\0\u0004\0", "ZÏýä-JX`±îý£"), useAlternateColor
						? _x_x_xx_x__xx___x_xxx_.__xx__xxx______xxxxxx_.ToHexString(false)
						: _x_x_xx_x__xx___x_xxx_.PopupBackground.ToHexString(false))
				  .Replace(Unscramble("ÝÎÛ×\u00AD»\u00AD", ""), _x_x_xx_x__xx___x_xxx_.______xxx____x____x____.ToHexString(false))
				  .Replace(Unscramble("", ""), angle.ToString());

			_html = content + body +
			        _htmlFooter;
			// The address joins the id with the page's hash, so changed content usually gives a
			// different address.
			_webView._____x___xxx___xxx_ =
					 $"{Unscramble("", "\u0013\u00125\u000C`(¢")}{_id}{Unscramble("-", "\u0001n¹Øï\u008A")}{_html.GetHashCode()}";
		}

		public void Dispose() {
				_instances.Remove(_id);
		}

		public static System.IO.Stream GetContentStream(int id) {
				// An unknown id, such as a disposed one, is logged and answered with a one-byte
				// stream instead of throwing.
				if (!_instances.ContainsKey(id)) {
						_logger._xxxx_x_x__xx_xx_x__x_(
							  WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
								  Unscramble("ÊÔÕËÔÑã", "") +
								  $"{id}" +
								  Unscramble("", "½5A\u0088|·\u0081`") +
								  $"{_nextId}" +
								  Unscramble("\u0003", "j=Ø¬\u009ET3GL\\hÐ\u009D¥\r"),
								  Array.Empty<object>()
							  ),
							  100
						);
						return new System.IO.MemoryStream(new byte[1]);
				}

				return new System.IO.MemoryStream(
					  System.Text.Encoding.UTF8.GetBytes(
							_instances[id]._html)
				);
		}

		public static string GetContentAddress(int id) {
			return Unscramble("\u0082\u0098}x<rUEC", "");
		}

		private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger _logger =
				WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(Unscramble(
					   "¢\u0095`Na{HF\u0001rX7 &6\u0010I=\u001C\u0011óæôÏúÄúÆÚ²¹µ¥", "F©n\u0098÷M.éÝÙ¾(ØV"
				));

		/// <summary>
		/// Incremented per construction; its current value appears in the unknown-id log message.
		/// </summary>
		private static int _nextId = 0;

		private static System.Collections.Generic.Dictionary<int, WebContentView> _instances =
				new System.Collections.Generic.Dictionary<int, WebContentView>();
}

/*
 * Builds a getting-started widget on the first call to Build: an outer vertical box holds a
 * content panel whose text comes from an embedded resource, and below it a box of label-and-link
 * rows. A static condition picks both the resource and which rows appear. Each link's click
 * handler calls one of the public Open methods, which hand off to other parts of the application.
 * View stays null until Build runs, and DisposePanel acts only after Build has created the panel.
 */
using System.IO;
using System.Reflection;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class GettingStartedView
	{
		private static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì¾\u0095\u009B\u009Di`qKCGU[s$\"2=\u0004\u001A", ""));

		/// <summary>
		/// Set on the first Build so repeat calls add nothing, and read by DisposePanel to tell
		/// whether _contentPanel exists.
		/// </summary>
		private bool _initialized;

		private WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____.__x__xxx__xxx_x_x_x____ _contentPanel;

		public Widget View
		{
			get;
			private set;
		}

		/// <summary>
		/// Sums the first four key characters into one value, then XORs character i with (sum +
		/// 7*i) % 255, so running it twice with the same key restores the input. The key needs at
		/// least four characters, and any characters after the fourth are ignored. For example,
		/// with a key summing to 300, index 2 is XORed with (300 + 14) % 255 = 59.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i = checked(i + 1))
			{
				array[i] = (char)((int)array[i] ^ (checked((int)num + i * 7) % 255));
			}
			return new string(array);
		}

		public void DisposePanel()
		{
			// Before Build the panel is still null, so this check avoids calling Dispose on
			// nothing.
			if (_initialized)
			{
				_contentPanel.Dispose();
			}
		}

		public GettingStartedView()
		{
			_initialized = false;
		}

		internal void Build(bool hideAccountLink)
		{
			if (!_initialized)
			{
				_initialized = true;
				VBox vBox = new VBox
				{
					BackgroundColor = global::WelreLio.ThemeColors.Background
				};
				View = vBox;
				_contentPanel = new WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____.__x__xxx__xxx_x_x_x____(Ixlerio.____x_x_xxxxxx___x_x.__x___x_x___x_______x__x.SpaceBannerWireframeView, false, true, false)
				{
					BackgroundColor = global::WelreLio.ThemeColors.Background,
					MarginLeft = 60.0,
					MarginRight = 60.0,
					MarginTop = 60.0
				};
				_contentPanel._x____xx_x_xxxx_xx__x_.__x_x______x__xxxx_x_xx._x_x____x__xxx_xxxx__xxx(0, 0, 5, 5);
				vBox.PackStart(_contentPanel);
				// Each flag marks one link row to add under the panel; the branch below sets them
				// and each one is read once afterwards.
				bool flag = false;
				bool flag2 = false;
				bool flag3 = false;
				bool flag4 = false;
				string message;
				// When this static condition holds, the primary and secondary settings rows are
				// shown, and the account row is added too unless hideAccountLink is set; otherwise
				// only a single sign-in button appears. The message chosen here also selects the
				// embedded resource.
				if (__x_x_xx____x____xx_x_x._xxxxxx__x____x__x_x_x_x)
				{
					flag = true;
					flag3 = true;
					message = DecodeString(" ", "ÍÅ\u007FÂò\u0004a(E");
					if (!hideAccountLink)
					{
						flag2 = true;
					}
				}
				else
				{
					message = DecodeString("@", "u\u000BÃ\u000Bmå\u009B\u0003gÛ");
					flag4 = true;
				}
				string text;
				// The resource name is a fixed prefix plus the suffix picked above; if no resource
				// has that name the stream is null and the StreamReader constructor throws.
				using (Stream stream = Assembly.GetAssembly(typeof(GettingStartedView)).GetManifestResourceStream(DecodeString("»\u009E\u0098G~rsO\u0006kSN/?=)N", "9\u008C_Ê½\u0010,\u0018ùR¸K)Ú") + message))
				{
					using StreamReader streamReader = new StreamReader(stream);
					text = streamReader.ReadToEnd();
				}
				_contentPanel._x__xx_xx_xxxx_xx_x__x = text;
				// Row column sits 30 units below the panel, keeps its 60-unit side margins, and
				// leaves 5 units between rows.
				VBox vBox2 = new VBox
				{
					MarginLeft = 60.0,
					MarginRight = 60.0,
					MarginTop = 30.0,
					Spacing = 5.0
				};
				vBox.PackStart(vBox2);
				if (flag)
				{
					____x_x_xx_x_x_xxx__x__x label = new ____x_x_xx_x_x_xxx__x__x(DecodeString(",U\u0006G\u0007-Ëöç¸ÑäµåËù®£È", "=\u0006¯ì[J"));
					// The 15-unit bottom margin on each link leaves a gap before the next row's
					// label.
					_x_x_xx__x_xxxx_x__xxxxx linkButton = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("Jbr\u007FQI\u0013[a\u0019:?>\u000FF!\ráõúµÞÑËØÖ", "\rÖì8SÆ\u0083"))
					{
						MarginBottom = 15.0
					};
					linkButton.Clicked += delegate
					{
						OpenPrimarySettings();
					};
					vBox2.PackStart(label);
					vBox2.PackStart(linkButton);
				}
				if (flag2)
				{
					____x_x_xx_x_x_xxx__x__x label2 = new ____x_x_xx_x_x_xxx__x__x(DecodeString("\râØ ©éÿº¥¹Ðí»", "\u0010\u0005ÕÚÔ ÜNå"));
					_x_x_xx__x_xxxx_x__xxxxx linkButton2 = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("yS$#?", "Í8íAkº\u0086Z-ÚÐ+¨"))
					{
						MarginBottom = 15.0
					};
					linkButton2.Clicked += delegate
					{
						OpenAccountPage();
					};
					vBox2.PackStart(label2);
					vBox2.PackStart(linkButton2);
				}
				if (flag3)
				{
					____x_x_xx_x_x_xxx__x__x label3 = new ____x_x_xx_x_x_xxx__x__x(DecodeString("\u0095·©§½\u0087\u0083\u009F\u009F a|zq\u0003~Y]}4,=5BQO", "\u0001<ÂÀÑf;ªì×ÊõI\u008E\u0004"));
					_x_x_xx__x_xxxx_x__xxxxx linkButton3 = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("s,8 $)D\nR;òæçû¼ÅØÞÕ\u009F\u0092¥±\u0099\u0090\u0088\u0099\u0099Þ>", ""))
					{
						MarginBottom = 15.0
					};
					linkButton3.Clicked += delegate
					{
						OpenSecondarySettings();
					};
					vBox2.PackStart(label3);
					vBox2.PackStart(linkButton3);
				}
				if (flag4)
				{
					// This row is a button alone, with no label above it.
					_x_x_xx__x_xxxx_x__xxxxx linkButton4 = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("¯·££(%0\"\"", ""))
					{
						MarginBottom = 15.0
					};
					linkButton4.Clicked += delegate
					{
						OpenSignIn();
					};
					vBox2.PackStart(linkButton4);
				}
			}
		}

		public void OpenPrimarySettings()
		{
			// Resolves an instance through the generic call using this type argument and passes it
			// a new argument object; the three openers that use this pattern differ only in that
			// type argument.
			_x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________.___xxxx_xx___x_xxxxxx_x>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
		}

		public void OpenSecondarySettings()
		{
			_x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._x_xxxx_xxxx__x_____xx__>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
		}

		public void OpenAccountPage()
		{
			// Unlike the other openers, this passes a value read from a static member straight to
			// a static call.
			__x_xx____xxx_x__xx___x.__xx_xxxxxxxxxx___x_xx_x(__x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xx_xxxxx__xxx____xxxx_());
		}

		public void OpenSignIn()
		{
			_x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._x_xxx__x_x__x___x_x__x_>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
		}
	}
}
